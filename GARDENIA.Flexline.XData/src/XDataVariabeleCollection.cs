using System.Collections.ObjectModel;

namespace GARDENIA.Flexline.XData
{
    /// <summary>
    /// class XDataVariabeleCollection
    /// </summary>
    internal class XDataVariabeleCollection : KeyedCollection<string, XDataVariabele>
    {
        /// <summary>
        /// Method XDataVariabeleCollection
        /// </summary>
        public XDataVariabeleCollection()
        {

        }

        /// <summary>
        /// Method GetKeyForItem
        /// </summary>
        /// <param name="item"></param>
        protected override string GetKeyForItem(XDataVariabele item)
        {
            // Keys are compared by the string's default equality, so "Width" and "width" are
            // separate items and a repeated key throws on Add.
            return item._key;
        }
    }
}
