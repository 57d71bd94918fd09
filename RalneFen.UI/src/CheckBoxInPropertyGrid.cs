using System.ComponentModel;

namespace RalneFen.UI
{
    /// <summary>
    /// A yes/no value that a PropertyGrid shows as a check box (CheckBoxInPropertyGridEditor).
    /// </summary>
    [Editor(typeof(CheckBoxInPropertyGridEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class CheckBoxInPropertyGrid
    {
        public bool Cb { get; set; }

        public override string ToString()
        {
            return Cb.ToString();
        }
    }
}
