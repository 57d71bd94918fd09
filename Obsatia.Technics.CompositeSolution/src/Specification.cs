/*
 * Internal enumerations classify a branch by which part kinds meet (segment or fitting) and by
 * cross-section shape. A public enum names next-connection error kinds, and a delegate type
 * handles specification events.
 */
using System;
using Obsatia.Technics.CompositeSolution.Solutions;
using Obsatia.Technics.CompositeSolution.Layout;
using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution
{
    internal enum BranchType
    {
        segmentOnSegment,
        fittingOnSegment,
        fittingOnFitting,
        segmentOnFitting
    }

    internal enum BranchShapeType
    {
        roundOnRound,
        roundOnRectangular,
        rectangularOnRectangular,
        rectangularOnRound
    }

    public enum NextConnectionErrorType
    {
        FittingOnFitting,
        FittingOnSegment,
        SegmentOnFitting,
        SegmentOnSegment
    }

    public delegate void SpecificationEventHandler(object sender, EventArgs e);
}
