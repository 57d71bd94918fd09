using System;
using System.Linq;
using System.Windows.Forms;

namespace RalneFen.Tests.RalneFenContent
{
    /// <summary>Acts in a dialog of the add-in once it is open, as the user would (its modal loop runs the timer).</summary>
    internal static class FormsDriver
    {
        public static void WhenOpen(string formTypeName, Action<Form> act)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(item => item.Visible && item.GetType().Name == formTypeName);
                if (form == null)
                {
                    return;
                }
                timer.Stop();
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }
}
