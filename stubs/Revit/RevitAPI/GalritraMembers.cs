// Stand-in for the Revit API (RevitAPI.dll): members of views, categories, viewports, families, groups,
// assemblies, parts, dimension types and phases, plus the filter-rule factory and element transforms, written
// from the calls Galritra.Revit makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Autodesk.Revit.DB
{
    public partial class BoundingBoxUV
    {
        public BoundingBoxUV() { }
        public BoundingBoxUV(double minU, double minV, double maxU, double maxV) { Min = new UV(minU, minV); Max = new UV(maxU, maxV); }
        public UV Min { get; set; } = new UV(0, 0);
        public UV Max { get; set; } = new UV(0, 0);
    }

    public partial class ViewOrientation3D
    {
        public ViewOrientation3D(XYZ eyePosition, XYZ upDirection, XYZ forwardDirection)
        {
            EyePosition = eyePosition; UpDirection = upDirection; ForwardDirection = forwardDirection;
        }

        public XYZ EyePosition { get; }
        public XYZ UpDirection { get; }
        public XYZ ForwardDirection { get; }
    }

    public partial class View
    {
        private readonly Dictionary<ElementId, OverrideGraphicSettings> m_filterOverrides = new Dictionary<ElementId, OverrideGraphicSettings>();
        internal readonly Dictionary<ElementId, bool> CategoryVisibility = new Dictionary<ElementId, bool>();

        public Level GenLevel => Document?.GetElement(LevelId) as Level;
        /// <summary>The view this one depends on; InvalidElementId for an independent view.</summary>
        public ElementId PrimaryViewId { get; set; } = ElementId.InvalidElementId;
        public ElementId GetPrimaryViewId() => PrimaryViewId;

        public bool AreModelCategoriesHidden { get; set; }
        public bool AreAnnotationCategoriesHidden { get; set; }
        public bool AreAnalyticalModelCategoriesHidden { get; set; }

        /// <summary>The view's extents in paper units about its origin: the crop box, else the sheet's A-size paper.</summary>
        public BoundingBoxUV Outline
        {
            get
            {
                // A sheet always gets a fixed 420 by 297 millimetre outline in feet (about 1.378
                // by 0.974) whatever its title block, where Revit reports the sheet's own extents;
                // other views divide the crop box by the scale, with a scale below 1 treated as 1.
                if (this is ViewSheet) return new BoundingBoxUV(0, 0, 420 / 304.8, 297 / 304.8);
                var scale = Math.Max(1, Scale);
                var box = CropBox;
                return new BoundingBoxUV(box.Min.X / scale, box.Min.Y / scale, box.Max.X / scale, box.Max.Y / scale);
            }
        }

        /// <summary>Applies the filter to the view first when it is not yet applied.</summary>
        public void SetFilterOverrides(ElementId filterId, OverrideGraphicSettings overrides)
        {
            if (!m_filters.Contains(filterId)) AddFilter(filterId);
            m_filterOverrides[filterId] = overrides;
        }

        public OverrideGraphicSettings GetFilterOverrides(ElementId filterId) =>
            m_filterOverrides.TryGetValue(filterId, out var overrides) ? overrides : new OverrideGraphicSettings();

        /// <summary>Copies the template's view settings onto this view, leaving it unattached to the template.</summary>
        public void ApplyViewTemplateParameters(View viewTemplate)
        {
            if (viewTemplate == null) throw new System.ArgumentNullException(nameof(viewTemplate));
            // Only scale, detail level, discipline, category visibility and the filters with their
            // visibility and overrides are copied; the hidden-category switches and all other
            // template settings stay as they were, unlike Revit, which applies every parameter the
            // template controls.
            Scale = viewTemplate.Scale;
            DetailLevel = viewTemplate.DetailLevel;
            Discipline = viewTemplate.Discipline;
            foreach (var pair in viewTemplate.CategoryVisibility) CategoryVisibility[pair.Key] = pair.Value;
            foreach (var filterId in viewTemplate.GetFilters())
            {
                AddFilter(filterId);
                SetFilterVisibility(filterId, viewTemplate.GetFilterVisibility(filterId));
                m_filterOverrides[filterId] = viewTemplate.GetFilterOverrides(filterId);
            }
        }
    }

    public partial class View3D
    {
        private ViewOrientation3D m_orientation;

        public void SetOrientation(ViewOrientation3D newViewOrientation3D)
        {
            m_orientation = newViewOrientation3D;
            Origin = newViewOrientation3D.EyePosition;
            UpDirection = newViewOrientation3D.UpDirection;
            ViewDirection = newViewOrientation3D.ForwardDirection.Negate();
        }

        public ViewOrientation3D GetOrientation() => m_orientation ?? new ViewOrientation3D(Origin, UpDirection, ViewDirection.Negate());
    }

    public partial class Category
    {
        /// <summary>Categories whose visibility a view controls: all but the internal ones.</summary>
        public bool get_AllowsVisibilityControl(View view) => CategoryType != CategoryType.Internal;
        public bool get_Visible(View view) => !view.CategoryVisibility.TryGetValue(Id, out bool visible) || visible;
        public void set_Visible(View view, bool visible) => view.CategoryVisibility[Id] = visible;
    }

    public enum ViewportRotation
    {
        None = 0,
        Clockwise = 1,
        Counterclockwise = 2,
    }

    public partial class Viewport
    {
        public ViewportRotation Rotation { get; set; }
    }

    public partial class BoundingBoxXYZ
    {
        private readonly bool[] m_minEnabled = { true, true, true };
        private readonly bool[] m_maxEnabled = { true, true, true };

        public bool get_MinEnabled(int dimension) => m_minEnabled[dimension];
        public void set_MinEnabled(int dimension, bool enabled) => m_minEnabled[dimension] = enabled;
        public bool get_MaxEnabled(int dimension) => m_maxEnabled[dimension];
        public void set_MaxEnabled(int dimension, bool enabled) => m_maxEnabled[dimension] = enabled;
    }

    public partial class FamilyInstance
    {
        private readonly List<ElementId> m_subComponentIds = new List<ElementId>();

        public bool FacingFlipped { get; set; }
        public bool HandFlipped { get; set; }
        public ICollection<ElementId> GetSubComponentIds() => m_subComponentIds.ToList();

        /// <summary>Stand-in host: nests an instance in this one.</summary>
        public void AddSubComponent(FamilyInstance subComponent)
        {
            subComponent.SuperComponent = this;
            m_subComponentIds.Add(subComponent.Id);
        }
    }

    public partial class SpatialElement
    {
        public Level Level => Document?.GetElement(LevelId) as Level;
    }

    public partial class Element
    {
        /// <summary>Model and annotation elements can be hidden in a view; views, types and sheets cannot.</summary>
        public bool CanBeHidden(View view) => !(this is View) && !(this is ElementType) && Category != null;
    }

    public partial class Wall : Element
    {
        /// <summary>Towards the wall's exterior.</summary>
        public XYZ Orientation { get; set; } = XYZ.BasisY;
        /// <summary>
        /// Setting Flipped leaves Orientation as it was; in Revit Flipped is read-only, and
        /// Wall.Flip reverses the orientation with it.
        /// </summary>
        public bool Flipped { get; set; }
    }

    public partial class Group : Element
    {
        private List<ElementId> m_memberIds = new List<ElementId>();
        public IList<ElementId> GetMemberIds() => m_memberIds.ToList();

        /// <summary>Stand-in host: adds a member to the group.</summary>
        public void AddMember(Element member) { member.GroupId = Id; m_memberIds.Add(member.Id); }
    }

    public partial class AssemblyInstance : Element
    {
        private readonly List<ElementId> m_memberIds = new List<ElementId>();
        private Transform m_transform = Transform.Identity;

        public ICollection<ElementId> GetMemberIds() => m_memberIds.ToList();
        /// <summary>
        /// Replaces the members with no transaction check and no validation of the ids, where Revit
        /// requires an open transaction and rejects ids that cannot belong to the assembly.
        /// </summary>
        public void SetMemberIds(ICollection<ElementId> memberIds) { m_memberIds.Clear(); m_memberIds.AddRange(memberIds); }
        public Transform GetTransform() => m_transform;
        public void SetTransform(Transform transform) => m_transform = transform;
        /// <summary>
        /// Reads and writes the instance's own Name here, whereas in Revit this names the assembly
        /// type, which every instance of that type shares.
        /// </summary>
        public string AssemblyTypeName { get => Name; set => Name = value; }
    }

    public partial class LinkElementId
    {
        public LinkElementId(ElementId hostElementId) { HostElementId = hostElementId; }
        public ElementId HostElementId { get; }
        public ElementId LinkInstanceId => ElementId.InvalidElementId;
        public ElementId LinkedElementId => ElementId.InvalidElementId;
    }

    /// <summary>A part divided off another element (or part).</summary>
    public partial class Part : Element
    {
        private readonly List<LinkElementId> m_sources = new List<LinkElementId>();
        public ICollection<LinkElementId> GetSourceElementIds() => m_sources.ToList();

        /// <summary>Stand-in host: names the element this part was made from.</summary>
        public void AddSource(ElementId sourceId) => m_sources.Add(new LinkElementId(sourceId));
    }

    public partial class AnnotationSymbolType : FamilySymbol
    {
    }

    public enum DimensionStyleType
    {
        Linear = 0,
        Angular = 1,
        Radial = 2,
        ArcLength = 3,
        SpotElevation = 4,
        SpotCoordinate = 5,
        SpotSlope = 6,
        Diameter = 7,
        LinearFixed = 8,
        DiameterLinked = 9,
        Alignment = 10,
    }

    public partial class DimensionType : ElementType
    {
        public DimensionStyleType StyleType { get; set; }
    }

    public partial class Phase : Element
    {
    }

    public partial class PhaseArray : IEnumerable
    {
        private readonly List<Phase> m_items;
        internal PhaseArray(IEnumerable<Phase> items) { m_items = items.ToList(); }
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public Phase this[int index] => m_items[index];
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    public partial class Document
    {
        /// <summary>The phases of the project, in the order they were added.</summary>
        public PhaseArray Phases => new PhaseArray(AllElements().OfType<Phase>());
    }

    public static partial class ElementTransformUtils
    {
        public static void MoveElement(Document document, ElementId elementToMove, XYZ translation)
        {
            document.EnsureModifiable();
            // An id naming no element, or an element with no location, is passed over without
            // error, whereas Revit throws for an id that is not in the document.
            var element = document.GetElement(elementToMove);
            if (element is Viewport viewport) viewport.SetBoxCenter(viewport.GetBoxCenter() + translation);
            else if (element is ScheduleSheetInstance schedule) schedule.Point = schedule.Point + translation;
            else element?.Location?.Move(translation);
        }

        public static void RotateElement(Document document, ElementId elementToRotate, Line axis, double angle)
        {
            document.EnsureModifiable();
            var element = document.GetElement(elementToRotate);
            if (element?.Location != null)
            {
                element.Location.Rotate(axis, angle);
            }
            else if (element is ConnectorElement connector)
            {
                connector.CoordinateSystem = Transform.CreateRotationAtPoint(axis.Direction, angle, axis.Origin).Multiply(connector.CoordinateSystem);
            }
            else if (element?.BoundingBox != null)
            {
                var t = Transform.CreateRotationAtPoint(axis.Direction, angle, axis.Origin);
                element.BoundingBox.Transform = t.Multiply(element.BoundingBox.Transform);
            }
        }
    }

    public static partial class ParameterFilterUtilities
    {
        /// <summary>The model categories that allow bound parameters.</summary>
        public static ICollection<ElementId> GetAllFilterableCategories() =>
            Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>().Select(Categories.Get)
                .Where(c => c != null && c.AllowsBoundParameters && c.CategoryType == CategoryType.Model).Select(c => c.Id).Distinct().ToList();
    }

    public abstract partial class FilterNumericRuleEvaluator : IDisposable
    {
        public abstract bool Evaluate(double lhs, double rhs, double epsilon);
        public void Dispose() { }
    }

    public partial class FilterNumericEquals : FilterNumericRuleEvaluator
    {
        public override bool Evaluate(double lhs, double rhs, double epsilon) => Math.Abs(lhs - rhs) <= epsilon;
    }

    public partial class FilterNumericGreater : FilterNumericRuleEvaluator
    {
        public override bool Evaluate(double lhs, double rhs, double epsilon) => lhs - rhs > epsilon;
    }

    public partial class FilterNumericGreaterOrEqual : FilterNumericRuleEvaluator
    {
        public override bool Evaluate(double lhs, double rhs, double epsilon) => lhs - rhs >= -epsilon;
    }

    public partial class FilterNumericLess : FilterNumericRuleEvaluator
    {
        public override bool Evaluate(double lhs, double rhs, double epsilon) => rhs - lhs > epsilon;
    }

    public partial class FilterNumericLessOrEqual : FilterNumericRuleEvaluator
    {
        public override bool Evaluate(double lhs, double rhs, double epsilon) => rhs - lhs >= -epsilon;
    }

    public partial class FilterIntegerRule : FilterRule
    {
        private readonly FilterableValueProvider m_valueProvider;
        private readonly FilterNumericRuleEvaluator m_evaluator;

        public FilterIntegerRule(FilterableValueProvider valueProvider, FilterNumericRuleEvaluator evaluator, int ruleValue)
        {
            m_valueProvider = valueProvider; m_evaluator = evaluator; RuleValue = ruleValue;
        }

        public int RuleValue { get; set; }

        public override bool ElementPasses(Element element)
        {
            var parameter = m_valueProvider.ParameterOf(element);
            return parameter != null && parameter.StorageType == StorageType.Integer && m_evaluator.Evaluate(parameter.AsInteger(), RuleValue, 0);
        }
    }

    public partial class FilterElementIdRule : FilterRule
    {
        private readonly FilterableValueProvider m_valueProvider;
        private readonly FilterNumericRuleEvaluator m_evaluator;

        public FilterElementIdRule(FilterableValueProvider valueProvider, FilterNumericRuleEvaluator evaluator, ElementId ruleValue)
        {
            m_valueProvider = valueProvider; m_evaluator = evaluator; RuleValue = ruleValue;
        }

        public ElementId RuleValue { get; set; }

        public override bool ElementPasses(Element element)
        {
            var parameter = m_valueProvider.ParameterOf(element);
            return parameter != null && parameter.StorageType == StorageType.ElementId && m_evaluator.Evaluate(parameter.AsElementId().IntegerValue, RuleValue.IntegerValue, 0);
        }
    }

    /// <summary>Passes where the rule it wraps does not.</summary>
    public partial class FilterInverseRule : FilterRule
    {
        private readonly FilterRule m_rule;
        public FilterInverseRule(FilterRule innerRule) { m_rule = innerRule; }
        public FilterRule GetInnerRule() => m_rule;
        public override bool ElementPasses(Element element) => !m_rule.ElementPasses(element);
    }

    /// <summary>Passes for elements that have a shared parameter of the given name.</summary>
    public partial class SharedParameterApplicableRule : FilterRule
    {
        public SharedParameterApplicableRule(string parameterName) { ParameterName = parameterName; }
        public string ParameterName { get; set; }
        public override bool ElementPasses(Element element) => element.GetParameters(ParameterName).Any(p => p.IsShared);
    }

    public static partial class ParameterFilterRuleFactory
    {
        public static FilterRule CreateSharedParameterApplicableRule(string parameterName) => new SharedParameterApplicableRule(parameterName);
        public static FilterRule CreateEqualsRule(ElementId parameter, string value, bool caseSensitive) => Rule(parameter, new FilterStringEquals(), value, caseSensitive);
        public static FilterRule CreateNotEqualsRule(ElementId parameter, string value, bool caseSensitive) => new FilterInverseRule(CreateEqualsRule(parameter, value, caseSensitive));
        public static FilterRule CreateGreaterRule(ElementId parameter, string value, bool caseSensitive) => Rule(parameter, new FilterStringGreater(), value, caseSensitive);
        /// <summary>
        /// Built as the inverse of a less rule, so every element the less rule rejects passes and
        /// the string rule is reached through GetInnerRule; Revit builds a string rule with its own
        /// greater-or-equal evaluator instead.
        /// </summary>
        public static FilterRule CreateGreaterOrEqualRule(ElementId parameter, string value, bool caseSensitive) => new FilterInverseRule(CreateLessRule(parameter, value, caseSensitive));
        public static FilterRule CreateLessRule(ElementId parameter, string value, bool caseSensitive) => Rule(parameter, new FilterStringLess(), value, caseSensitive);
        /// <summary>
        /// Likewise the inverse of a greater rule, where Revit uses a string rule with a
        /// less-or-equal evaluator.
        /// </summary>
        public static FilterRule CreateLessOrEqualRule(ElementId parameter, string value, bool caseSensitive) => new FilterInverseRule(CreateGreaterRule(parameter, value, caseSensitive));
        public static FilterRule CreateContainsRule(ElementId parameter, string value, bool caseSensitive) => Rule(parameter, new FilterStringContains(), value, caseSensitive);
        public static FilterRule CreateNotContainsRule(ElementId parameter, string value, bool caseSensitive) => new FilterInverseRule(CreateContainsRule(parameter, value, caseSensitive));
        public static FilterRule CreateBeginsWithRule(ElementId parameter, string value, bool caseSensitive) => Rule(parameter, new FilterStringBeginsWith(), value, caseSensitive);
        public static FilterRule CreateNotBeginsWithRule(ElementId parameter, string value, bool caseSensitive) => new FilterInverseRule(CreateBeginsWithRule(parameter, value, caseSensitive));
        public static FilterRule CreateEndsWithRule(ElementId parameter, string value, bool caseSensitive) => Rule(parameter, new FilterStringEndsWith(), value, caseSensitive);
        public static FilterRule CreateNotEndsWithRule(ElementId parameter, string value, bool caseSensitive) => new FilterInverseRule(CreateEndsWithRule(parameter, value, caseSensitive));

        private static FilterRule Rule(ElementId parameter, FilterStringRuleEvaluator evaluator, string value, bool caseSensitive) =>
            new FilterStringRule(new ParameterValueProvider(parameter), evaluator, value, caseSensitive);
    }

    public partial class DefinitionGroups
    {
        [IndexerName("Group")]
        public DefinitionGroup this[string name] => get_Item(name);
    }

    public partial class Categories
    {
        [IndexerName("Category")]
        public Category this[BuiltInCategory categoryId] => get_Item(categoryId);
    }

    public partial class Definitions
    {
        [IndexerName("Definition")]
        public Definition this[string name] => get_Item(name);
    }

    public partial class BindingMap
    {
        [IndexerName("Binding")]
        public Binding this[Definition key] => get_Item(key);
    }
}
