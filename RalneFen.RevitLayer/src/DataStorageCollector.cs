/*
 * Finds the DataStorage elements in a document that hold data for one extensible storage schema,
 * returning either the elements or their ids. Each call builds its own filtered collector and
 * disposes it once the results are read.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace RalneFen.RevitLayer
{
    public class DataStorageCollector
    {
        private Document m_document;
        /// <summary>
        /// Its GUID selects the results; it must be non-null before either query runs.
        /// </summary>
        private Schema m_schema;

        public DataStorageCollector(Document document, Schema schema)
        {
            m_document = document;
            m_schema = schema;
        }

        public IList<Element> ToElements()
        {
            using (var collector = GetCollector())
            {
                return collector.ToElements();
            }
        }

        public ICollection<ElementId> ToElementIds()
        {
            using (var collector = GetCollector())
            {
                return collector.ToElementIds();
            }
        }

        /// <summary>
        /// OfClass first narrows the collector to DataStorage elements. The extensible storage
        /// filter then keeps only those carrying data for the schema's GUID.
        /// </summary>
        private FilteredElementCollector GetCollector()
        {
            var elementCollector = new FilteredElementCollector(m_document);
            elementCollector.OfClass(typeof(DataStorage));
            elementCollector.WherePasses(new ExtensibleStorageFilter(m_schema.GUID));
            return elementCollector;
        }
    }
}
