using System.Collections.Generic;

namespace RalneFen.Visualisation
{
    /// <summary>
    /// class used to compare visual connections
    /// implemenets IComparer<VisualConnectorBase>
    /// </summary>
    public class VisualConnectorComparer : IComparer<VisualConnectorBase>
    {
        #region IComparer<VisualConnectorBase> Members

        /// <summary>
        /// Compares to elements using the port (index) of the connections
        /// </summary>
        /// <param name="a">one of two visual objects to compare</param>
        /// <param name="b">two of two visual objects to compare</param>
        /// <returns>a negative integer, zero, or a positive integer indicating 
        /// if a preceeds b or follows or if they are equal</returns>
        public int Compare(VisualConnectorBase a, VisualConnectorBase b)
        {
            // Orders by ascending port; subtraction can overflow for ports far apart in sign, and
            // a null connector throws.
            return (a.Connector.Port - b.Connector.Port);
        }
        #endregion
    }

}
