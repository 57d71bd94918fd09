/*
 * Describes a user's context: the current tenant, the tenants on offer, role entries, several
 * administrator and user flags and a validity flag, all optional in JSON. It does not derive from
 * ViewModel, so it has no Id. ToString and derived types share one protected builder, and
 * subclasses extend the text by calling GetStringBuilder and appending their own fields.
 */
namespace RalneFen.ViewModels
{
	using System.Collections.Generic;

	using Core;
	using Newtonsoft.Json;

	public class ContextViewModel
	{
		[JsonProperty(PropertyName = "availableTenants")]
		public IEnumerable<TenantViewModel> AvailableTenants { get; set; }

		[JsonProperty(PropertyName = "isAdministrator")]
		public bool IsAdministrator { get; set; }

		[JsonProperty(PropertyName = "isFunctionalAdministrator")]
		public bool IsFunctionalAdministrator { get; set; }

		[JsonProperty(PropertyName = "isTenantAdministrator")]
		public bool IsTenantAdministrator { get; set; }

		[JsonProperty(PropertyName = "isTenantBimManager")]
		public bool IsTenantBimManager { get; set; }

		[JsonProperty(PropertyName = "isTenantUser")]
		public bool IsTenantUser { get; set; }

		[JsonProperty(PropertyName = "isValid")]
		public bool IsValid { get; set; }

		[JsonProperty(PropertyName = "roles")]
		public IEnumerable<UserRoleViewModel> Roles { get; set; }

		[JsonProperty(PropertyName = "tenant")]
		public TenantViewModel Tenant { get; set; }

		[JsonProperty(PropertyName = "user")]
		public UserViewModel User { get; set; }

		public override string ToString()
		{
			return this.GetStringBuilder()
				.ToString();
		}

		/// <summary>
		/// Not virtual, so this ToString always uses this version, while ClientContextViewModel
		/// calls it and appends Products. It appends ten fields in declaration order, ending with
		/// User.
		/// </summary>
		protected GalritraStringBuilder GetStringBuilder()
		{
			return new GalritraStringBuilder()
				.AppendProperty(nameof(AvailableTenants), AvailableTenants)
				.AppendProperty(nameof(IsAdministrator), IsAdministrator)
				.AppendProperty(nameof(IsFunctionalAdministrator), IsFunctionalAdministrator)
				.AppendProperty(nameof(IsTenantAdministrator), IsTenantAdministrator)
				.AppendProperty(nameof(IsTenantBimManager), IsTenantBimManager)
				.AppendProperty(nameof(IsTenantUser), IsTenantUser)
				.AppendProperty(nameof(IsValid), IsValid)
				.AppendProperty(nameof(Roles), Roles)
				.AppendProperty(nameof(Tenant), Tenant)
				.AppendProperty(nameof(User), User);
		}
	}
}
