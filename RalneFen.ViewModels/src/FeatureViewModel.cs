/*
 * Names a feature by number and name; neither property sets a JSON name or requirement.
 */
namespace RalneFen.ViewModels
{
	using Core;

	public class FeatureViewModel : ViewModel
	{
		public int FeatureId { get; set; }

		public string Name { get; set; }

		public override string ToString()
		{
			return this.GetStringBuilder()
				.ToString();
		}

		/// <summary>
		/// Calls base first so Id leads, then FeatureId and Name follow.
		/// </summary>
		protected override GalritraStringBuilder GetStringBuilder()
		{
			return base.GetStringBuilder()
				.AppendProperty(nameof(FeatureId), FeatureId)
				.AppendProperty(nameof(Name), Name);
		}
	}
}
