// Stand-in for the Revit API (RevitAPI.dll): view types, sheets, viewports, schedules and view family types,
// written from the calls Galritra.Revit makes. Every view created is an element in the document's store.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ViewFamily
    {
        Invalid = 101,
        ThreeDimensional = 102,
        Walkthrough = 103,
        ImageView = 104,
        Schedule = 105,
        CostReport = 106,
        LoadsReport = 107,
        PressureLossReport = 108,
        PanelSchedule = 109,
        GraphicalColumnSchedule = 110,
        StructuralPlan = 111,
        Elevation = 112,
        Section = 113,
        Detail = 114,
        FloorPlan = 115,
        CeilingPlan = 116,
        AreaPlan = 117,
        Drafting = 118,
        Sheet = 119,
        Legend = 120,
        ProjectBrowser = 121,
        SystemBrowser = 122,
    }

    public enum ViewDetailLevel
    {
        Undefined = 0,
        Coarse = 1,
        Medium = 2,
        Fine = 3,
    }

    public enum ViewDiscipline
    {
        Architectural = 1,
        Structural = 2,
        Mechanical = 4,
        Electrical = 8,
        Plumbing = 16,
        Coordination = 4095,
    }

    public partial class ViewFamilyType : ElementType
    {
        public ViewFamily ViewFamily { get; set; }
        public ElementId DefaultTemplateId { get; set; } = ElementId.InvalidElementId;
    }

    /// <summary>The view's store-side state: crop box, template, detail level, filters and hidden elements.</summary>
    public partial class View
    {
        private readonly List<ElementId> m_filters = new List<ElementId>();
        private readonly Dictionary<ElementId, bool> m_filterVisibility = new Dictionary<ElementId, bool>();
        private readonly HashSet<ElementId> m_hiddenCategories = new HashSet<ElementId>();
        private readonly HashSet<ElementId> m_hiddenElements = new HashSet<ElementId>();

        public BoundingBoxXYZ CropBox { get; set; } = new BoundingBoxXYZ();
        public bool CropBoxActive { get; set; }
        public bool CropBoxVisible { get; set; } = true;
        public ElementId ViewTemplateId { get; set; } = ElementId.InvalidElementId;
        public ViewDetailLevel DetailLevel { get; set; } = ViewDetailLevel.Coarse;
        public ViewDiscipline Discipline { get; set; } = ViewDiscipline.Coordination;
        public ElementId GenLevelId => LevelId;

        public ICollection<ElementId> GetFilters() => m_filters.ToList();

        public void AddFilter(ElementId filterElementId)
        {
            if (!m_filters.Contains(filterElementId)) m_filters.Add(filterElementId);
            m_filterVisibility[filterElementId] = true;
        }

        public void RemoveFilter(ElementId filterElementId) { m_filters.Remove(filterElementId); m_filterVisibility.Remove(filterElementId); }
        public void SetFilterVisibility(ElementId filterElementId, bool visibility)
        {
            if (!m_filters.Contains(filterElementId)) m_filters.Add(filterElementId);
            m_filterVisibility[filterElementId] = visibility;
        }
        public bool GetFilterVisibility(ElementId filterElementId) => m_filterVisibility.TryGetValue(filterElementId, out bool v) && v;
        public bool IsFilterApplied(ElementId filterElementId) => m_filters.Contains(filterElementId);

        public bool GetCategoryHidden(ElementId categoryId) => m_hiddenCategories.Contains(categoryId);
        public void SetCategoryHidden(ElementId categoryId, bool hide) { if (hide) m_hiddenCategories.Add(categoryId); else m_hiddenCategories.Remove(categoryId); }
        public void HideElements(ICollection<ElementId> elementIds) { foreach (var id in elementIds) m_hiddenElements.Add(id); }
        public void UnhideElements(ICollection<ElementId> elementIds) { foreach (var id in elementIds) m_hiddenElements.Remove(id); }
        public bool IsElementHidden(ElementId elementId) => m_hiddenElements.Contains(elementId);

        /// <summary>Stand-in host: the built-in parameters every view of the host carries.</summary>
        internal void AddViewParameters()
        {
            void Add(string name, string spec, BuiltInParameter builtIn)
            {
                if (get_Parameter(builtIn) == null) AddParameter(new Parameter(new InternalDefinition(name, new ForgeTypeId(spec), builtIn)));
            }
            Add("Title on Sheet", "revit.spec.string:Text", BuiltInParameter.VIEWER_TITLE);
            Add("Crop Region Visible", "revit.spec.int:Integer", BuiltInParameter.VIEWER_MODEL_CLIP_BOX_ACTIVE);
            Add("Far Clip Offset", "revit.spec:Length", BuiltInParameter.VIEWER_BOUND_OFFSET_FAR);
            Add("Underlay", "revit.spec.reference:ElementId", BuiltInParameter.VIEWER_UNDERLAY_ID_PARAM);
            Add("Scope Box", "revit.spec.reference:ElementId", BuiltInParameter.VIEWER_VOLUME_OF_INTEREST_CROP);
            Add("Phase", "revit.spec.reference:ElementId", BuiltInParameter.VIEW_PHASE);
            Add("View Template", "revit.spec.reference:ElementId", BuiltInParameter.VIEW_TEMPLATE);
        }

        /// <summary>Stand-in host: puts a new view of the given kind into the document, named after its type and number.</summary>
        internal static T AddView<T>(Document document, T view, ElementId viewFamilyTypeId) where T : View
        {
            document.EnsureModifiable();
            var type = document.GetElement(viewFamilyTypeId) as ViewFamilyType;
            view.TypeId = viewFamilyTypeId;
            if (type != null) view.ViewTemplateId = type.DefaultTemplateId;
            document.AddElement(view);
            view.AddViewParameters();
            if (string.IsNullOrEmpty(view.Name))
            {
                // New views are named after the type name, or after the view type when the id
                // names no ViewFamilyType, plus the element id, as in "Floor Plan 42"; Revit's
                // ViewPlan.Create names a plan after its level instead.
                view.Name = (type?.Name ?? view.ViewType.ToString()) + " " + view.Id.IntegerValue;
            }
            return view;
        }
    }

    public partial class ViewPlan : View
    {
        public static ViewPlan Create(Document document, ElementId viewFamilyTypeId, ElementId levelId)
        {
            // Any id is accepted here: one that is not a plan ViewFamilyType gives a floor plan,
            // and the level is not checked, where Revit throws ArgumentException for an unsuitable
            // type or level.
            var type = document.GetElement(viewFamilyTypeId) as ViewFamilyType;
            var view = new ViewPlan
            {
                LevelId = levelId,
                ViewType = type?.ViewFamily == ViewFamily.CeilingPlan ? ViewType.CeilingPlan
                    : type?.ViewFamily == ViewFamily.StructuralPlan ? ViewType.EngineeringPlan : ViewType.FloorPlan,
            };
            return AddView(document, view, viewFamilyTypeId);
        }
    }

    public partial class ViewSection : View
    {
        public static ViewSection CreateSection(Document document, ElementId viewFamilyTypeId, BoundingBoxXYZ sectionBox)
            => Create(document, viewFamilyTypeId, sectionBox, ViewType.Section);

        public static ViewSection CreateDetail(Document document, ElementId viewFamilyTypeId, BoundingBoxXYZ sectionBox)
            => Create(document, viewFamilyTypeId, sectionBox, ViewType.Detail);

        /// <summary>
        /// The type id is not checked against section or detail families, where Revit throws
        /// ArgumentException for a mismatched type.
        /// </summary>
        private static ViewSection Create(Document document, ElementId viewFamilyTypeId, BoundingBoxXYZ sectionBox, ViewType viewType)
        {
            // The section looks along the box's -Z, with the box's Y up and X right.
            var t = sectionBox.Transform ?? Transform.Identity;
            var view = new ViewSection
            {
                ViewType = viewType,
                CropBox = sectionBox,
                CropBoxActive = true,
                Origin = t.Origin,
                RightDirection = t.BasisX,
                UpDirection = t.BasisY,
                ViewDirection = t.BasisZ,
            };
            return AddView(document, view, viewFamilyTypeId);
        }
    }

    public partial class View3D : View
    {
        public bool IsPerspective { get; set; }
        public bool IsSectionBoxActive { get; set; }
        private BoundingBoxXYZ m_sectionBox;

        /// <summary>
        /// The type id is not checked to be a 3D view family type, where Revit throws
        /// ArgumentException.
        /// </summary>
        public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId)
        {
            var view = new View3D
            {
                ViewType = ViewType.ThreeD,
                ViewDirection = new XYZ(-1, 1, -1).Normalize(),
            };
            return AddView(document, view, viewFamilyTypeId);
        }

        public BoundingBoxXYZ GetSectionBox() => m_sectionBox;
        public void SetSectionBox(BoundingBoxXYZ boundingBoxXYZ) { m_sectionBox = boundingBoxXYZ; IsSectionBoxActive = boundingBoxXYZ != null; }
    }

    public partial class ViewDrafting : View
    {
    }

    public partial class ViewSheet : View
    {
        private readonly List<ElementId> m_viewports = new List<ElementId>();

        public string SheetNumber { get; set; } = string.Empty;
        public ElementId TitleBlockId { get; private set; } = ElementId.InvalidElementId;

        /// <summary>A new sheet with the next free number and an instance of the title block (none when invalid).</summary>
        public static ViewSheet Create(Document document, ElementId titleBlockTypeId)
        {
            document.EnsureModifiable();
            var numbers = new HashSet<string>(new FilteredElementCollector(document).OfClass(typeof(ViewSheet)).Cast<ViewSheet>().Select(s => s.SheetNumber));
            var next = 1;
            while (numbers.Contains("A" + next.ToString("000"))) next++;
            var sheet = new ViewSheet { ViewType = ViewType.DrawingSheet, SheetNumber = "A" + next.ToString("000"), Name = "Unnamed", Scale = 1 };
            document.AddElement(sheet);
            if (titleBlockTypeId != null && titleBlockTypeId != ElementId.InvalidElementId && document.GetElement(titleBlockTypeId) is FamilySymbol symbol)
            {
                var titleBlock = new FamilyInstance { Symbol = symbol, TypeId = symbol.Id, Category = symbol.Category, OwnerViewId = sheet.Id, Name = symbol.Name };
                document.AddElement(titleBlock);
                sheet.TitleBlockId = titleBlock.Id;
            }
            return sheet;
        }

        public ICollection<ElementId> GetAllViewports() => m_viewports.Where(id => Document.GetElement(id) != null).ToList();
        public ISet<ElementId> GetAllPlacedViews() => new HashSet<ElementId>(GetAllViewports().Select(id => ((Viewport)Document.GetElement(id)).ViewId));
        internal void AddViewport(ElementId id) => m_viewports.Add(id);
    }

    public partial class Viewport : Element
    {
        private XYZ m_center = XYZ.Zero;

        public ElementId SheetId { get; private set; }
        public ElementId ViewId { get; private set; }

        /// <summary>A view can go on a sheet once, and not onto another sheet; schedules and sheets go by other means.</summary>
        public static bool CanAddViewToSheet(Document document, ElementId viewSheetId, ElementId viewId)
        {
            if (!(document.GetElement(viewSheetId) is ViewSheet) || !(document.GetElement(viewId) is View view)) return false;
            if (view is ViewSheet || view is ViewSchedule || view.IsTemplate) return false;
            return !new FilteredElementCollector(document).OfClass(typeof(Viewport)).Cast<Viewport>().Any(v => v.ViewId == viewId && view.ViewType != ViewType.Legend);
        }

        public static Viewport Create(Document document, ElementId viewSheetId, ElementId viewId, XYZ point)
        {
            document.EnsureModifiable();
            if (!CanAddViewToSheet(document, viewSheetId, viewId)) throw new Exceptions.ArgumentException("The view cannot be added to the sheet.");
            var viewport = new Viewport { SheetId = viewSheetId, ViewId = viewId, m_center = point, OwnerViewId = viewSheetId };
            document.AddElement(viewport);
            ((ViewSheet)document.GetElement(viewSheetId)).AddViewport(viewport.Id);
            return viewport;
        }

        public XYZ GetBoxCenter() => m_center;
        public void SetBoxCenter(XYZ newCenterPoint) => m_center = newCenterPoint;

        /// <summary>The box of the view's crop region at the view's scale, about the box centre.</summary>
        public Outline GetBoxOutline()
        {
            var view = Document.GetElement(ViewId) as View;
            var box = view?.CropBox;
            var scale = Math.Max(1, view?.Scale ?? 1);
            var half = box == null ? XYZ.Zero : new XYZ((box.Max.X - box.Min.X) / scale / 2, (box.Max.Y - box.Min.Y) / scale / 2, 0);
            return new Outline(m_center - half, m_center + half);
        }
    }

    public partial class Outline
    {
        public Outline(XYZ minimumPoint, XYZ maximumPoint) { MinimumPoint = minimumPoint; MaximumPoint = maximumPoint; }
        public XYZ MinimumPoint { get; set; }
        public XYZ MaximumPoint { get; set; }
    }

    public partial class ScheduleSheetInstance : Element
    {
        public ElementId ScheduleId { get; private set; }
        public XYZ Point { get; set; }

        public static ScheduleSheetInstance Create(Document document, ElementId viewSheetId, ElementId scheduleId, XYZ origin)
        {
            document.EnsureModifiable();
            // Neither the sheet nor the schedule id is checked, so any element id gives an
            // instance; Revit throws ArgumentException when scheduleId is not a schedule that can
            // go on a sheet.
            var instance = new ScheduleSheetInstance { ScheduleId = scheduleId, Point = origin, OwnerViewId = viewSheetId };
            return document.AddElement(instance);
        }
    }
}
