using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Collections;

using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog {
	
	/// <summary>
	/// De Manufacturer class. bevat eigenschappen van een manufacturer.
	/// </summary>
	[SmartAssembly.Attributes.DoNotPruneType]
	[SmartAssembly.Attributes.DoNotObfuscateType]
	[Serializable()]
	public class Manufacturer {
		#region fields
		
		/// <summary>
		/// Kept for the C007_ID column; Code identifies a manufacturer, so new products can be
		/// added without relying on this id.
		/// </summary>
		private int id;
		private string m_code = "";
		private string m_description = "";
		private string m_articleNumber = "";
		private string m_gln = String.Empty;
		
		/// <summary>
		/// These four flags live only in memory and are lost when the record is reloaded from SQL.
		/// </summary>
		private bool m_temporary;
		private bool m_suspenders;
		private bool m_appendages;
		private bool m_isUserItem;
		#endregion		
		#region Properties
		
		/// <summary>
		/// C007_ID.
		/// <para>Wordt eigenlijk niet gebruikt. C007_CODE gebruiken zodat nieuwe producten toegevoegd kunnen worden zonder dat C007_ID reeds in gebruik is</para>
		/// </summary>
		public virtual int Id {
			get {
				return id;
			}
			set {
				id = value;
			}
		}

		/// <summary>
		/// C007_CODE.
		/// </summary>
		public virtual string Code {
			get {
				return m_code;
			}
			set {
				m_code = value;
			}
		}
		/// <summary>
		/// toString geeft de Code voor de Manufacturer (bijv "BI")
		/// </summary>
		/// <returns>Code voor de manufacturer.</returns>
		public override string ToString() {
			// Code can be set to null, so ToString returns "" to keep callers from getting null.
			if(m_code == null) {
				return "";
			}
			return m_code;
		}
		/// <summary>
		/// C007_OMSCHRIJVING.
		/// </summary>
		public virtual string Description {
			get {
				return m_description;
			}
			set {
				m_description = value;
			}
		}
		/// <summary>
		/// Artikelnummer bij deze producent (C007_ARTIKELNR).
		/// </summary>
		public virtual string ArticleNumber {
			get {
				return m_articleNumber;
			}
			set {
				m_articleNumber = value;
			}
		}
		/// <summary>
		/// GLN nummer bij deze producent (C007_EAN_LOCATION_CODE).
		/// </summary>
		public string GLN {
			get {
				return m_gln;
			}
			set {
				m_gln = value;
			}
		}
		/// <summary>
		/// Temporary; niet opgeslagen in SQL
		/// </summary>
		public virtual bool Temporary {
			get {
				return m_temporary;
			}
			set {
				m_temporary = value;
			}
		}
		/// <summary>
		/// Hangers; niet opgeslagen in SQL
		/// </summary>
		public virtual bool Suspenders {
			get {
				return m_suspenders;
			}
			set {
				m_suspenders = value;
			}
		}
		/// <summary>
		/// Opzet stukken; niet opgeslagen in SQL
		/// </summary>
		public virtual bool Appendages {
			get {
				return m_appendages;
			}
			set {
				m_appendages = value;
			}
		}
		/// <summary>
		/// is het een LS-object; niet opgeslagen in SQL
		/// </summary>
		public bool IsUserItem {
			get {
				return m_isUserItem;
			}
			set {
				m_isUserItem = value;
			}
		}
		#endregion
		/// <summary>
		/// Maakt een kloon van dit object
		/// </summary>
		/// <returns>Manufacturer</returns>
		public Manufacturer CloneValues() {
			// Shallow copy; all fields are value types or strings, so the clone shares no
			// changeable state.
			return this.MemberwiseClone() as Manufacturer;
		}
	}//end class
	
	/// <summary>
	/// Een verzameling van Manufacturer objecten. Ingedeeld op basis van de Manufacturer.Code
	/// </summary>
	[Serializable()]
	public class ManufacturerCollection : KeyedCollection<string, Manufacturer> {
		/// <summary>
		/// Default constructor
		/// </summary>
		public ManufacturerCollection() {
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="array">Een array waarvan de elementen worden toegevoegd aan deze verzameling.</param>
		public ManufacturerCollection(Manufacturer[] array) {
			// A null array gives an empty collection rather than an exception.
			if(array == null) {
				return;
			}

			foreach(Manufacturer ManufacturerItem in array) {
				// Add throws when two items share a Code, and GetKeyForItem on a null Code also
				// fails, so each item needs a unique non-null Code.
				this.Add(ManufacturerItem);
			}
		}
		/// <summary>
		/// GetKeyForItem
		/// </summary>
		/// <returns>Manufacturer.Code</returns>
		protected override string GetKeyForItem(Manufacturer item) {
			// The key is read when an item is added; changing an item's Code afterwards leaves it
			// filed under the old key.
			return item.Code;
		}
		/// <summary>
		/// Geeft de verzameling als een List
		/// </summary>
		public IList ToList() {
			// An empty collection gives null, not an empty list, so callers must check for null.
			if(this == null || this.Count == 0) {
				return null;
			}
			IList ret = new List<Manufacturer>();
			foreach(Manufacturer container in this) {
				ret.Add(container);
			}
			return ret;
		}
	}//end class
}
