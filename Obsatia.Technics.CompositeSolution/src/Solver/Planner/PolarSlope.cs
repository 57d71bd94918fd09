using System;
using System.Collections.ObjectModel;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog;


namespace Obsatia.Technics.CompositeSolution.Solver.Planner
{
	/// <summary>
	/// This class is an orthogonizer which can be used to remove polar slope added to geometric elements.
	/// </summary>
	public class PolarSlope
	{
		// orthogonizer
		private Orthogonizer m_orthogonizer = new Orthogonizer();
		// branch angles
		Collection<Double> m_radianBranchAngles = new Collection<double>();

		/// <summary>
		/// Resets the list to a single right angle, so at least one angle is always tried by
		/// RemoveSlope after either setter.
		/// </summary>
		private void ClearAngles()
		{
			m_radianBranchAngles.Clear();
			m_radianBranchAngles.Add(Math.PI / 2);
		}
		/// <summary>
		/// Two angles closer than the orthogonizer's maximum slope angle count as the same, so near
		/// duplicates are not stored twice.
		/// </summary>
		private bool AngleExists(Double radianAngle)
		{
			foreach (Double angle in m_radianBranchAngles)
			{
				if (Math.Abs(radianAngle - angle) < m_orthogonizer.MaxRadianSlopeAngle)
				{
					return true;
				}
			}
			return false;
		}
		private void AddAngle(Double radianAngle)
		{
			// Angles at or below the maximum slope angle are dropped, since they could not be told
			// apart from slope itself.
			if (radianAngle > m_orthogonizer.MaxRadianSlopeAngle && !AngleExists(radianAngle))
			{
				m_radianBranchAngles.Add(radianAngle);
			}
		}

		public void SetBranchAngles(BranchAngleCollection branchAngles)
		{
			ClearAngles();
			foreach (AngleZaagInsteekMaat angle in branchAngles)
			{
				AddAngle(angle.angle);
				// The complement is also stored; a 30 degree fitting adds 30 and 60 degrees,
				// converted to radians.
				AddAngle(Math.PI / 2 - angle.angle);
			}

		}

		public void SetElbows(PartCollection elbows)
		{
			ClearAngles();
			foreach (Part elbow in elbows)
			{
				// angle of this elbow
				Double angle = elbow.Angle * Math.PI / 180;

				AddAngle(angle);
				AddAngle(Math.PI / 2 - angle);
			}
		}

		/// <summary>
		/// Slope is removed once per stored angle in list order, each pass working on the result of
		/// the one before; the caller's vector is replaced by a new one.
		/// </summary>
		public void RemoveSlope(ref Vector direction)
		{

			// create copy of the vector which will be manipulated during removal of the slope.
			Vector localDirection = new Vector(direction.ToArray());
			// After either setter the list holds at least the right angle, so this branch runs
			// only when no setter has been called.
			if (m_radianBranchAngles.Count == 0)
			{
				// SetAngleToMainDirection wil set the branch direction.
				m_orthogonizer.AngleToMainDirection = Math.PI / 2;

				localDirection = m_orthogonizer.RemoveSlope(localDirection);

			}
			else
			{
				// remove slope to all angles
				foreach (Double angle in m_radianBranchAngles)
				{
					// SetAngleToMainDirection wil set the branch direction.
					m_orthogonizer.AngleToMainDirection = angle;
					localDirection = m_orthogonizer.RemoveSlope(localDirection);

				}

			}
			
            // give the modified vector back to the direction vector.
            direction = new Vector(localDirection.ToArray());
		}
	
	}
}
