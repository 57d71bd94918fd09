// Stand-in for the Revit API (RevitAPI.dll), written from the callers: the family types of a family
// document and the writing of family parameter values, formulas and locks (GARDENIA.Flexline.XData
// PartXDataController). The family manager keeps one current type that holds the values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class FamilyParameterSet
    {
        public FamilyParameterSet() : this(Enumerable.Empty<FamilyParameter>()) { }

        /// <summary>False when the parameter is already in the set.</summary>
        public bool Insert(FamilyParameter item)
        {
            if (item == null || m_items.Contains(item)) return false;
            m_items.Add(item);
            return true;
        }

        public bool Contains(FamilyParameter item) => m_items.Contains(item);
    }

    public partial class FamilyParameter
    {
        /// <summary>A formula can drive any parameter that is not read-only.</summary>
        public bool CanAssignFormula => !IsReadOnly;
    }

    /// <summary>A type of the family: the value of each family parameter in that type.</summary>
    public partial class FamilyType : APIObject
    {
        private readonly Dictionary<FamilyParameter, object> m_values = new Dictionary<FamilyParameter, object>();

        internal FamilyType(string name) { Name = name; }

        public string Name { get; internal set; }

        public bool HasValue(FamilyParameter familyParameter) => familyParameter != null && m_values.ContainsKey(familyParameter);
        public double? AsDouble(FamilyParameter familyParameter) => Value(familyParameter) is double d ? d : (double?)null;
        public int? AsInteger(FamilyParameter familyParameter) => Value(familyParameter) is int i ? i : (int?)null;
        public string AsString(FamilyParameter familyParameter) => Value(familyParameter) as string;
        public ElementId AsElementId(FamilyParameter familyParameter) => Value(familyParameter) as ElementId;

        private object Value(FamilyParameter familyParameter)
        {
            return familyParameter != null && m_values.TryGetValue(familyParameter, out object value) ? value : null;
        }

        internal void SetValue(FamilyParameter familyParameter, object value) => m_values[familyParameter] = value;
    }

    public partial class FamilyManager
    {
        private FamilyType m_currentType;
        private readonly HashSet<FamilyParameter> m_locked = new HashSet<FamilyParameter>();

        /// <summary>The type the values are written to; a family starts with one unnamed type.</summary>
        public FamilyType CurrentType
        {
            get { return m_currentType ?? (m_currentType = new FamilyType(string.Empty)); }
            set { m_currentType = value; }
        }

        public void Set(FamilyParameter familyParameter, string value) => SetValue(familyParameter, StorageType.String, value);
        public void Set(FamilyParameter familyParameter, double value) => SetValue(familyParameter, StorageType.Double, value);
        public void Set(FamilyParameter familyParameter, int value) => SetValue(familyParameter, StorageType.Integer, value);
        public void Set(FamilyParameter familyParameter, ElementId value) => SetValue(familyParameter, StorageType.ElementId, value);

        private void SetValue(FamilyParameter familyParameter, StorageType storageType, object value)
        {
            if (familyParameter == null) throw new ArgumentNullException(nameof(familyParameter));
            Document.EnsureModifiable();
            if (familyParameter.IsReadOnly) throw new InvalidOperationException("The parameter is read-only.");
            if (!string.IsNullOrEmpty(familyParameter.Formula)) throw new InvalidOperationException("The parameter is driven by a formula.");
            // An integer goes into a double parameter as its number, as Revit does
            if (storageType == StorageType.Integer && familyParameter.StorageType == StorageType.Double)
            {
                value = Convert.ToDouble(value);
                storageType = StorageType.Double;
            }
            if (storageType != familyParameter.StorageType) throw new ArgumentException("The parameter holds " + familyParameter.StorageType + ", not " + storageType + ".");
            CurrentType.SetValue(familyParameter, value);
        }

        /// <summary>A null or empty formula clears the formula of the parameter.</summary>
        public void SetFormula(FamilyParameter familyParameter, string formula)
        {
            if (familyParameter == null) throw new ArgumentNullException(nameof(familyParameter));
            Document.EnsureModifiable();
            if (!familyParameter.CanAssignFormula) throw new InvalidOperationException("The parameter cannot take a formula.");
            familyParameter.Formula = string.IsNullOrEmpty(formula) ? null : formula;
        }

        /// <summary>Only type parameters of the family can be locked.</summary>
        public bool IsParameterLockable(FamilyParameter familyParameter) => familyParameter != null && !familyParameter.IsInstance;

        public bool IsParameterLocked(FamilyParameter familyParameter) => m_locked.Contains(familyParameter);

        public void SetParameterLocked(FamilyParameter familyParameter, bool locked)
        {
            if (!IsParameterLockable(familyParameter)) throw new InvalidOperationException("The parameter cannot be locked.");
            if (locked) m_locked.Add(familyParameter); else m_locked.Remove(familyParameter);
        }
    }
}
