using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galritra.Client.Framework;

namespace RalneFen.Tests.GalritraClientFramework
{
    /// <summary>
    /// Runs an action that shows modal dialogs and answers each dialog (not the hidden portal
    /// browser) with the given result; returns the caption and texts of every dialog answered.
    /// </summary>
    public static class Dialogs
    {
        public static List<string> Answer(DialogResult answer, Action action)
        {
            var seen = new List<string>();
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.Modal && !(form is GalritraBrowser) && form.Visible)
                        {
                            seen.Add(form.Text + "|" + string.Join("|", Texts(form)));
                            form.DialogResult = answer;
                        }
                    }
                };
                timer.Start();
                action();
            }
            return seen;
        }

        private static IEnumerable<string> Texts(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child.Text;
                foreach (var text in Texts(child))
                {
                    yield return text;
                }
            }
        }
    }
}
