/*
 * Determines a reducer subtype for a pipe system from two shape dimensions. If TestSubType is set,
 * it is returned directly. Otherwise, possible part bases are requested from
 * NodeImplementationController with the larger diameter first. The Parent of the first part base
 * is then returned, or null when there is none.
 */
using Obsatia.Technics.Catalog;
using Preferences = Obsatia.Technics.Catalog.Preferences;

namespace DecisionModel.Verloop
{
    public class ReducerSubTypeController
    {
        // Parameters

        public Preferences::PipeSystem PipeSystem;
        public ShapeDimension Dimension1, Dimension2;

        // Internal input

        SubType m_subType;
        PartBaseCollection m_partBases;

        // Test

        public SubType TestSubType;

        // Methods

        public SubType GetFromPipeSystem()
        {
            if (TestSubType != null)
            {
                m_subType = TestSubType;
            }
            else
            {
                // Resetting before the lookup makes an empty result return null rather than a
                // previous subtype.
                m_subType = null;
                GetPartBases();
                SetSubType();
            }
            return m_subType;
        }

        void GetPartBases()
        {
            double diameter1, diameter2;
            int shapeValue;
            // The sizes are ordered largest first, and the shape value comes from the larger
            // dimension. For example, Dimension1 50 and Dimension2 110 give diameter1 110 and
            // diameter2 50. Equal dimensions take the else branch.
            if (Dimension1 < Dimension2)
            {
                diameter1 = Dimension2.GetSize();
                diameter2 = Dimension1.GetSize();
                shapeValue = Dimension2.ShapeValue;
            }
            else
            {
                diameter1 = Dimension1.GetSize();
                diameter2 = Dimension2.GetSize();
                shapeValue = Dimension1.ShapeValue;
            }
            NodeImplementationController nodeImplementationController =
                new NodeImplementationController();
            m_partBases = nodeImplementationController.GetPossiblePartBases(PipeSystem, "V", diameter1,
                diameter2, 0, shapeValue, 0, false);
        }

        void SetSubType()
        {
            if (m_partBases == null || m_partBases.Count == 0)
            {
                return;
            }
            m_subType = m_partBases[0].Parent;
        }
    }
}
