/*
 * Defines the settings and working data for laying out views and sheets. A DocumentationLayout
 * owns a ViewLayout of keyed view definitions, a SheetLayout of sheets, and keyed schedule and
 * legend collections, and Newtonsoft saves it to JSON while skipping JsonIgnore members. Each
 * sheet is a 4 by 4 grid of slots identified by Code, and the Contains methods search that grid
 * from layout to sheet to slot. CloneValues methods copy nested references, rows and slots so
 * edits to a copy stay off the original, though some members remain shared. RvtReference ties
 * settings to Revit elements by id, unique id and name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace RalneFen.Definitions
{
    /// <summary>
    /// Width and height record with optional nested section sizes. The constructor zeroes the size
    /// fields and gives MultiSections an empty list, but WallSections stays null until assigned,
    /// and ViewWidth, ViewHeight and both ids stay at 0.
    /// </summary>
    [Serializable]
    public class CellSize
    {
        public CellSize()
        {
            Name = string.Empty;

            Width = 0;
            Height = 0;

            FixedWidth = 0;
            FixedHeight = 0;
            Margin = 0;

            MultiSections = new List<CellSize>();
        }
        public string Name { get; set; }
        public List<CellSize> MultiSections { get; set; }
        public List<CellSize> WallSections { get; set; }

        public int ViewId { get; set; }
        public int ViewPortId { get; set; }

        public double Width { get; set; }
        public double FixedWidth { get; set; }
        public double ViewWidth { get; set; }

        public double Height { get; set; }
        public double FixedHeight { get; set; }
        public double ViewHeight { get; set; }

        public double Margin { get; set; }

        public string ElementKey { get; set; }
        public string BoundingBoxText { get; set; }
        public object MainElement { get; set; }
    }

    /// <summary>
    /// Event data carrying a single lock flag.
    /// </summary>
    public class LockButtonEventArgs : EventArgs
    {
        public bool IsLocked { get; set; }
    }

    /// <summary>
    /// Only members without JsonIgnore are saved; the element type, selections and
    /// RalneFenSelections must be rebuilt after loading.
    /// </summary>
    public class DocumentationLayout
    {
        //Serializable setting
        public string Code { get; set; }
        public string LayoutName { get; set; }

        public DocumentationProcedureType ProcedureType { get; set; }

        [JsonIgnore]
        public DocumentationElementType ElementType { get; set; }

        public bool NoSheets { get; set; }

        public bool CheckDeleteRemovedViews { get; set; }
        public bool CheckOverwriteChangedViews { get; set; }

        public ViewLayout ViewLayout { get; set; }
        public ScheduleDefinitionCollection ScheduleDefinitions { get; set; }

        public LegendDefinitionCollection LegendDefintions { get; set; }


        public SheetLayout SheetLayout { get; set; }

        [JsonIgnore]
        public List<RvtReference> SelectedElements { get; set; }

        [JsonIgnore]
        public List<RvtReference> SelectedLevels { get; set; }

        [JsonIgnore]
        public List<RvtReference> SelectedViews { get; set; }

        [JsonIgnore]
        public Dictionary<string, string> RalneFenSelections { get; set; }


        /// <summary>
        /// Each new layout gets a fresh Guid Code; on JSON load the serializer sets the saved Code
        /// over it afterwards. NoSheets and both view checks start on. SelectedElements,
        /// SelectedLevels, SelectedViews and ElementType are not set here and stay null.
        /// </summary>
        public DocumentationLayout()
        {
            Code = Guid.NewGuid().ToString();

            ViewLayout = new ViewLayout();

            SheetLayout = new SheetLayout();

            ScheduleDefinitions = new ScheduleDefinitionCollection();

            LegendDefintions = new LegendDefinitionCollection();

            NoSheets = true;

            CheckDeleteRemovedViews = true;
            CheckOverwriteChangedViews = true;

            RalneFenSelections = new Dictionary<string, string>();
        }
    }
    /// <summary>
    /// Plain carrier of an element's orientation vectors, location and mirror or flip state. Its
    /// bounding box and transform members are typed object and are not interpreted here.
    /// </summary>
    public class ElementInfoforView
    {
        public XYZInfo Direction { get; set; }
        public XYZInfo FacingOrientation { get; set; }
        public XYZInfo HandOrientation { get; set; }
        public XYZInfo ZOrientation { get; set; }
        public XYZInfo Location { get; set; }
        public bool Mirrored { get; set; }
        public bool Flipped { get; set; }
        public int Correction { get; set; }
        public object BoundingBox { get; set; }
        public object RealBoundingBox { get; set; }
        public object Transform { get; set; }
        public DocumentationElementType ElementType { get; set; }

    }
    public class LegendDefinition
    {
        public string Code { get; set; }
        public RvtReference Legend { get; set; }
        public RvtReference ViewPort { get; set; }

        /// <summary>
        /// Shows the linked legend's name, or falls back to Code when no legend is linked.
        /// </summary>
        public override string ToString()
        {
            if (Legend == null)
            {
                return Code;
            }
            else
            {
                return Legend.Name;
            }
        }
    }
    public class LegendDefinitionCollection : System.Collections.ObjectModel.KeyedCollection<string, LegendDefinition>
    {
        /// <summary>
        /// Items are keyed by Code. Adding a second item with the same Code throws
        /// ArgumentException, and changing Code after insertion does not update the lookup.
        /// </summary>
        protected override string GetKeyForItem(LegendDefinition item)
        {
            return item.Code;
        }
    }

    public class NameSyntax
    {
        public string QualifiedName
        {
            get
            {
                return m_qualifiedName;
            }
            set { m_qualifiedName = value; }
        }

        public List<NameSyntaxItem> SyntaxItems { get; set; }

        private string m_qualifiedName = string.Empty;

        public NameSyntax()
        {
            m_qualifiedName = string.Empty;

            SyntaxItems = new List<NameSyntaxItem>();
        }
        /// <summary>
        /// MemberwiseClone copies QualifiedName. SyntaxItems is then replaced with a new list of
        /// cloned items, so editing the copy's items leaves the original intact. SyntaxItems must
        /// not be null here.
        /// </summary>
        public NameSyntax CloneValues()
        {
            NameSyntax returnValue = base.MemberwiseClone() as NameSyntax;
            returnValue.SyntaxItems = new List<NameSyntaxItem>();
            foreach (var item in this.SyntaxItems)
            {
                returnValue.SyntaxItems.Add(item.CloneValues());
            }
            return returnValue;
        }
    }
    public class NameSyntaxItem
    {
        public string Type { get; set; }
        public string Value { get; set; }
        public string Key { get; set; }
        /// <summary>
        /// All three members are strings, so a memberwise copy is already independent of the
        /// original.
        /// </summary>
        internal NameSyntaxItem CloneValues()
        {
            return base.MemberwiseClone() as NameSyntaxItem;
        }
    }



    /// <summary>
    /// Points at a model element by Id, UniqueId and Name and may hold the live object. Id and
    /// RvtObject are JsonIgnore, so a reference loaded from JSON has Id -1 (from the default
    /// constructor) and no object, while UniqueId, Name, ParentName, ObjectType and Description are
    /// kept.
    /// </summary>
    [Serializable]
    public class RvtReference : Object
    {
        [JsonIgnore]
        public int Id { get; set; } // Revit Element.Id
        public string UniqueId { get; set; }
        public string Name { get; set; }

        public string ParentName { get; set; }

        public string ObjectType { get; set; }
        [JsonIgnore]
        private object m_rvtObject;
        [JsonIgnore]
        public object RvtObject
        {
            get
            {
                return m_rvtObject;
            }
            set { m_rvtObject = value; }
        }
        //This is used for the combobox in the Material Selection to show a Description rather than the class name
        public string Description { get; set; }
        /// <summary>
        /// This is the only constructor that sets Id to -1 and Name to empty. The others leave
        /// unset members at their defaults: Id is 0 for the two name-based ones, and Name is null
        /// for RvtReference(int).
        /// </summary>
        public RvtReference()
        {
            Id = -1;
            Name = "";
            ObjectType = null;
            RvtObject = null;
        }

        public RvtReference(int id)
        {
            Id = id;
        }

        /// <summary>
        /// ObjectType is the runtime type name of rvtObject, so rvtObject must not be null here or
        /// in the next two constructors.
        /// </summary>
        public RvtReference(int id, string name, object rvtObject)
        {
            Id = id;
            Name = name;
            m_rvtObject = rvtObject;
            ObjectType = rvtObject.GetType().ToString();
        }

        public RvtReference(int id, string uniqueId, string name, object rvtObject)
        {
            Id = id;
            Name = name;
            UniqueId = uniqueId;
            m_rvtObject = rvtObject;
            ObjectType = rvtObject.GetType().ToString();
        }
        public RvtReference(int id, string uniqueId, string name, string parentName, object rvtObject)
        {
            Id = id;
            Name = name;
            ParentName = parentName;
            UniqueId = uniqueId;
            m_rvtObject = rvtObject;
            ObjectType = rvtObject.GetType().ToString();
        }
        public RvtReference(string name, Type objectType)
        {
            Name = name;
            ObjectType = objectType.ToString();
        }
        public RvtReference(string name, string objectType)
        {
            Name = name;
            ObjectType = objectType;
        }

        /// <summary>
        /// Prefers a non-empty Description, otherwise returns Name, which may be null.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(Description))
            {
                return Description;
            }
            return Name;
        }

        /// <summary>
        /// Shallow copy: the clone shares the same RvtObject instance.
        /// </summary>
        public RvtReference CloneValues()
        {
            return MemberwiseClone() as RvtReference;
        }
    }
    public class ScheduleDefinition
    {
        public string Code { get; set; }
        public RvtReference Schedule { get; set; }
        public string FilterParameterName { get; set; }
        public string ColumnsWidth { get; set; }
        public string ScheduleFilterType { get; set; }

        public override string ToString()
        {
            if (Schedule == null)
            {
                return Code;
            }
            else
            {
                return Schedule.Name;
            }
        }
        /// <summary>
        /// New schedule definitions default to a "Contains" filter type; Code starts null and
        /// ToString then returns null.
        /// </summary>
        public ScheduleDefinition()
        {
            ScheduleFilterType = "Contains";
        }
    }
    public class ScheduleDefinitionCollection : System.Collections.ObjectModel.KeyedCollection<string, ScheduleDefinition>
    {
        /// <summary>
        /// Follows the same Code keying rules as LegendDefinitionCollection.
        /// </summary>
        protected override string GetKeyForItem(ScheduleDefinition item)
        {
            return item.Code;
        }
    }
    public class SheetDefinition
    {
        public string Title { get; set; }
        public string Code { get; set; }
        public RvtReference TitleBlock { get; set; }

        public double SheetMargin { get; set; } = 10;
        
        public bool FixedColumns { get; set; }

        public bool FixedRowMarginLeft { get; set; }
        public bool FixedRowMarginTop { get; set; }
        public double ViewOffsetHorizontal { get; set; }
        public Dictionary<string, NameSyntaxItem> ExtraSheetParameters { get; set; }

        public Dictionary<int, SheetRow> SheetRows { get; set; }

        public SheetDefinition()
        {
            Code = Guid.NewGuid().ToString();
            FixedColumns = false;
            FixedRowMarginLeft = false;
            FixedRowMarginTop = false;
            SheetMargin = 10;
            // Pre-fills rows 1 to 4, each with four empty slots also keyed from 1, giving a 4 by 4
            // grid of 16 slots.
            SheetRows = new Dictionary<int, SheetRow>() { { 1, new SheetRow() }, { 2, new SheetRow() }, { 3, new SheetRow() }, { 4, new SheetRow() } };
            ExtraSheetParameters = new Dictionary<string, NameSyntaxItem>();
        }
        /// <summary>
        /// Returns true when any slot in any row has exactly this Code (ordinal, case-sensitive)
        /// and a ProjectionName other than the text of Projections.MultiPlaceHolder; the search
        /// stops at the first match. A null or empty code, or no rows, gives false. ProjectionName
        /// is JsonIgnore, so it is null after loading, and such a slot then matches on Code alone.
        /// </summary>
        public bool ContainsViewDefinitionCode(string viewDefCode)
        {
            bool returnValue = false;
            if (string.IsNullOrEmpty(viewDefCode) || SheetRows == null || SheetRows.Count.Equals(0))
            {
                return returnValue;
            }

            foreach (var item in SheetRows.Values)
            {
                if (item.RowItems.Any(item2 => (item2.Value.Code != null && item2.Value.Code.Equals(viewDefCode) && item2.Value.ProjectionName !=Projections.MultiPlaceHolder.ToString())))
                {
                    returnValue = true;
                    break;
                }
            }

            return returnValue;
        }
        /// <summary>
        /// Resets every slot through SheetRowItem.Clear but keeps the rows, slot keys and row
        /// margins.
        /// </summary>
        public void ClearViews()
        {
            foreach (var sheetRow in SheetRows.Values)
            {
                sheetRow.ClearItemData();
            }
        }

        /// <summary>
        /// TitleBlock and the rows are deep-copied, and null rows are left out of the copy.
        /// ExtraSheetParameters gets a new dictionary, but its NameSyntaxItem values are the same
        /// instances as the original's, so editing one edits both.
        /// </summary>
        public SheetDefinition CloneValues()
        {
            SheetDefinition returnValue = MemberwiseClone() as SheetDefinition;
            if (TitleBlock != null)
            {
                returnValue.TitleBlock = TitleBlock.CloneValues();
            }
            if (SheetRows != null)
            {
                returnValue.SheetRows = new Dictionary<int, SheetRow>();
                foreach (var item in SheetRows)
                {
                    if (item.Value != null)
                    {
                        returnValue.SheetRows.Add(item.Key, item.Value.CloneValues());
                    }

                }
            }
            if (ExtraSheetParameters != null)
            {
                returnValue.ExtraSheetParameters = new Dictionary<string, NameSyntaxItem>();
                foreach (var item in ExtraSheetParameters)
                {
                    returnValue.ExtraSheetParameters.Add(item.Key, item.Value);
                }
            }

            return returnValue;
        }
    }
    /// <summary>
    /// Holds sheet numbering, margins, offsets and name settings plus the list of sheets. Sheets
    /// starts empty, while SheetNameSyntax and both suffix items stay null until set.
    /// </summary>
    public class SheetLayout
    {
        public string NumberPrefix { get; set; }
        public string FirstNumber { get; set; }
        public bool HasMultipleElements { get; set; }
        public bool HasWallPlaceHolder { get; set; }
        public bool OverwriteChangedElements { get; set; }
        public bool RemoveDeletedElements { get; set; }
        public double MarginTop { get; set; }
        
        public double MarginLeft { get; set; }
        public double ViewOffsetHorizontal { get; set; }
        public double ViewOffsetVertical { get; set; }
        public double ViewSetOffsetHorizontal { get; set; }
        public double ViewSetOffsetVertical { get; set; }
        public double TitleBlockWidth { get; set; }
        public double TitleBlockHeight { get; set; }
        public string NameSuffix1Parameter { get; set; }
        public string NameSuffix2Parameter { get; set; }
        public NameSyntaxItem NameSuffix1NameSyntaxItem { get; set; }
        public NameSyntaxItem NameSuffix2NameSyntaxItem { get; set; }
        public double BBBottomOffset { get; set; }
        public double BBSideOffset { get; set; }
        public double BBTopOffset { get; set; }
        public NameSyntax SheetNameSyntax { get; set; }
        public List<SheetDefinition> Sheets { get; set; }


        public SheetLayout()
        {
            HasMultipleElements = false;
            OverwriteChangedElements = false;
            RemoveDeletedElements = false;
            MarginTop = 0;
            MarginLeft = 0;
            BBBottomOffset = 0;
            BBSideOffset = 0;
            BBTopOffset = 0;
            ViewOffsetHorizontal = 0;
            ViewSetOffsetHorizontal = 0;
            ViewSetOffsetVertical = 0;
            Sheets = new List<SheetDefinition>();
            
        }

        /// <summary>
        /// Asks each sheet in list order and stops at the first whose grid holds the code, with the
        /// same placeholder exclusion. An empty code or no sheets gives false.
        /// </summary>
        public bool ContainsViewDefinition(string viewDefCode)
        {
            bool returnValue = false; ;
            if (string.IsNullOrEmpty(viewDefCode) || Sheets == null || Sheets.Count.Equals(0))
            {

                return returnValue;
            }
            foreach (SheetDefinition item in Sheets)
            {
                if (item.ContainsViewDefinitionCode(viewDefCode) == true)
                {
                    returnValue = true;
                    break;
                }
            }
            return returnValue;
        }
    }
    /// <summary>
    /// A row of four slots keyed 1 to 4, with its own margins and a centering flag.
    /// </summary>
    public class SheetRow
    {
        public double TopMargin { get; set; }
        public double LeftMargin { get; set; }
        public bool IsCentered { get; set; }
        public Dictionary<int, SheetRowItem> RowItems { get; set; }
        public SheetRow()
        {
            RowItems = new Dictionary<int, SheetRowItem>();
            RowItems.Add(1, new SheetRowItem());
            RowItems.Add(2, new SheetRowItem());
            RowItems.Add(3, new SheetRowItem());
            RowItems.Add(4, new SheetRowItem());
        }
        public void ClearItemData()
        {
            foreach (var item in RowItems)
            {
                item.Value.Clear();
            }
        }
        /// <summary>
        /// Copies margins and flags, then rebuilds RowItems with cloned slots; a null slot is left
        /// out of the copy, so the copy can hold fewer than four.
        /// </summary>
        public SheetRow CloneValues()
        {
            SheetRow returnValue = MemberwiseClone() as SheetRow;
            if (RowItems != null)
            {
                returnValue.RowItems = new Dictionary<int, SheetRowItem>();
                foreach (var item in RowItems)
                {
                    if (item.Value != null)
                    {
                        returnValue.RowItems.Add(item.Key, item.Value.CloneValues());
                    }

                }
            }
            return returnValue;
        }
    }
    public class SheetRowItem
    {
        //Serializable Settings
        //Code is used with a standard Guid string
        public string Code { get; set; }
        /// <summary>
        /// ItemType, Rotation, X and Y are saved to JSON along with Code; ProjectionName,
        /// Projections, ViewFamilyTypeName and FixedPosition are not.
        /// </summary>
        public SheetItemType ItemType { get; set; }

        [JsonIgnore]
        public string ProjectionName { get; set; }

        [JsonIgnore]
        public Projections Projections { get; set; }

        [JsonIgnore]
        public string ViewFamilyTypeName { get; set; }
        public ViewRotation Rotation { get; set; }

        [JsonIgnore]
        public bool FixedPosition { get; set; }

        public double X { get; set; }
        public double Y { get; set; }
        public SheetRowItem()
        {
            Clear();
        }
        /// <summary>
        /// Returns the slot to the state of a new item: no Code, SheetItemType.Invalid, no
        /// projection name, no rotation, and X and Y of -99999. Projections and FixedPosition are
        /// not reset.
        /// </summary>
        public void Clear()
        {
            Code = null;
            ItemType = SheetItemType.Invalid;

            ProjectionName = null;
            ViewFamilyTypeName = null;
            Rotation = ViewRotation.None;
            X = -99999;
            Y = -99999;

        }
        public SheetRowItem CloneValues()
        {
            return MemberwiseClone() as SheetRowItem;
        }
    }
    /// <summary>
    /// Working record for one placed view: its source, ids, name, size and far clip, plus a list of
    /// nested section views.
    /// </summary>
    public class ViewDataforSheet
    {
        public object Source { get; set; }       
        public string SourceType { get; set; }
        public int ViewId { get; set; }
        public string ViewCode { get; set; }
        public string ViewName { get; set; }       
        public int ViewPortId { get; set; }
        public double ViewWidth { get; set; }        
        public double ViewHeight { get; set; }
        public bool MultipleSections { get; set; }
        public double FarClip { get; set; }

        public List<ViewDataforSheet> MultipleSectionViews { get; set; }
        public bool IsRoomBoundingView { get; set; }

        public object MainElement { get; set; }
        public string ElementKey { get; set; }
        public string BoundingBoxText { get; set; }

    }
    /// <summary>
    /// Settings for creating one kind of view, keyed by Code in ViewDefinitionCollection.
    /// MinimalWallLength defaults to 500 and SectionOffset to 25. ViewTemplate and
    /// ViewToCreateDependentOff are not saved to JSON.
    /// </summary>
    public class ViewDefinition
    {
        public string Code { get; set; }
        
        public RvtReference ViewFamilyType { get; set; }        
        [JsonIgnore]
        public RvtReference ViewTemplate { get; set; }

        public RvtReference ViewPort { get; set; }

        public Projections Projections { get; set; }

        public int MinimalWallLength { get; set; } = 500;
        
        public int SectionOffset { get; set; } = 25;

        public bool LinkViewTemplate { get; set; }
        public int ViewFamilyInt { get; set; }
        public RvtReference Level { get; set; }

        public bool CutType { get; set; }
        public bool IsElementOnly { get; set; }
        public double FarClip
        {
            get; set;
        }
        public bool SetCropBox
        {
            get; set;
        }
        public bool CropBoxVisible
        {
            get; set;
        }
        public bool AnnotationCrop
        {
            get; set;
        }
        public RvtReference ViewUnderlayBottom { get; set; }
        public RvtReference ViewUnderlayTop { get; set; }
        [JsonIgnore]
        public RvtReference ViewToCreateDependentOff { get; set; }
        /// <summary>
        /// Deep-copies each of the six RvtReference members that is set, though each copy still
        /// shares its RvtObject. ViewToCreateDependentOff is copied by reference.
        /// </summary>
        public ViewDefinition CloneValues()
        {
            ViewDefinition returnValue = MemberwiseClone() as ViewDefinition;
            if (ViewFamilyType != null)
            {
                returnValue.ViewFamilyType = ViewFamilyType.CloneValues();
            }
            if (ViewTemplate != null)
            {
                returnValue.ViewTemplate = ViewTemplate.CloneValues();
            }
            if (ViewPort != null)
            {
                returnValue.ViewPort = ViewPort.CloneValues();
            }
            if (Level != null)
            {
                returnValue.Level = Level.CloneValues();
            }
            if (ViewUnderlayBottom != null)
            {
                returnValue.ViewUnderlayBottom = ViewUnderlayBottom.CloneValues();
            }
            if (ViewUnderlayTop != null)
            {
                returnValue.ViewUnderlayTop = ViewUnderlayTop.CloneValues();
            }
            return returnValue;
        }
    }
    public class ViewDefinitionCollection : System.Collections.ObjectModel.KeyedCollection<string, ViewDefinition>
    {
        protected override string GetKeyForItem(ViewDefinition item)
        {
            return item.Code;
        }
    }
    public class ViewFilterDefinition
    {
        public string ParameterName { get; set; }
        public ViewFilterCriterium FilterCriterium { get; set; }
        public FilterPosition FilterPosition { get; set; }

        public bool Visibility { get; set; }


        /// <summary>
        /// A new filter has an Invalid criterium, a Replace position and Visibility false.
        /// </summary>
        public ViewFilterDefinition()
        {
            FilterCriterium = ViewFilterCriterium.Invalid;
            FilterPosition = FilterPosition.Replace;
            Visibility = false;
        }

    }
    /// <summary>
    /// Holds section width (default 100), view naming, phase, filters and the keyed view
    /// definitions. The constructor creates only Views and ViewFilter; SelectedSubDisciplines,
    /// ViewNameSyntax and ViewPhase stay null and the margins stay 0.
    /// </summary>
    public class ViewLayout 
    {
        private double m_sectionWidth = 100;
        public double SectionWidth
        {
            get
            {
                return m_sectionWidth;
            }
            set
            {
                m_sectionWidth = value;
            }
        }
        public List<string> SelectedSubDisciplines { get; set; }
        public NameSyntax ViewNameSyntax { get; set; }
        public RvtReference ViewPhase { get; set; }

        public List<ViewFilterDefinition> ViewFilter { get; set; }
        public ViewDefinitionCollection Views { get; set; }
        
        public double MarginBottom { get; set; }
        public double MarginSide { get; set; }
        public double MarginTop { get; set; }


        public bool SetScopingBox { get; set; }
        public bool SetProjectBox { get; set; }

        public ViewLayout()
        {
            Views = new ViewDefinitionCollection();
            ViewFilter = new List<ViewFilterDefinition>();
        }

    }
    public class XYZInfo
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        /// <summary>
        /// Leaves X, Y and Z at 0.
        /// </summary>
        public XYZInfo()
        {

        }
        public XYZInfo(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

    }
}
