/*
 * Reports whether a Revit element or element id refers to a real element. Null, the invalid id, or
 * an exception while reading the id all give false.
 */
using Autodesk.Revit.DB;

namespace RalneFen.ExtensibleStorage
{
    internal static class RevitUtilities
    {
        public static bool isValid(Element element)
        {
            bool result = false;
            if(element == null)
                return result;
            // The try guards reading Id, so an element whose Id cannot be read reports false
            // instead of throwing.
            try
            {
                if(element.Id != ElementId.InvalidElementId)
                    result = true;
			}
            catch
            {

            }
            return result;
        }
        public static bool isValid(ElementId elementId)
		{
			bool result = false;
			if (elementId == null)
				return result;
			try
			{
				if (elementId != ElementId.InvalidElementId)
					result = true;
			}
			catch
			{

			}
			return result;
		}
	}
}
