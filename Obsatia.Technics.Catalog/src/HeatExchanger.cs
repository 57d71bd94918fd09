/*
 * Holds the geometry of a heat exchanger and converts it to and from a catalog part.
 * CreateFromPart reads named display parameters from a Part, CreatePartDisplayParameters writes
 * the matching set back, and DeSerialize loads an instance from an XML file. The exchanger type
 * decides which parameters exist. One-extension exchangers carry only an extension length beyond
 * the common dimensions. The others carry a slab thickness, support dimensions for the supported
 * type, and optional rods. ManufacturerArticle pairs a manufacturer code with an article number.
 */
using System.Text;
using Obsatia.Technics.Serialization;

namespace Obsatia.Technics.Catalog
{
	/// <summary>
	/// Specifies properties describing a Heat Exchanger
	/// </summary>
	[System.Serializable, SmartAssembly.Attributes.DoNotPruneType]
	public class HeatExchanger
	{
		/// <summary>
		/// Defaults describe a supported exchanger with rods and four active connectors;
		/// CreateFromPart overwrites only the fields the part's type reads, and the rest keep these
		/// values.
		/// </summary>
		private HeatExchangerType m_type = HeatExchangerType.WithSupport;
		private double m_width = 1000.0;
		private double m_height = 2500.0;
		private double m_length = 1000.0;
		private double m_filletRadius = 50.0;
		private double m_slabThickness = 40.0;
		private double m_packetHeight = 1800.0;
		private double m_packetWidth = 900.0;
		private double m_supportWidth = 50.0;
		private double m_supportHeight = 60.0;
		private double m_supportBottomHeight = 40.0;
		private double m_supportLength = 1200.0;
		/// <summary>
		/// One flag per connector slot, eight by default; UsedConnectorsString reads and writes
		/// this array as text.
		/// </summary>
		private bool[] m_connectorsInUse = {true,true,true,true,false,false,false,false};
		private double m_connectorHorizontalDistance = 500.0;
		private double m_connectorVerticalDistance = 1000.0;
		private double m_connectorBaseElevation = 200.0;
		private string m_description;
		private PressureIncrement m_pressureIncrement;
		private double m_connectorDiameter = 100.0;
		private bool m_useRods = true;
		private double m_rodBaseElevation = 100.0;
		private double m_rodDistance = 250.0;
		private double m_rodDiameter = 20.0;
		private double m_rodLength = 1100.0;
		private double m_extendingLength = 0.0;
		private ConnectionMethod m_connectionMethod;
		#region properties
		public string Description
		{
			get {return m_description;}
			set {m_description = value;}
		}
		public HeatExchangerType Type
		{
			get {return m_type;}
			set {m_type = value;}
		}
		public double Width
		{
			get {return m_width;}
			set {m_width = value;}
		}
		public double Height
		{
			get {return m_height;}
			set {m_height = value;}
		}
		public double Length
		{
			get {return m_length;}
			set {m_length = value;}
		}
		public double FilletRadius
		{
			get {return m_filletRadius;}
			set {m_filletRadius = value;}
		}

