/*
 * Holds allowed branch angles in radians, each with its zaag and insteek measures for begin and
 * end and its Part, and answers lookups over them within a tolerance. BranchAngleCollection
 * matches a query by its magnitude within AngleTolerance, which defaults to one degree. It can
 * also find the smallest stored angle that is at least a given one. Lookups that match nothing
 * return a zeroed entry rather than failing.
 */
using System;
using System.Collections.ObjectModel;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution.Solver.Planner
{
	public struct AngleZaagInsteekMaat
	{
		public double angle;
		public double insteekMaatBegin;
		public double insteekMaatEnd;
		public double zaagMaatBegin;
		public double zaagMaatEnd;
		public Part part;

		public Boolean IsOrthogonal()
		{
			// Converts to degrees and rounds to a whole degree, so the result is true within half
			// a degree of any multiple of 90, including 0. Example: 1.5708 rad gives 90.0002°,
			// which rounds to 90 with remainder 0, so true; 0.7854 rad gives 45, so false.
			return System.Math.Abs(Math.Round(angle * 180 / Math.PI)) % 90 < 1.0;
		}
		public static Boolean IsOrthogonal(Double angle)
		{
			return Math.Abs(Math.Round(angle * 180 / Math.PI)) % 90 < 1.0;
		}
	}

	public class BranchAngleCollection : Collection<AngleZaagInsteekMaat>
	{
		public const double DefaultTolerance = 1.0 * Math.PI / 180;

		// default tolerance
		private double m_angleTolerance = DefaultTolerance;

		// Setters
		public double AngleTolerance
		{
			set { m_angleTolerance = value; }
			get { return m_angleTolerance; }
		}


		public static Double RadialAngleTolerance(Double slope)
		{
			// Adds the angle whose sine is the slope to the one-degree base; for example, slope
			// 0.05 adds about 0.050 rad.
			return DefaultTolerance + Math.Abs(Math.Asin(slope));
		}


		public Boolean ContainsAngle(Double angle)
		{
			foreach (AngleZaagInsteekMaat zaagInsteek in this)
			{
				// Compares against the query's magnitude, so −π/4 matches a stored π/4.
				if (Math.Abs(zaagInsteek.angle - Math.Abs(angle)) < m_angleTolerance)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// True as soon as any stored angle is at least the query magnitude minus the tolerance.
		/// </summary>
		public Boolean ContainsBiggerAngle(Double angle)
		{
			foreach (AngleZaagInsteekMaat zaagInsteek in this)
			{
				// Every stored angle is compared until one is big enough.
				if (zaagInsteek.angle >= Math.Abs(angle) - m_angleTolerance)
				{
					return true;
				}
			}
			return false;
		}
		public void AddAngleZaagMaat(
										double angle,
										double zaagMaatBegin,
										double zaagMaatEnd,
										double insteekMaatBegin,
										double insteekMaatEnd,
										Part part)
		{
			AngleZaagInsteekMaat zaagInsteek = new AngleZaagInsteekMaat();
			zaagInsteek.angle = angle;
			zaagInsteek.zaagMaatBegin = zaagMaatBegin;
			zaagInsteek.zaagMaatEnd = zaagMaatEnd;
			zaagInsteek.insteekMaatBegin = insteekMaatBegin;
			zaagInsteek.insteekMaatEnd = insteekMaatEnd;
			zaagInsteek.part = part;

			this.Add(zaagInsteek);
		}
		/// <summary>
		/// Returns a copy of the first stored entry within tolerance of the query magnitude; when
		/// none matches, the angle and all four measures are zero.
		/// </summary>
		public AngleZaagInsteekMaat FindAngle(Double angle)
		{
			// the struct to be returned
			AngleZaagInsteekMaat myAngle = new AngleZaagInsteekMaat();
			myAngle.angle = 0;
			myAngle.zaagMaatBegin = 0;
			myAngle.zaagMaatEnd = 0;
			myAngle.insteekMaatBegin = 0;
			myAngle.insteekMaatEnd = 0;

            foreach (AngleZaagInsteekMaat zaagInsteek in this)
            {
                // find angle
                if (Math.Abs(zaagInsteek.angle - Math.Abs(angle)) < m_angleTolerance)
                {
                    myAngle.angle = zaagInsteek.angle;
                    myAngle.zaagMaatBegin = zaagInsteek.zaagMaatBegin;
                    myAngle.zaagMaatEnd = zaagInsteek.zaagMaatEnd;
                    myAngle.insteekMaatBegin = zaagInsteek.insteekMaatBegin;
                    myAngle.insteekMaatEnd = zaagInsteek.insteekMaatEnd;
                    myAngle.part = zaagInsteek.part;
                    break;
                }
            }   
			return myAngle;
		}
		/// <summary>
		/// Picks the smallest stored angle not below the query magnitude minus the tolerance, then
		/// fetches its entry through FindAngle. Example: stored 30°, 45° and 90°, query 40°,
		/// tolerance 1°: 45° and 90° qualify, so 45° is chosen. If nothing qualifies, the result
		/// comes from FindAngle(0).
		/// </summary>
		public AngleZaagInsteekMaat FindBiggerAngle(Double angle)
		{
			Double biggerAngle = 0.0;
			foreach (AngleZaagInsteekMaat zaagInsteek in this)
			{
				// find angle that is great than given angle
				if( zaagInsteek.angle >= Math.Abs(angle) - m_angleTolerance)
				{
					// replace if the new angle is smaller and still greater
					// with second check it has also to be not zero.
					if (biggerAngle == 0)
					{
						biggerAngle = zaagInsteek.angle;
					}
					else if (zaagInsteek.angle < biggerAngle)
					{
						biggerAngle = zaagInsteek.angle;
					}
				}
			}
			return FindAngle(biggerAngle);
		}
	}

}
