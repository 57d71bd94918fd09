/*
 * Converts grouped variable data to and from XML, and a product object to and from JSON. ToXML
 * writes a FlexlineData root with one group element per group and one item element per non-null
 * variable. It tags each non-string value with a type name taken from its runtime type. The
 * XmlDocument reader parses that same layout back and turns each type name into a typed value. The
 * XmlNode reader instead reads an XData element whose child elements are groups named by their
 * element name, with array values given as child nodes rather than ';'-joined text. The JSON
 * methods hand the work to Json.NET.
 */
using RalneFen.Definitions;

namespace GARDENIA.Flexline.XData
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml;
    using Newtonsoft.Json;

    /// <summary>
    /// class XMLParser
    /// </summary>
    public static class XMLParser
    {
        /// <summary>
        /// Method ToXML
        /// </summary>
        /// <param name="xmlData"></param>
        public static XmlDocument ToXML(XMLData xmlData)
        {
            XmlDocument xmlDoc = new XmlDocument();

            //Add XML Declaration
            xmlDoc.AppendChild(xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, "", ""));

            //Add rootnode
            XmlElement rootNode = xmlDoc.CreateElement("FlexlineData");
            rootNode.SetAttribute("version", "1.0.0");
            // IsSimple is stored as contenttype, and the reader sets it back only for the exact
            // text "simple".
            string contentType = xmlData.IsSimple ? "simple" : "detailed";
            rootNode.SetAttribute("contenttype", contentType);
            xmlDoc.AppendChild(rootNode);

            foreach (XDataGroup xGroup in xmlData.XDataGroups)
            {
                //Add a group
                XmlElement groupNode = xmlDoc.CreateElement("group");
                groupNode.SetAttribute("name", xGroup._appID);
                rootNode.AppendChild(groupNode);

                foreach (XDataVariabele varible in xGroup)
                {
                    if (varible._valueData != null)
                    {
                        XmlElement itemNode = xmlDoc.CreateElement("item");
                        itemNode.SetAttribute("name", varible._key);
                        System.Type type = varible._valueData.GetType();
                        
                        // Strings get no type attribute, and both readers treat a missing type as
                        // a string, so strings survive the round trip.
                        if (type != typeof(string))
                        {
                            // TypeString strips "System.", so int becomes "Int32", double becomes
                            // "Double", bool becomes "Boolean" and double[] becomes "Double[]",
                            // which match the readers' switch cases.
                            itemNode.SetAttribute("type", TypeString(type));
                        }
                       
                        // Doubles are written in the current culture, so 2.5 may appear as "2,5";
                        // the readers turn commas into dots before parsing.
                        itemNode.InnerText = varible.GetValueString();
                        groupNode.AppendChild(itemNode);
                    }
                }
            }

            return xmlDoc;
        }

        /// <summary>
        /// Method TypeString
        /// </summary>
        /// <param name="type"></param>
        private static string TypeString(System.Type type)
        {
            return type.ToString().Replace("System.", "");
        }

        /// <summary>
        /// Method ToXData
        /// </summary>
        /// <param name="xmlDoc"></param>
        public static XMLData ToXData(XmlDocument xmlDoc)
        {
            // A null or childless document gives null, and so do a missing FlexlineData element or
            // an empty version value below.
            if (xmlDoc == null || !xmlDoc.HasChildNodes)
            {
                return null;
            }

            XMLData xData = null;
            // The // XPath finds the first FlexlineData element anywhere in the document, not only
            // at the top level.
            XmlNode rootNode = xmlDoc.SelectSingleNode("//FlexlineData");
            if (rootNode == null)
            {
                return xData;
            }

            if (string.IsNullOrEmpty(rootNode.Attributes["version"].Value))
            {
                return xData;
            }

            xData = new XMLData();
            string contentType = rootNode.Attributes["contenttype"].Value;
            // Any contenttype other than exactly "simple" leaves IsSimple false.
            xData.IsSimple = contentType.Equals("simple");

            //Double string parser:
            NumberFormatInfo engelseFormat = CultureInfo.GetCultureInfo("en-US").NumberFormat;
            // Only group elements directly under the root are read, and every child of a group is
            // expected to be an element with a name attribute.
            XmlNodeList groupNodes = rootNode.SelectNodes("group");
            foreach (XmlNode groupNode in groupNodes)
            {
                XDataGroup xGroup = new XDataGroup(groupNode.Attributes["name"].Value);

                foreach (XmlNode itemNode in groupNode.ChildNodes)
                {
                    string itemKey = itemNode.Attributes["name"].Value;
                    string itemType = "";
                    if (itemNode.Attributes["type"] != null)
                    {
                        itemType = itemNode.Attributes["type"].Value;
                    }

                    string itemString = itemNode.InnerText;
                    object itemValue = itemString;

                    // Type names not listed here, such as a generic list's, fall through and keep
                    // the raw text as a string value.
                    switch (itemType)
                    {
                        case "":
                        case "String":
                            itemValue = itemString;
                            break;
                        case "Double":
                            // Commas become dots and en-US rules apply, so "2,5" and "2.5" both
                            // give 2.5.
                            itemValue = System.Convert.ToDouble(itemString.Replace(",", "."), engelseFormat);
                            break;
                        case "Int":
                        case "Int32":
                            itemValue = int.Parse(itemString);
                            break;
                        case "Boolean":
                            // Only "1" is true here; "0", "True" or any other text gives false.
                            itemValue = itemString.Equals("1");
                            break;
                        case "Double[]":
                            // Empty segments are dropped, so "1.5;;2" gives {1.5, 2} and empty
                            // text gives an empty array.
                            var doubleStrings = itemString.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
                            IList<double> doubleCollection = new List<double>();

                            foreach (var doubleString in doubleStrings)
                            {
                                doubleCollection.Add(
                                   System.Convert.ToDouble(doubleString.Replace(",", "."), engelseFormat)
                                   ); 
                            }

                            itemValue = System.Linq.Enumerable.ToArray(doubleCollection);
                            break;
                        case "String[]":
                            itemValue = itemString.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
                            break;
                    }

                    xGroup.Add(itemKey, itemValue);
                }

                // XMLData.Add removes any group with the same name before appending, so a later
                // duplicate replaces the earlier one and moves to the end.
                xData.Add(xGroup);
            }

            return xData;
        }

        /// <summary>
        /// Method ToXData
        /// </summary>
        /// <param name="rootNode"></param>
        public static XMLData ToXData(XmlNode rootNode)
        {
            if (rootNode == null || !rootNode.HasChildNodes)
            {
                return null;
            }

            // This overload accepts only a node named XData; any other node, or one without
            // children, gives null.
            if (!rootNode.Name.Equals("XData"))
            {
                return null;
            }

            XMLData xData = new XMLData();
            foreach (XmlNode groupNode in rootNode.ChildNodes)
            {
                // The group name is the element name itself, while the document reader takes it
                // from a name attribute.
                XDataGroup xGroup = new XDataGroup(groupNode.Name);
                foreach (XmlNode itemNode in groupNode.ChildNodes)
                {
                    string itemKey = itemNode.Attributes["name"].Value;
                    string itemType = "";
                    if (itemNode.Attributes["type"] != null)
                    {
                        itemType = itemNode.Attributes["type"].Value;
                    }

                    string itemString = itemNode.InnerText;
                    object itemValue = itemString;

                    switch (itemType)
                    {
                        case "":
                        case "String":
                            itemValue = itemString;
                            break;
                        case "Double":
                            // Like the other reader, commas become dots and the text is parsed
                            // with the invariant culture, so the value does not depend on the
                            // machine.
                            itemValue = double.Parse(itemString.Replace(",", "."), CultureInfo.InvariantCulture);
                            break;
                        case "Int":
                        case "Int32":
                            itemValue = int.Parse(itemString);
                            break;
                        case "Boolean":
                            // Unlike the document reader, this one also accepts "True" as true.
                            itemValue = (itemString.Equals("1") || itemString.Equals("True"));
                            break;
                        case "Double[]":
                            IList<double> doubleCollection = new List<double>();
                            // Each child node holds one element, so no splitting or empty-entry
                            // removal happens here.
                            foreach (XmlNode arrayNode in itemNode.ChildNodes)
                            {
                                doubleCollection.Add(double.Parse(arrayNode.InnerText.Replace(",", "."), CultureInfo.InvariantCulture));
                            }

                            itemValue = System.Linq.Enumerable.ToArray(doubleCollection);
                            break;
                        case "String[]":
                            IList<string> stringCollection = new List<string>();
                            foreach (XmlNode arrayNode in itemNode.ChildNodes)
                            {
                                stringCollection.Add(arrayNode.InnerText);
                            }

                            itemValue = System.Linq.Enumerable.ToArray(stringCollection);
                            break;
                    }

                    xGroup.Add(itemKey, itemValue);
                }

                xData.Add(xGroup);
            }

            return xData;
        }


        /// <returns>JSON formatted string of Product input</returns>
        public static string ToJSON(Product etimProduct)
        {
            string jsonProductResult = string.Empty;
            // A null product gives an empty string rather than null.
            if (etimProduct == null) return jsonProductResult;
            jsonProductResult = JsonConvert.SerializeObject(etimProduct);
            return jsonProductResult;
        }

        /// <returns>Definitions.Product created from input JSON string.</returns>
        public static Product ToEtimProduct(string jsonString)
        {
            Product product = null;
            // Null or empty input returns null without calling the deserializer.
            if (!string.IsNullOrEmpty(jsonString))
            {
                product = JsonConvert.DeserializeObject<Product>(jsonString);
            }
            return product;
        }
    }
}
