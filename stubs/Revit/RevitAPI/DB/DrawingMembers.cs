// Stand-in for the Revit API, written from the callers: the members RalneFen.Drawing calls.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;

namespace Autodesk.Revit.DB
{
    public static partial class ElementTransformUtils
    {
        /// <summary>Copies of the elements moved by the translation.</summary>
        public static ICollection<ElementId> CopyElements(Document document, ICollection<ElementId> elementsToCopy, XYZ translation) =>
            CopyElements(document, elementsToCopy, document, Transform.CreateTranslation(translation), new CopyPasteOptions());
    }

    public partial class ReferenceArray
    {
        /// <summary>The Item indexed property (C# callers also write get_Item).</summary>
        [IndexerName("ItemAt")]
        public Reference this[int index] => get_Item(index);
    }

    /// <summary>
    /// The phase-indexed Room/Space properties of FamilyInstance, which C# callers write get_Room(phase) and
    /// get_Space(phase); the stand-in has one phase, so they give the instance's Room and Space.
    /// </summary>
    public static class FamilyInstancePhaseProperties
    {
        public static Room get_Room(this FamilyInstance instance, Phase phase) => instance.Room;
        public static Space get_Space(this FamilyInstance instance, Phase phase) => instance.Space;
    }
}

namespace Autodesk.Revit.DB
{
    // Members RalneFen.CADConversion calls.
    public partial class MEPCurve
    {
        /// <summary>Width and height (feet) of a rectangular or oval pipe, duct or cable tray.</summary>
        public double Width { get; set; }
        public double Height { get; set; }
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    /// <summary>Insulation of a pipe (an element of its own in the model).</summary>
    public partial class PipeInsulation : Element
    {
    }
}

namespace Autodesk.Revit.DB
{
    // Members RalneFen.UserContent calls.
    /// <summary>A room or space tag.</summary>
    public partial class SpatialElementTag : Element
    {
    }
}
