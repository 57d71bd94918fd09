/*
 * Tab control that, at run time only, answers message 0x1328 with 1 rather than passing it on.
 */
using System.Windows.Forms;
using System.Diagnostics;

namespace RalneFen.UI
{
   public class TablessControl : TabControl
   {
      [DebuggerStepThrough]
      protected override void WndProc(ref Message m)
      {
         if (m.Msg == 0x1328 && !DesignMode)
            m.Result = (System.IntPtr)1;
         else
            base.WndProc(ref m);
      }
   }
}
