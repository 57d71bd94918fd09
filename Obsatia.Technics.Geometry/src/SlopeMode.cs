/*
 * Three slope choices, Before, After and Adapt, numbered 0 to 2.
 */
namespace Obsatia.Technics.Geometry
	{
	public enum SlopeMode
		{
		Before = 0,
		After = 1,
		Adapt = 2,
		}
	}
