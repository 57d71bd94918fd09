/*
 * Grants a role to a user within a scope id; all three fields are required in JSON.
 */
namespace RalneFen.ViewModels
{
	using System;

	using Core;
	using Newtonsoft.Json;

	public class UserRoleViewModel : ViewModel
	{
		[JsonProperty(PropertyName = "role"), JsonRequired]
		public RoleViewModel Role { get; set; }

		/// <summary>
		/// A Guid cannot be null, so only an absent scope is rejected.
		/// </summary>
		[JsonProperty(PropertyName = "scope"), JsonRequired]
		public Guid Scope { get; set; }

		[JsonProperty(PropertyName = "user"), JsonRequired]
		public UserViewModel User { get; set; }

		public override string ToString()
		{
			// The base builder supplies Id, then Role, Scope and User follow.
			return GetStringBuilder()
				.AppendProperty(nameof(Role), Role)
				.AppendProperty(nameof(Scope), Scope)
				.AppendProperty(nameof(User), User)
				.ToString();
		}
	}
}
