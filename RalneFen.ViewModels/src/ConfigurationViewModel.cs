/*
 * Holds the web address and version strings exchanged as JSON; none of them is required.
 */
namespace RalneFen.ViewModels
{
	using Core;
	using Newtonsoft.Json;

	public class ConfigurationViewModel
	{
		[JsonProperty(PropertyName = "webUrl")]
		public string WebUrl { get; set; }

		[JsonProperty(PropertyName = "version")]
		public string Version { get; set; }

		[JsonProperty(PropertyName = "versiondate")]
		public string VersionDate { get; set; }

		public override string ToString()
		{
			// Only WebUrl is appended, so Version and VersionDate do not show in the text.
			return new GalritraStringBuilder()
				.AppendProperty(nameof(WebUrl), WebUrl)
				.ToString();
		}
	}
}
