/*
 * Links a user and a tenant as plain strings; its inherited text shows only Id.
 */
namespace RalneFen.ViewModels
{
	using Newtonsoft.Json;

	public class EntitlementViewModel : ViewModel
	{
		[JsonProperty(PropertyName = "user")]
		public string User { get; set; }

		[JsonProperty(PropertyName = "tenant")]
		public string Tenant { get; set; }
	}
}
