/*
 * Typed list of Point; RectangularSegment uses it to gather intersection points.
 */
namespace Obsatia.Technics.Geometry
{
	public class PointCollection : System.Collections.ObjectModel.Collection<Point>
	{
		public PointCollection()
			: base()
		{
		}
	}

}
