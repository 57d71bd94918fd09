/*
 * Holds display data for an array family: a culture-keyed description map, the names of the width,
 * height and angle parameters, and a list of parameter names to show. GetCulturedDescription holds
 * the only logic; the rest are plain field-backed properties.
 */
using System.Collections.Generic;
using System.Linq;
namespace RalneFen.Definitions
{
    public class ArrayFamilyInfo
    {

        private Dictionary<string, string> _description;
        private string _widthParameter;
        private string _heightParameter;
        private string _angleParameter;
        private IList<string> _parametersToShow;
        /// <summary>
        /// Only ParametersToShow is created here. Description stays null until it is assigned, and
        /// GetCulturedDescription needs it to be set.
        /// </summary>
        public ArrayFamilyInfo()
        {
            _parametersToShow = new List<string>();
        }
        /// <summary>
        /// Falls back in a fixed order: the requested culture, then "en-US", then "nl-NL", then the
        /// first entry the dictionary enumerates, and finally an empty string. For example, asking
        /// for "de-DE" when the keys are "nl-NL" and "en-US" returns the "en-US" text.
        /// </summary>
        public string GetCulturedDescription(string culture)
        {
            var res = string.Empty;
            if (Description.ContainsKey(culture))
            {
                return Description[culture];
            }

            if (Description.ContainsKey("en-US"))
            {
                return Description["en-US"];
            }

            if (Description.ContainsKey("nl-NL"))
            {
                return Description["nl-NL"];
            }


            if (Description.Count > 0)
            {
                return Description.FirstOrDefault().Value;
            }

            return res;
        }
        public Dictionary<string, string> Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public string WidthParameter
        {
            get { return _widthParameter; }
            set { _widthParameter = value; }
        }
        public string HeightParameter
        {
            get { return _heightParameter; }
            set { _heightParameter = value; }
        }
        public string AngleParameter
        {
            get { return _angleParameter; }
            set { _angleParameter = value; }
        }
        public IList<string> ParametersToShow
        {
            get { return _parametersToShow; }
            set { _parametersToShow = value; }
        }
    }
}
