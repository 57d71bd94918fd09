/*
 * Small view-model types for grouping and nesting elements. PS_Group lists the parameter names and
 * child elements for one selection family. PS_GroupLink ties one child element to a chosen group
 * and notifies bound views when that choice changes. PS_ItemNesting lists candidate children by id
 * and name for one host element id.
 */
using System;
using System.Collections.Generic;


namespace RalneFen.Definitions
{
    #region Tab Group

    public class PS_Group
    {       
        public string SelectionFamily { get; set; }
        public List<string> ParameterNames { get; set; }
        public List<string> ChildElements { get; set; }

        public PS_Group()
        {
            this.SelectionFamily = null;
            this.ParameterNames = new List<string>();
            this.ChildElements = new List<string>();
        }
    }

    public class PS_GroupLink : System.ComponentModel.INotifyPropertyChanged
    {
        public int ChildElementId { get; set; }
        public string ChildElement { get; set; }
        public List<string> PossibleGroups { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this,
                    new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so bindings read "" until a group is chosen.
        /// </summary>
        private string linkedGroup = string.Empty;

        public PS_GroupLink()
        {
            this.ChildElementId = 0;
            this.ChildElement = null;
            this.PossibleGroups = new List<string>();
        }

        public string LinkedGroup
        {
            get { return linkedGroup; }
            // Raises PropertyChanged on every set, even when the value is unchanged. The other
            // properties raise nothing, so bound views do not refresh when they change.
            set{ 
                linkedGroup = value;
                NotifyPropertyChanged("LinkedGroup");
            }
        }
    }

    #endregion

    #region Tab Nesting

    public class PS_ItemNesting
    {
        public int HostElementId { get; set; }

        public List<KeyValuePair<int, string>> PossibleChilds { get; set; }

        public PS_ItemNesting()
        {
            this.HostElementId = 0;
            this.PossibleChilds = new List<KeyValuePair<int, string>>();
        }
    }

    #endregion
}
