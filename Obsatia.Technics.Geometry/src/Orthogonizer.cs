/*
 * Adjusts a direction against a main direction. RemoveSlope snaps the direction onto the main
 * direction when their angle is at least RadianAngleTolerance but below MaxRadianSlopeAngle.
 * Otherwise, when the direction's angle to the main direction differs from AngleToMainDirection by
 * an amount in that same band, it rotates the direction onto that angle. The private steps share
 * m_direction, so they must run in the order RemoveSlope calls them, with ComputeDeltaAngle before
 * the delta checks.
 */
using System;
/// <summary>
/// Description of Orthogonizer.
/// </summary>
/// 



namespace Obsatia.Technics.Geometry
{


	public class Orthogonizer{
		#region private data
		private Vector m_mainDirection = new Vector(0,0,1000);
		private Vector m_direction;


		private double m_radianAngleTolerance = 0.0001;

		private double m_maxRadianSlopeAngle  = 0.02;
		private double m_angleToMainDirection = Math.PI / 2;

		// berekende waardes

		double m_deltaAngle;

		#endregion

		#region Besturta properties

		public Vector MainDirection
		{
			get{return m_mainDirection ;}
			// The main direction is kept at length 1000 whatever length is assigned.
			set{m_mainDirection = value.GetNormal().MultiplyBy(1000);}
		}

		public double MaxSlope
		{
			// MaxSlope is the tangent of the stored angle; setting it to 0.02 stores atan(0.02),
			// about 0.019997 rad.
			get{return Math.Tan(m_maxRadianSlopeAngle);}
			set{
				m_maxRadianSlopeAngle = Math.Atan(value);
			}
		}

    public double RadianAngleTolerance
    {
      get { return m_radianAngleTolerance; }
      set { m_radianAngleTolerance = value; }
    }

		public double MaxRadianSlopeAngle
		{
			get{return m_maxRadianSlopeAngle;}
			set{m_maxRadianSlopeAngle = value;}
		}

		public double AngleToMainDirection
		{
			get{return m_angleToMainDirection ;}
			set{m_angleToMainDirection = value;}
		}

		#endregion 

		#region Methods

		public Vector RemoveSlope(Vector direction)
		{
			// Directions pointing away from the main direction (dot product of -0.01 or lower) are
			// flipped to work on, and flipped back by the same factor on return.
			double factor = direction.InProduct(m_mainDirection) > -0.01 ? 1 : -1;
			
			m_direction = direction.MultiplyBy(factor);

			// Inputs shorter than 0.99, or already within tolerance of the main direction, come
			// back as an unchanged copy of the original.
			if (DirectionZero())	return new Vector(direction);

			if (DirectionInLine()) return new Vector(direction);

			if (DirectionNeedsCorrection()) RotateDirection();

			if (DirectionInLine()) return m_direction.MultiplyBy(factor);

			ComputeDeltaAngle();
			
			if (DeltaAngleNeedsCorrection()) RotateDirectionToAngle();

			return m_direction.MultiplyBy(factor);
		}

		private bool DirectionZero()
		{
			return m_direction.Length < 0.99; 
		}

		private bool DirectionInLine()
		{
			// parallel aan hoofdrichting
			
			double directionAngle  = m_direction.GetAngleTo(m_mainDirection);
 
			return AngleZero(directionAngle);

		}

		private bool AngleZero(double angle)
		{
			return Math.Abs(angle) < m_radianAngleTolerance;

		}

		private bool DirectionNeedsCorrection()
		{
			double directionAngle = m_direction.GetAngleTo(m_mainDirection);

			return AngleNeedsCorrection(directionAngle);
		}

    private bool AngleNeedsCorrection(double angle)
    {
      double absAngle = Math.Abs(angle);
      // With the defaults 0.0001 and 0.02, an angle of 0.01 needs correction, while 0.00005 and
      // 0.05 do not.
      if (absAngle < m_radianAngleTolerance) return false;
      return absAngle < m_maxRadianSlopeAngle;
    }

		private void RotateDirection()
		{
			Matrix matrix = new Matrix();

			matrix.Rotate2(0,0,0,
				m_direction.X,m_direction.Y,m_direction.Z,
				m_mainDirection.X,m_mainDirection.Y,m_mainDirection.Z);

			m_direction.TransformBy(matrix);
		}

		private void ComputeDeltaAngle()
		{
			m_deltaAngle = m_direction.GetAngleTo(m_mainDirection) - m_angleToMainDirection;
			
		}

		private bool DeltaAngleNeedsCorrection()
		{
			return AngleNeedsCorrection(m_deltaAngle);
		}

		private void RotateDirectionToAngle()
		{
			Vector axis = m_mainDirection.CrossProduct(m_direction).GetNormal();

			Matrix matrix = new Matrix();

			matrix.Rotate(0,0,0,
				axis.X,axis.Y,axis.Z,
				m_deltaAngle);

			m_direction.TransformBy(matrix);
		}
		#endregion 
	}
}
