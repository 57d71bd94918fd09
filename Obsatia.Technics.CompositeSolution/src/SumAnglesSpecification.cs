using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;


using DM = DecisionModel;

namespace Obsatia.Technics.CompositeSolution
{
    /// <summary>
    /// Class <c>SumAnglesSpecification</c> determines if the sum of the angles in the composition is valid.
    ///
    /// Description of the specification:
    ///   The sum of the angles of all parts except for the start and end node
    ///   must result in the angle defined.
    /// </summary>
    public class SumAnglesSpecification : Specification
    {
        ///<summary>
        /// The angle that the sum of the angles of all parts must result in.
        ///</summary>
        double m_angle;
        public double Angle { get { return m_angle; } }

        /// <summary>
        /// Constructs a specification for the angle of the composition. 
        /// </summary>
        /// <param name="angle">See <see cref="m_angle"/></param>
        public SumAnglesSpecification(double angle)
        {
            m_angle = angle;
        }

        ///<summary>
        /// Check a generic composition.
        ///</summary>
        ///<param name="candidate">The composition to check.</param>		
        public override bool IsSatisfiedBy(Solution candidate)
        {
            // Start and end nodes are left out, so only the parts between them count toward the
            // angle.
            double sumangle = 0.0;
            foreach (GraphPartNode pp in candidate)
            {
                if (pp != candidate.StartNode && pp != candidate.EndNode)
                    sumangle += pp.Value.Part.Angle;
            }

            // Exact double equality: for example 45 + 45 meets 90, but sums that differ by a
            // rounding error fail.
            return sumangle == Angle;
        }
    }
}
