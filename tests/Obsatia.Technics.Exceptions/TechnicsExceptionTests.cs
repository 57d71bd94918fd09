/*
 * Tests the exception types' message text, event-log writing and dialogs. ShowAndClose snapshots
 * the open forms. A WinForms timer then closes every new form and records its texts while the
 * blocking show call runs, so the dialog tests finish without a user. The static version string is
 * set for one test and cleared in a finally block, so later message checks see the assembly
 * version.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Obsatia.Technics.Exceptions;
using Xunit;

namespace RalneFen.Tests.ObsatiaTechnicsExceptions
{
    public class TechnicsExceptionTests
    {
        /// <summary>Runs show and closes each dialog it opens, returning the dialogs' captions and control texts.</summary>
        static List<string> ShowAndClose(Action show)
        {
            var seen = new List<string>();
            var openBefore = new ArrayList(Application.OpenForms); // such as the host's main window
            // A WinForms timer ticks on the thread's message loop, which the modal dialog keeps
            // running, so ticks fire before show has returned.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // The open forms are copied first, because closing a form removes it from the
                    // collection during the loop.
                    foreach (Form form in new ArrayList(Application.OpenForms))
                    {
                        if (openBefore.Contains(form)) continue;
                        seen.Add(form.Text);
                        foreach (Control control in form.Controls)
                            seen.Add(control.Text);
                        form.Close();
                    }
                };
                timer.Start();
                show();
            }
            return seen;
        }

        [Fact]
        public void MessageEndsWithSourceAndVersionAndShowsInDialogs()
        {
            TechnicsEventLogInstaller.Version = "9.1";
            try
            {
                var error = new TechnicsException("Pump not found", new InvalidOperationException("no row"), "2024");
                // The message is the text, two spaces, the source with its version, and then the
                // third argument as the AutoCAD year.
                Assert.Equal("Pump not found  Techline 9.1, AutoCAD 2024", error.Message);
                // A null message leaves only the source and version.
                Assert.Equal("Techline 9.1", new TechnicsException(null).Message);
                Assert.True(error.WriteToEventLog());

                Assert.Contains("Techline", ShowAndClose(error.Show));
                var box = ShowAndClose(error.ShowExceptionMessageBox);
                Assert.Equal("Error", box[0]);
                Assert.Contains("Close", box);
                Assert.Contains(error.Message, box);
            }
            finally
            {
                TechnicsEventLogInstaller.Version = "";
            }
            // With the version cleared, the assembly version appears instead.
            Assert.EndsWith("Techline " + typeof(TechnicsException).Assembly.GetName().Version, new TechnicsException("x").Message);
        }

        [Fact]
        public void EmptyLExceptionNeitherLogsNorShows()
        {
            var empty = new LException("");
            // Writing reports success even for an empty message, yet nothing is shown for it.
            Assert.True(empty.WriteToEventLog());
            Assert.Empty(ShowAndClose(empty.Show));
            Assert.Contains("Techline", ShowAndClose(new LException("Disk full").Show));
        }
    }
}
