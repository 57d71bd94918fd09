/*
 * Catalog domain identified by a short code, with a localized description and a part-type list
 * that is created on first use. The static members are the predefined domains. Each read builds a
 * new Domain, so equality checks should compare Code. DomainCollection keys domains by that Code.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    [Serializable]
    [DoNotPruneType]
	public class Domain
	{
         
		#region Limitations

		public static Domain Hulpstuk
		{
			get { return new Domain() { Code = "HS", Description = Resource.Attachment }; }
		}
		
		public static Domain Appendage
		{
			get { return new Domain() { Code = "APD", Description = Resource.Accessory }; }
		}
		
		public static Domain Apparaat
		{
			get { return new Domain() { Code = "APP", Description = Resource.Device }; }
		}
		
		public static Domain Transport
		{
			get { return new Domain() { Code = "TR", Description = Resource.Transport }; }
		}
		
		public static Domain Debiet
		{
			get { return new Domain() { Code = "DB", Description = Resource.Capacity }; }
		}
		
		public static Domain Schakelmateriaal
		{
			get { return new Domain() { Code = "SCH", Description = Resource.Switches }; }
		}

		public static Domain Verlichting
		{
			get { return new Domain() { Code = "LI", Description = Resource.Lighting }; }
		}

		public static Domain Symbolen
		{
			get { return new Domain() { Code = "SYM", Description = Resource.Symbols }; }
		}
		
		public static Domain Annotaties
		{
			get { return new Domain() { Code = "ANN", Description = Resource.Annotations }; }
		}
		
		public static Domain CoordinatieComponenten
		{
			get { return new Domain() { Code = "COC", Description = Resource.CoordinationComponents }; }
		}
		
		public static Domain Centraal
		{
			get { return new Domain() { Code = "CENT", Description = Resource.Center }; }
		}

		public static Domain E_Componenten
		{
			get { return new Domain() { Code = "EC", Description = Resource.E_Components }; }
		}

		public static Domain B_Componenten
		{
			get { return new Domain() { Code = "BC", Description = Resource.B_Components }; }
		}

		public static Domain Coordinatie
		{
			get { return new Domain() { Code = "CO", Description = Resource.Coordination }; }
		}

		/// <summary>
		/// Unlike the other predefined domains, the description here is a fixed literal rather than
		/// a Resource entry, so it does not follow the resource culture.
		/// </summary>
		public static Domain Bevestiging
		{
			get { return new Domain() { Code = "BEVEST", Description = "Bevestiging" }; }
		}

        #endregion 

        #region Attributen

		private string m_code = "";
		private string m_description = "";
		private PartTypeCollection m_partTypeCollection;

        #endregion

        #region Properties

		/// <summary>
		/// Internal, so only code in this assembly can set it. It defaults to 0.
		/// </summary>
		internal virtual int Id { get; set; }

		/// <summary>
		/// Also serves as the DomainCollection key. Changing it after the domain has been added
		/// leaves the entry under the old code.
		/// </summary>
		public virtual string Code
		{
			get { return m_code; }
			set { m_code = value; }
		}

		public override string ToString()
		{
			// A null code shows as an empty string.
			if (m_code == null) return "";
			return m_code;
		}

		public virtual string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		/// <summary>
		/// This getter never returns null. A missing collection, including one set to null, is
		/// replaced by a new empty collection on the next read.
		/// </summary>
		public virtual PartTypeCollection PartTypeCollection
		{
			get
			{
				if (m_partTypeCollection == null)
				{
					m_partTypeCollection = new PartTypeCollection();
				}
				return m_partTypeCollection;
			}
			set { m_partTypeCollection = value; }
		}

        #endregion
    }
}
