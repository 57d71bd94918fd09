namespace Obsatia.Technics.Geometry.Part
{
	/// <summary>
	/// Round elbow: two arms from the connectors inwards over their cut lengths, meeting where the
	/// connector axes cross; the bend angle follows from the two directions.
	/// </summary>
	public class Elbow : RoundPart
	{
		private double m_angle;

		public Elbow(Point position1, Vector direction1, double zaagMaat1, double diameter1,
			Point position2, Vector direction2, double zaagMaat2, double diameter2, double angle)
		{
			m_angle = angle;
			m_arms = new RoundArm[] {
				ConnectorArm(position1, direction1, zaagMaat1, diameter1),
				ConnectorArm(position2, direction2, zaagMaat2, diameter2) };
		}
	}
}
