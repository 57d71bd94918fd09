using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution
{
	/// <summary>
	/// NotSpecification
	/// The new specification is satisfied, when the wrapped specification is <b>not</b> satisfied
	/// </summary>
    public class NotSpecification : Specification
    {
        #region Member Variables

        /// <summary>
        /// Wrapped
        /// </summary>
        private Specification Wrapped;
		
		#endregion

		#region Constructors
        
        /// <summary>
        /// NotSpecification
        /// </summary>
        /// <param name="x"></param>
		public NotSpecification(Specification x)
		{
			this.Wrapped = x;
		}
		
		#endregion

        #region Methods

        /// <summary>
        /// Satisfied exactly when the wrapped specification is not.
        /// </summary>
        public override bool IsSatisfiedBy(Solution candidate)
        {
            return !Wrapped.IsSatisfiedBy(candidate);
        }

        /// <summary>
        /// Under negation, the satisfied and unsatisfied remainders swap places.
        /// </summary>
        public override SpecificationCollection RemainderUnsatifiedBy(Solution candidate)
        {
            return Wrapped.RemainderSatifiedBy(candidate);
        }

        public override SpecificationCollection RemainderSatifiedBy(Solution candidate)
        {
            return Wrapped.RemainderUnsatifiedBy(candidate);
        }

		#endregion
	}
}