		public PressureIncrement PressureIncrement
		{
			get {return m_pressureIncrement;}
			set {m_pressureIncrement = value;}
		}
		public double SlabThickness
		{
			get {return m_slabThickness;}
			set {m_slabThickness = value;}
		}
		public double PacketHeight
		{
			get {return m_packetHeight;}
			set {m_packetHeight = value;}
		}
		public double PacketWidth
		{
			get {return m_packetWidth;}
			set {m_packetWidth = value;}
		}
		public double SupportWidth
		{
			get {return m_supportWidth;}
			set {m_supportWidth = value;}
		}
		public double SupportHeight
		{
			get {return m_supportHeight;}
			set {m_supportHeight = value;}
		}
		public double SupportBottomHeight
		{
			get {return m_supportBottomHeight;}
			set {m_supportBottomHeight = value;}
		}
		public double SupportLength
		{
			get {return m_supportLength;}
			set {m_supportLength = value;}
		}
		public bool[] ConnectorsInUse
		{
			get {return m_connectorsInUse;}
			set {m_connectorsInUse = value;}
		}
		/// <summary>
		/// Getter joins the flags as 1 and 0 separated by semicolons; the defaults give
		/// "1;1;1;1;0;0;0;0".
		/// </summary>
		public string UsedConnectorsString
		{
			get 
			{
				StringBuilder sb = new StringBuilder();
				foreach (bool b in m_connectorsInUse)
				{
					if (sb.Length != 0)
						sb.Append(";");
					sb.Append(b == true ? 1 : 0);
				}
				return sb.ToString();

			}
			set 
			{
				// Input with fewer than eight entries is ignored and the current flags stay;
				// longer input resizes the array to its entry count. Only the exact token "1"
				// counts as in use, so "1;true;0;0;0;0;0;0" sets just the first flag.
				string[] numbers = value.Split(';');
				if (numbers.GetUpperBound(0) < 7)
					return;
				m_connectorsInUse = new bool[numbers.GetUpperBound(0) + 1];
				for (int i = 0; i <= numbers.GetUpperBound(0); i++)
				{
					m_connectorsInUse[i] = numbers[i] == "1";
				}
			}
		}
		public double ConnectorHorizontalDistance
		{
			get {return m_connectorHorizontalDistance;}
			set {m_connectorHorizontalDistance = value;}
		}
		public double ConnectorVerticalDistance
		{
			get {return m_connectorVerticalDistance;}
			set {m_connectorVerticalDistance = value;}
		}
		public double ConnectorBaseElevation
		{
			get {return m_connectorBaseElevation;}
			set {m_connectorBaseElevation = value;}
		}
		public double ExtendingLength
		{
			get {return m_extendingLength;}
			set {m_extendingLength = value;}
		}
		public double ConnectorDiameter
		{
			get {return m_connectorDiameter;}
			set {m_connectorDiameter = value;}
		}
		public ConnectionMethod ConnectionMethod
		{
			get {return m_connectionMethod;}
			set {m_connectionMethod = value;}
		}
		public bool UseRods
		{
			get {return m_useRods;}
			set {m_useRods = value;}
		}
		public double RodBaseElevation
		{
			get {return m_rodBaseElevation;}
			set {m_rodBaseElevation = value;}
		}
		public double RodDistance
		{
			get {return m_rodDistance;}
			set {m_rodDistance = value;}
		}
		public double RodDiameter
		{
			get {return m_rodDiameter;}
			set {m_rodDiameter = value;}
		}
		public double RodLength
		{
			get {return m_rodLength;}
			set {m_rodLength = value;}
		}
		#endregion properties

