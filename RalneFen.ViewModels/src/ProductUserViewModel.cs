/*
 * Couples a user with a set of products. Both are required in JSON, so a missing or null value
 * fails deserialization. The class has no Id of its own.
 */
namespace RalneFen.ViewModels
{
	using System.Collections.Generic;

	using Core;
	using Newtonsoft.Json;

	public class ProductUserViewModel
	{
		[JsonProperty(PropertyName = "products"), JsonRequired]
		public IEnumerable<ProductViewModel> Products { get; set; }

		[JsonProperty(PropertyName = "user"), JsonRequired]
		public UserViewModel User { get; set; }

		public override string ToString()
		{
			return new GalritraStringBuilder()
				.AppendProperty(nameof(Products), Products)
				.AppendProperty(nameof(User), User)
				.ToString();
		}
	}
}
