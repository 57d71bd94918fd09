using System;

using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog {
	/// <summary>
	/// De basis Connector class. bevat eigenschappen van een connector.
	/// </summary>
	[SmartAssembly.Attributes.DoNotPruneType]
	[SmartAssembly.Attributes.DoNotObfuscateType]
	[Serializable()]
	public class ConnectorBase {
		/// <summary>
		/// Constructor
		/// </summary>
		public ConnectorBase() {

		}
		private ConnectionMethod m_connectionMethod = new ConnectionMethod();
		private NlSfb m_nlSfb = new NlSfb();
		/// <summary>
		/// Port code and number start at 1, so a new connector already refers to the first port.
		/// </summary>
		private int m_portCode = 1;
		private int m_portNr = 1;
		private Shape m_shape = new Shape();
		private PortDescription m_portDescription = new PortDescription();
		private int id;

		#region Properties
		internal virtual int Id {
			get {
				return id;
			}
			set {
				id = value;
			}
		}
		/// <summary>
		/// ConnectionMethod
		/// </summary>
		public virtual ConnectionMethod ConnectionMethod {
			get {
				return m_connectionMethod;
			}
			set {
				m_connectionMethod = value;
			}
		}
		/// <summary>
		/// NLSfb functie
		/// </summary>
		public virtual NlSfb NlSfb {
			get {
				return m_nlSfb;
			}
			set {
				m_nlSfb = value;
			}
		}
		/// <summary>
		/// PortCode
		/// <para>C709_AANSLUITCODE</para>
		/// </summary>
		public virtual int PortCode {
			get {
				return m_portCode;
			}
			set {
				m_portCode = value;
			}
		}
		/// <summary>
		/// PortNr
		/// <para>C709_AANSLUITPUNTNR</para>
		/// </summary>
		public virtual int PortNr {
			get {
				return m_portNr;
			}
			set {
				m_portNr = value;
			}
		}
		/// <summary>
		/// C706_VORM
		/// </summary>
		internal virtual Shape Shape {
			get {
				return m_shape;
			}
			set {
				m_shape = value;
			}
		}
		/// <summary>
		/// C706_VORM
		/// </summary>
		public virtual int ShapeValue {
			get {
				// Reads through to the Shape object; setting Shape to null makes this throw.
				return m_shape.Value;
			}
			set {
				m_shape.Value = value;
			}
		}
		/// <summary>
		/// PortDescription.
		/// <para>Wordt niet gebruikt als gevolg van het niet gebruiken van de C709_VERSTEKCODE omschrijving. De eigenschap Code-omschrijving van de connector wordt hiervoor gebruikt.</para>
		/// </summary>
		internal virtual PortDescription PortDescription {
			get {
				return m_portDescription;
			}
			set {
				m_portDescription = value;
			}
		}
		#endregion
		/// <summary>
		/// Haalt een kloon op van dit object.
		/// </summary>
		public virtual ConnectorBase CloneValues() {
			// MemberwiseClone shares the reference fields, so each one that can change is replaced
			// with its own copy below.
			ConnectorBase clone = this.MemberwiseClone() as ConnectorBase;
			if(m_connectionMethod != null) {
				clone.m_connectionMethod = m_connectionMethod.CloneValues();
			}
			if(m_nlSfb != null) {
				clone.m_nlSfb = m_nlSfb.CloneValues();
			}
			if(m_shape != null) {
				// Shape is copied by hand via its Value, so only Value carries over to the clone.
				clone.m_shape = new Shape();
				clone.m_shape.Value = m_shape.Value;
			}
			// PortDescription is not copied and stays shared between the original and the clone.
			return clone;
		}
	}//end class
}
