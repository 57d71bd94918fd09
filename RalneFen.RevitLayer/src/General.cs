/*
 * Static helpers that build readable labels for elements and select elements in the Revit UI. The
 * family and type name helpers read built-in parameters from the element's type and fall back to
 * the element's own Name, but only when the element has a category. GetElementDescription combines
 * these helpers with the Mark value into one label.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using RalneFen.WinRegistry;
using Autodesk.Revit.UI;
using RalneFen.General;

namespace RalneFen.RevitLayer
{
    public static class General
    {
        /// <summary>
        /// Falls back in order. The type's family-name parameter comes first, then el.Name if the
        /// element has a category, and otherwise an empty string.
        /// </summary>
        public static string GetFamilyName(Element el, Element elementType)
        {
            string name = "";
            var cat = el.Category;
            if (elementType != null)
            {
                var p = baseLess.GetParameter(elementType, Definitions.RevitBuiltInParameter.ALL_MODEL_FAMILY_NAME);
                if (p != null)
                {
                    name = p.AsString();
                }
                else if (cat != null)
                {
                    name = el.Name;
                }
            }
            else if(cat != null)
            {
                name = el.Name;
            }
            return name;
        }
        /// <summary>
        /// Mirrors GetFamilyName but reads the built-in type-name parameter instead.
        /// </summary>
        public static string GetFamilyTypeName(Element el, Element elementType)
        {
            var cat = el.Category;
            if (elementType != null)
            {
                var p = baseLess.GetParameter(elementType, Definitions.RevitBuiltInParameter.ALL_MODEL_TYPE_NAME);
                if ( p!= null)
                {
                    return p.AsString();
                }
                else if (cat != null)
                {
                    return el.Name;
                }
            }
            else if (cat != null)
            {
                return el.Name;
            }
            return "";
        }

        /// <summary>
        /// Builds "Family: Type (Mark)", for example "Desk: Large (A1)". Without a Mark the id is
        /// used instead, as in "Desk: Large (1234)", and an id missing from the document returns
        /// just "1234".
        /// </summary>
        public static string GetElementDescription(int elementId)
        {
            string name = string.Empty;
            Element element = RevitLayerGlobal.RevObj.Document.GetElement(new ElementId(elementId));

            if (element == null)
            {
                return elementId.ToString();
            }
            Element elementType = RevitLayerGlobal.RevObj.Document.GetElement(element.GetTypeId());

            name = GetFamilyName(element, elementType);
            if (elementType != null)
            {
                name += ": " + elementType.Name;
            }

            string mark = ParameterEditing.GetParameterValue(element, "Mark");
            if (!string.IsNullOrEmpty(mark))
            {
                name += string.Format(" ({0})", mark);
            }
            else
            {
                name += string.Format(" ({0})", elementId);
            }

            return name;
        } 


        /// <summary>
        /// Clears the current selection through one Selection object, then selects the given ids
        /// and brings them into view. An empty list only clears, and the result is true in every
        /// case.
        /// </summary>
        public static bool SelectElements(List<int> elementIDs)
        {
            UIDocument uidoc = RevitLayerGlobal.RevObj.UIDocument;
            List<ElementId> ids = new List<ElementId>();
                        
            Selection s = new Selection(uidoc);
            s.Clear();

            foreach (var i in elementIDs)
            {
                ids.Add(new ElementId(i));
            }

            if (ids.Count > 0)
            {
                var sel = new Selection(uidoc);
                sel.SetSelected(ids);
                uidoc.ShowElements(ids);
            }
            return true;
        }
    }
}
