/*
 * Names a product and its main feature number, with both fields required in JSON.
 */
namespace RalneFen.ViewModels
{
	using Core;
	using Newtonsoft.Json;

	public class ProductViewModel : ViewModel
	{
		/// <summary>
		/// Required means present and not null, so a value of 0 is still accepted.
		/// </summary>
		[JsonProperty(PropertyName = "mainFeatureId"), JsonRequired]
		public int MainFeatureId { get; set; }

		[JsonProperty(PropertyName = "name"), JsonRequired]
		public string Name { get; set; }

		public override string ToString()
		{
			return GetStringBuilder()
				.ToString();
		}

		/// <summary>
		/// Id comes first from the base, then these two fields; ClientProductViewModel appends
		/// after them.
		/// </summary>
		protected override GalritraStringBuilder GetStringBuilder()
		{
			return base.GetStringBuilder()
				.AppendProperty(nameof(MainFeatureId), MainFeatureId)
				.AppendProperty(nameof(Name), Name);
		}
	}
}
