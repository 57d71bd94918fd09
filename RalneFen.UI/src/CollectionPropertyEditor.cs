/*
 * Drop-down editor that lists pick values in a borderless list box and returns the chosen pick
 * object. GetEditControl fills the shared list box from the pick list and keeps a reference to
 * that list. GetEditedValue maps the selected row back to the pick at the same index. A click on
 * the list closes the drop-down through the base class. Each pick adds exactly one row, so row and
 * pick indexes stay aligned.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace RalneFen.UI
{

   using Obsatia.Technics;

   public class CollectionPropertyEditor : PropertyEditorBase, IDisposable
   {
      private ListBox m_listBox = new ListBox();
      private IList m_pickValues;

      public CollectionPropertyEditor() : base()
      {
         m_listBox.Click += listboxClicked;
      }
       

      protected override Control GetEditControl(string PropertyName, object CurrentValue, IList PickValues)
      {

         if (CurrentValue is null)
            return null;

         m_listBox.BorderStyle = BorderStyle.None;
         m_listBox.Items.Clear();
         m_pickValues = PickValues;
         if (PickValues != null && PickValues.Count > 0)
         {
            // Whether to show a Description property is decided from the first pick's type only,
            // and that choice is then applied to every non-double pick.
            bool hasDescription = ReflectionUtil.HasProperty(PickValues[0].GetType(), "Description");
            foreach (var item1 in PickValues)
            {
               if (item1 is double)
               {
                  var dd = (double)item1;
                  // Doubles are shown with no decimals, so 12.6 appears as 13, while the pick
                  // itself keeps its full value.
                  m_listBox.Items.Add(dd.ToString("F0"));
               }
               else
               {
                  if (hasDescription == false)
                  {
                     m_listBox.Items.Add(item1.ToString());
                  }
                  else
                  {
                     var d2 = (string)ReflectionUtil.GetPropertyValue(item1, "Description");
                     m_listBox.Items.Add(d2.ToString());
                  }
               }
            }
         }

         // FindStringExact matches the current value's whole text and returns -1 when nothing
         // matches, which leaves the list with no selection.
         m_listBox.SelectedIndex = m_listBox.FindStringExact(CurrentValue.ToString());
         // Long lists are capped at 15 rows: with a 1080-pixel working area the limit is 360
         // pixels, and anything taller scrolls.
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
         // Returns the original pick object at the selected position, not the displayed string.
         return m_pickValues[m_listBox.SelectedIndex];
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

      /// <summary>
      /// The finalizer passes false, so it releases nothing; the list box is disposed only through
      /// Dispose().
      /// </summary>
      ~CollectionPropertyEditor()
      {
         Dispose(false);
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
