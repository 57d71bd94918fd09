/*
 * Links a product to a tenant; both parts are required in JSON.
 */
namespace RalneFen.ViewModels
{
	using Core;
	using Newtonsoft.Json;

	public class TenantProductViewModel : ViewModel
	{
		[JsonProperty(PropertyName = "product"), JsonRequired]
		public ProductViewModel Product { get; set; }

		[JsonProperty(PropertyName = "tenant"), JsonRequired]
		public TenantViewModel Tenant { get; set; }

		public override string ToString()
		{
			// The base builder supplies Id, then Product and Tenant follow.
			return GetStringBuilder()
				.AppendProperty(nameof(Product), Product)
				.AppendProperty(nameof(Tenant), Tenant)
				.ToString();
		}
	}
}
