/*
 * Drop-down editor for an integer shape code. It lists Shape picks and other values in a
 * borderless list box, preselects the row for the current code, and turns the selection back into
 * a value. The pick list is kept in the list box's Tag, so GetEditedValue can return original
 * doubles rather than their rounded text. A click on the list closes the drop-down through the
 * base class.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace RalneFen.UI
{
   using Obsatia.Technics.Catalog;
   public class ShapePropertyEditor : PropertyEditorBase, IDisposable
   {
      private ListBox m_listBox = new ListBox();

      public ShapePropertyEditor() : base()
      {
         m_listBox.Click += listboxClicked;
      }

      protected override Control GetEditControl(string PropertyName, object CurrentValue, IList PickValues)
      {

            if (CurrentValue == null)
                return null;

            m_listBox.BorderStyle = BorderStyle.None;
            m_listBox.Items.Clear();
      
            m_listBox.Tag = PickValues;

            if (PickValues != null)
            {
                foreach (object item1 in PickValues)
                {
                    if (item1 is Shape)
                    {
                        var nv = (Shape)item1;
                        m_listBox.Items.Add(nv);
                    }
                    else
                    {
                        if (item1 is double)
                        {
                            var dd = (double)item1;
                            m_listBox.Items.Add(dd.ToString("F0"));
                        }
                        else
                        {
                            m_listBox.Items.Add(item1.ToString());
                        }

                    }
                 
                }

            }

            // CurrentValue must be a boxed int, since any other type makes this cast throw.
            var cv = new Shape((int)CurrentValue);

            // FindString takes the first row whose text begins with the description, ignoring
            // case, so a shorter description can match a longer entry; -1 leaves no selection.
            m_listBox.SelectedIndex = m_listBox.FindString(cv.Description);
            if (m_listBox.PreferredHeight > Screen.PrimaryScreen.WorkingArea.Height / 3)
                m_listBox.Height = m_listBox.ItemHeight * 15;
            else
                m_listBox.Height = m_listBox.PreferredHeight;

            return m_listBox;

            
            }


      protected override object GetEditedValue(Control EditControl, string PropertyName, object OldValue)
      {
            
         if (m_listBox.SelectedItem is null)
            return OldValue;

            // A Shape row yields its Value rather than the Shape object.
            if (m_listBox.SelectedItem is Shape)
                return ((Shape)m_listBox.SelectedItem).Value;

            // For a double pick the row holds text, such as 13 for 12.6, so the full double is
            // read from the stored pick list at the same index.
            if (m_listBox.Tag is IList picks && picks[m_listBox.SelectedIndex] is double)
                return picks[m_listBox.SelectedIndex];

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
