/*
 * Combines two specifications with logical or; the remainder methods gather the sub-specifications
 * that failed or held, from both sides.
 */
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution
{
	/// <summary>
	/// OrSpecification
	/// The new specification is satisfied, when <b>either</b> old specification is satisfied
	/// </summary>
	public class OrSpecification : Specification
	{
		#region Member Variables

		private Specification One;
        private Specification Other;

		#endregion

		#region Constructors

		public OrSpecification(Specification x, Specification y)
		{
			One = x;
			Other = y;
		}

		#endregion

		#region Methods

		/// <summary>
		/// IsSatisfiedBy
		/// </summary>
		/// <param name="candidate">candidate</param>
		/// <returns>bool</returns>
        public override bool IsSatisfiedBy(Solution candidate)
        {
            // Other is not checked when One holds, so any errors or visited state Other would set
            // are skipped in that case.
            return One.IsSatisfiedBy(candidate) || Other.IsSatisfiedBy(candidate);
        }
        /// <summary>
        /// RemainderUnsatifiedBy
        /// </summary>
        /// <param name="candidate"></param>
        /// <returns></returns>
        public override SpecificationCollection RemainderUnsatifiedBy(Solution candidate)
        {
			// An or fails only when both sides fail, so the failing remainder is the union of both
			// sides' failing remainders; when it holds, nothing remains.
			if (IsSatisfiedBy(candidate))
				return new SpecificationCollection();
            
			SpecificationCollection collection = new SpecificationCollection();
			foreach (Specification specification in One.RemainderUnsatifiedBy(candidate))
			{
				collection.Add(specification);
			}
			foreach (Specification specification in Other.RemainderUnsatifiedBy(candidate))
			{
				collection.Add(specification);
			}
			return collection;
        }

        public override SpecificationCollection RemainderSatifiedBy(Solution candidate)
        {
			// When the or holds, both sides' satisfied remainders are merged; when it fails the
			// result is empty.
			if (IsSatisfiedBy(candidate))
			{
				SpecificationCollection collection = new SpecificationCollection();
				foreach (Specification specification in One.RemainderSatifiedBy(candidate))
				{
					collection.Add(specification);
				}
				foreach (Specification specification in Other.RemainderSatifiedBy(candidate))
				{
					collection.Add(specification);
				}
				return collection;
			}
			return new SpecificationCollection();

        }

		#endregion
	}
}
