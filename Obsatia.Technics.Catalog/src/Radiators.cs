using System;
using System.Collections.ObjectModel;

using SmartAssembly.Attributes; 

using Obsatia.Technics.Geometry; 
using Obsatia.Technics.W32.Geometry;

using Exceptions = Obsatia.Technics.Exceptions;
using FormulaExceptions = Galritra.GARDENIA.Formula.Exceptions;

namespace Obsatia.Technics.Catalog
{
	/// <summary>
	/// Part to describe a radiator with all its connectors
	/// </summary>
	[DoNotPruneType]
	public class Radiator : Part
	{
		#region Private Membervariables
		/// <summary>
		/// The component code for the radiator from the ConnectionEstimationData catalog
		/// </summary>
		private string	m_componentCode				= "";
		private double	m_height;
		private double	m_length;
		private double	m_width;
		private double	m_capacity;
		private double	m_actualCapacity;
		private double	m_volume;
		private string	m_model						= "";
		/// <summary>
		/// The radiator type
		/// </summary>
		private string	m_radType					= "";
        private string m_environment = "75|65|20";
        private string m_location = "";

        /// <summary>
        /// The draw style that has been used when the radiator was plotted in the 
        /// most recently past plotting.
        /// </summary>
        private RadiatorDrawStyle m_radiatorDrawStyle = RadiatorDrawStyle.Detailed;

		#endregion

		#region Public Properties
		/// <summary>
		/// The component code for the radiator from the ConnectionEstimationData catalog
		/// </summary>
		public string ComponentCode
		{
			get{return m_componentCode;}
			set{m_componentCode = value;}
		}
		/// <summary>
		/// The height of the radiator
		/// </summary>
		public double Height
		{
			get{return m_height;}
			set{m_height = value;}
		}
		/// <summary>
		/// The length of the radiator
		/// </summary>
		public double Length
		{
			get{return m_length;}
			set{m_length = value;}
		}
		/// <summary>
		/// The width of the radiator
		/// </summary>
		public double Width
		{
			get{return m_width;}
			set{m_width = value;}
		}
		/// <summary>
		/// The radiators capacity
		/// </summary>
		public double Capacity
		{
			get{return m_capacity;}
			set{m_capacity = value; m_actualCapacity = 0;}
		}
		/// <summary>
		/// The radiators actual capacity
		/// </summary>
		public double ActualCapacity
		{
			get
			{
				//Not initilialized, need to recalculate it
				if(m_actualCapacity.Equals(0))
				{
					CalculateRealCapacity();
				}
				return m_actualCapacity;
			}
			set{m_actualCapacity = value;}
		}
		/// <summary>
		/// The radiator volume
		/// </summary>
		public double Volume
		{
			get{return m_volume;}
			set{m_volume = value;}
		}
		/// <summary>
		/// The radiator model
		/// </summary>
		public string Model
		{
			get{return m_model;}
			set{m_model = value;}
		}
		/// <summary>
		/// The radiator type
		/// </summary>
		public string RadType
		{
			get{return m_radType;}
			set{m_radType = value;}
		}

        /// <summary>
        /// Get or set the environment string. The environment sting is a concatenation of 3 temperatures to
        /// be used as inparameters when calculating effect by using EN442.
		/// The tempartures will be concatenated with a "|" as separator between the values.
        /// </summary>
        public string Environment
        {
            get {return m_environment;}
            set{m_environment = value; m_actualCapacity = 0;}
        }
		#endregion

		#region Public methods
		/// <summary>
		/// Get the ports for supply and return
		/// </summary>
		/// <param name="supplyPort">The supply ports</param>
		/// <param name="returnPort">The return ports</param>
		public void GetUsedPorts(ref int supplyPort,ref int returnPort)
		{
			ConnectorCollection connectors = GetConnectors();
			foreach(Connector connector in connectors)
			{
				if(connector.Visible)
				{
					if(connector.NlSfb != null)
					{
						// A visible connector without a CVA or CVR code leaves the ref arguments
						// unchanged, so callers must set them to starting values first.
						if(connector.NlSfb.Code == "CVA")
							supplyPort = connector.Port;
						else if(connector.NlSfb.Code == "CVR")
							returnPort = connector.Port;
					}
				}
			}
		}
		
