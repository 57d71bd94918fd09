// Stand-in for the Revit API (RevitAPI.dll): MEP sizes, pipe segments, routing criteria and the fitting slots of
// curve types, plus model/detail curves and zones, written from the calls the parts make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>One size: nominal, inner and outer diameter (feet).</summary>
    public partial class MEPSize : IDisposable
    {
        public MEPSize(double nominalDiameter, double innerDiameter, double outerDiameter, bool usedInSizeLists, bool usedInSizing)
        {
            NominalDiameter = nominalDiameter; InnerDiameter = innerDiameter; OuterDiameter = outerDiameter;
            UsedInSizeLists = usedInSizeLists; UsedInSizing = usedInSizing;
        }

        public double NominalDiameter { get; }
        public double InnerDiameter { get; }
        public double OuterDiameter { get; }
        public bool UsedInSizeLists { get; }
        public bool UsedInSizing { get; }
        /// <summary>
        /// Dispose does nothing in this stub, while the Revit class releases the native object it
        /// wraps. FittingCriterion.Dispose below is empty in the same way.
        /// </summary>
        public void Dispose() { }
    }

    public abstract partial class FittingCriterion : IDisposable
    {
        public void Dispose() { }
        internal FittingCriterion Copy() => (FittingCriterion)MemberwiseClone();
    }

    /// <summary>A fitting or segment applies to primary sizes from MinimumSize to MaximumSize.</summary>
    public partial class PrimarySizeCriterion : FittingCriterion
    {
        public PrimarySizeCriterion(double minimumSize, double maximumSize) { MinimumSize = minimumSize; MaximumSize = maximumSize; }
        public static PrimarySizeCriterion All() => new PrimarySizeCriterion(0, double.MaxValue);
        public static PrimarySizeCriterion None() => new PrimarySizeCriterion(0, 0);
        public double MinimumSize { get; set; }
        public double MaximumSize { get; set; }
    }

    public partial class RoutingPreferenceRule
    {
        private readonly List<FittingCriterion> m_criteria = new List<FittingCriterion>();
        public int NumberOfCriteria => m_criteria.Count;
        public void AddCriterion(FittingCriterion criterion) => m_criteria.Add(criterion);
        public FittingCriterion GetCriterion(int index) => m_criteria[index];
        public void RemoveCriteria(int index) => m_criteria.RemoveAt(index);

        internal RoutingPreferenceRule Copy()
        {
            RoutingPreferenceRule copy = new RoutingPreferenceRule(MEPPartId, Description);
            copy.m_criteria.AddRange(m_criteria.Select(criterion => criterion.Copy()));
            return copy;
        }
    }

    public partial class MEPCurveType
    {
        public FamilySymbol Elbow { get; set; }
        public FamilySymbol Tee { get; set; }
        public FamilySymbol Tap { get; set; }
        public FamilySymbol Cross { get; set; }
        public FamilySymbol Transition { get; set; }
        public FamilySymbol Union { get; set; }
        public FamilySymbol MultiShapeTransition { get; set; }
        public FamilySymbol Cap { get; set; }
    }

    public partial class ElementArray : IEnumerable
    {
        private readonly List<Element> m_items = new List<Element>();
        public int Size => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public void Append(Element item) => m_items.Add(item);
        public Element get_Item(int index) => m_items[index];
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    public partial class ModelCurve : CurveElement
    {
    }

    public partial class DetailCurve : CurveElement
    {
    }

}

namespace Autodesk.Revit.DB.Plumbing
{
    /// <summary>A pipe segment (material and schedule) with its sizes.</summary>
    public partial class PipeSegment : Segment
    {
    }
}

namespace Autodesk.Revit.DB
{
    public partial class Segment : Element
    {
        private readonly List<MEPSize> m_sizes = new List<MEPSize>();
        public ICollection<MEPSize> GetSizes() => m_sizes.OrderBy(s => s.NominalDiameter).ToList();
        public void AddSize(MEPSize size)
        {
            if (m_sizes.Any(s => Math.Abs(s.NominalDiameter - size.NominalDiameter) < 1e-9)) throw new Autodesk.Revit.Exceptions.ArgumentException("The size exists.");
            m_sizes.Add(size);
        }
        public void RemoveSize(double nominalDiameter) => m_sizes.RemoveAll(s => Math.Abs(s.NominalDiameter - nominalDiameter) < 1e-9);
        public double Roughness { get; set; }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public partial class Zone : Element
    {
    }
}

namespace Autodesk.Revit.DB.Electrical
{
    public enum CableTrayShape
    {
        Ladder = 0,
        Solid = 1,
        Channel = 2,
        Trough = 3,
    }
}
