namespace Obsatia.Technics.Geometry
{
	/// <summary>
	/// Tolerances for comparing parameters (directions, factors) and points (coordinates in mm).
	/// </summary>
	public static class Tolerance
	{
		public const double EqualParam = 1.0e-6;

		public const double EqualPoint = 1.0e-3;
	}
}
