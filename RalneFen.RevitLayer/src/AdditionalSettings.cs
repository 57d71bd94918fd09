/*
 * Resolves the line style ids that a detail curve reports into elements of the document given to
 * the constructor, and returns them as an ElementArray.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;

namespace RalneFen.RevitLayer
{
    public class AdditionalSettings
    {
        private Document m_workingDocument;

        public AdditionalSettings(Document workingDocument)
        {
            this.m_workingDocument = workingDocument;
        }

        public ElementArray GetAllLineStyles(DetailCurve detailCurve)
        {
            ElementArray foundLinestyles = new ElementArray();
            foreach (ElementId id in detailCurve.GetLineStyleIds())
            {
                Autodesk.Revit.DB.Element curElement = m_workingDocument.GetElement(id);
                // Ids the document cannot resolve are skipped, so the array can hold fewer
                // elements than there are ids, or none at all.
                if (curElement != null)
                {
                    foundLinestyles.Append(curElement);
                }
            }
            return foundLinestyles;
        }
    }
}