		#region methods
		/// <summary>
		/// Builds and returns a new instance rather than filling this one, so any instance can
		/// serve as the caller. Returns null when the part has no display parameters.
		/// </summary>
		public HeatExchanger CreateFromPart(Part part)
		{
			HeatExchanger heatExchanger = new HeatExchanger();
			// The collection is fetched only to test for emptiness; values are then read one by
			// one through GetDisplayParameter.
			DisplayParameterCollection dispPrms = part.GetDisplayParameters();
			if (dispPrms == null || dispPrms.Count == 0)
				return null;
			// WW_TYP is stored as a double and truncated to int before mapping to the enum.
			heatExchanger.Type					= (HeatExchangerType)(int)(part.GetDisplayParameter("WW_TYP").DoubleValue);
			heatExchanger.Width					= part.GetDisplayParameter("WW_B1").DoubleValue;
			heatExchanger.Height				= part.GetDisplayParameter("WW_H1").DoubleValue;
			heatExchanger.Length				= part.GetDisplayParameter("WW_L1").DoubleValue;
			heatExchanger.FilletRadius			= part.GetDisplayParameter("WW_FR1").DoubleValue;
			heatExchanger.ConnectorBaseElevation= part.GetDisplayParameter("WW_H4").DoubleValue;
			heatExchanger.ConnectorHorizontalDistance = part.GetDisplayParameter("WW_A1").DoubleValue;
			heatExchanger.ConnectorVerticalDistance = part.GetDisplayParameter("WW_A2").DoubleValue;
			heatExchanger.ConnectorDiameter					= part.GetDisplayParameter("WW_D1").DoubleValue;
			heatExchanger.PacketWidth			= part.GetDisplayParameter("WW_B2").DoubleValue;
			heatExchanger.PacketHeight			= part.GetDisplayParameter("WW_H2").DoubleValue;
			// One-extension exchangers take only WW_U1. Every other type takes slab thickness and
			// rod data, and only WithSupport also takes the four support values.
			if (heatExchanger.Type != HeatExchangerType.WithOneExtension) 
			{
				heatExchanger.SlabThickness			= part.GetDisplayParameter("WW_L2").DoubleValue;
				if (heatExchanger.Type == HeatExchangerType.WithSupport) 
				{
					heatExchanger.SupportBottomHeight	= part.GetDisplayParameter("WW_H3A").DoubleValue;
					heatExchanger.SupportHeight			= part.GetDisplayParameter("WW_H3").DoubleValue;
					heatExchanger.SupportLength			= part.GetDisplayParameter("WW_L3").DoubleValue;
					heatExchanger.SupportWidth			= part.GetDisplayParameter("WW_B3").DoubleValue;
				}
				// Rods are inferred from whether WW_M exists on the part; when it is absent, the
				// rod fields keep their defaults.
				heatExchanger.UseRods				= (part.GetDisplayParameter("WW_M")!= null);
				if (heatExchanger.UseRods) 
				{
					heatExchanger.RodDiameter				= part.GetDisplayParameter("WW_M").DoubleValue;
					heatExchanger.RodLength					= part.GetDisplayParameter("WW_L4").DoubleValue;
					heatExchanger.RodDistance				= part.GetDisplayParameter("WW_H5").DoubleValue;
					heatExchanger.RodBaseElevation			= part.GetDisplayParameter("WW_H6").DoubleValue;
				}
			}
			else 
			{
				heatExchanger.ExtendingLength		= part.GetDisplayParameter("WW_U1").DoubleValue;
			}
			// Pressure increment and connection method come from the part itself and its connector
			// 1, not from display parameters, so CreatePartDisplayParameters does not write them.
			heatExchanger.PressureIncrement = part.PressureIncrement;
			Connector connector = part.GetConnector(1);
			if (connector != null)
			{
				heatExchanger.ConnectionMethod				= connector.ConnectionMethod;
			}

			return heatExchanger;
		}
		/// <summary>
		/// Mirrors CreateFromPart: it writes the same keys under the same type rules. It also adds
		/// WW_H7 and, for types without support, a zero WW_H3A.
		/// </summary>
		public DisplayParameterCollection CreatePartDisplayParameters()
		{
			DisplayParameterCollection paramCollection = new DisplayParameterCollection();
			paramCollection.Add(new DisplayParameter("WW_TYP", ParameterType.Numerical, (double)Type));
			paramCollection.Add(new DisplayParameter("WW_B1", ParameterType.Numerical, Width));
			paramCollection.Add(new DisplayParameter("WW_H1", ParameterType.Numerical, Height));
			paramCollection.Add(new DisplayParameter("WW_L1", ParameterType.Numerical, Length));
			paramCollection.Add(new DisplayParameter("WW_FR1", ParameterType.Numerical, FilletRadius));
			paramCollection.Add(new DisplayParameter("WW_H4", ParameterType.Numerical, ConnectorBaseElevation));
			paramCollection.Add(new DisplayParameter("WW_A1", ParameterType.Numerical, ConnectorHorizontalDistance));
			paramCollection.Add(new DisplayParameter("WW_A2", ParameterType.Numerical, ConnectorVerticalDistance));
			paramCollection.Add(new DisplayParameter("WW_D1", ParameterType.Numerical, ConnectorDiameter));
			paramCollection.Add(new DisplayParameter("WW_B2", ParameterType.Numerical, PacketWidth));
			paramCollection.Add(new DisplayParameter("WW_H2", ParameterType.Numerical, PacketHeight));
			if (m_type != HeatExchangerType.WithOneExtension) 
			{
				paramCollection.Add(new DisplayParameter("WW_L2", ParameterType.Numerical, SlabThickness));
				if (m_type == HeatExchangerType.WithSupport) 
				{
					paramCollection.Add(new DisplayParameter("WW_H3A", ParameterType.Numerical, SupportBottomHeight));
					paramCollection.Add(new DisplayParameter("WW_H3", ParameterType.Numerical, SupportHeight));
					paramCollection.Add(new DisplayParameter("WW_L3", ParameterType.Numerical, SupportLength));
					paramCollection.Add(new DisplayParameter("WW_B3", ParameterType.Numerical, SupportWidth));
					// WW_H7 is derived rather than stored: with the defaults, 2500 - 40 gives
					// 2460.
					paramCollection.Add(new DisplayParameter("WW_H7", ParameterType.Numerical, Height - SupportBottomHeight));
				}
				else
				{
					// Types without support still get WW_H3A as 0 and WW_H7 as the full height, so
					// both keys are present for every type except one-extension.
					paramCollection.Add(new DisplayParameter("WW_H3A", ParameterType.Numerical, 0.0));
					paramCollection.Add(new DisplayParameter("WW_H7", ParameterType.Numerical, Height));
				}
				// Rod parameters are written only when UseRods is set, which makes the presence of
				// WW_M the signal CreateFromPart reads back.
				if (m_useRods)
				{
					paramCollection.Add(new DisplayParameter("WW_M", ParameterType.Numerical, RodDiameter));
					paramCollection.Add(new DisplayParameter("WW_L4", ParameterType.Numerical, RodLength));
					paramCollection.Add(new DisplayParameter("WW_H5", ParameterType.Numerical, RodDistance));
					paramCollection.Add(new DisplayParameter("WW_H6", ParameterType.Numerical, RodBaseElevation));
				}
			}
			else 
			{
				paramCollection.Add(new DisplayParameter("WW_U1", ParameterType.Numerical, ExtendingLength));
			}

			return paramCollection;
		}
		/// <summary>
		/// Returns a new object and leaves this one untouched. Registering the assembly that
		/// defines HeatExchanger lets the deserializer resolve the types named in the file.
		/// </summary>
		public HeatExchanger DeSerialize(string fileName)
		{
			HeatExchanger deserializedHE = null;
			try 
			{
				using (XmlDeserializer deserializer = new XmlDeserializer()) 
				{
					System.Reflection.Assembly asm = System.Reflection.Assembly.GetAssembly(typeof(HeatExchanger));
					deserializer.RegisterAssembly(asm);
					deserializedHE = deserializer.Deserialize(fileName) as HeatExchanger;
				}
			}
			catch (System.Exception x)
			{
				string tmp;
				tmp = x.ToString();
			}
			// Null when deserializing threw, since the exception is caught above, or when the
			// file's root object is not a HeatExchanger.
			return deserializedHE;
		}
		#endregion methods
	}

	/// <summary>
	/// Specifies a manufacturer code and an article number
	/// </summary>
	public struct ManufacturerArticle
	{
		public string ManufacturerCode;
		public string ArticleNumber;

		/// <summary>
		/// True when either field is null or empty, so a value with only one part filled counts as
		/// null.
		/// </summary>
		public bool IsNull()
		{
			if (string.IsNullOrEmpty(this.ManufacturerCode) == true ||
				string.IsNullOrEmpty(this.ArticleNumber) == true)
				return true;
			return false;
		}

	}
}
