/*
 * Combines two specifications with a logical AND. A candidate satisfies the composite only if both
 * parts hold. The remainder methods report which sub-specifications still fail, or already hold,
 * for a given candidate.
 */
using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution
{
	public class AndSpecification : Specification
	{
		private Specification One;
		private Specification Other;

		public AndSpecification(Specification x, Specification y)
		{
			One = x;
			Other = y;
		}

		/// <summary>
		/// Short-circuits: when the first specification fails, the second is not evaluated.
		/// </summary>
		public override bool IsSatisfiedBy(Solution candidate)
		{
			return One.IsSatisfiedBy(candidate) && Other.IsSatisfiedBy(candidate);
		}

		/// <summary>
		/// Returns the failing sub-specifications. The result is empty when both hold and only the
		/// failing side's remainder when one fails. When both fail, both remainders are
		/// concatenated, first then second.
		/// </summary>
		public override SpecificationCollection RemainderUnsatifiedBy(Solution candidate)
		{
			if (One.IsSatisfiedBy(candidate))
			{
				if (Other.IsSatisfiedBy(candidate)) return new SpecificationCollection();

				return Other.RemainderUnsatifiedBy(candidate);
			}
			else
			{
				if (Other.IsSatisfiedBy(candidate)) return One.RemainderUnsatifiedBy(candidate);

				SpecificationCollection specificationCollection = new SpecificationCollection();
				foreach (Specification specification in One.RemainderUnsatifiedBy(candidate))
					specificationCollection.Add(specification);
				foreach (Specification specification in Other.RemainderUnsatifiedBy(candidate))
					specificationCollection.Add(specification);
				return specificationCollection;
			}
		}

		public override SpecificationCollection RemainderSatifiedBy(Solution candidate)
		{
			if (IsSatisfiedBy(candidate))
			{
				SpecificationCollection specificationCollection = new SpecificationCollection();
				foreach (Specification specification in One.RemainderSatifiedBy(candidate))
					specificationCollection.Add(specification);
				foreach (Specification specification in Other.RemainderSatifiedBy(candidate))
					specificationCollection.Add(specification);
				return specificationCollection;
			}
			else return new SpecificationCollection();
		}

	}
}
