/*
 * Defines catalog value types and their keyed collections. Picture and PortDescription hold a
 * code, a description and related data. PortConnectionMethod, PortDouble and PortShape each pair a
 * port number with one value. Every collection here derives from KeyedCollection and keys its
 * items by Port, except PressureIncrementCollection, which keys by Code; Contains and the indexer
 * look items up by that key, and adding a second item with the same key throws ArgumentException.
 * PressureIncrement also derives a sort Sequence from its Code the first time Sequence is read, if
 * no value was set.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.IO;

using Obsatia.Technics.Exceptions;

using SmartAssembly.Attributes;
using System.Xml.Serialization;

namespace Obsatia.Technics.Catalog
{
	/// <summary>
	/// Holds a code, description and path. Id is internal, so only code in this assembly can read
	/// or assign it.
	/// </summary>
	public class Picture
	{
		#region Private and protected members and methods

		int id;

		internal virtual int Id
		{
			get { return id; }
			set { id = value; }
		}

		string m_code = "";

		public virtual string Code
		{
			get { return m_code; }
			set { m_code = value; }
		}

		public override string ToString()
		{
			// The setter accepts null even though the field starts as "", so ToString maps null to
			// "" and never returns null.
			if (m_code == null)
			{
				return "";
			}
			else
			{
				return m_code;
			}
		}

		string m_description = "";

		public virtual string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		string m_path = "";

		public virtual string Path
		{
			get { return m_path; }
			set { m_path = value; }
		}

		#endregion

		#region Constructors

		#endregion
	}

	/// <summary>
	/// Connection method of a port.
	/// </summary>
	public class PortConnectionMethod
	{
		#region Private and protected members and methods

		int m_port;
		ConnectionMethod m_value;

		/// <summary>
		/// Port number.
		/// </summary>
		public int Port
		{
			get { return m_port; }
			set { m_port = value; }
		}

		/// <summary>
		/// Connection method.
		/// </summary>
		public ConnectionMethod Value
		{
			get { return m_value; }
			set { m_value = value; }
		}

		#endregion

		#region Constructors

		public PortConnectionMethod(int port, ConnectionMethod value)
		{
			m_port = port;
			m_value = value;
		}

		#endregion
	}

	/// <summary>
	/// Port connection method collection.
	/// </summary>
	public class PortConnectionMethodCollection : KeyedCollection<int, PortConnectionMethod>
	{
		/// <summary>
		/// The key is read when an item is inserted. Changing Port on an item already in the
		/// collection leaves it filed under its old key, and adding a null item throws
		/// NullReferenceException here.
		/// </summary>
		protected override int GetKeyForItem(PortConnectionMethod item)
		{
			return item.Port;
		}
	}

    /// <summary>
    /// Port description.
    /// </summary>
    [Serializable]
    [DoNotPruneType]
    public class PortDescription
    {
        #region Private and protected members and methods

        /// <summary>
        /// Internal, as on Picture, so the catalog assembly assigns it while outside callers see
        /// only Code, Description and Port.
        /// </summary>
        int id;

        internal virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        string m_code = "";

        public virtual string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        public override string ToString()
        {
            if (m_code == null)
            {
                return "";
            }
            return m_code;
        }

        string m_description = "";

        public virtual string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        int m_port;

        /// <summary>
        /// Port number.
        /// </summary>
        public virtual int Port
        {
            get { return m_port; }
            set { m_port = value; }
        }

        /// <summary>
        /// Direction defined for port.
        /// </summary>
        double[] m_direction;
        /// <summary>
        /// Width direction defined for port.
        /// </summary>
        double[] m_widthDirection;

        /// <summary>
        /// Formula used to determine connect location.
        /// </summary>
        string m_formulaXYZ;

        /// <summary>
        /// Get Direction of the Port
        /// </summary>
        /// <value>Double array.</value>
        public double[] Direction
        {
            // The stored array reference is returned as is, so a caller writing into it changes
            // this port's direction. No length is checked on get or set.
            get { return m_direction; }
            set { m_direction = value; }
        }
        /// <summary>
        /// Get Width direction of the Port
        /// </summary>
        /// <value>Double array.</value>
        public double[] WidthDirection
        {
            get { return m_widthDirection; }
            set { m_widthDirection = value; }
        }
        /// <summary>
        /// Gets the Formula used to find connect point.
        /// </summary>
        /// <value>A string.</value>
        public string FormulaXYZ
        {
            // Unlike Code and Description, which start as "", the direction arrays and this
            // formula stay null until they are assigned.
            get { return m_formulaXYZ; }
            set { m_formulaXYZ = value; }
        }
        #endregion

        #region Constructors

        #endregion
    }

    /// <summary>
    /// Port description collection.
    /// </summary>
    [Serializable]
    public class PortDescriptionCollection : KeyedCollection<int, PortDescription>
    {
        public PortDescriptionCollection()
        {
        }

        /// <summary>
        /// A null array gives an empty collection. Elements are added in order, so a repeated Port
        /// or a null element makes construction throw.
        /// </summary>
        public PortDescriptionCollection(PortDescription[] array)
        {
            if (array == null) { return; }

            foreach (PortDescription item in array)
            {
                Add(item);
            }
        }

        protected override int GetKeyForItem(PortDescription item)
        {
            return item.Port;
        }
    }

    public class PortDoubleCollection : KeyedCollection<int, PortDouble>
    {
        /// <summary>
        /// Keyed by Port, so the collection holds at most one value per port.
        /// </summary>
        protected override int GetKeyForItem(PortDouble item)
        {
            return item.Port;
        }
    }

    public class PortDouble
    {
        int m_port;
        Double m_value;

        /// <summary>
        /// Port number.
        /// </summary>
        public int Port
        {
            get { return m_port; }
            set { m_port = value; }
        }

        /// <summary>
        /// Value for the port.
        /// </summary>
        public Double Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        #region Constructors

        public PortDouble(int port, Double value)
        {
            m_port = port;
            m_value = value;
        }
        #endregion
    }

    public class PortShape
    {
        int m_port;
        Shape m_value;

        /// <summary>
        /// Port number.
        /// </summary>
        public int Port
        {
            get { return m_port; }
            set { m_port = value; }
        }

        /// <summary>
        /// Shape of the port.
        /// </summary>
        public Shape Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        #region Constructors

        public PortShape(int port, Shape value)
        {
            m_port = port;
            m_value = value;
        }

        #endregion
    }

    public class PortShapeCollection : KeyedCollection<int, PortShape>
    {
        /// <summary>
        /// Same Port key as the other port collections, so each port has at most one shape.
        /// </summary>
        protected override int GetKeyForItem(PortShape item)
        {
            return item.Port;
        }
    }

    /// <summary>
    /// Pressure increment.
    /// </summary>
    [XmlRoot("PressureIncrement", Namespace = "Obsatia.Technics.Catalog", IsNullable = true)]
    [Serializable]
    [DoNotPruneType]
    public class PressureIncrement
    {
        /// <summary>
        /// All numeric fields start at 0. For m_sequence, 0 means not derived yet, which the
        /// Sequence getter relies on.
        /// </summary>
        int m_id = 0;
        string m_code = "";
        string m_description = "";
        int m_increment = 0;
        int m_maximum = 0;
        int m_sequence = 0;

        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        public override string ToString()
        {
            if (m_code == null)
            {
                return "";
            }

            return m_code;
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public int Increment
        {
            get { return m_increment; }
            set { m_increment = value; }
        }

        public int Maximum
        {
            get { return m_maximum; }
            set { m_maximum = value; }
        }

		public int Sequence
		{
			// While the value is 0, reading it derives it from Code. A Code with no matching case,
			// including null, leaves it at 0, so the lookup runs again on every read. An explicit
			// set to 0 is also replaced on the next read. Example: Code "PN16" that was never set
			// gives 120 on the first read. XML serialization reads public properties, so
			// serialized output carries the derived value.
			get
			{
				if (m_sequence.Equals(0)) { FillSequence(); }
				return m_sequence;
			}
			set { m_sequence = value; }
		}

		/// <summary>
		/// The order follows pressure, not the order of the cases. PN7.5 gets 25 and sorts between
		/// PN7 (20) and PN8 (30). PN32 gets 145 and sorts between PN25 (140) and PN40 (150).
		/// </summary>
		private void FillSequence()
		{
			// Matching is exact and case-sensitive, so "pn16" or "PN 16" fall through. There is no
			// default branch, so an unmatched code leaves m_sequence unchanged.
			switch (m_code)
			{
				case "PN6":
					m_sequence = 10;
					break;
				case "PN7":
					m_sequence = 20;
					break;
				case "PN8":
					m_sequence = 30;
					break;
				case "PN9":
					m_sequence = 40;
					break;
				case "PN10":
					m_sequence = 50;
					break;
				case "PN11":
					m_sequence = 60;
					break;
				case "PN12":
					m_sequence = 70;
					break;
				case "PN12.5":
					m_sequence = 80;
					break;
				case "PN13":
					m_sequence = 90;
					break;
				case "PN14":
					m_sequence = 100;
					break;
				case "PN15":
					m_sequence = 110;
					break;
				case "PN16":
					m_sequence = 120;
					break;
				case "PN20":
					m_sequence = 130;
					break;
				case "PN25":
					m_sequence = 140;
					break;
				case "PN32":
					m_sequence = 145;
					break;
				case "PN40":
					m_sequence = 150;
					break;
				case "PN64":
					m_sequence = 160;
					break;
				case "PN7.5":
					m_sequence = 25;
					break;
			}
		}
    }

    /// <summary>
    /// Pressure increment collection.
    /// </summary>
    public class PressureIncrementCollection : KeyedCollection<string, PressureIncrement>
    {
        public PressureIncrementCollection()
        {
        }

        /// <summary>
        /// A null array gives an empty collection. Two elements with the same Code, including two
        /// left at the default "", make construction throw.
        /// </summary>
        public PressureIncrementCollection(PressureIncrement[] array)
        {
            if (array == null) { return; }

            foreach (PressureIncrement item in array)
            {
                Add(item);
            }
        }

        protected override string GetKeyForItem(PressureIncrement item)
        {
            // The default string comparer is used, so "PN16" and "pn16" are different keys.
            // Changing Code after an item is added does not re-key it.
            return item.Code;
        }
    }

}
