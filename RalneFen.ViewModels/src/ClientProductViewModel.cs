/*
 * Adds the product's client features.
 */
namespace RalneFen.ViewModels
{
	using System.Collections.Generic;

	using Core;

	public class ClientProductViewModel : ProductViewModel
	{
		public IEnumerable<ClientFeatureViewModel> Features { get; set; }

		public override string ToString()
		{
			// Output order is Id, MainFeatureId and Name from the base chain, then Features.
			return GetStringBuilder()
				.AppendProperty(nameof(Features), Features)
				.ToString();
		}
	}
}
