/*
 * Exercises the UI controls by calling into them directly rather than through real input. Tree
 * clicks go through nodeClick, and key presses go through a subclass that calls the protected
 * OnKeyPress. The property editors are reached through subclasses that expose their protected
 * edit-control and edited-value methods. The greyscale test uses a one-pixel bitmap, so the colour
 * maths comes down to a single value. The input box test first sets the global Revit object to a
 * UI application whose main window is a test form. A WinForms timer then answers the modal dialog,
 * because InputBox blocks until that dialog closes.
 */
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Obsatia.Technics.Catalog;
using RalneFen.RevitLayer;
using RalneFen.UI;
using Xunit;
using Color = System.Drawing.Color;
using Form = System.Windows.Forms.Form;
using TextBox = System.Windows.Forms.TextBox;

namespace RalneFen.Tests.RalneFenUI
{
    /// <summary>
    /// The UI part's controls and dialogs: tri-state tree, numeric text box, flat button's disabled
    /// look, the pick-list property editor and the input box over the host's main window.
    /// </summary>
    [Collection("RevitLayerGlobal")]
    public class ControlsTests
    {
        /// <summary>
        /// Short names for the three check states held in each node's Checked property, so the
        /// expected arrays stay readable.
        /// </summary>
        private const CheckBoxState On = CheckBoxState.CheckedNormal, Off = CheckBoxState.UncheckedNormal, Mixed = CheckBoxState.MixedNormal;

        [Fact]
        public void ClickingNodesSetsTheirChildrenAndMixesTheirParents()
        {
            var tree = new IndeterminateTreeView();
            myTreeNode root = new myTreeNode("root"), a = new myTreeNode("a"), a1 = new myTreeNode("a1"), a2 = new myTreeNode("a2"), b = new myTreeNode("b");
            a.Nodes.AddRange(new TreeNode[] { a1, a2 });
            root.Nodes.AddRange(new TreeNode[] { a, b });
            tree.Nodes.Add(root);

            // Checking one of a's two children leaves a partly checked, and that mixed state
            // carries up to the root.
            tree.nodeClick(a1);
            Assert.Equal(new[] { Mixed, Mixed }, new[] { a.Checked, root.Checked });
            // With both children checked, a becomes fully On, but root stays Mixed because b is
            // still unchecked.
            tree.nodeClick(a2);
            Assert.Equal(new[] { On, Mixed }, new[] { a.Checked, root.Checked });
            // a mixed node counts as checked: clicking it clears it and everything under it
            tree.nodeClick(root);
            Assert.All(new[] { root, a, a1, a2, b }, node => Assert.Equal(Off, node.Checked));
        }

        [Fact]
        public void ClickingANodeWhoseLastChildIsAPlainNodeChecksTheOthers()
        {
            var tree = new IndeterminateTreeView();
            myTreeNode parent = new myTreeNode("parent"), child = new myTreeNode("child");
            parent.Nodes.AddRange(new[] { child, new TreeNode("plain") });
            tree.Nodes.Add(parent);

            // The second child is a plain TreeNode with no three-state value, yet clicking the
            // parent still reaches the myTreeNode child and checks it.
            tree.nodeClick(parent);

            Assert.Equal(On, child.Checked);
        }

        /// <summary>
        /// Calls the protected OnKeyPress and reports whether the box marked the key as handled; a
        /// handled key press is kept out of a TextBox.
        /// </summary>
        private class KeyProbe : NumericTextBox
        {
            public bool Blocks(char key)
            {
                var e = new KeyPressEventArgs(key);
                OnKeyPress(e);
                return e.Handled;
            }
        }

