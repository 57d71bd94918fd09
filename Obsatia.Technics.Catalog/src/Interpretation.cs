/*
 * Represents a catalog interpretation identified by a code, holding a description and its port
 * descriptions. Port descriptions are added one by one, copied in bulk, or loaded from a
 * CatalogDatabaseSource. The code alone fixes which port numbers InputPort, BranchPort and
 * OutputPort report.
 */
#region using
using System.Collections;
using System.Collections.Generic;
using Obsatia.Technics.Serialization;
using System.Xml.Serialization;
using System;
#endregion using

namespace Obsatia.Technics.Catalog
{
	[SmartAssembly.Attributes.DoNotPruneType, System.Serializable]
	public class Interpretation
	{
		#region local variables
		private int id;
		private string m_code = "";
		private string m_description;
		private PortDescriptionCollection m_portDescriptionCollection = new PortDescriptionCollection();
		#endregion local variables

		#region properties
		internal virtual int Id
		{
			get { return id; }
			set { id = value; }
		}

		public virtual string Code
		{
			get{return m_code;}
			set{m_code = value;}
		}
		//! Redefinition of ToString
		public override string ToString()
		{
			if (m_code == null)
				return "";
			return m_code;
		}
		
		public virtual string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}
		
		/// <summary>
		/// Excluded from XML serialization. The setter clears and refills the existing collection
		/// rather than replacing it, so a collection obtained earlier from GetPortDescriptions sees
		/// the new contents.
		/// </summary>
		[XmlIgnore]
		public virtual IList<PortDescription> PortDescriptions
		{
			get 
			{
				return m_portDescriptionCollection; 
			}
			internal set
			{
				m_portDescriptionCollection.Clear();
				foreach (PortDescription t in value)
					m_portDescriptionCollection.Add(t);
			}
		}
		#endregion properties

		#region methods
		public virtual PortDescriptionCollection GetPortDescriptions()
		{
			return m_portDescriptionCollection;
		}
		public virtual PortDescription GetPortDescription(int port)
		{
			// Returns null when the collection's Contains rejects the port number.
			if (m_portDescriptionCollection.Contains(port))
				return m_portDescriptionCollection[port];
			return null;
		}
		public virtual void AddPortDescription(PortDescription item)
		{ 
			m_portDescriptionCollection.Add(item);
		}

		public virtual void AddPortDescriptions(PortDescriptionCollection items)
		{
			foreach(PortDescription portDescription in items)
				AddPortDescription(portDescription);
		}
		/// <summary>
		/// With a null source, a new CatalogDatabaseSource is used; either way the loaded
		/// descriptions replace any already present.
		/// </summary>
		public void AddPortDescriptions(CatalogDatabaseSource catalogDatabaseSource)
		{
			if (catalogDatabaseSource != null)
				PortDescriptions = catalogDatabaseSource.GetPortDescriptions(this);
			else
				AddPortDescriptions();
		}
		public void AddPortDescriptions()
		{
			PortDescriptions = new CatalogDatabaseSource().GetPortDescriptions(this);
		}
		public int InputPort
		{
			get
			{
				// Every code, unknown ones included, gives port 1.
				switch (m_code)
				{
					case "A" : return 1;
					case "B" : return 1;
					case "C" : return 1;
					case "D" : return 1;
					case "E" : return 1;
					case "F" : return 1;
					case "G" : return 1;
					case "H" : return 1;
					case "I" : return 1;
					case "J" : return 1;
					case "K" : return 1;
					case "PL" : return 1;
					default: return 1;
				}
			}
		}
		public int BranchPort
		{
			get
			{
				// Code "F" gives 3; A, J and K give 2; any other code gives 0.
				switch (m_code)
				{
					case "A" : return 2;
					case "F" : return 3;
					case "J" : return 2;
					case "K" : return 2;
					default: return 0;
				}
			}
		}
		public int OutputPort
		{
			get
			{
				// J and PL give 0, A and K give 3, and every other code, unknown ones included,
				// gives 2. So code "A" reports input 1, branch 2, output 3.
				switch (m_code)
				{
					case "A" : return 3;
					case "B" : return 2;
					case "C" : return 2;
					case "D" : return 2;
					case "E" : return 2;
					case "F" : return 2;
					case "G" : return 2;
					case "H" : return 2;
					case "I" : return 2;
					case "J" : return 0;
					case "K" : return 3;
					case "PL" : return 0;
					default: return 2;
				}
			}
		}
		#endregion methods
	}
}
