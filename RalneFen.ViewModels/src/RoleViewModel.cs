/*
 * A named role with a numeric type, both required in JSON.
 */
namespace RalneFen.ViewModels
{
	using Core;
	using Newtonsoft.Json;

	public class RoleViewModel : ViewModel
	{
		[JsonProperty(PropertyName = "name"), JsonRequired]
		public string Name { get; set; }

		[JsonProperty(PropertyName = "roleType"), JsonRequired]
		public int RoleType { get; set; }

		public override string ToString()
		{
			// The base builder supplies Id, then Name and RoleType follow.
			return GetStringBuilder()
				.AppendProperty(nameof(Name), Name)
				.AppendProperty(nameof(RoleType), RoleType)
				.ToString();
		}
	}
}
