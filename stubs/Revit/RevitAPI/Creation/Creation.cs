// Stand-in for the Revit API (RevitAPI.dll): the creation factories of a document and of the application,
// written from the calls the parts make. New elements go into the document's store.
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

namespace Autodesk.Revit.Creation
{
    public partial class ItemFactoryBase
    {
        internal ItemFactoryBase(DB.Document document) { Document = document; }
        internal DB.Document Document { get; }
    }

    public partial class Document : ItemFactoryBase
    {
        internal Document(DB.Document document) : base(document) { }

        public IndependentTag NewTag(View view, Element elemToTag, bool addLeader, TagMode tagMode, TagOrientation tagOrientation, XYZ pnt) =>
            IndependentTag.Create(Document, view.Id, new Reference(elemToTag), addLeader, tagMode, tagOrientation, pnt);

        public ElectricalSystem NewElectricalSystem(Connector connector, ElectricalSystemType electricalSystemType) =>
            ElectricalSystem.Create(connector, electricalSystemType);

        public ElectricalSystem NewElectricalSystem(ICollection<ElementId> electricalComponents, ElectricalSystemType electricalSystemType) =>
            ElectricalSystem.Create(Document, new List<ElementId>(electricalComponents), electricalSystemType);
    }

    public partial class FamilyItemFactory : ItemFactoryBase
    {
        internal FamilyItemFactory(DB.Document document) : base(document) { }
    }

    public partial class Application
    {
        public CategorySet NewCategorySet() => new CategorySet();
        public InstanceBinding NewInstanceBinding(CategorySet categorySet) => new InstanceBinding(categorySet);
        public InstanceBinding NewInstanceBinding() => new InstanceBinding();
        public TypeBinding NewTypeBinding(CategorySet categorySet) => new TypeBinding(categorySet);
        public TypeBinding NewTypeBinding() => new TypeBinding();
        public XYZ NewXYZ(double x, double y, double z) => new XYZ(x, y, z);
    }
}
