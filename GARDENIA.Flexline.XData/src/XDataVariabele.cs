/*
 * Holds one named value of a group and turns it into the text that the XML writer puts in an item
 * element. The key is what the string-keyed variable collection indexes by.
 */
using System.Collections;
using System.Text;

namespace GARDENIA.Flexline.XData
{
    /// <summary>
    /// class XDataVariabele
    /// </summary>
    public class XDataVariabele
    {
        /// <summary>
        /// Key
        /// </summary>
        public string _key = "";
        /// <summary>
        /// valueData
        /// </summary>
        public object _valueData = "";
        /// <summary>
        /// Method XDataVariabele
        /// </summary>
        /// <param name="key"></param>
        /// <param name="valueData"></param>
        public XDataVariabele(string key, object valueData)
        {
            _key = key;
            _valueData = valueData;
        }

        /// <summary>
        /// Method GetValueString
        /// </summary>
        public string GetValueString()
        {
            string s = "";
            // _valueData must not be null, because GetType is called on it; ToXML skips null
            // values before calling this. Types not matched below, such as long or float, give an
            // empty string.
            System.Type type = _valueData.GetType();
            if (type == typeof(string))
            {
                s = _valueData.ToString();
            }
            else if (type == typeof(double) || type == typeof(int))
            {
                s = _valueData.ToString();
            }
            else if (type == typeof(bool))
            {
                // Booleans become 1 or 0, and both readers map "1" back to true.
                s = (bool)_valueData ? "1" : "0";
            }
            else if (IsCollection(type))
            {
                // Arrays also take this path, so double[] {1.5, 2} becomes "1.5;2", using each
                // element's ToString in the current culture, and the readers split that text on
                // ';'.
                IEnumerator enu = ((ICollection)_valueData).GetEnumerator();
                StringBuilder sb = new StringBuilder();
                while (enu.MoveNext())
                {
                    if (!sb.Length.Equals(0))
                    {
                        sb.Append(";");
                    }

                    sb.Append(enu.Current.ToString());
                }

                s = sb.ToString();
            }

            return s;
        }

        /// <summary>
        /// Method IsCollection
        /// </summary>
        /// <param name="type"></param>
        private bool IsCollection(System.Type type)
        {
            // Only the non-generic ICollection counts here, so a type that implements just
            // ICollection<T> falls through to an empty string.
            if (typeof(ICollection).IsAssignableFrom(type))
            {
                return true;
            }

            return false;
        }
    }
}
