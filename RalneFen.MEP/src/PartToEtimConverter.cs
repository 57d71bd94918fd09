using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Etim;
using RalneFen.Definitions;

namespace RalneFen.MEP
{
	/// <summary>
	/// The MIDENO part converter: turns a catalogue part that carries an ETIM product into a family
	/// container for the UOL content, through the part's ETIM classification.
	/// </summary>
	public class PartToEtimConverter
	{
		/// <summary>
		/// Connection string of the MIDENO database; the ETIM class mapping itself is read by the
		/// catalogue's ETIM controllers through their default connection
		/// </summary>
		private string m_connectionString;

		public PartToEtimConverter(string connectionString)
		{
			m_connectionString = connectionString;
		}

		/// <summary>
		/// Convert the part to a UOL family container; null when the part has no ETIM product or its
		/// ETIM class has no family (the caller then falls back to the standard data).
		/// </summary>
		public FamilyContainer ConvertToUOLFamilyContainer(Part part)
		{
			if (part == null || part.EtimProduct == null)
			{
				return null;
			}

			EtimObject etimObject = EtimProductConverter.GetEtimObjectFromProduct(part.EtimProduct);
			if (etimObject == null)
			{
				return null;
			}

			// The part's own identification is kept when the ETIM product lacks it
			if (string.IsNullOrEmpty(etimObject.ProductCode))
			{
				etimObject.ProductCode = part.ArticleNr;
			}
			if (string.IsNullOrEmpty(etimObject.GLNFabrikant) && part.Manufacturer != null)
			{
				etimObject.GLNFabrikant = part.Manufacturer.GLN;
			}

			FamilyContainerConverter converter = new FamilyContainerConverter();
			return converter.GetFamilyContainer(etimObject);
		}
	}
}
