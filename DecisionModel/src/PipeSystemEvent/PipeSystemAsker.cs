/*
 * Raises PipeSystemEvent so a subscriber can supply a PipeSystem. AskPipeSystem returns null when
 * no handler is attached, when the delegate's Target is null (as for a static handler), or when
 * the handler sets Cancelled. Otherwise it returns whatever PipeSystem the handler put in the
 * args.
 */
using System;
using Obsatia.Technics.Catalog.Preferences;

namespace DecisionModel.PipeSystemEvent
{
    public class PipeSystemAsker
    {
        public event PipeSystemEventHandler PipeSystemEvent;

        public PipeSystem AskPipeSystem()
        {
            if (PipeSystemEvent == null)
            {
                return null;
            }
            if (PipeSystemEvent.Target == null)
            {
                return null;
            }
            PipeSystemEventArgs args = new PipeSystemEventArgs();
              
            PipeSystemEvent.Invoke(this, args);
            if (args.Cancelled)
            {
                return null;
            }
            return args.PipeSystem;
        }
    }

    public class PipeSystemEventArgs : EventArgs
    {
        public PipeSystem PipeSystem;
        public bool Cancelled;
    }
}
