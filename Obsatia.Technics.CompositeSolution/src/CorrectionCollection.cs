using System.Collections.ObjectModel;

namespace Obsatia.Technics.CompositeSolution
{
	/// <summary>
	/// One dimension for one specification
	/// </summary>
	public class CorrectionCollection : Collection<Correction>
	{
	}
}
