namespace Obsatia.Technics.Geometry.Part
{
	/// <summary>
	/// Round reducer: a cone from connector 1 to connector 2, its diameter changing linearly.
	/// </summary>
	public class Reducer : RoundPart
	{
		public Reducer(Point position1, Vector direction1, double zaagMaat1, double diameter1,
			Point position2, Vector direction2, double zaagMaat2, double diameter2)
		{
			Vector axis = position2 - position1;
			if (axis.Length < Tolerance.EqualPoint) axis = direction2;
			m_arms = new RoundArm[] {
				new RoundArm(position1, axis, (position2 - position1).Length, 0.5 * diameter1, 0.5 * diameter2) };
		}
	}
}