		public bool IsEqual(Radiator radiator)
		{
			bool ret = false;
			if(!radiator.Length.Equals(this.Length))
				return ret;
			if(!radiator.Height.Equals(this.Height))
				return ret;
			if(!radiator.Width.Equals(this.Width))
				return ret;
			// Only the dimensions and the subtype code are compared. Capacity, model and
			// environment do not affect equality.
			if((radiator.SubType == null) != (this.SubType == null))
				return ret;
			if(radiator.SubType != null && !radiator.SubType.Code.Equals(this.SubType.Code))
				return ret;

			return true;
		}

		public bool CheckOldDefinition()
		{
			bool ret = false;
			Connector connector = GetConnector(GetFirstUsedPort());
			if (connector == null)
				return ret;
			bool useOldDefinition = false;
			switch(connector.Port)
			{
				case 1:
					// Port 1 and port 4 are taken to use the old numbering when their direction
					// has no Z component; ports 3, 5 and 6 test the sign of an axis instead.
					useOldDefinition = connector.Direction[2].Equals(0d);
					break;
				case 3:
					useOldDefinition = connector.Direction[0] > 0 ;
					break;
				case 4:
					useOldDefinition = connector.Direction[2].Equals(0d);
					break;
				case 5:
					useOldDefinition = connector.Direction[2] < 0 ;
					break;
				case 6:
					useOldDefinition = connector.Direction[2] < 0 ;
					break;
				default:
					break;
			}

			// The return value stays false whether or not the connectors were renumbered, so
			// callers cannot learn from it that a change was made.
			if(useOldDefinition)
			{
				// Renumbering rewrites every connector of this radiator, so it must run only once;
				// a second pass would move already renumbered ports again, e.g. 3 becomes 6, then
				// 6 becomes 11.
				ChangeToNewPortDefinition();
			}
			return ret;
		}

		private void ChangeToNewPortDefinition()
		{
			ConnectorCollection connectors = GetConnectors();
			// Renumbering is skipped for more than 10 connectors and when there is no port 1.
			if(connectors.Count > 10 || !connectors.Contains(1))
				return;
			foreach(Connector connector in connectors)
			{
				// Each connector is renumbered once from its value at the start of the loop, so
				// the chains 1→3→6→11 and 7→12 do not cascade within a single pass. Ports not
				// listed keep their number.
				switch(connector.Port)
				{
					case 1:
						connector.Port = 3;
						break;
					case 3:
						connector.Port = 6;
						break;
					case 4:
						connector.Port = 7;
						break;
					case 5:
						connector.Port = 10;
						break;
					case 6:
						connector.Port = 11;
						break;
					case 7:
						connector.Port = 12;
						break;
					case 8:
						connector.Port = 1;
						break;
				}
			}
		}

		public int GetFirstSupplyPort()
		{
			int ret = -1;
			ConnectorCollection connectors = GetConnectors();
			foreach(Connector connector in connectors)
			{
				switch(connector.Port)
				{
					case 3:
					case 6:
					case 9:
					case 11:
					case 12:
					case 13:
						ret = connector.Port;
						break;
				}
				// Connectors are scanned in collection order, and the first one that has a supply
				// port number wins. The result is -1 when none match.
				if(ret > 0)
					break;					
			}
			return ret;
		}

		public int GetFirstReturnPort()
		{
			int ret = -1;
			ConnectorCollection connectors = GetConnectors();
			// Return ports are tried in a fixed order of preference, not in collection order, so
			// port 2 wins over 7 even when 7 comes first.
			if(connectors.Contains(2))
				ret = 2;
			else if(connectors.Contains(7))
				ret = 7;
			else if(connectors.Contains(8))
				ret = 8;
			else if(connectors.Contains(1))
				ret = 1;
			else if(connectors.Contains(10))
				ret = 10;
			else if(connectors.Contains(14))
				ret = 14;
			else if(connectors.Contains(5))
				ret = 5;

			return ret;
		}

		public bool SetUsedPorts(int supplyPort,int returnPort,NlSfb supplyNLSFB, NlSfb returnNLSFB)
		{
			// Zero is not a valid port number. A port with no connector also makes the call fail,
			// and in that case visibility is left unchanged.
			if(supplyPort == 0 || returnPort == 0)
				return false;

			ConnectorCollection connectors = GetConnectors();
			Connector supplyConnector = GetConnector(supplyPort);
			Connector returnConnector = GetConnector(returnPort);

			if(supplyConnector == null || returnConnector == null)
				return false;
			foreach(Connector connector in connectors)
			{
				// Only the chosen supply and return connectors stay visible, which is what
				// GetUsedPorts relies on when it reads the ports back.
				connector.Visible = (connector.Port == supplyPort || connector.Port == returnPort);				
			}

			// A null classification keeps the connector's existing one, so GetUsedPorts can still
			// identify the connector by its code.
			if(supplyNLSFB != null)
				supplyConnector.NlSfb = supplyNLSFB;
			if(returnNLSFB != null)
				returnConnector.NlSfb = returnNLSFB;

			return true;
		}

