/*
 * Root for view models, each carrying a required Guid id.
 */
namespace RalneFen.ViewModels
{
	using System;

	using Core;
	using Newtonsoft.Json;

	public abstract class ViewModel
	{
		[JsonProperty(PropertyName = "id"), JsonRequired]
		public Guid Id { get; set; }

		public override string ToString()
		{
			return GetStringBuilder()
				.ToString();
		}

		/// <summary>
		/// Overrides call this first and append their own fields, so Id leads the text.
		/// </summary>
		protected virtual GalritraStringBuilder GetStringBuilder()
		{
			return new GalritraStringBuilder()
				.AppendProperty(nameof(Id), Id);
		}
	}
}
