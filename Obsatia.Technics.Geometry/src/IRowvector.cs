/*
 * Row vector contract with indexed access, normalisation and length, but no inner product.
 */
namespace Obsatia.Technics.Geometry
	{
	internal interface IRowvector
		{
		void set(int i,double value);

		double get(int i);

		void normalise();

		double length();
		}
	}
