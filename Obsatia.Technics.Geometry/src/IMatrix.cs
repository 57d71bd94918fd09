/*
 * Matrix contract covering element access, dimensions, inversion and arithmetic. The binary
 * operations write into a result matrix passed as the second argument instead of returning one.
 */
namespace Obsatia.Technics.Geometry
	{
	internal interface IMatrix
		{
		void set(int i,int j,double value);

		double get(int i,int j);

		int getnrow();

		int getncol();

		void invert();

		void premultiply(IMatrix A,IMatrix product);

		void postmultiply(IMatrix A,IMatrix product);

		void addmatrix(IMatrix A,IMatrix sum);

		void submatrix(IMatrix A,IMatrix dif);

		void divide(double denom);

		void multiply(double mul);

		void transpose(IMatrix trans);

		void assign(IMatrix A);
		}
	}
