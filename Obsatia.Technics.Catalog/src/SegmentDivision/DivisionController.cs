using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.W32;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Obsatia.Technics.Catalog.SegmentDivision
{
    /// <summary>
    /// Represents a collection of <see cref="Obsatia.Technics.Catalog.SegmentDivision.Division"/> objects.
    /// </summary>
    public class DivisionCollection : System.Collections.ObjectModel.Collection<Division>
    {
    }

    /// <summary>
    /// Represents a standard length or other structures of different lengths.
    /// </summary>
    [SmartAssembly.Attributes.DoNotPruneType()]
    [SmartAssembly.Attributes.DoNotObfuscateType()]
    public class StandardLength : IDisposable, IFormattable
    {
        /// <summary>
        /// Plain double; Equals and GetHashCode compare it exactly, so lengths differing only by
        /// rounding are treated as different.
        /// </summary>
        private double m_value;
        /// <summary>
        /// Set only when Value actually changes or when a caller inside the assembly resets it; the
        /// constructors never set it.
        /// </summary>
        private bool m_hasChanged;

        /// <summary>
        /// Leaves Value at 0, which ToString renders as an empty string.
        /// </summary>
        public StandardLength() {}

        /// <summary>
        /// Assigning the field directly keeps HasChanged false, so a freshly loaded length is not
        /// marked as changed.
        /// </summary>
        public StandardLength(double value)
        {
            m_value = value;
        }
        
        /// <summary>
        /// Gets the value of this standard length.
        /// </summary>
        /// <value>A Double that contains the value of this standard length.</value>
        /// <returns></returns>
        /// <remarks></remarks>
        public double Value
        {
            get { return m_value; }
            set
            {
                // Assigning the same value leaves HasChanged untouched; only a real change marks
                // the length as changed.
                if (m_value != value)
                {
                    m_value = value;
                    HasChanged = true;
                }
            }
        }

        /// <summary>
        /// Gets wether or not the value of this standard length belonging to a division has been changed.
        /// </summary>
        /// <value>A Boolean that is true if this standard length has changed its value, otherwise it is false.</value>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool HasChanged
        {
            get { return m_hasChanged; }
            internal set { m_hasChanged = value; }
        }

        /// <summary>
        /// Equality is by Value alone and ignores HasChanged, so two lengths with the same number
        /// are equal even if only one was edited.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is StandardLength)
            {
                StandardLength stl = (StandardLength)obj;
                return (this.Value == stl.Value);
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            return this.Value.GetHashCode();
        }

        public override string ToString()
        {
            // Zero is shown as blank, e.g. a minimum length of 0 displays as an empty cell rather
            // than "0".
            if (Value == 0)
            {
                return "";
            }
            return Value.ToString();
        }

        public void Dispose()
        {

        }

        /// <summary>
        /// Unlike the parameterless ToString, this formats zero as a number instead of an empty
        /// string.
        /// </summary>
        public string ToString(string format, IFormatProvider fp)
        {
            return this.Value.ToString(format, fp);
        }

        public string ToString(string format)
        {
            return this.ToString(format, null);
        }

        public string ToString(IFormatProvider fp)
        {
            return this.ToString(null, fp);
        }
    }

    /// <summary>
    /// A class that is able to manage the divisions in the registry.
    /// </summary>
    public class DivisionController
    {
        private DivisionDataSource m_dataSource = new DivisionDataSource();

        /// <summary>
        /// Gets a <see cref="Obsatia.Technics.Catalog.SegmentDivision.Division"/> object from the database.
        /// </summary>
        /// <param name="pipeSystem">A <see cref="Obsatia.Technics.Catalog.Preferences.PipeSystem"/> object, for which to retrieve the division.</param>
        /// <param name="dimension">A <see cref="Obsatia.Technics.Catalog.SegmentDivision.ShapeDimension"/> object, for which to retrieve the division.</param>
        /// <returns>A <see cref="Obsatia.Technics.Catalog.SegmentDivision.Division"/> object.</returns>
        /// <remarks></remarks>
        public Division GetDivisionFromDatabase(PipeSystem pipeSystem, ShapeDimension dimension)
        {
            // Without a pipe system there is no code to query by, so the built-in default is
            // returned instead of hitting the database.
            if (pipeSystem == null)
            {
                return this.GetDefault(dimension);
            }

            DivisionCollection divisions = m_dataSource.GetDivisions(pipeSystem.Code, dimension.ShapeValue);

            // An empty result falls back to the default, so callers never get null from this
            // method.
            if (divisions.Count == 0)
            {
                return this.GetDefault(dimension);
            }

            // Only the first match is used when the data source returns several divisions.
            Division division = divisions[0];
            // The dimension is overwritten with the one asked for, so the returned division always
            // carries the caller's dimension.
            division.Dimension = dimension;
            return division;
        }

        /// <summary>
        /// Gets a collection of all <see cref="Obsatia.Technics.Catalog.SegmentDivision.Division"/> objects.
        /// </summary>
        /// <param name="dimension">The dimension by which to retrieve the divisions.</param>
        /// <returns>A <see cref="Obsatia.Technics.Catalog.SegmentDivision.DivisionCollection"/> object.</returns>
        /// <remarks></remarks>
        public DivisionCollection GetDivisionsFromRegistry(ShapeDimension dimension)
        {
            DivisionCollection divisions = new DivisionCollection();
            string[] codes = GetRegistryDivisionCodes(dimension);
            
            // No division codes under the root key gives an empty collection, not null.
            if (codes == null || codes.Length == 0)
            {
                return divisions;
            }
            
            foreach (string code in codes)
            {
                string[] descriptions = GetRegistryDivisionDescriptions(code, dimension);

                // A code key with no description subkeys contributes nothing and is skipped.
                if (descriptions == null || descriptions.Length == 0)
                {
                    continue;
                }
                
                foreach (string description in descriptions)
                {
                    Division division = this.GetDivisionFromRegistry(code, description, dimension);
                    divisions.Add(division);
                }
            }

            return divisions;
        }

        /// <summary>
        /// Gets a <see cref="Obsatia.Technics.Catalog.SegmentDivision.Division" /> object from the registry.
        /// </summary>
        /// <param name="code">The code of the division.</param>
        /// <param name="description">The description of the division.</param>
        /// <param name="dimension">The dimension to which the division belongs.</param>
        /// <returns>A <see cref="Obsatia.Technics.Catalog.SegmentDivision.Division"/> object that represents the specified division.</returns>
        /// <remarks></remarks>
        private Division GetDivisionFromRegistry(string code, string description, ShapeDimension dimension)
        {
            Division division = new Division();
            division.Code = code;
            division.Description = description;
            division.Dimension = dimension;

            // -- Minimum length --
            double minimumLength;

            // Reads with a fallback of "0"; if the stored text does not parse, MinimumLength is
            // simply not set on the division.
            if (double.TryParse(cgaRegistry.GetRegValue(GetMainKeyName(division), MinimumLengthName(), "0"), out minimumLength))
            {
                division.MinimumLength = new StandardLength(minimumLength);
            }
            
            // -- Standard lengths --
            division.StandardLengths = new StandardLengthCollection();
            // Values are read in enumeration order; entries that do not parse as a number are
            // dropped without notice.
            System.Collections.Specialized.NameValueCollection nvc = cgaRegistry.GetRegEnumKey(GetStandardLengthKeyName(division));

            for (int i = 0; i < nvc.Count; i++)
            {
                double standardLength;

                if (double.TryParse(nvc[i], out standardLength))
                {
                    division.StandardLengths.Add(standardLength);
                }
            }

            return division;
        }

        /// <summary>
        /// Returns a <see cref="Obsatia.Technics.Catalog.SegmentDivision.Division"/> object with default value.
        /// </summary>
        /// <returns>A <see cref="Obsatia.Technics.Catalog.SegmentDivision.Division"/> object that represents the default value for a division.</returns>
        /// <remarks></remarks>
        public Division GetDefault(ShapeDimension dimension)
        {
            Division division = new Division();
            // Code and Description also form the registry key path, so saving the default writes
            // under a key named after these strings.
            division.Code = "Standaard";
            division.Description = "Standaard lengtes";
            division.Dimension = dimension;

            // -- Minimum length --
            division.MinimumLength = new StandardLength();
            division.MinimumLength.Value = 0;

            // -- Standard lengths --
            division.StandardLengths = new StandardLengthCollection();
            // Single standard length of 3000 as the fallback when nothing is stored.
            division.StandardLengths.Add(3000);

            // -- Do not save --
            division.HasChanged = false;
            return division;
        }

        /// <summary>
        /// Saves the values of a <see cref="Obsatia.Technics.Catalog.SegmentDivision.Division"/> object in the registry.
        /// </summary>
        /// <param name="division">The division to save.</param>
        /// <remarks></remarks>
        public void SaveDivision(Division division)
        {
            // -- Save minimum length -- 
            cgaRegistry.SetRegValue(GetMainKeyName(division), MinimumLengthName(), division.MinimumLength.Value.ToString());

            // -- Save standard lengths --
            string keyName = GetStandardLengthKeyName(division);
            // Existing value names are read before writing so that leftover entries from a longer
            // earlier list can be removed afterwards.
            System.Collections.Specialized.NameValueCollection nameValues = cgaRegistry.GetRegEnumKey(keyName);
            string [] nameValuesKeys = nameValues.AllKeys;

            // Values are stored under names "1", "2", ... in list order; e.g. lengths 3000 and
            // 6000 become "1"=3000 and "2"=6000.
            for (int i = 0; i < division.StandardLengths.Count; i++)
            {
                string key = (i + 1).ToString();
                cgaRegistry.SetRegValue(keyName, key, division.StandardLengths[i].Value.ToString());                

                // Every name rewritten here is taken out of the snapshot, so what remains in it
                // are only the stale names.
                if(nameValuesKeys.Contains(key))
                {
                    nameValues.Remove(key);
                }
            }

            // Deletes the names beyond the current count, e.g. if "3" existed before and the list
            // now holds two lengths, "3" is removed.
            for (int j = 0; j < nameValues.Count; j++)
            {
                string key = nameValues.GetKey(j);
                cgaRegistry.RegDeleteValue(keyName, key);
            }
        }

        /// <summary>
        /// Removes the value of a <see cref="Obsatia.Technics.Catalog.SegmentDivision.Division"/> object from the registry.
        /// </summary>
        /// <param name="division">The division whose registry entries must be removed.</param>
        /// <remarks></remarks>
        public void RemoveDivision(Division division)
        {
            // Subkeys such as StandardLengths are deleted first, so the division key is empty by
            // the time it is deleted below.
            string keyName = GetMainKeyName(division);
            string[] subkeys = cgaRegistry.GetSubKeys(keyName);

            if (subkeys != null)
            {
                foreach (string subKeyName in subkeys)
                {
                    cgaRegistry.RegDeleteKey(keyName + "\\" + subKeyName);
                }
            }

            string divisionsKeyName = GetDivisionsKeyName(division);
            string[] divisionSubKeys = cgaRegistry.GetSubKeys(divisionsKeyName);

            if (divisionSubKeys != null)
            {
                foreach (string subKeyName in divisionSubKeys)
                {
                    string fullSubKeyName = divisionsKeyName + "\\" + subKeyName;
                    // Only the key belonging to this division's description is deleted; other
                    // descriptions under the same code remain.
                    if (fullSubKeyName == keyName)
                    {
                        cgaRegistry.RegDeleteKey(fullSubKeyName);
                    }
                }
            }
        }

        private static string GetStandardLengthKeyName(Division division)
        {
            return DivisionController.GetMainKeyName(division) + "\\" + "StandardLengths";
        }

        private static string MinimumLengthName()
        {
            return "MinimumLength";
        }

        private static string DescriptionName()
        {
            return "Description";
        }

        private static string GetDivisionsKeyName(Division division)
        {
            return DivisionController.RootKeyName(division.Dimension) + "\\" + division.Code;
        }

        private static string GetMainKeyName(Division division)
        {
            // Key layout is Divisions\<shape description>\<code>\<description>; changing Code or
            // Description moves where the division is stored.
            return DivisionController.RootKeyName(division.Dimension) + "\\" + division.Code + "\\" + division.Description;
        }

        private static string[] GetRegistryDivisionCodes(ShapeDimension dimension)
        {
            return cgaRegistry.GetSubKeys(DivisionController.RootKeyName(dimension));
        }

        private static string[] GetRegistryDivisionDescriptions(string code, ShapeDimension dimension)
        {
            return cgaRegistry.GetSubKeys(DivisionController.RootKeyName(dimension) + "\\" + code);
        }


        #region Registry key and entries
        private static string RootKeyName(ShapeDimension dimension)
        {
            // Keys are grouped per shape description, so dimensions of the same shape share the
            // same divisions.
            return "Divisions\\" + dimension.GetShape().Description;
        }
        #endregion
    }
}
