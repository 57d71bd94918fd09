using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace RalneFen.Drawing
{
    /// <summary>
    /// Places family instances in a document, inside the caller's transaction.
    /// </summary>
    public class FamilyPlacer
    {
        private readonly Document m_document;

        public FamilyPlacer(Document document)
        {
            m_document = document;
        }

        /// <summary>
        /// A non-structural instance of the symbol at the point (the symbol is activated first); null when
        /// Revit refuses it.
        /// </summary>
        public FamilyInstance CreateFamilyInstance(FamilySymbol symbol, XYZ point)
        {
            if (symbol == null || point == null)
            {
                return null;
            }

            try
            {
                if (!symbol.IsActive)
                {
                    symbol.Activate();
                }

                return m_document.Create.NewFamilyInstance(point, symbol, StructuralType.NonStructural);
            }
            catch (Autodesk.Revit.Exceptions.ApplicationException)
            {
                return null;
            }
        }
    }
}
