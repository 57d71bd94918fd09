/*
 * Defines family data records and their cloning. FamilyContainerBase holds the shared fields: port
 * number, names, path, parameter dictionaries, rotations and materials. FamilyConnection adds an
 * Id, NestedFamily adds child connections, nested families and placement vectors, and
 * FamilyContainer adds product, catalog and configuration details. Three KeyedCollection types
 * store these records keyed by PortNr, so each port number may occur once per collection. Each
 * CloneValues starts from a shallow MemberwiseClone and then replaces only chosen members with
 * their own clones, so dictionaries and arrays stay shared between copy and original.
 */
using System.Collections.Generic;

namespace RalneFen
{
    namespace Definitions
    {
        /// <summary>
        /// FamilyContainerBase basic properties and methods
        /// </summary>
        public class FamilyContainerBase
        {
            // Member declarations
            public int PortNr { get; set; }
            public string FamilyName { get; set; }
            public string TypeName { get; set; }
            public string Description { get; set; }
            public string Path { get; set; }
            public Dictionary<string, string> ParameterValues { get; set; }
            public Dictionary<string, string> ParameterUnits { get; set; }
            public Dictionary<string, string> InstanceParameterValues { get; set; }
            public string IESPath { get; set; }
            public bool IsArticle { get; set; }
            /// <summary>
            /// Starts as a three-element array of zeros rather than null, and clones share this
            /// same array.
            /// </summary>
            public double[] PreRotations { get; set; } = new double[3];

            public Dictionary<int, MaterialDefinition> MaterialDict { get; set; }
        }

        /// <summary>
        /// Represent a family container
        /// </summary>
        public class FamilyContainer : FamilyContainerBase
        {
            // Member declarations
            public string FamilyCode { get; set; }
            public FamilyConnectionCollection FamilyConnections { get; set; }
            public string DataOrigin { get; set; }
            public Product ProductSource { get; set; }
            public NestedFamilyCollection NestedFamilies { get; set; }
            public string PartJSON { get; set; }
            public string CADProductJSON { get; set; }
            public string EtimClassId { get; set; }
            public bool IsFitting { get; set; }

            public FLPartType PartType { get; set; }
            public bool HasTypeCatalog { get; set; }
            public string LookupTableName { get; set; }
            public string ImageURL { get; set; }
            public string RevitCategory { get; set; }
            public string Culture { get; set; }
            public string StandardName { get; set; }
            public string SearchKeys { get; set; }
            public bool UseLocalLookupFiles { get; set; }
            public string DataFileURL { get; set; }

            /// <summary>
            /// Defaults to true, so GetDescription takes the manufacturer-based path unless this is
            /// cleared.
            /// </summary>
            public bool IsMIDENO { get; set; } = true;
            public FamilyConfigurationSettings FamilyUIConfiguration { get; set; }

            public Dictionary<int, EtimMaterialDefinition> EtimMaterialDict { get; set; }


