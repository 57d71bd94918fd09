using System.Collections.ObjectModel;

namespace GARDENIA.Flexline.XData
{
    /// <summary>
    /// class XDataSharedParameterCollection
    /// </summary>
    public class XDataSharedParameterCollection : KeyedCollection<System.Guid, XDataSharedParameter>
    {
        /// <summary>
        /// Method XDataSharedParameterCollection
        /// </summary>
        public XDataSharedParameterCollection()
        {

        }

        /// <summary>
        /// Method GetKeyForItem
        /// </summary>
        /// <param name="item"></param>
        protected override System.Guid GetKeyForItem(XDataSharedParameter item)
        {
            // Items are keyed by the GUID of their external definition, so two parameters sharing
            // a definition GUID cannot both be added; the second Add throws.
            return item._externalDefinition.GUID;
        }
    }
}
