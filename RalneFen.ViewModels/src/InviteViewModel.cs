/*
 * Carries an email to invite and an optional language; JSON input without an email is rejected.
 */
namespace RalneFen.ViewModels
{
	using Core;
	using Newtonsoft.Json;

	public class InviteViewModel
	{
		[JsonProperty(PropertyName = "email"), JsonRequired]
		public string Email { get; set; }

		[JsonProperty(PropertyName = "language")]
		public string Language { get; set; }

		public override string ToString()
		{
			// Not a ViewModel, so there is no Id to print.
			return new GalritraStringBuilder()
				.AppendProperty(nameof(Email), Email)
				.AppendProperty(nameof(Language), Language)
				.ToString();
		}
	}
}
