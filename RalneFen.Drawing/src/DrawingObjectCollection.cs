/*
 * Holds DrawingObject items in a plain ordered list, with no extra behaviour.
 */
using System.Collections.ObjectModel;

namespace RalneFen.Drawing
{
    public class DrawingObjectCollection : Collection<DrawingObject>
    {
        public DrawingObjectCollection()
        {

        }
    }
}
