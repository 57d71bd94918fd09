/*
 * Checks that two progress events with different delegate types each reach only their own
 * listener, and how ProgressArgs values fill a description format.
 */
using System.Collections.Generic;
using Galritra.Global;
using Xunit;

namespace RalneFen.Tests.GalritraGlobal
{
    public class ProgressEventTests
    {
        event CustomEventHandlers.OnSpecificProgressChanged specificProgressChanged;
        event CustomEventHandlers.OnOverallProgressChanged overallProgressChanged;

        [Fact]
        public void ListenersGetTheProgressOfTheirOwnEvent()
        {
            var specific = new List<string>();
            var overall = new List<string>();
            // The description is used as a format string with {0} = CurrentValue and {1} =
            // MaxValue. From the expected "Creating views 1/2" for arguments (…, 2, i), the
            // constructor takes the maximum before the current value.
            specificProgressChanged += (s, e) => specific.Add(string.Format(e.Description, e.CurrentValue, e.MaxValue));
            overallProgressChanged += (s, e) => overall.Add(e.CurrentValue + "/" + e.MaxValue);

            for (int i = 1; i <= 2; i++)
                specificProgressChanged(this, new CustomEventHandlers.ProgressArgs("Creating views {0}/{1}", 2, i));
            // A null description is fine here because the overall listener ignores Description.
            overallProgressChanged(this, new CustomEventHandlers.ProgressArgs(null, 3, 1));

            Assert.Equal(new[] { "Creating views 1/2", "Creating views 2/2" }, specific);
            Assert.Equal(new[] { "1/3" }, overall);
        }
    }
}