            /// <summary>
            /// Builds a display text. If IsMIDENO is false, the family name is used. Otherwise the
            /// product description or parameter values are used, prefixed with the manufacturer.
            /// </summary>
            public string GetDescription()
            {
                // tmp starts as Description, and both the fitting and non-fitting branches append
                // to it. Any existing Description therefore sits directly before the built text
                // with no space: Description "D" and manufacturer "M" start the text as "DM ".
                string tmp = this.Description;

                if (this.IsMIDENO == false)
                {
                    tmp = this.FamilyName;
                    // Only the family name is used on this path, trimmed and with double spaces
                    // reduced.
                    return tmp.Trim().Replace("  ", " ");
                }

                string manu = this.ParameterValues.GetKeyValue("Manufacturer");

                if (manu == null)
                    manu = string.Empty;

                // Removes these two fixed prefixes, each with its trailing space, wherever they
                // occur in the manufacturer; a null manufacturer has already become an empty
                // string.
                manu = manu.Replace("<NVT> ", "").Replace("Diversen ", "");

                if (this.ProductSource != null)
                {
                    tmp = this.ProductSource.Description;
                    // The manufacturer is prefixed only when the product description does not
                    // already contain it, ignoring case. With an empty manufacturer IndexOf
                    // returns 0, so nothing is added. For example, manufacturer "M" with
                    // description "m pipe" stays "m pipe".
                    if (tmp.IndexOf(manu, System.StringComparison.InvariantCultureIgnoreCase) < 0)
                    {
                        tmp = manu + " " + tmp;
                    }
                }
                else
                {
                    if (this.IsFitting)
                    {
                        // For example, manufacturer "M", Description "Bend" and
                        // afmetingomschrijving "DN50" give "M Bend DN50". An hoek of "90" then
                        // adds " 90", while an empty or "0" hoek adds nothing.
                        tmp += string.Format("{0} {1} {2}",
                                       manu, this.ParameterValues.GetKeyValue("Description"), this.ParameterValues.GetKeyValue("afmetingomschrijving"));

                        string hoek = this.ParameterValues.GetKeyValue("hoek");

                        if (!string.IsNullOrEmpty(hoek) && !hoek.Equals("0"))
                            tmp += " " + hoek;
                    }
                    else
                    {
                        // Non-fitting text uses Model in place of the Description parameter, and
                        // TypeName is appended right after it with no separator.
                        tmp += string.Format("{0} {1} {2}",
                                    manu, this.ParameterValues.GetKeyValue("Model"), this.ParameterValues.GetKeyValue("afmetingomschrijving"));

                        tmp += this.ParameterValues.GetKeyValue("TypeName");
                    }

                    string druktrap_code = this.ParameterValues.GetKeyValue("druktrap_code");

                    // A non-empty druktrap_code other than "0" is appended after " PN", so "16"
                    // adds " PN16". This step and artikelnummer apply to fittings and other parts
                    // alike.
                    if (!string.IsNullOrEmpty(druktrap_code) && !druktrap_code.Equals("0"))
                        tmp += " PN" + druktrap_code;

                    string artikelnummer = this.ParameterValues.GetKeyValue("artikelnummer");

                    if (!string.IsNullOrEmpty(artikelnummer))
                        tmp += " " + artikelnummer;
                }
                // If nothing usable was built, falls back to Description; concatenating
                // string.Empty turns a null Description into an empty string, so the Trim below
                // has a string to work on.
                if (string.IsNullOrEmpty(tmp.Trim()))
                    tmp = this.Description + string.Empty;
                // Replace works in one left-to-right pass, so two spaces become one but three
                // become two: "a   b" returns "a  b".
                return tmp.Trim().Replace("  ", " ");
            }
            /// <summary>
            /// Looks in InstanceParameterValues first and ParameterValues second, so an instance
            /// value hides a type value with the same name. A null dictionary is skipped, and an
            /// absent name yields an empty string.
            /// </summary>
            public string GetParameterValue(string parameterName)
            {
                string value = string.Empty;

                if (this.InstanceParameterValues != null && this.InstanceParameterValues.ContainsKey(parameterName))
                {
                    value = this.InstanceParameterValues[parameterName];
                }
                else if (this.ParameterValues != null && this.ParameterValues.ContainsKey(parameterName))
                {
                    value = this.ParameterValues[parameterName];
                }

                return value;
            }

            /// <summary>
            /// Starts from a shallow copy, then gives the clone its own FamilyConnections,
            /// NestedFamilies and ProductSource through their CloneValues methods. The parameter
            /// and material dictionaries, PreRotations and FamilyUIConfiguration remain the same
            /// objects in both, so changing them through the clone also changes the original.
            /// </summary>
            public FamilyContainer CloneValues()
            {
                FamilyContainer clone = this.MemberwiseClone() as FamilyContainer;
                if (this.FamilyConnections != null)
                    clone.FamilyConnections = this.FamilyConnections.CloneValues();
                if (this.NestedFamilies != null)
                    clone.NestedFamilies = this.NestedFamilies.CloneValues();
                if (this.ProductSource != null)
                    clone.ProductSource = this.ProductSource.CloneValues();
                if (this.FamilyUIConfiguration != null)
                {
                    clone.FamilyUIConfiguration = this.FamilyUIConfiguration;
                }
                return clone;
            }
        }

