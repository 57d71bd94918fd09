namespace Obsatia.Technics.Geometry.Part
{
	/// <summary>
	/// Round endcap: a cylinder of the given height from the connector inwards.
	/// </summary>
	public class Endcap : RoundPart
	{
		public Endcap(Point position, Vector direction, double diameter, double height)
		{
			m_arms = new RoundArm[] { ConnectorArm(position, direction, height, diameter) };
		}
	}
}
