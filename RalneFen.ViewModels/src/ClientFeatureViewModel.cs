/*
 * Adds menu item ids to a feature.
 */
namespace RalneFen.ViewModels
{
	using System;
	using System.Collections.Generic;

	using Core;

	public class ClientFeatureViewModel : FeatureViewModel
	{
		public IEnumerable<Guid> MenuItems { get; set; }

		public override string ToString()
		{
			// Output order is Id, FeatureId and Name from the base chain, then MenuItems.
			return GetStringBuilder()
				.AppendProperty(nameof(MenuItems), MenuItems)
				.ToString();
		}
	}
}