		#endregion

		#region Private methods
        private void CalculateRealCapacity()
        {
            double correctionFactor = 1;
            if (! string.IsNullOrEmpty(m_environment))
            {
                string[] tempArr = m_environment.Split('|');

                // With fewer than three temperatures the factor stays 1 and the actual capacity
                // equals the rated capacity. Each part is parsed with the current culture, so a
                // value that does not parse throws here.
                if (tempArr.Length >= 3)
                {
                    double supplyTemperature = double.Parse(tempArr[0]);
                    double returnTemperature = double.Parse(tempArr[1]);
                    double environmentTemperature = double.Parse(tempArr[2]);
                    correctionFactor = new CorrectionFactorController().getCorrectionFactor(supplyTemperature, returnTemperature, environmentTemperature);
                }
            }
            // The capacity is scaled by the EN442 correction factor and rounded to whole units,
            // e.g. factor 0.85 × 1234 gives 1048.9, which becomes 1049.
            m_actualCapacity = Math.Round(correctionFactor * m_capacity, 0);
        }


		#endregion

		#region properties for Transverse
		/// <summary>
		/// The location of the radiator.
		/// </summary>
		public string Location
		{
			get{return m_location;}
			set{m_location = value;}
		}

        /// <summary>
        /// Gets or sets the draw style that has been used when the Radiator has been plotted for
        /// the last time. The draw style should be used for new plots as well to sustain level of 
        /// detailed drawn for a certain Radiator.
        /// </summary>
        public RadiatorDrawStyle RadiatorDrawStyle
        {
            get { return m_radiatorDrawStyle; }
            set {m_radiatorDrawStyle = value;}
        }

		#endregion
		/// <summary>
		/// Gets the annotation text where the placeholders in the format string
		/// are replaced with the values of the radiator.
		/// </summary>
		public string GetAnnotationText(string formatString)
		{
			if(String.IsNullOrEmpty(formatString))
				return formatString;

			string ret = formatString.Replace("%LENGTH%",Length.ToString());
			ret = ret.Replace("%HEIGHT%",Height.ToString());
			ret = ret.Replace("%RADTYPE%",RadType);
			ret = ret.Replace("%CAPACITY%",Capacity.ToString());
			// This reads ActualCapacity, so filling the template can calculate and store the
			// corrected output as a side effect.
			ret = ret.Replace("%ACTUALCAPACITY%",ActualCapacity.ToString());
			// A placeholder whose source is null stays in the text unchanged.
			if(Manufacturer != null)
				ret = ret.Replace("%MANUFACTURER%",this.Manufacturer.Description);
			if(SubType != null)
				ret = ret.Replace("%TYPE%",this.SubType.Description);

			ret = ret.Replace("%LOCATION%",Location);
			ret = ret.Replace("%ENVIRONMENT%",Environment);
			ret = ret.Replace("%MODEL%",Model);

			return ret;
		}

		public Radiator CloneValues()
		{
			// MemberwiseClone copies only references for reference fields, so
			// CloneReferenceMembers is needed to give the clone its own copies of those fields.
			Radiator clone = this.MemberwiseClone() as Radiator;
			CloneReferenceMembers(clone);
			return clone;
		}
	}

	/// <summary>
	/// Collection of Radiator's
	/// </summary>
	[System.Serializable]
	public class RadiatorCollection:KeyedCollection<string, Radiator>
	{
		/// <summary>
		/// Collection of Radiator's
		/// </summary>
		public RadiatorCollection() {}

		/// <summary>
		/// Collection of Radiator's
		/// </summary>
		public RadiatorCollection(Radiator[] array)
		{
			if(array == null)
				return;
			foreach(Radiator radiator in array)
			{
				this.Add(radiator);
			}
		}
		/// <summary>
		/// Gets the key for the radiator.
		/// </summary>
		protected override string GetKeyForItem(Radiator item)
		{
			// Keys come from PartId, so adding two radiators with the same id throws, and so does
			// adding one whose PartId is null.
			return item.PartId;
		}
	}
}
