/*
 * Holds a 4×4 homogeneous transformation in m_matrix, with translation in column 3 and the X, Y
 * and Z axes in columns 0 to 2, as Origin, XAxis, YAxis and ZAxis read them. Scale, Translate,
 * TranslateAlong, R1, R2 and the single-angle RotateAround methods each overwrite all sixteen
 * entries. Rotate, Rotate2 and Rotate3 start from a translation to the origin and call PreMultiPly
 * once per step, in the order a point goes through those steps. Points are transformed as column
 * vectors with w = 1 (see Point.TransformBy), which is why translation sits in column 3. The
 * remaining members derive a planar variant, test axis lengths or orthonormalise the axes in
 * place.
 */
using System;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Geometry
{
	public class Matrix
	{
		
		/// <summary>
		/// Backing storage of fixed size numberOfRows × numberOfColumns; it is internal so
		/// Point.TransformBy and the composition code can hand it straight to the vector and matrix
		/// routines.
		/// </summary>
		internal rowcolmatrix m_matrix;

		internal const int numberOfRows = 4;
		internal const int numberOfColumns = 4;

		/// <summary>
		/// Turns the direction (dX, dZ) into an angle with GetAngle and builds a rotation about Y
		/// from it; a zero angle returns early and leaves the matrix exactly as it was, not reset
		/// to identity.
		/// </summary>
		internal void RotateAroundY(double dX, double dZ)
		{
			double angle = GetAngle(dX, dZ);
			if(angle == 0)
				return;

			RotateAroundY(angle);
		}

		/// <summary>
		/// Acts as a two-argument arctangent of dX over dZ with 1e-07 as the zero tolerance.
		/// Near-zero dZ gives ±π/2 by the sign of dX, near-zero dX gives 0 or π by the sign of dZ,
		/// and when both are near zero the sign of their product picks ±π/4 or 0. Example dX = 1,
		/// dZ = -1: Atan(-1) = -π/4, then dZ &lt; 0 with dX ≥ 0 adds π, giving 3π/4.
		/// </summary>
		private static double GetAngle(double dX, double dZ)
		{
			double angle;
			if(Math.Abs(dZ)<=1e-07)
			{
				if(Math.Abs(dX)<=1e-07)
				{
					if(dX*dZ>0)
						angle = Math.PI/4;
					else if(dX*dZ<0)
						angle = -Math.PI/4;
					else
						angle = 0;
				}
				else
				{
					if(dX>=0)
						angle = Math.PI/2;
					else
						angle = -Math.PI/2;
				}
			}
			else
			{
				if(Math.Abs(dX)<=1e-07)
				{
					if(dZ>=0)
						angle = 0;
					else
						angle = Math.PI;
				}
				else
				{
					// Atan alone only covers (-π/2, π/2); shifting by π for negative dZ puts the
					// result in the correct quadrant.
					angle = Math.Atan(dX/dZ);
					if(dZ<0)
					{
						if(dX<0)
							angle -= Math.PI;
						else
							angle += Math.PI;
					}
				}
			}
			return angle;
		}

		/// <summary>
		/// Same as the Y variant, with (dY, dZ): a zero angle leaves the matrix untouched.
		/// </summary>
		internal void RotateAroundX(double dY, double dZ)
		{
			double angle = GetAngle(dY, dZ);
			if(angle == 0)
				return;

			RotateAroundX(angle);
		}

		/// <summary>
		/// Overwrites the whole matrix with a pure rotation about Z, dropping any translation. With
		/// these entries the column vector (1, 0, 0) goes to (cos, -sin, 0), so RotateAroundZ(π/2)
		/// sends it to (0, -1, 0); callers negate the angle where they need the opposite sense.
		/// </summary>
		internal void RotateAroundZ(double dAngle)
		{
			double cos = Math.Cos(dAngle);
			double sin = Math.Sin(dAngle);

			
			m_matrix.set(0,0,cos);
			m_matrix.set(1,0,-sin);
			m_matrix.set(2,0,0.0);
			m_matrix.set(3,0,0.0);


			m_matrix.set(0,1,sin);
			m_matrix.set(1,1,cos);
			m_matrix.set(2,1,0.0);
			m_matrix.set(3,1,0.0);


			m_matrix.set(0,2,0.0);
			m_matrix.set(1,2,0.0);
			m_matrix.set(2,2,1.0);
			m_matrix.set(3,2,0.0);


			m_matrix.set(0,3,0.0);
			m_matrix.set(1,3,0.0);
			m_matrix.set(2,3,0.0);
			m_matrix.set(3,3,1.0);

		}

		/// <summary>
		/// Overwrites the whole matrix with a rotation about Y: cos sits at (0,0) and (2,2), sin at
		/// (2,0) and -sin at (0,2).
		/// </summary>
		internal void RotateAroundY(double dAngle)
		{
			double cos = Math.Cos(dAngle);
			double sin = Math.Sin(dAngle);

			
			m_matrix.set(0,0,cos);
			m_matrix.set(1,0,0.0);
			m_matrix.set(2,0,sin);
			m_matrix.set(3,0,0.0);


			m_matrix.set(0,1,0.0);
			m_matrix.set(1,1,1.0);
			m_matrix.set(2,1,0.0);
			m_matrix.set(3,1,0.0);


			m_matrix.set(0,2,-sin);
			m_matrix.set(1,2,0.0);
			m_matrix.set(2,2,cos);
			m_matrix.set(3,2,0.0);


			m_matrix.set(0,3,0.0);
			m_matrix.set(1,3,0.0);
			m_matrix.set(2,3,0.0);
			m_matrix.set(3,3,1.0);

		}

		/// <summary>
		/// Overwrites the whole matrix with a rotation about X; the X row and column stay as in the
		/// identity.
		/// </summary>
		internal void RotateAroundX(double dAngle)
		{
			double cos = Math.Cos(dAngle);
			double sin = Math.Sin(dAngle);

			
			m_matrix.set(0,0,1.0);
			m_matrix.set(1,0,0.0);
			m_matrix.set(2,0,0.0);
			m_matrix.set(3,0,0.0);


			m_matrix.set(0,1,0.0);
			m_matrix.set(1,1,cos);
			m_matrix.set(2,1,-sin);
			m_matrix.set(3,1,0.0);


			m_matrix.set(0,2,0.0);
			m_matrix.set(1,2,sin);
			m_matrix.set(2,2,cos);
			m_matrix.set(3,2,0.0);


			m_matrix.set(0,3,0.0);
			m_matrix.set(1,3,0.0);
			m_matrix.set(2,3,0.0);
			m_matrix.set(3,3,1.0);

		}

		/// <summary>
		/// Builds the rotation about X that turns the Y and Z parts (b, c) of a direction onto the
		/// Z axis, with cos = c/r and sin = b/r where r = √(b² + c²). Example b = 3, c = 4: r = 5,
		/// and (y, z) = (3, 4) becomes (0.8·3 − 0.6·4, 0.6·3 + 0.8·4) = (0, 5).
		/// </summary>
		internal void R1(double b, double c)
		{
			//	cartesiaans x,y,z nr 1
			//	bolco r,theta,phi nr 2
			//	b is Y2 - Y1
			//	c is Z2 - Z1
			double correction = Math.Sqrt(b*b + c*c);

			// With b and c both near zero the direction already lies on the X axis, so there is
			// nothing to turn and the identity is stored.
			if(Math.Abs(correction) < 1e-07)
			{
				MaakEenheid();
				return;
			}


			//	b = correction * sina  ->	sina = b / correction
			//	c = correction * cosa  ->	cosa = c / correction
			double cosa = c / correction;
			double sina = b / correction;

			
			m_matrix.set(0,0,1.0);
			m_matrix.set(1,0,0.0);
			m_matrix.set(2,0,0.0);
			m_matrix.set(3,0,0.0);


			m_matrix.set(0,1,0.0);
			m_matrix.set(1,1,cosa);
			m_matrix.set(2,1,sina);
			m_matrix.set(3,1,0.0);


			m_matrix.set(0,2,0.0);
			m_matrix.set(1,2,-sina);
			m_matrix.set(2,2,cosa);
			m_matrix.set(3,2,0.0);


			m_matrix.set(0,3,0.0);
			m_matrix.set(1,3,0.0);
			m_matrix.set(2,3,0.0);
			m_matrix.set(3,3,1.0);



		}

		/// <summary>
		/// Second alignment step after R1: a unit direction (a, b, c) that R1 has turned into (a,
		/// 0, r) is rotated about Y onto the Z axis, using r = √(b² + c²) as cosine and a as sine.
		/// This is a proper rotation only when a² + b² + c² = 1, which is why callers pass
		/// normalised vectors. Example (0.6, 0, 0.8): x' = 0.8·0.6 − 0.6·0.8 = 0 and z' = 0.6·0.6 +
		/// 0.8·0.8 = 1.
		/// </summary>
		internal void R2(double a, double b, double c)
		{
			//	cartesiaans x,y,z nr 1
			//	bolco r,theta,phi nr 2
			//	a is X2 - X1
			//	b is Y2 - Y1
			//	c is Z2 - Z1
			double correction2 = Math.Sqrt(b*b + c*c);
			double cosa2 = correction2;
			double sina2 = a;

			
			m_matrix.set(0,0,cosa2);
			m_matrix.set(1,0,0.0);
			m_matrix.set(2,0,sina2);
			m_matrix.set(3,0,0.0);


			m_matrix.set(0,1,0.0);
			m_matrix.set(1,1,1.0);
			m_matrix.set(2,1,0.0);
			m_matrix.set(3,1,0.0);


			m_matrix.set(0,2,-sina2);
			m_matrix.set(1,2,0.0);
			m_matrix.set(2,2,cosa2);
			m_matrix.set(3,2,0.0);


			m_matrix.set(0,3,0.0);
			m_matrix.set(1,3,0.0);
			m_matrix.set(2,3,0.0);
			m_matrix.set(3,3,1.0);

		}

		/// <summary>
		/// A new matrix starts as the identity.
		/// </summary>
		public Matrix()
		{
			m_matrix = new rowcolmatrix(numberOfRows, numberOfColumns);
			MaakEenheid();
		}

		/// <summary>
		/// Resets to the identity: 1 where row equals column, 0 everywhere else.
		/// </summary>
		public void MaakEenheid()
		{
			for(int i = 0; i < numberOfRows; i++)
			{
				for(int j = 0; j < numberOfColumns; j++)
				{
					if(i == j)
					{
						m_matrix.set(i,j,1.0);
					}
					else
					{
						m_matrix.set(i,j,0.0);
					}
				}
			}
		}

		public Matrix(Matrix copyFrom)
		{
			// Gets storage of its own before filling it from copyFrom, so the two matrices do not
			// share the rowcolmatrix object.
			m_matrix = new rowcolmatrix(numberOfRows, numberOfColumns);
			m_matrix.assign(copyFrom.m_matrix);
		}

		public void Assign(Matrix copyFrom)
		{
			// Skips the copy when a matrix is assigned to itself.
			if(this != copyFrom)
			{
				m_matrix.assign(copyFrom.m_matrix);
			}
		}
		
		/// <summary>
		/// Passes (i, j) straight to m_matrix, row first, column second.
		/// </summary>
		public double this[int i, int j] 
		{
			
			get
			{
				return m_matrix.get(i,j);
			}

			set
			{
				m_matrix.set(i,j,value);
			}

		}

		/// <summary>
		/// Flattens row by row: entry (i, j) lands at index 4·i + j, so entry (1, 2) is element 6;
		/// FromArray reads the same order, so the two round-trip.
		/// </summary>
		public double[] ToArray()
		{
			double[] arr = new double[numberOfRows * numberOfColumns];
			int cnt = 0;
			for(int i = 0; i < numberOfRows; i++)
			{
				for(int j = 0; j < numberOfColumns; j++)
				{
					arr[cnt] = m_matrix.get(i,j);
					cnt++;
				}
			}
			return arr;
		}

		public Matrix(double[] array)
		{
			m_matrix = new rowcolmatrix(numberOfRows, numberOfColumns);
			FromArray(array);
		}

		//	array must be 16 sized (4*4 matrix)
		public void FromArray(double[] array)
		{
			// Any other length throws TechnicsException before a single entry is written.
			if(array.GetLength(0) != 16)
				throw new TechnicsException("Wrong array length");

			int cnt = 0;
			for(int i = 0; i < numberOfRows; i++)
			{
				for(int j = 0; j < numberOfColumns; j++)
				{
					m_matrix.set(i,j,array[cnt]);
					cnt++;
				}
			}
		}

		//	opgegeven waarden worden gebruikt als schaal factoren in X,Y,Z richting (ptj_trffact_tra)
		public void Scale(double dX, double dY, double dZ)
		{
			
			// Overwrites the whole matrix: the factors go on the diagonal, every other entry
			// including the translation becomes 0, and (3,3) is 1.
			m_matrix.set(0,0,dX);
			m_matrix.set(1,0,0.0);
			m_matrix.set(2,0,0.0);
			m_matrix.set(3,0,0.0);


			m_matrix.set(0,1,0.0);
			m_matrix.set(1,1,dY);
			m_matrix.set(2,1,0.0);
			m_matrix.set(3,1,0.0);


			m_matrix.set(0,2,0.0);
			m_matrix.set(1,2,0.0);
			m_matrix.set(2,2,dZ);
			m_matrix.set(3,2,0.0);


			m_matrix.set(0,3,0.0);
			m_matrix.set(1,3,0.0);
			m_matrix.set(2,3,0.0);
			m_matrix.set(3,3,1.0);

		}

		//	opgegeven waarden worden gebruikt als translaties in X,Y,Z richting (ptj_trfshift_tra)
		public void Translate(double dX, double dY, double dZ)
		{
			
			// Overwrites the whole matrix with the identity plus the shift, so any rotation or
			// scale held before is lost.
			m_matrix.set(0,0,1.0);
			m_matrix.set(1,0,0.0);
			m_matrix.set(2,0,0.0);
			m_matrix.set(3,0,0.0);


			m_matrix.set(0,1,0.0);
			m_matrix.set(1,1,1.0);
			m_matrix.set(2,1,0.0);
			m_matrix.set(3,1,0.0);


			m_matrix.set(0,2,0.0);
			m_matrix.set(1,2,0.0);
			m_matrix.set(2,2,1.0);
			m_matrix.set(3,2,0.0);


			// Column 3 holds the translation; Origin and Z read it back from here.
			m_matrix.set(0,3,dX);
			m_matrix.set(1,3,dY);
			m_matrix.set(2,3,dZ);
			m_matrix.set(3,3,1.0);
		}

		/// <summary>
		/// Builds a rotation by angle (radians) about the axis from the rotation point towards the
		/// origin point, replacing whatever the matrix held; a zero angle yields the identity.
		/// </summary>
		public void Rotate(
			double rpx, double rpy, double rpz,	//rotation point
			double opx, double opy, double opz,	//origin point
			double angle						//angle in rad
			)
		{
			if(angle == 0)
			{
				MaakEenheid();
				return;
			}

			Matrix toOrigin = new Matrix();
			toOrigin.Translate(-rpx, -rpy, -rpz);

			Matrix toRotationPoint = new Matrix();
			toRotationPoint.Translate(rpx, rpy, rpz);

			colvector trans = new colvector(3);
			trans.set(0, opx - rpx);
			trans.set(1, opy - rpy);
			trans.set(2, opz - rpz);
			// The axis is normalised because R2 is only a rotation for unit vectors.
			trans.normalise();

			double nx = trans.get(0);
			double ny = trans.get(1);
			double nz = trans.get(2);

			//rotation matrices
			Matrix rmx = new Matrix();
			// rmx followed by rmy turns the unit axis onto +Z (see R1 and R2), so the actual turn
			// can be a RotateAroundZ; their inverses undo that alignment afterwards.
			rmx.R1(ny,nz);
			Matrix rmx_inv = new Matrix();
			rmx_inv.m_matrix.assign(rmx.m_matrix);
			rmx_inv.m_matrix.invert();

			Matrix rmy = new Matrix();
			rmy.R2(nx,ny,nz);
			Matrix rmy_inv = new Matrix();
			rmy_inv.m_matrix.assign(rmy.m_matrix);
			rmy_inv.m_matrix.invert();

			Matrix rotZ = new Matrix();
			rotZ.RotateAroundZ(angle);

			//end construction
			m_matrix.assign(toOrigin.m_matrix);
			// The steps are: move the rotation point to the origin, align the axis with Z, rotate,
			// undo the alignment in reverse order, move back; swapping any two calls changes the
			// result.
			PreMultiPly(rmx);
			PreMultiPly(rmy);
			PreMultiPly(rotZ);
			PreMultiPly(rmy_inv);
			PreMultiPly(rmx_inv);
			PreMultiPly(toRotationPoint);
		}

		/// <summary>
		/// The product is built in a separate buffer and then copied back, so m_matrix is never
		/// source and destination of the same product; input itself is not changed.
		/// </summary>
		public void PostMultiPly(Matrix input)
		{
			rowcolmatrix buffer = new rowcolmatrix(numberOfRows,numberOfColumns);
			m_matrix.postmultiply(input.m_matrix,buffer);
			m_matrix.assign(buffer);
		}

		/// <summary>
		/// Same buffered pattern as PostMultiPly; the composition methods call it once per step, in
		/// the order a point is transformed.
		/// </summary>
		public void PreMultiPly(Matrix input)
		{
			rowcolmatrix buffer = new rowcolmatrix(numberOfRows,numberOfColumns);
			m_matrix.premultiply(input.m_matrix,buffer);
			m_matrix.assign(buffer);
		}

		/// <summary>
		/// Builds the rotation about the rotation point that carries the direction towards the old
		/// point onto the direction towards the new point. It returns without touching the matrix
		/// when either direction is shorter than 1e-3 or the two unit directions already match, so
		/// the previous contents then remain.
		/// </summary>
		public void Rotate2(
			double rpx, double rpy, double rpz,	//rotation point
			double odx, double ody, double odz,	//old direction
			double ndx, double ndy, double ndz	//new direction
			)
		{
			//	step 1	normalize old normal
			colvector oldNormal = new colvector(3);
			oldNormal.set(0, odx - rpx);
			oldNormal.set(1, ody - rpy);
			oldNormal.set(2, odz - rpz);

			double oldLength = oldNormal.length();
			
			if( oldLength < 1.0e-3 )
				return;

			oldNormal.normalise();


			//	step 2	normalize new normal
			colvector newNormal = new colvector(3);
			newNormal.set(0, ndx - rpx);
			newNormal.set(1, ndy - rpy);
			newNormal.set(2, ndz - rpz);

			double newLength = newNormal.length();

			if( newLength < 1.0e-3 )
				return;

			newNormal.normalise();

			//	step 3	check angle between normals
			colvector buffNormal = new colvector(3);
			// buffNormal is filled by submatrix from the two unit directions; a length under 1e-3
			// ends the call with the matrix unchanged.
			newNormal.submatrix(oldNormal, buffNormal);

			double angleLength = buffNormal.length();

			if( angleLength < 1.0e-3 )
			{
				return;
			}

			//	step 4	compute rotation axis
			colvector rotAxis = new colvector(3);

			// Cross product old × new: its direction is the axis that turns old towards new, and
			// for unit vectors its length is the sine of the angle between them.
			rotAxis.set(0, oldNormal.get(1) * newNormal.get(2) - oldNormal.get(2) * newNormal.get(1) );
			rotAxis.set(1, oldNormal.get(2) * newNormal.get(0) - oldNormal.get(0) * newNormal.get(2) );
			rotAxis.set(2, oldNormal.get(0) * newNormal.get(1) - oldNormal.get(1) * newNormal.get(0) );

			bool isPerpendicular = false;
			// A near-zero cross product means the directions are parallel: same sense returns
			// unchanged, opposite sense needs a half turn about any axis perpendicular to old,
			// chosen below.
			if( rotAxis.length() < 1.0e-3 )
			{
				if( oldNormal.inproduct(newNormal) >= 0 )
				{
					return;
				}

				// isPerpendicular marks this opposite-direction case; further down it fixes the
				// angle to π instead of measuring it.
				isPerpendicular = true;

				double x = 0;
				double y = 0;
				double z = 1.0;

				double oldx = oldNormal.get(0);
				double oldy = oldNormal.get(1);
				double oldz = oldNormal.get(2);
				
				// Each branch yields a vector perpendicular to old: Z when oldz is near zero, Y
				// when oldy is, X when oldx is, otherwise (oldz, 0, −oldx) or (−oldy, oldx, 0),
				// whose dot product with (oldx, oldy, oldz) is 0. Example old = (0.6, 0.8, 0) hits
				// the first branch and turns about Z.
				if( Math.Abs(oldz) < 1.0e-3 )
				{
					x = 0;
					y = 0;
					z = 1.0;
				}
				else if(Math.Abs(oldy) < 1.0e-3)
				{
					x = 0;
					y = 1.0;
					z = 0;
				}
				else if(Math.Abs(oldx) < 1.0e-3)
				{
					x = 1.0;
					y = 0;
					z = 0;
				}
				else if( Math.Abs(oldx) < (1.0/64) && Math.Abs(oldy) < (1.0/64) )
				{
					x = oldz;
					y = 0;
					z = -oldx;
				}
				else
				{
					x = -oldy;
					y = oldx;
					z = 0;
				}
				
				rotAxis.set(0, x);
				rotAxis.set(1, y);
				rotAxis.set(2, z);
			}
			// Normalised because R1 and R2 need a unit axis.
			rotAxis.normalise();

			double nx = rotAxis.get(0);
			double ny = rotAxis.get(1);
			double nz = rotAxis.get(2);

			//	step6	construction

			//toOrigin translatie
			Matrix toOrigin = new Matrix();
			toOrigin.Translate(-rpx, -rpy, -rpz);

			//translation from the origin towards the rotation point
			Matrix toRotationPoint = new Matrix();
			toRotationPoint.Translate(rpx, rpy, rpz);

			//	rotation matrices
			Matrix rmx = new Matrix();
			rmx.R1(ny, nz);
			Matrix rmx_inv = new Matrix();
			rmx_inv.m_matrix.assign(rmx.m_matrix);
			rmx_inv.m_matrix.invert();
			Matrix rmy = new Matrix();
			rmy.R2(nx, ny, nz);
			Matrix rmy_inv = new Matrix();
			rmy_inv.m_matrix.assign(rmy.m_matrix);
			rmy_inv.m_matrix.invert();

			//rotate the connection plane towards the new plane
			//translation from the rotation point towards the origin
			//
			//	N.B.	the computations are performed upwards, while
			//			everything is connected downwards!
			//			(especially bad for debugging)
			m_matrix.assign(toOrigin.m_matrix);
			// After these two steps a point's coordinates are in a frame where the rotation axis
			// is +Z, so a rotation about the axis shows up as a change of its XY angle.
			PreMultiPly(rmx);
			PreMultiPly(rmy);


			double rotAngle;

			if(isPerpendicular)
			{
				rotAngle = Math.PI;
			}
			else
			{

				//	calculate the new normal with this transformation matrix
				colvector newTransNormal = new colvector(4);
				// The old and new points go through as points (w = 1), shift to the rotation point
				// included, so their XY angles are measured around the axis. Example: angles 0 and
				// π/2 give rotAngle = π/2.
				newTransNormal.set(0, odx);
				newTransNormal.set(1, ody);
				newTransNormal.set(2, odz);
				newTransNormal.set(3, 1.0);

				colvector bufferNormal = new colvector(4);
				newTransNormal.premultiply(m_matrix, bufferNormal);

				double oldx = bufferNormal.get(0);
				double oldy = bufferNormal.get(1);

				double oldRotZ = Math.Atan2(oldy, oldx);

				newTransNormal.set(0, ndx);
				newTransNormal.set(1, ndy);
				newTransNormal.set(2, ndz);
				newTransNormal.set(3, 1.0);

				newTransNormal.premultiply(m_matrix, bufferNormal);

				oldx = bufferNormal.get(0);
				oldy = bufferNormal.get(1);

				double newRotZ = Math.Atan2(oldy, oldx);

				//	calculate the angle needed to rotate the normal
				//	around the new zaxis, so after the rotation the normal lies in the
				//	y-z plane
				double rotZ = newRotZ - oldRotZ;

				rotAngle = rotZ;
			}

			//	rotation around the new z-axis
			Matrix rotZ2 = new Matrix();
			// RotateAroundZ turns points by minus its argument, so passing −rotAngle turns by
			// +rotAngle and carries the old angle onto the new one.
			rotZ2.RotateAroundZ(-rotAngle);
			PreMultiPly(rotZ2);

			//	rotate the connection plane back

			PreMultiPly(rmy_inv);
			PreMultiPly(rmx_inv);

			//	translation towards the rotation point

			PreMultiPly(toRotationPoint);
	
		}
		
		/// <summary>
		/// Same construction as the non-opposite case of Rotate2, but the axis is the fixed
		/// direction from the rotation point to the origin point rather than one derived from the
		/// two directions. The angle is the difference of the XY angles of the old and new points
		/// once that axis is aligned with Z. There is no early return, so the matrix is always
		/// rebuilt.
		/// </summary>
		public void Rotate3
			(
			double rpx, double rpy, double rpz,	//roation point		internal point
			double opx, double opy, double opz,	//	origin point	start line
			double odx, double ody, double odz,	//old direction		internal
			double ndx, double ndy, double ndz	//new direction		target
			)
		{
			//toOrigin translatie
			Matrix toOrigin = new Matrix();
			toOrigin.Translate(-rpx, -rpy, -rpz);

			//translatie van origin naar rotatiepunt
			Matrix toRotationPoint = new Matrix();
			toRotationPoint.Translate(rpx, rpy, rpz);


			colvector trans = new colvector(3);
			trans.set(0, opx - rpx);
			trans.set(1, opy - rpy);
			trans.set(2, opz - rpz);
			trans.normalise();

			double nx = trans.get(0);
			double ny = trans.get(1);
			double nz = trans.get(2);

			//	rotation matrices
			Matrix rmx = new Matrix();
			rmx.R1(ny,nz);
			Matrix rmx_inv = new Matrix();
			rmx_inv.m_matrix.assign(rmx.m_matrix);
			rmx_inv.m_matrix.invert();
			
			Matrix rmy = new Matrix();
			rmy.R2(nx,ny,nz);
			Matrix rmy_inv = new Matrix();
			rmy_inv.m_matrix.assign(rmy.m_matrix);
			rmy_inv.m_matrix.invert();


			m_matrix.assign(toOrigin.m_matrix);

			PreMultiPly(rmx);
			PreMultiPly(rmy);

			//	calculate the new normal with this transformation matrix
			colvector trans_new = new colvector(4);
			trans_new.set(0, odx);
			trans_new.set(1, ody);
			trans_new.set(2, odz);
			trans_new.set(3, 1.0);
			
			colvector trans_new2 = new colvector(4);
			trans_new.premultiply(m_matrix, trans_new2);

			//	calculate rotAngle
			double testx = trans_new2.get(0);
			double testy = trans_new2.get(1);

			// Atan2 returns values in (−π, π], so the difference can exceed π in size yet names
			// the same turn; old 170° and new −170° give −340°, which equals a turn of +20°.
			double old_rcZ = Math.Atan2(testy, testx);

			trans_new.set(0, ndx);
			trans_new.set(1, ndy);
			trans_new.set(2, ndz);
			trans_new.set(3, 1.0);

				
			trans_new.premultiply(m_matrix, trans_new2);			

			testx = trans_new2.get(0);
			testy = trans_new2.get(1);
			double new_rcZ = Math.Atan2(testy, testx);

			//	calculate the angle needed to rotate the normal
			//	around the new zaxis, so after the rotation the normal lies in the
			//	y-z plane
			double rotZ = new_rcZ - old_rcZ;

			Matrix rotZMatrix = new Matrix();

			double rotAngle = rotZ;
			rotZMatrix.RotateAroundZ(-rotAngle);

			PreMultiPly(rotZMatrix);

			PreMultiPly(rmy_inv);
			PreMultiPly(rmx_inv);
			PreMultiPly(toRotationPoint);
		}

		/// <summary>
		/// Overwrites the matrix with a translation along the unit direction from the rotation
		/// point to the origin point, by the component of (new − old) along that direction; the
		/// rest of the movement is dropped. Example direction (1, 0, 0) and movement (3, 4, 0): dot
		/// product 3, translation (3, 0, 0).
		/// </summary>
		public void TranslateAlong(
			double rpx, double rpy, double rpz,	//rotation point
			double opx, double opy, double opz,	//origin point
			double odx, double ody, double odz,	//old direction
			double ndx, double ndy, double ndz	//new direction
			)
		{
			//bepaal lengte verschuiven:
			//	bereken de richting met de 2 punten
			//	normaliseer de richting
			//	bereken de verplaatsing met de nieuwe richting

			colvector trans = new colvector(3);
			trans.set(0, opx - rpx);
			trans.set(1, opy - rpy);
			trans.set(2, opz - rpz);
			trans.normalise();

			colvector deltaTrans = new colvector(3);
			deltaTrans.set(0, ndx - odx);
			deltaTrans.set(1, ndy - ody);
			deltaTrans.set(2, ndz - odz);

			double length = deltaTrans.inproduct(trans);
			trans.multiply(length);

			double dx = trans.get(0);
			double dy = trans.get(1);
			double dz = trans.get(2);

			Translate(dx, dy, dz);
		}

		/// <summary>
		/// Planar version of this transform: a copy whose X axis is the normalised XY projection of
		/// this X axis, whose Y axis lies in the XY plane perpendicular to it, whose Z axis is (0,
		/// 0, 1) and whose Z translation is 0; the X and Y translation and row 3 are kept.
		/// </summary>
		public Matrix Transformation2d
		{
			get
			{
				Matrix mat = new Matrix(this);

				double x = mat[0,0];
				double y = mat[1,0];

				double length = Math.Sqrt(x*x+y*y);

				bool upsideDown = IsUpsideDown;

				// Below 0.01 the X axis is nearly vertical and has no usable direction in the
				// plane, so the planar axes fall back to the identity.
				if(length < 1.0e-2)
				{
					mat[0,0] = 1;
					mat[1,0] = 0;
					mat[2,0] = 0;

					mat[0,1] = 0;
					mat[1,1] = 1;
					mat[2,1] = 0;
				}
				else
				{
					x /= length;
					y /= length;

					mat[0,0] = x;
					mat[1,0] = y;
					mat[2,0] = 0;
				
					Normal normal = new Normal();
					// Y axis = (0, 0, ±1) × (x, y, 0), i.e. (−y, x, 0), or (y, −x, 0) when upside
					// down; an upside-down source thus flips the planar Y axis while Z stays (0,
					// 0, 1). Example x = (0.6, 0.8) gives Y = (−0.8, 0.6, 0).
					normal.Compute(0,0,upsideDown ? -1 : 1, x, y, 0);
				
					mat[0,1] = normal.X;
					mat[1,1] = normal.Y;
					mat[2,1] = normal.Z;
				}

				mat[0,2] = 0;
				mat[1,2] = 0;
				mat[2,2] = 1;

				mat[2,3] = 0; 

				return mat;
			}
			set
			{
				// value is multiplied in place, first by the inverse of the current planar
				// transform and then by this matrix, and the product replaces this matrix; the
				// caller's value object is changed as well.
				Matrix mat = Transformation2d;
				mat.m_matrix.invert();

				value.PostMultiPly(mat);
				value.PostMultiPly(this);

				Assign(value);
			}
		}

		public bool IsUpsideDown
		{
			get
			{
				// Entry (2,2) is the Z component of the Z axis; the identity gives 1, so it is not
				// upside down.
				return (m_matrix.get(2,2) < -1.0e-2);
			}
		}

		public bool GoesUp
		{
			get
			{
				// Z axis tilted but pointing up: both bounds are strict, so the identity (1) and a
				// horizontal Z axis (0) give false.
				return (m_matrix.get(2,2) < 0.99 && m_matrix.get(2,2) > 0);
			}
		}

		public bool GoesDown
		{
			get
			{
				// Mirror of GoesUp for a downward tilt; again 0 and −1 themselves give false.
				return (m_matrix.get(2,2) > -0.99 && m_matrix.get(2,2) < 0);
			}
		}

		/// <summary>
		/// Orthonormalises the axes in place, keeping the X direction: X is normalised, Z becomes X
		/// × Y normalised and Y becomes Z × X, a right-handed frame. Normal.Set throws
		/// ArgumentException when X or Y is zero or they are parallel; translation and row 3 are
		/// left alone.
		/// </summary>
		public void Normalise()
		{
			Normal xVec = new Normal();
			xVec.Set(m_matrix.get(0,0), m_matrix.get(1,0), m_matrix.get(2,0));			
			
			Normal yVec = new Normal();
			yVec.Set(m_matrix.get(0,1), m_matrix.get(1,1), m_matrix.get(2,1));

			Normal zVec = new Normal();
			zVec.Compute(xVec.X, xVec.Y, xVec.Z, yVec.X, yVec.Y, yVec.Z);
			
			yVec.Compute(zVec.X, zVec.Y, zVec.Z, xVec.X, xVec.Y, xVec.Z);

			m_matrix.set(0,2,zVec.X);
			m_matrix.set(1,2,zVec.Y); 
			m_matrix.set(2,2,zVec.Z); 

			m_matrix.set(0,1,yVec.X); 
			m_matrix.set(1,1,yVec.Y); 
			m_matrix.set(2,1,yVec.Z);

			m_matrix.set(0,0,xVec.X);
			m_matrix.set(1,0,xVec.Y);
			m_matrix.set(2,0,xVec.Z);			
		}

		/// <summary>
		/// Copy with orthonormal axes and no translation, turned about Z so the image of (1, 0, 0)
		/// has XY angle 0; since RotateAroundZ(rotZ) turns by −rotZ, an image at π/2 is turned back
		/// by π/2. The turn is skipped when that image's XY part is shorter than 0.01 or its angle
		/// is under one degree.
		/// </summary>
		public Matrix RotationXY
		{
			get
			{
				Matrix mat = new Matrix(this);
				mat.Normalise();

				mat.m_matrix.set(0,3,0);
				mat.m_matrix.set(1,3,0);
				mat.m_matrix.set(2,3,0);

				colvector vec = new colvector(4);
				vec.set(0,1);
				vec.set(1,0);
				vec.set(2, 0);
				vec.set(3, 1);

				colvector buff = new colvector(4);
				vec.premultiply(mat.m_matrix, buff);

				double x = buff.get(0);
				double y = buff.get(1);

				if(Math.Sqrt(x*x+y*y) < 1.0e-2)
				{
					return mat;
				}

				double rotZ = Math.Atan2(y,x);

				if(Math.Abs(rotZ) < Math.PI/180)
				{
					return mat;
				}
				
				Matrix rotateZ = new Matrix();
				rotateZ.RotateAroundZ(rotZ);

				mat.PreMultiPly(rotateZ);

				return mat;
			}
		}

		public double Z
		{
			get
			{
				// Same value as Origin.Z.
				return m_matrix.get(2,3);
			}
		}

		public void Invert()
		{
			m_matrix.invert();
		}

		public Point Origin
		{
			get
			{
				return new Point(
					m_matrix.get(0,3), 
					m_matrix.get(1,3), 
					m_matrix.get(2,3));
			}
		}

		public Vector XAxis
		{
			get
			{
				return new Vector(
					m_matrix.get(0, 0),
					m_matrix.get(1, 0),
					m_matrix.get(2, 0));
			}
		}

		public Vector YAxis
		{
			get
			{
				return new Vector(
					m_matrix.get(0, 1),
					m_matrix.get(1, 1),
					m_matrix.get(2, 1));
			}
		}

		public Vector ZAxis
		{
			get
			{
				return new Vector(
					m_matrix.get(0, 2),
					m_matrix.get(1, 2),
					m_matrix.get(2, 2));
			}
		}

		public bool IsMirrored
		{
			get
			{
				// Only the upper-left 3×3 block is passed on, so translation plays no part in the
				// answer, which is the negation of OrientationPreserving.
				rowcolmatrix mat = new rowcolmatrix(3, 3);
				for(int i = 0; i < 3; i++)
				{
					for(int j = 0; j < 3; j++)
					{
						mat.set(i,j, m_matrix.get(i,j));
					}
				}

				return !mat.OrientationPreserving();
			}
		}

		/// <summary>
		/// True when each of the three axis columns has squared length within [0.99, 1.01];
		/// translation is ignored and perpendicularity is not tested. Example: after Scale(2, 1, 1)
		/// the X column gives 4 and the check fails.
		/// </summary>
		public bool CheckMatrix()
		{
			double sumX =	m_matrix.get(0, 0) * m_matrix.get(0, 0) +
							m_matrix.get(1, 0) * m_matrix.get(1, 0) +
							m_matrix.get(2, 0) * m_matrix.get(2, 0);

			if(sumX > 1.01 || sumX < 0.99)
				return false;

			double sumY =	m_matrix.get(0, 1) * m_matrix.get(0, 1) +
							m_matrix.get(1, 1) * m_matrix.get(1, 1) +
							m_matrix.get(2, 1) * m_matrix.get(2, 1);

			if(sumY > 1.01 || sumY < 0.99)
				return false;

			double sumZ =	m_matrix.get(0, 2) * m_matrix.get(0, 2) +
							m_matrix.get(1, 2) * m_matrix.get(1, 2) +
							m_matrix.get(2, 2) * m_matrix.get(2, 2); 

			if(sumZ > 1.01 || sumZ < 0.99)
				return false;

			return true;

		}
	}
}
