using System;

namespace GARDENIA.Flexline.XData
{
	/// <summary>
	/// A collection of method for creating, writing and copy XData to a Revit Object.
	/// </summary>
	public class PartXDataControllerBase
	{
		/// <summary>
		/// Internal so that derived controllers can set it; PartXDataController never sets it.
		/// </summary>
		internal Autodesk.Revit.DB.Document m_mainDocument;
		private Obsatia.Technics.Catalog.Part m_part;

		/// <summary>Gets the main document.</summary>
		/// <value>The main document.</value>
		public Autodesk.Revit.DB.Document MainDocument
		{
			get
			{
				return m_mainDocument;
			}
		}
		/// <summary>
		/// Gets or sets the part.
		/// </summary>
		/// <value>
		/// The part.
		/// </value>
		public Obsatia.Technics.Catalog.Part Part
		{
			get
			{
				return m_part;
			}
			set
			{
				m_part = value;
			}
		}

		/// <summary>
		/// Sets the entity data.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="partXData">The part / xData extension.</param>
		/// <returns>True if succesfully</returns>
		public bool SetEntityData(Autodesk.Revit.DB.Element element, PartXData partXData)
		{
			// Stores the part data as an XML string under the flexline schema entry of the
			// element; the result is false when conversion fails at any step.
			bool result = false;
			var xmlData = partXData.ToXData();
			if (xmlData != null)
			{
				var xml = XMLParser.ToXML(xmlData);
				if (xml != null)
					result = eStorage.SetStringData(element, eStorage.FlexlineDataGUID, "flexlinedata", xml.InnerXml);
			}

			return result;
		}

		/// <summary>
		/// Sets the entity data.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="etimProduct">The etim product.</param>
		/// <returns>True if succesfully</returns>
		public bool SetEtimProductData(Autodesk.Revit.DB.Element element, RalneFen.Definitions.Product etimProduct)
		{
			bool result = false;

			// A null product stores nothing and returns false; an empty JSON result does the same.
			if (etimProduct == null)
				return result;

			string json = XMLParser.ToJSON(etimProduct);

			if (!string.IsNullOrEmpty(json))
				result = eStorage.SetStringData(element, eStorage.EtimDataGUID, "etimproduct", json);

			return result;
		}
	}
}
