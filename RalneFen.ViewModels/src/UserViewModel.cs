/*
 * Describes a user: email, display name, preferred language, licence acceptance and selected
 * tenant. Only Email is required in JSON.
 */
namespace RalneFen.ViewModels
{
	using System;

	using Core;
	using Newtonsoft.Json;

	public class UserViewModel : ViewModel
	{
		/// <summary>
		/// Stays false when the JSON omits it.
		/// </summary>
		[JsonProperty(PropertyName = "acceptedEULA")]
		public bool AcceptedEULA { get; set; }
 
		[JsonProperty(PropertyName = "displayName")]
		public string DisplayName { get; set; }

		[JsonProperty(PropertyName = "email"), JsonRequired]
		public string Email { get; set; }

		[JsonProperty(PropertyName = "preferredLanguage")]
		public string PreferredLanguage { get; set; }

		/// <summary>
		/// Not required; when it is absent the Guid keeps its default value.
		/// </summary>
		[JsonProperty(PropertyName = "selectedTenantId")]
		public Guid SelectedTenantId { get; set; }

		public override string ToString()
		{
			// The base builder supplies Id, and the five fields follow in declaration order.
			return GetStringBuilder()
				.AppendProperty(nameof(AcceptedEULA), AcceptedEULA)
				.AppendProperty(nameof(DisplayName), DisplayName)
				.AppendProperty(nameof(Email), Email)
				.AppendProperty(nameof(PreferredLanguage), PreferredLanguage)
				.AppendProperty(nameof(SelectedTenantId), SelectedTenantId)
				.ToString();
		}
	}
}
