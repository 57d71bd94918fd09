// Stand-in for the Revit API (RevitAPI.dll): schedules (fields, filters) and view duplication, written from
// the calls Galritra.Revit makes. A schedule's definition is a list of fields and filters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ViewDuplicateOption
    {
        Duplicate = 0,
        AsDependent = 1,
        WithDetailing = 2,
    }

    public enum ScheduleFilterType
    {
        Equal = 2,
        NotEqual = 3,
        GreaterThan = 4,
        GreaterThanOrEqual = 5,
        LessThan = 6,
        LessThanOrEqual = 7,
        Contains = 8,
        NotContains = 9,
        BeginsWith = 10,
        NotBeginsWith = 11,
        EndsWith = 12,
        NotEndsWith = 13,
        IsAssociatedWithGlobalParameter = 14,
        IsNotAssociatedWithGlobalParameter = 15,
        HasParameter = 16,
        HasValue = 17,
        HasNoValue = 18,
    }

    public partial class View
    {
        /// <summary>Sheets and schedules duplicate plainly only; templates not at all.</summary>
        public bool CanViewBeDuplicated(ViewDuplicateOption duplicateOption)
        {
            if (IsTemplate || this is ViewSheet) return false;
            if (this is ViewSchedule) return duplicateOption == ViewDuplicateOption.Duplicate;
            return true;
        }

        /// <summary>A copy of the view named "&lt;name&gt; Copy n" with the first free n.</summary>
        public ElementId Duplicate(ViewDuplicateOption duplicateOption)
        {
            if (!CanViewBeDuplicated(duplicateOption)) throw new Exceptions.InvalidOperationException("The view cannot be duplicated with this option.");
            Document.EnsureModifiable();
            var copy = (View)Activator.CreateInstance(GetType(), true);
            // The copy takes only the properties set here and in CopyViewTo, so the source's
            // filters, filter visibility, hidden categories and hidden elements stay behind and
            // the copy gets no view parameters, whereas Revit's plain duplicate keeps the view's
            // filters.
            CopyViewTo(copy);
            var names = new HashSet<string>(new FilteredElementCollector(Document).OfClass(typeof(View)).Select(v => v.Name));
            var n = 1;
            while (names.Contains(Name + " Copy " + n)) n++;
            copy.Name = Name + " Copy " + n;
            Document.AddElement(copy);
            return copy.Id;
        }

        protected virtual void CopyViewTo(View copy)
        {
            copy.ViewType = ViewType;
            copy.Scale = Scale;
            copy.Category = Category;
            copy.TypeId = TypeId;
            copy.LevelId = LevelId;
            copy.ViewDirection = ViewDirection;
            copy.UpDirection = UpDirection;
            copy.RightDirection = RightDirection;
            copy.Origin = Origin;
            copy.ViewTemplateId = ViewTemplateId;
            copy.DetailLevel = DetailLevel;
            copy.CropBoxActive = CropBoxActive;
            copy.CropBox = new BoundingBoxXYZ { Min = CropBox.Min, Max = CropBox.Max, Transform = CropBox.Transform };
        }
    }

    public partial class ViewSchedule : View
    {
        public ViewSchedule() { ViewType = ViewType.Schedule; }

        public ScheduleDefinition Definition { get; private set; } = new ScheduleDefinition();

        protected override void CopyViewTo(View copy)
        {
            base.CopyViewTo(copy);
            ((ViewSchedule)copy).Definition = Definition.Copy();
        }
    }

    public partial class ScheduleFieldId : IEquatable<ScheduleFieldId>
    {
        public ScheduleFieldId(int id) { IntegerValue = id; }
        public int IntegerValue { get; }
        public bool Equals(ScheduleFieldId other) => !(other is null) && other.IntegerValue == IntegerValue;
        public override bool Equals(object obj) => Equals(obj as ScheduleFieldId);
        public override int GetHashCode() => IntegerValue;
        public static bool operator ==(ScheduleFieldId left, ScheduleFieldId right) => left is null ? right is null : left.Equals(right);
        public static bool operator !=(ScheduleFieldId left, ScheduleFieldId right) => !(left == right);
    }

    public partial class ScheduleField
    {
        private readonly string m_name;

        /// <summary>Stand-in host: a field showing the named parameter.</summary>
        public ScheduleField(ScheduleFieldId fieldId, string name, ElementId parameterId = null)
        {
            FieldId = fieldId;
            m_name = name;
            ColumnHeading = name;
            ParameterId = parameterId ?? ElementId.InvalidElementId;
        }

        public ScheduleFieldId FieldId { get; }
        public ElementId ParameterId { get; }
        public string ColumnHeading { get; set; }
        public bool IsHidden { get; set; }
        /// <summary>In feet on the sheet.</summary>
        public double SheetColumnWidth { get; set; } = 1.0 / 12;
        public string GetName() => m_name;

        internal ScheduleField Copy() => new ScheduleField(FieldId, m_name, ParameterId) { ColumnHeading = ColumnHeading, IsHidden = IsHidden, SheetColumnWidth = SheetColumnWidth };
    }

    public partial class ScheduleFilter
    {
        public ScheduleFilter() { FieldId = new ScheduleFieldId(-1); FilterType = ScheduleFilterType.Equal; }
        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType) { FieldId = fieldId; FilterType = filterType; }
        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType, string value) : this(fieldId, filterType) { SetValue(value); }
        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType, int value) : this(fieldId, filterType) { SetValue(value); }
        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType, double value) : this(fieldId, filterType) { SetValue(value); }
        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType, ElementId value) : this(fieldId, filterType) { SetValue(value); }

        public ScheduleFieldId FieldId { get; set; }
        public ScheduleFilterType FilterType { get; set; }
        public bool IsStringValue { get; private set; }
        public bool IsIntegerValue { get; private set; }
        public bool IsDoubleValue { get; private set; }
        public bool IsElementIdValue { get; private set; }
        private object m_value;

        public void SetValue(string value) { Clear(); IsStringValue = true; m_value = value; }
        public void SetValue(int value) { Clear(); IsIntegerValue = true; m_value = value; }
        public void SetValue(double value) { Clear(); IsDoubleValue = true; m_value = value; }
        public void SetValue(ElementId value) { Clear(); IsElementIdValue = true; m_value = value; }
        /// <summary>
        /// The getters cast the stored value without checking which kind was set, so asking for the
        /// wrong kind gives an InvalidCastException, or a NullReferenceException for a number when
        /// nothing was set, where Revit throws its InvalidOperationException.
        /// </summary>
        public string GetStringValue() => (string)m_value;
        public int GetIntegerValue() => (int)m_value;
        public double GetDoubleValue() => (double)m_value;
        public ElementId GetElementIdValue() => (ElementId)m_value;
        private void Clear() { IsStringValue = IsIntegerValue = IsDoubleValue = IsElementIdValue = false; }
    }

    public partial class ScheduleDefinition
    {
        private readonly List<ScheduleField> m_fields = new List<ScheduleField>();
        private readonly List<ScheduleFilter> m_filters = new List<ScheduleFilter>();

        public int GetFieldCount() => m_fields.Count;
        public ScheduleField GetField(int index) => m_fields[index];
        public ScheduleField GetField(ScheduleFieldId fieldId) => m_fields.First(f => f.FieldId == fieldId);
        public IList<ScheduleFieldId> GetFieldOrder() => m_fields.Select(f => f.FieldId).ToList();

        /// <summary>Stand-in host: adds a field showing the named parameter.</summary>
        public ScheduleField AddField(string name)
        {
            var field = new ScheduleField(new ScheduleFieldId(m_fields.Count == 0 ? 0 : m_fields.Max(f => f.FieldId.IntegerValue) + 1), name);
            m_fields.Add(field);
            return field;
        }

        public int GetFilterCount() => m_filters.Count;
        /// <summary>
        /// The filter returned is the stored object itself, so changing it alters the definition at
        /// once, and Copy shares these same objects between definitions; in Revit the returned
        /// filter is a copy that takes effect only through SetFilter.
        /// </summary>
        public ScheduleFilter GetFilter(int index) => m_filters[index];
        public IList<ScheduleFilter> GetFilters() => m_filters.ToList();
        public void AddFilter(ScheduleFilter filter) => m_filters.Add(filter);
        public void RemoveFilter(int index) => m_filters.RemoveAt(index);
        public void ClearFilters() => m_filters.Clear();

        internal ScheduleDefinition Copy()
        {
            var copy = new ScheduleDefinition();
            copy.m_fields.AddRange(m_fields.Select(f => f.Copy()));
            copy.m_filters.AddRange(m_filters);
            return copy;
        }
    }
}