        /// <summary>
        /// Represent a nested family
        /// </summary>
        public class NestedFamily : FamilyConnection
        {
            // Member declarations
            public FamilyConnectionCollection FamilyConnections { get; set; }
            public NestedFamilyCollection NestedFamilies { get; set; }
            public string PartJSON { get; set; }
            public string EtimClassId { get; set; }
            public double[] Position { get; set; }
            public double[] Direction { get; set; }
            public double[] WidthDirection { get; set; }

            /// <summary>
            /// Only NestedFamilies is cloned deeply. FamilyConnections, the Position, Direction and
            /// WidthDirection arrays, and the inherited dictionaries are shared with the original.
            /// </summary>
            public NestedFamily CloneValues()
            {
                NestedFamily clone = this.MemberwiseClone() as NestedFamily;
                if (this.NestedFamilies != null)
                    clone.NestedFamilies = this.NestedFamilies.CloneValues();
                return clone;
            }
        }

        /// <summary>
        /// Represent a family connection
        /// </summary>
        public class FamilyConnection : FamilyContainerBase
        {
            // Member declarations
            public int Id { get; set; } = -1;

            /// <summary>
            /// A plain shallow copy in which every reference member, including the parameter
            /// dictionaries and PreRotations, is shared with the original; Id defaults to -1 until
            /// set.
            /// </summary>
            public FamilyConnection CloneValues()
            {
                return this.MemberwiseClone() as FamilyConnection;
            }
        }

        /// <summary>
        /// Keyed by PortNr: adding a second item with a PortNr already present throws
        /// ArgumentException. Because the key type is int, the indexer this[int] looks up by port
        /// number rather than by position.
        /// </summary>
        public class FamilyContainerCollection : System.Collections.ObjectModel.KeyedCollection<int, FamilyContainer>
        {
            protected override int GetKeyForItem(FamilyContainer item)
            {
                // The key is read when the item is added, so changing an item's PortNr afterwards
                // does not update the collection's lookup.
                return item.PortNr;
            }

            /// <summary>
            /// Builds a new collection of item clones in the same order; clones keep their PortNr,
            /// so the keys stay unique.
            /// </summary>
            public FamilyContainerCollection CloneValues()
            {
                FamilyContainerCollection clone = new FamilyContainerCollection();
                foreach (var item in this)
                {
                    clone.Add(item.CloneValues());
                }

                return clone;
            }
        }

        public class FamilyConnectionCollection : System.Collections.ObjectModel.KeyedCollection<int, FamilyConnection>
        {
            protected override int GetKeyForItem(FamilyConnection item)
            {
                return item.PortNr;
            }

            public FamilyConnectionCollection CloneValues()
            {
                FamilyConnectionCollection clone = new FamilyConnectionCollection();
                foreach (var item in this)
                {
                    clone.Add(item.CloneValues());
                }

                return clone;
            }
        }

        public class NestedFamilyCollection : System.Collections.ObjectModel.KeyedCollection<int, NestedFamily>
        {
            protected override int GetKeyForItem(NestedFamily item)
            {
                return item.PortNr;
            }

            /// <summary>
            /// Each NestedFamily is cloned through its own CloneValues, so the nested families
            /// below it are copied recursively while their connection collections stay shared.
            /// </summary>
            public NestedFamilyCollection CloneValues()
            {
                NestedFamilyCollection clone = new NestedFamilyCollection();
                foreach (var item in this)
                {
                    clone.Add(item.CloneValues());
                }

                return clone;
            }
        }

    }
}
