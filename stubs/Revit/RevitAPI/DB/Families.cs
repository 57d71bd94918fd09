// Stand-in for the Revit API (RevitAPI.dll): loading, editing and placing families, duplicating types, lookup
// tables, written from the calls the parts make. A family file is loaded by its name; when the host registered a
// family document for the path (Application.OpenDocumentFile / RegisterDocument), its types become the symbols; a type
// of the family's type catalogue (the .txt beside the file) is loaded by LoadFamilySymbol.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Loads families into a document by file name or from a family document, loads single types
    /// named in a type catalogue, duplicates types and materials, opens a family for editing,
    /// places instances and groups, and keeps CSV lookup tables per document and family. New
    /// families, symbols and instances are added through Document.AddElement, and a placed instance
    /// takes its symbol's geometry and category.
    /// </summary>
    public enum FamilyPlacementType
    {
        OneLevelBased = 0,
        OneLevelBasedHosted = 1,
        TwoLevelsBased = 2,
        ViewBased = 3,
        WorkPlaneBased = 4,
        CurveBased = 5,
        CurveBasedDetail = 6,
        CurveDrivenStructural = 7,
        Adaptive = 8,
        Invalid = -1,
    }

    public partial class Family
    {
        /// <summary>
        /// Settable here, with a fixed default of OneLevelBased; in Revit this property is
        /// read-only and comes from the family's template.
        /// </summary>
        public FamilyPlacementType FamilyPlacementType { get; set; } = FamilyPlacementType.OneLevelBased;
        public ElementId FamilyCategoryId => Category?.Id ?? ElementId.InvalidElementId;
    }

    public partial class ElementType
    {
        /// <summary>A copy of this type under a new name, in the same document; the name must be unique for its class.</summary>
        public virtual ElementType Duplicate(string name)
        {
            Document.EnsureModifiable();
            if (new FilteredElementCollector(Document).OfClass(GetType()).Any(e => e.Name == name))
                throw new Autodesk.Revit.Exceptions.ArgumentException("The name '" + name + "' is already in use.");
            ElementType copy = (ElementType)MemberwiseCloneElement();
            copy.Name = name;
            return Document.AddElement(copy);
        }
    }


    public partial class Material
    {
        public Material Duplicate(string name)
        {
            Material copy = Document.GetElement(Create(Document, name)) as Material;
            copy.Color = Color; copy.Shininess = Shininess; copy.Smoothness = Smoothness; copy.Transparency = Transparency;
            copy.SurfaceForegroundPatternColor = SurfaceForegroundPatternColor; copy.SurfaceBackgroundPatternColor = SurfaceBackgroundPatternColor;
            copy.CutForegroundPatternColor = CutForegroundPatternColor; copy.CutBackgroundPatternColor = CutBackgroundPatternColor;
            return copy;
        }
    }

    public partial class Element
    {
        /// <summary>A new element of the same class with the same category, type and copies of the parameters, connectors and routing rules, not yet in a document.</summary>
        internal Element MemberwiseCloneElement()
        {
            Element copy = (Element)MemberwiseClone();
            copy.Id = ElementId.InvalidElementId;
            copy.Document = null;
            copy.UniqueId = Guid.NewGuid().ToString();
            copy.ResetStorage();
            foreach (Parameter p in m_parameters)
            {
                Parameter q = copy.AddParameter(new Parameter(p.Definition) { UnitTypeId = p.UnitTypeId, IsReadOnly = false });
                q.CopyValueFrom(p);
                q.IsReadOnly = p.IsReadOnly;
            }
            if (copy is MEPCurve curve) curve.ConnectorManager = curve.ConnectorManager.CopyFor(curve);
            if (copy is MEPCurveType type) type.RoutingPreferenceManager = type.RoutingPreferenceManager.Copy();
            if (copy is FamilyInstance instance && instance.MEPModel != null) instance.MEPModel = new MEPModel { ConnectorManager = instance.MEPModel.ConnectorManager?.CopyFor(instance) };
            return copy;
        }
    }

    public partial class Parameter
    {
        internal void CopyValueFrom(Parameter other) => m_value = other.m_value;
        internal void CopyValueFrom(object value) => m_value = value;
    }

    public partial class Document
    {
        /// <summary>Loads the family file at the path; false when it does not exist or the family is loaded and the options decline.</summary>
        public bool LoadFamily(string filename, IFamilyLoadOptions familyLoadOptions, out Family family)
        {
            EnsureModifiable();
            family = null;
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename)) return false;
            string name = Path.GetFileNameWithoutExtension(filename);
            Family existing = new FilteredElementCollector(this).OfClass(typeof(Family)).Cast<Family>().FirstOrDefault(f => f.Name == name);
            if (existing != null)
            {
                bool overwrite = false;
                if (familyLoadOptions == null || !familyLoadOptions.OnFamilyFound(false, out overwrite)) return false;
                family = existing;
                return true;
            }
            Document source = Application.FindDocument(filename);
            family = AddFamily(name, source);
            return true;
        }

        public bool LoadFamily(string filename, out Family family) => LoadFamily(filename, null, out family);
        public bool LoadFamily(string filename) => LoadFamily(filename, null, out _);

        /// <summary>Loads this family document into the target document.</summary>
        public Family LoadFamily(Document targetDocument, IFamilyLoadOptions familyLoadOptions)
        {
            if (!IsFamilyDocument) throw new Autodesk.Revit.Exceptions.InvalidOperationException("Only a family document can be loaded into a project.");
            targetDocument.EnsureModifiable();
            string name = OwnerFamily?.Name ?? Path.GetFileNameWithoutExtension(Title);
            Family existing = new FilteredElementCollector(targetDocument).OfClass(typeof(Family)).Cast<Family>().FirstOrDefault(f => f.Name == name);
            if (existing != null)
            {
                if (familyLoadOptions == null || !familyLoadOptions.OnFamilyFound(true, out bool _)) return existing;
                foreach (FamilyType type in FamilyManager.Types)
                    if (!existing.GetFamilySymbolIds().Any(id => targetDocument.GetElement(id).Name == type.Name)) targetDocument.AddSymbol(existing, type.Name);
                return existing;
            }
            return targetDocument.AddFamily(name, this);
        }

        public Family LoadFamily(Document targetDocument) => LoadFamily(targetDocument, null);

        /// <summary>Loads one type of the family file; true when that type was loaded.</summary>
        public bool LoadFamilySymbol(string filename, string symbolName, IFamilyLoadOptions familyLoadOptions, out FamilySymbol symbol)
        {
            symbol = null;
            if (!LoadFamily(filename, familyLoadOptions, out Family family))
            {
                string name = Path.GetFileNameWithoutExtension(filename ?? string.Empty);
                family = new FilteredElementCollector(this).OfClass(typeof(Family)).Cast<Family>().FirstOrDefault(f => f.Name == name);
                if (family == null) return false;
            }
            symbol = family.GetFamilySymbolIds().Select(GetElement).OfType<FamilySymbol>().FirstOrDefault(s => s.Name == symbolName);
            // a type of the family's type catalogue: the .txt beside the file, a header line and then a type a line, its name first
            string catalogue = Path.ChangeExtension(filename, ".txt");
            if (symbol == null && File.Exists(catalogue) && File.ReadLines(catalogue).Skip(1).Any(line => line.Split(',')[0].Trim('"') == symbolName))
                symbol = AddSymbol(family, symbolName);
            return symbol != null;
        }

        public bool LoadFamilySymbol(string filename, string symbolName, out FamilySymbol symbol) => LoadFamilySymbol(filename, symbolName, null, out symbol);

        /// <summary>A family document of the family, with one type per symbol.</summary>
        public Document EditFamily(Family loadedFamily)
        {
            if (IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("A family cannot be edited while a transaction is open.");
            // Only the type names are carried into the family document; Revit's EditFamily gives
            // the family's full content, including its parameters and geometry.
            Document familyDocument = new Document(loadedFamily.Name + ".rfa", true, Application) { OwnerFamily = loadedFamily };
            foreach (FamilySymbol symbol in loadedFamily.GetFamilySymbolIds().Select(GetElement).OfType<FamilySymbol>())
                familyDocument.FamilyManager.NewType(symbol.Name);
            return familyDocument;
        }

        private Family AddFamily(string name, Document source)
        {
            // No file content is read: without a family document registered for the path, the
            // family gets the Generic Model category and one type named after the file, whereas
            // Revit reads the category and types from the .rfa file.
            Category category = source?.OwnerFamily?.Category ?? Categories.Get(BuiltInCategory.OST_GenericModel);
            Family family = AddElement(new Family { Name = name, Category = category });
            var typeNames = source?.FamilyManager?.Types.Cast<FamilyType>().Select(t => t.Name).ToList();
            if (typeNames == null || typeNames.Count == 0) typeNames = new List<string> { name };
            foreach (string typeName in typeNames) AddSymbol(family, typeName);
            return family;
        }

        private FamilySymbol AddSymbol(Family family, string name) =>
            AddElement(new FamilySymbol { Name = name, Family = family, Category = family.Category });
    }

    public partial class FamilyManager
    {
        private readonly List<FamilyType> m_types = new List<FamilyType>();

        public FamilyTypeSet Types => new FamilyTypeSet(m_types);

        public FamilyType NewType(string typeName)
        {
            if (m_types.Any(t => t.Name == typeName)) throw new Autodesk.Revit.Exceptions.ArgumentException("A type named '" + typeName + "' exists.");
            FamilyType type = new FamilyType(typeName);
            m_types.Add(type);
            if (m_types.Count == 1) CurrentType = type;
            return type;
        }

        /// <summary>The family parameter the element parameter is associated with; the stand-in associates by name.</summary>
        public FamilyParameter GetAssociatedFamilyParameter(Parameter elementParameter) =>
            elementParameter == null ? null : get_Parameter(elementParameter.Definition.Name);
    }

    public partial class FamilyTypeSet
    {
        internal FamilyTypeSet(List<FamilyType> items) : this((IEnumerable<FamilyType>)items) { }
    }

    public partial class FamilyInstance
    {
        public Transform GetTotalTransform() => GetTransform();
        /// <summary>
        /// Always false here; Revit reports true when the instance's geometry differs from its
        /// symbol's, such as after cuts or joins.
        /// </summary>
        public bool HasModifiedGeometry() => false;
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class ItemFactoryBase
    {
        /// <summary>
        /// The structural type argument is ignored here; in Revit it decides whether the instance
        /// is placed as a beam, brace, column, footing or non-structural element.
        /// </summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, StructuralType structuralType) => Place(symbol, location, null, null);
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Level level, StructuralType structuralType) => Place(symbol, location, null, level);
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, StructuralType structuralType) => Place(symbol, location, host, null);
        public FamilyInstance NewFamilyInstance(Reference reference, XYZ location, XYZ referenceDirection, FamilySymbol symbol)
        {
            FamilyInstance instance = Place(symbol, location, Document.GetElement(reference), null);
            instance.HandOrientation = referenceDirection.Normalize();
            return instance;
        }

        /// <summary>A group of the elements, each of which must be in the document and in no other group; its origin is at the middle of their extents, at their bottom.</summary>
        public Group NewGroup(ICollection<ElementId> elementIds)
        {
            Document.EnsureModifiable();
            if (elementIds == null || elementIds.Count == 0) throw new Autodesk.Revit.Exceptions.ArgumentException("A group needs members.");
            GroupType type = Document.AddElement(new GroupType { Name = "Group " + (new FilteredElementCollector(Document).OfClass(typeof(GroupType)).GetElementCount() + 1) });
            Group group = Document.AddElement(new Group { Name = type.Name, TypeId = type.Id, Category = Categories.Get(BuiltInCategory.OST_IOSModelGroups) });
            foreach (ElementId id in elementIds)
            {
                Element member = Document.GetElement(id) ?? throw new Autodesk.Revit.Exceptions.ArgumentException("No element " + id + " in the document.");
                group.AddMember(member);
            }
            BoundingBoxXYZ box = group.get_BoundingBox(null);
            group.Location = new LocationPoint(box == null ? XYZ.Zero : new XYZ((box.Min.X + box.Max.X) / 2, (box.Min.Y + box.Max.Y) / 2, box.Min.Z));
            return group;
        }

        private FamilyInstance Place(FamilySymbol symbol, XYZ location, Element host, Level level)
        {
            Document.EnsureModifiable();
            if (symbol?.Document != Document) throw new Autodesk.Revit.Exceptions.ArgumentException("The symbol is not loaded in the document.");
            if (!symbol.IsActive) throw new Autodesk.Revit.Exceptions.ArgumentException("The symbol is not active.");
            FamilyInstance instance = new FamilyInstance
            {
                Name = symbol.Name, Symbol = symbol, TypeId = symbol.Id, Category = symbol.Category, Host = host,
                Location = new LocationPoint(location), LevelId = level?.Id ?? ElementId.InvalidElementId,
                Geometry = symbol.Geometry,
            };
            return Document.AddElement(instance);
        }
    }
}

