/*
 * Bundles a progress event payload (a description with current and maximum values) and two
 * delegate signatures, for overall and specific progress, that both pass that payload to handlers.
 */
using System;

namespace Galritra.Global {
    public class CustomEventHandlers {

        public class ProgressArgs : EventArgs {
            public string Description = string.Empty;
            public int MaxValue;
            public int CurrentValue;

            /// <summary>
            /// Values are stored as given; nothing checks that CurrentValue stays within MaxValue.
            /// </summary>
            public ProgressArgs(string description, int overallMaxValue, int overallCurrentValue) {
                this.Description = description;
                this.MaxValue = overallMaxValue;
                this.CurrentValue = overallCurrentValue;
            }
        }

        public delegate void OnOverallProgressChanged(object sender, ProgressArgs e);
        public delegate void OnSpecificProgressChanged(object sender, ProgressArgs e);


    }
}
