/*
 * Builds a message listing, in sorted order, the pipe type names the PipeTypeController knows for
 * a document, inserted into a localized resource string.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;

using RalneFen.General.Resources;
using RalneFen.RevitLayer;
using System.Text;
using System.Collections.Generic;

namespace RalneFen.Drawing.Pipes
{
    public class PipeTypeError
    {
        private readonly Document m_workingDocument;
        public PipeTypeError(Document document)
        {
            m_workingDocument = document;
        }

        public string GetText()
        {
            StringBuilder strAll = new StringBuilder();

            Dictionary<string, string> dPipeTypes = PipeTypeController.GetInstance(m_workingDocument).PipeTypeDictionary;
            if (null != dPipeTypes)
            {
                // The keys are copied into a SortedDictionary only to order them with the default
                // string comparer. The values are unused.
                SortedDictionary<string, string> sortedDict = new SortedDictionary<string, string>();
                foreach (string key in dPipeTypes.Keys)
                {
                    sortedDict.Add(key, key);
                }

                // A leading newline plus one newline before each name puts the list on its own
                // lines after a blank line. A null dictionary formats an empty list.
                strAll.Append("\n");
                foreach (string str in sortedDict.Keys)
                {
                    strAll.Append("\n");
                    strAll.Append(str);
                }
            }

            string pipeTypes = strAll.ToString();

            return string.Format(RalneFenResourceManager.GetResourceString("SupportedPipeTypes"), pipeTypes);
        }
    }
}
