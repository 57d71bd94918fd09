// Stand-in for the Revit API (RevitAPI.dll): element kinds Galritra.Revit reads (groups, assemblies, parts,
// walls, rooms and spaces), written from its calls. Members are what the host model gives them.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class SpatialElement : Element
    {
        public string Number { get; set; } = string.Empty;
        public double Area { get; set; }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType
    {
        NonStructural = 0,
        Beam = 1,
        Brace = 2,
        Column = 3,
        Footing = 4,
        UnknownFraming = 5,
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public partial class Space : SpatialElement
    {
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public partial class Room : SpatialElement
    {
    }
}