namespace Autodesk.Revit.DB
{
    public enum FamilySizeTableErrorType
    {
        Undefined = 0,
        InvalidFile = 1,
        FileNotFound = 2,
        InvalidHeader = 3,
    }

    public partial class FamilySizeTableErrorInfo : IDisposable
    {
        public FamilySizeTableErrorType FamilySizeTableErrorType { get; internal set; } = FamilySizeTableErrorType.Undefined;
        public string FilePath { get; internal set; } = string.Empty;
        public void Dispose() { }
    }

    /// <summary>The lookup tables (CSV) of a family, by name.</summary>
    public partial class FamilySizeTableManager : IDisposable
    {
        private static readonly Dictionary<(Document, ElementId), FamilySizeTableManager> s_managers = new Dictionary<(Document, ElementId), FamilySizeTableManager>();
        private readonly Dictionary<string, string[]> m_tables = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        public static FamilySizeTableManager GetFamilySizeTableManager(Document document, ElementId familyId) =>
            s_managers.TryGetValue((document, familyId), out FamilySizeTableManager m) ? m : null;

        public static bool CreateFamilySizeTableManager(Document document, ElementId familyId)
        {
            if (s_managers.ContainsKey((document, familyId))) return false;
            s_managers[(document, familyId)] = new FamilySizeTableManager();
            return true;
        }

        public int NumberOfSizeTables => m_tables.Count;
        public IList<string> GetAllSizeTableNames() => m_tables.Keys.ToList();
        public bool HasSizeTable(string tableName) => m_tables.ContainsKey(tableName);
        public bool RemoveSizeTable(string tableName) => m_tables.Remove(tableName);

        /// <summary>Reads a CSV lookup table; its name is the file name without extension.</summary>
        public bool ImportSizeTable(Document document, string filePath, FamilySizeTableErrorInfo errorInfo)
        {
            document.EnsureModifiable();
            errorInfo.FilePath = filePath;
            if (!File.Exists(filePath)) { errorInfo.FamilySizeTableErrorType = FamilySizeTableErrorType.FileNotFound; return false; }
            string[] lines = File.ReadAllLines(filePath);
            if (lines.Length == 0 || !lines[0].Contains(",")) { errorInfo.FamilySizeTableErrorType = FamilySizeTableErrorType.InvalidHeader; return false; }
            m_tables[Path.GetFileNameWithoutExtension(filePath)] = lines;
            return true;
        }

        public void Dispose() { }
    }
}
