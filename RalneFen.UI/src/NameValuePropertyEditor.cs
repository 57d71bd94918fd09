/*
 * Drop-down editor that shows pick values in a borderless list box and returns the selected list
 * item itself. GetEditControl refills the shared list box on each call, selects the row whose text
 * equals the current value, and sizes the list. A click closes the drop-down through the base
 * class, and GetEditedValue then reads the selection. No pick list is kept, so the result is
 * whatever object was put in the row.
 */
using System;
using System.Collections;
using System.Drawing.Design;
using System.Windows.Forms;

namespace RalneFen.UI
{
    using Obsatia.Technics.Catalog;

    public class NameValuePropertyEditor : PropertyEditorBase, IDisposable
    {
        private ListBox m_listBox = new ListBox();

        public NameValuePropertyEditor()
          : base()
        {
            m_listBox.Click += new EventHandler(listboxClicked);
        }

        protected override Control GetEditControl(string PropertyName, object CurrentValue, IList PickValues)
        {

            // With no current value, no control is built and null is returned.
            if (CurrentValue == null)
                return null;

            m_listBox.BorderStyle = BorderStyle.None;
            m_listBox.Items.Clear();
            if (PickValues != null)
                foreach (object item1 in PickValues)
                {
                    if (item1 is NameValue)
                    {
                        var nv = (NameValue)item1;
                        // NameValue picks go in as objects, so the list shows their ToString text
                        // and the selection returns the NameValue.
                        m_listBox.Items.Add(nv);
                    }
                    else
                    { 
                      if (item1 is double)
                    {
                        var dd = (double)item1;
                        // Doubles are added as objects, so the selection returns the double itself.
                        m_listBox.Items.Add(dd);
                    }
                    else
                    {
                            // Any other pick is stored as its text, so the edited value becomes a
                            // string rather than the original object.
                            m_listBox.Items.Add(item1.ToString());
                        }

                    }
                
                }
                   

               
          
            // FindStringExact matches the current value's whole text and returns -1 when nothing
            // matches, leaving no selection.
            m_listBox.SelectedIndex = m_listBox.FindStringExact(CurrentValue.ToString());
            // Lists taller than a third of the working area are cut to 15 rows and scroll.
            if (m_listBox.PreferredHeight > Screen.PrimaryScreen.WorkingArea.Height / 3)
                m_listBox.Height = m_listBox.ItemHeight * 15;
            else
                m_listBox.Height = m_listBox.PreferredHeight;

            return m_listBox;
        }


        protected override object GetEditedValue(Control EditControl, string PropertyName, object OldValue)
        {
            if (m_listBox.SelectedItem == null)
                return OldValue;
            // Returns the selected list object: a NameValue, a double for double picks, or a
            // string for other picks.
            return m_listBox.SelectedItem;
        }

        private void listboxClicked(object sender, EventArgs e)
        {
            CloseDropDownWindow();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_listBox != null)
                {
                    m_listBox.Dispose();
                    m_listBox = null;
                }
            }
        }

    }

}