        [Fact]
        public void NumericTextBoxLetsThroughDigitsSignAndTheCultureSeparatorsOnly()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The accepted separators depend on the current culture, so the test pins nl-NL, with
            // a comma for decimals and a dot for grouping. The original culture is restored
            // afterwards so that other tests are unaffected.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("nl-NL");
            try
            {
                var box = new KeyProbe();
                // '\b' is backspace and must stay allowed so the user can delete, while letters
                // and the space are blocked.
                Assert.All("7,.-\b", key => Assert.False(box.Blocks(key)));
                Assert.All("ae ", key => Assert.True(box.Blocks(key)));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DisabledFlatButtonIconIsGreyedWithTheLuminanceWeightsAndLightened()
        {
            using (var colour = new Bitmap(1, 1))
            {
                // With luminance weights near 0.3, 0.59 and 0.11, the grey level is about 30 + 118
                // + 5.5 = 153.5. The 152 to 155 range covers rounding and the small differences
                // between common weight sets.
                colour.SetPixel(0, 0, Color.FromArgb(100, 200, 50));
                using (Bitmap grey = FlatButton.MakeGrayscale3(colour))
                using (Bitmap light = FlatButton.MakeBrighter(grey))
                {
                    Color g = grey.GetPixel(0, 0), l = light.GetPixel(0, 0);
                    Assert.InRange(g.R, 152, 155);
                    Assert.Equal(new[] { g.R, g.R }, new[] { g.G, g.B });
                    // Lightening a grey of about 153 takes the red channel to 255, the ceiling of
                    // a byte channel.
                    Assert.Equal(255, l.R);
                }
            }
        }

        /// <summary>
        /// Exposes the protected GetEditControl and GetEditedValue for a property named Size, so
        /// the pick list can be opened and read without a property grid.
        /// </summary>
        private class PickList : NameValuePropertyEditor
        {
            public Control Open(object current, IList picks) => GetEditControl("Size", current, picks);
            public object Chosen(Control control, object old) => GetEditedValue(control, "Size", old);
        }

        [Fact]
        public void PickListShowsWholeNumbersPreselectsTheCurrentValueAndKeepsItWhenNothingIsChosen()
        {
            var editor = new PickList();
            // The current value is the string "50" while the picks are doubles, and 50.0 still
            // ends up preselected, so the match is not by object equality.
            var list = (ListBox)editor.Open("50", new ArrayList { 32.0, 50.0, "DN65" });

            Assert.Equal(new[] { "32", "50", "DN65" }, list.Items.Cast<object>().Select(list.GetItemText).ToArray());
            // Nothing was clicked, so this returns the preselected item itself, the double 50.0,
            // not its text.
            Assert.Equal(50.0, editor.Chosen(list, "old"));
            // With no selection, the old value passed in comes back unchanged.
            list.SelectedIndex = -1;
            Assert.Equal("old", editor.Chosen(list, "old"));
            // A null current value with null picks yields no edit control at all.
            Assert.Null(editor.Open(null, null));
        }

        [Fact]
        public void PickListPreselectsTheWholeCurrentValueAndReturnsThePickedNumberItself()
        {
            var editor = new PickList();
            // 1.0 is listed after 10.0, whose text "10" also starts with "1", yet the preselection
            // lands on the exact item.
            var list = (ListBox)editor.Open(1.0, new ArrayList { 10.0, 2.6, 1.0 });

            Assert.Equal(1.0, editor.Chosen(list, 5.0));
            list.SelectedIndex = 1;
            // Picking index 1 returns 2.6 unrounded, even though whole numbers are shown without
            // decimals.
            Assert.Equal(2.6, editor.Chosen(list, 5.0));
        }

        /// <summary>
        /// The same two calls on CollectionPropertyEditor, expected to give the same preselection
        /// and result as the name-value editor.
        /// </summary>
        private class CollectionPickList : CollectionPropertyEditor
        {
            public Control Open(object current, IList picks) => GetEditControl("Size", current, picks);
            public object Chosen(Control control, object old) => GetEditedValue(control, "Size", old);
        }

        [Fact]
        public void CollectionPickListPreselectsTheWholeCurrentValueAndReturnsThePickedNumberItself()
        {
            var editor = new CollectionPickList();
            var list = (ListBox)editor.Open(1.0, new ArrayList { 10.0, 2.6, 1.0 });

            Assert.Equal(1.0, editor.Chosen(list, 5.0));
            list.SelectedIndex = 1;
            Assert.Equal(2.6, editor.Chosen(list, 5.0));
        }

        [Fact]
        public void InputBoxOverTheHostWindowReturnsTheTypedValue()
        {
            using (var mainWindow = new Form())
            {
                Document doc = new Document("Building");
                // InputBox opens over the host's main window taken from the global Revit object,
                // so that object is set first, with the test form supplying a real window handle.
                RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc), MainWindowHandle = mainWindow.Handle }));
                string value = "old";
                using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    // InputBox runs a modal loop that keeps pumping messages on this thread, so
                    // the timer still fires, finds the dialog by its caption, types the value and
                    // clicks OK.
                    timer.Tick += (s, e) =>
                    {
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Rename");
                        // Ticks that come before the dialog opens find nothing, and the timer
                        // keeps firing until the dialog is there.
                        if (box != null)
                        {
                            box.Controls.OfType<TextBox>().Single().Text = "Heating";
                            box.Controls.OfType<Button>().Single(button => button.Text == "OK").PerformClick();
                        }
                    };
                    timer.Start();

                    Assert.Equal(DialogResult.OK, DalrivikInputBox.InputBox("Rename", "New name", "OK", "Cancel", ref value));
                }
                Assert.Equal("Heating", value);
            }
        }
    }
}
