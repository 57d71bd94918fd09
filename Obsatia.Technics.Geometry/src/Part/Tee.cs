namespace Obsatia.Technics.Geometry.Part
{
	/// <summary>
	/// Round tee: three arms from the connectors inwards over their cut lengths.
	/// </summary>
	public class Tee : RoundPart
	{
		public Tee(Point mainPosition, Vector mainDirection, double mainZaagMaat, double mainDiameter,
			Point sidePosition, Vector sideDirection, double sideZaagMaat, double sideDiameter,
			Point branchPosition, Vector branchDirection, double branchZaagMaat, double branchDiameter)
		{
			m_arms = new RoundArm[] {
				ConnectorArm(mainPosition, mainDirection, mainZaagMaat, mainDiameter),
				ConnectorArm(sidePosition, sideDirection, sideZaagMaat, sideDiameter),
				ConnectorArm(branchPosition, branchDirection, branchZaagMaat, branchDiameter) };
		}
	}
}
