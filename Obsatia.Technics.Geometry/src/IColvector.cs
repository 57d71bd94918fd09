/*
 * Column vector contract: indexed element access, normalisation, length and inner product.
 */
namespace Obsatia.Technics.Geometry
	{
	internal interface IColvector
		{
		void set(int i,double value);

		double get(int i);

		void normalise();

		double length();

		double inproduct(IColvector input);
		}
	}
