/*
 * Builds a modal prompt in code from a label, a text box and OK and Cancel buttons, shows it owned
 * by the window GetMainWindow returns, and hands the edited text back through the ref parameter
 * along with the pressed button's result.
 */
using System;
using System.Windows.Forms;

namespace RalneFen.UI
{
    /// <summary>
    /// A inputbox in the application's style
    /// </summary>
    public static class DalrivikInputBox
    {
        /// <summary>
        /// Create a cdcinputbox
        /// </summary>
        public static DialogResult InputBox(string title, string promptText, string textOK, string textCancel, ref string value)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;
            buttonOk.Text = textOK;
            buttonCancel.Text = textCancel;

            // A button with a DialogResult closes the modal form and makes ShowDialog return that
            // value.
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.SetBounds(9, 19, 372, 13);
            textBox.SetBounds(12, 37, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            label.AutoSize = true;
            textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new System.Drawing.Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            // The width is reset after the controls are added so their anchors react: a label
            // whose Right is 209 gives max(300, 219) = 300, shrinking the form by 96, so both
            // buttons move 96 pixels left and the text box narrows to 276.
            form.ClientSize = new System.Drawing.Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;
            form.ShowInTaskbar = false;
            form.TopMost = true;

            DialogResult dialogResult = form.ShowDialog(RevitLayer.baseLess.GetMainWindow(RevitLayer.RevitLayerGlobal.RevObj.UIApplication));
            // The text is copied back whichever way the dialog closed, Cancel included.
            value = textBox.Text;
            return dialogResult;
        }
    }
}
