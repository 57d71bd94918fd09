namespace Obsatia.Technics.Geometry
{
	/// <summary>
	/// Plain Collection&lt;PointCollection&gt;: a set of paths, each a sequence of points.
	/// </summary>
	public class PathCollection : System.Collections.ObjectModel.Collection<PointCollection>
	{
		public PathCollection()
			: base()
		{
		}
	}

}
