/*
 * Describes one kind of catalog node by a code, a description, a pipe system, a part family and a
 * set of boolean traits, and reaches related catalog data through controllers. A few well-known
 * kinds are exposed as static properties. Two of them are loaded from the catalog on first use and
 * cached, while the marker and welding kinds are built fresh in memory on every access.
 * NodeImplementationCollection keys its items by Code and turns those codes into SQL filter text
 * on the C004_CODE column, with single quotes doubled. Copies made through CloneValues get their
 * own part family and pipe system instead of sharing them.
 */
using System;
using System.Text;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using SmartAssembly.Attributes;

using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Catalog.Preferences;

namespace Obsatia.Technics.Catalog
{



    /// <summary>
    /// NodeImplementation
    /// </summary>
	[Serializable]
    [DoNotPruneType]
    [DoNotObfuscateType]
    public class NodeImplementation // Verbinding
	{


        #region "Private variable declarations"
        private int id;
        /// <summary>
        /// Starts as an empty string, so ToString, Support and the SQL builders see text until Code
        /// is set; assigning null later is still possible.
        /// </summary>
        private string m_code = "";
        private string m_description;
        private PipeSystem m_pipeSystem;
        /// <summary>
        /// Starts as an empty PartFamily, so PartFamily is non-null on a new instance and
        /// CloneValues clones it unless null was assigned.
        /// </summary>
        private PartFamily m_partFamily = new PartFamily();
        private bool m_general;
        private bool m_throughGoing;
        private bool m_coupling;
        private bool m_bent;
        private bool m_fysicalPart;
        private bool m_milled;
        private bool m_pipePart;
        private bool m_connectPart;
        private bool m_flow;
        private string m_symbol = "";
        private bool m_trimmedElbow;
        private bool m_reducingPart;
        private int m_revitImplementationNumber;
        #endregion

        #region "Internal code"

        /// <summary>
        /// 
        /// </summary>
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets/sets the internal code of a NodeImplementation instance.
        /// </summary>
        public virtual string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        /// <summary>
        /// Maps a null code to an empty string, so display code never receives null from this
        /// method.
        /// </summary>
        public override string ToString()
        {
            if (m_code == null)
                return "";
            else
                return m_code;
        }
        #endregion

        /// <summary>
        /// Gets/sets the human readable description for a NodeImplementation instance.
        /// </summary>
        public virtual string Description
        {
            get
            {
                return m_description;
            }
            set
            {
                m_description = value;
            }
        }

        /// <summary>
        /// Gets/sets the PipeSystem for a NodeImplementation instance.
        /// </summary>
        public PipeSystem PipeSystem
        {
            get
            {
                return m_pipeSystem;
            }

            set
            {
                m_pipeSystem = value;
            }
        }

        /// <summary>
        /// Gets/sets the Package for a NodeImplementation instance.
        /// </summary>
        public virtual PartFamily PartFamily
        {
            get { return m_partFamily; }
            set { m_partFamily = value; }
        }

        /// <summary>
        /// Gets/sets the Common for a NodeImplementation instance.
        /// </summary>
        public virtual bool General
        {
            get
            {
                return m_general;
            }
            set
            {
                m_general = value;
            }
        }

        /// <summary>
        /// Gets/sets the ThroughGoing for a NodeImplementation instance.
        /// </summary>
        public virtual bool ThroughGoing
        {
            get
            {
                return m_throughGoing;
            }
            set
            {
                m_throughGoing = value;
            }
        }

        /// <summary>
        /// Gets/sets the Coupling for a NodeImplementation instance.
        /// </summary>
        public virtual bool Coupling
        {
            get
            {
                return m_coupling;
            }
            set
            {
                m_coupling = value;
            }
        }

        /// <summary>
        /// Gets/sets the Bend for a NodeImplementation instance.
        /// </summary>
        public virtual bool Bent
        {
            get
            {
                return m_bent;
            }
            set
            {
                m_bent = value;
            }
        }

        /// <summary>
        /// Gets/sets the Symbol for a NodeImplementation instance.
        /// </summary>
        public virtual string Symbol
        {
            get
            {
                return m_symbol;
            }
            set
            {
                m_symbol = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool FysicalPart
        {
            get { return m_fysicalPart; }
            set { m_fysicalPart = value; }
        }


        /// <summary>
        /// 
        /// </summary>
        public virtual bool Milled
        {
            get { return m_milled; }
            set { m_milled = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool PipePart
        {
            get { return m_pipePart; }
            set { m_pipePart = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool Support
        {
            // Derived, not stored: true only when the code is exactly "OST" under the ordinal,
            // case-sensitive string comparison, so "ost" or " OST" give false.
            get { return m_code == "OST"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool ConnectionPart
        {
            get { return m_connectPart; }
            set { m_connectPart = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool Flow
        {
            get { return m_flow; }
            set { m_flow = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool TrimBend
        {
            get { return m_trimmedElbow; }
            set { m_trimmedElbow = value; }
        }

        public virtual bool ReductionPart
        {
            get { return m_reducingPart; }
            set { m_reducingPart = value; }
        }

        /// <summary>
        /// Identifies the implementation number for the HVAC pipe fitting based on the Revit built in attribute
        /// IMPLEMENTATION_NUM.
        /// </summary>
        public int RevitImplementationNumber
        {
            get { return m_revitImplementationNumber; }
            set { m_revitImplementationNumber = value; }

        }

        #region "Some basic types"

        /// <summary>
        /// Cache for DuctBranchRectangular, shared by every instance in the process.
        /// </summary>
        private static NodeImplementation s_ductBranchRectangular;
        public static NodeImplementation DuctBranchRectangular
        {
            get
            {
                // Loads from the catalog only on the first read; if the lookup yields null, the
                // field stays null and the next read queries again.
                if (s_ductBranchRectangular == null)
                {
                    var controller = new NodeImplementationController();
                    s_ductBranchRectangular = controller.getNodeImplementation(0, "KZRH");
                }

                return s_ductBranchRectangular;
            }
        }

        /// <summary>
        /// Cache for DuctBranchRectangularToRound, filled the same way as the one above but with
        /// the code KZR2R.
        /// </summary>
        private static NodeImplementation s_ductBranchRectangularToRound;
        public static NodeImplementation DuctBranchRectangularToRound
        {
            get
            {
                if (s_ductBranchRectangularToRound == null)
                {
                    var controller = new NodeImplementationController();
                    s_ductBranchRectangularToRound = controller.getNodeImplementation(0, "KZR2R");
                }

                return s_ductBranchRectangularToRound;
            }
        }

        public static NodeImplementation Marker
        {
            // Builds a new instance on each read, so a change a caller makes to one marker never
            // shows up in another; nothing is looked up in the catalog.
            get { return new NodeImplementation { Code = "MARKER", Description = "Marks up a position on a segment", ThroughGoing = true, FysicalPart = true, PipePart = false }; }
        }

        public static NodeImplementation Welding
        {
            // Same pattern as Marker: a fresh in-memory welding node with code LAS on every read,
            // not a catalog lookup.
            get { return new NodeImplementation { Code = "LAS", Description = "Las", ThroughGoing = false, FysicalPart = true, PipePart = false }; }
        }
        #endregion

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public NodeImplementation CloneValues()
        {
            // MemberwiseClone copies every field shallowly, so until the lines below run the copy
            // shares its PartFamily and PipeSystem objects with this one; strings, flags and
            // numbers need no further work.
            NodeImplementation ni = this.MemberwiseClone() as NodeImplementation;

            // A null part family or pipe system stays null in the copy, because MemberwiseClone
            // already copied the null reference.
            if (this.m_partFamily != null)
                ni.PartFamily = this.m_partFamily.CloneValues();

            if (m_pipeSystem != null)
                ni.PipeSystem = this.m_pipeSystem.CloneValues();

            return ni;
        }

        /// <summary>
        /// Gets the bendingdimensions for this node implementation (ONLY for bend NIs) using the diameter provided.
        /// </summary>
        /// <param name="diameter"></param>
        /// <returns></returns>
        public BendingDimensionCollection GetBendingDimensions(double diameter)
        {
            // Only bent node implementations look up bending dimensions; every other one gets an
            // empty collection.
            if (m_bent)
            {
                PartController ctlr = new PartController();
                BendingDimensionCollection rv = ctlr.GetBendingDimensions(this, diameter);
                // Replaces a null from the controller with an empty collection, so callers can
                // iterate the result without a null check.
                if (rv == null) rv = new BendingDimensionCollection();
                return rv;
            }

            return new BendingDimensionCollection();
        }

        public SubTypeCollection GetSubTypes(PartType type)
        {
            PartBaseController ctlr = new PartBaseController();
            // Each part base's Parent is a SubType, and that SubType's Parent is a PartType, which
            // the filter below compares against.
            var bases = ctlr.GetPartBases(this, null);

            SubTypeCollection rv = new SubTypeCollection();

            foreach(PartBase pb in bases)
            {
                // A null type keeps every part base; otherwise types are matched by code, not by
                // reference, so a separately built PartType with the same code still matches.
                if (type == null || pb.Parent.Parent.Code == type.Code)
                {
                    // Several part bases can share one subtype; the Contains check on the code
                    // keeps one entry per subtype, since SubTypeCollection is keyed by code and
                    // Add would throw on a repeated key.
                    if (rv.Contains(pb.Parent.Code) == false)
                        rv.Add(pb.Parent);
                }
            }

            return rv;
        }


    }


    /// <summary>
    /// Keyed by Code: adding two node implementations with the same code throws ArgumentException,
    /// and Contains and the string indexer look items up by code.
    /// </summary>
    [Serializable]
    [DoNotPruneType]
    public class NodeImplementationCollection : KeyedCollection<string, NodeImplementation>
    {
        public NodeImplementationCollection(): base() { }
        /// <summary>
        /// A null array leaves the collection empty instead of throwing; duplicate codes in the
        /// array make Add throw.
        /// </summary>
        public NodeImplementationCollection(NodeImplementation[] array)
        {
            if (array == null)
                return;

            foreach (NodeImplementation item in array)
                this.Add(item);
        }

        protected override string GetKeyForItem(NodeImplementation item)
        {
            return item.Code;
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote, so a code O'K becomes O''K inside the quoted SQL literal;
            // null passes through, and Append then adds nothing.
            return value == null ? null : value.Replace("'", "''");
        }

        public string ToSQLString()
        {
            string sRv = "";
            if (this != null)
            {
                try
                {
                    StringBuilder sb = new StringBuilder("(");

                    foreach (NodeImplementation item in this)
                    {
                        sb.Append("C004_CODE='");
                        sb.Append(EscapeSqlLiteral(item.Code));
                        sb.Append("' or ");
                    }

                    // Drops the last three characters of the trailing "' or " but keeps its space,
                    // so codes A and B give "(C004_CODE='A' or C004_CODE='B' )". For an empty
                    // collection the builder holds only "(", the removal throws, and the empty
                    // catch leaves the result as an empty string.
                    sb.Remove(sb.Length - 3, 3);
                    sb.Append(")");

                    sRv = sb.ToString();
                }
                catch
                {

                }
            }

            return sRv;
        }

        public Where ToWhere(string tableName)
        {
            Where where = null;
            if (this != null)
            {
                // Builds an IN-list fragment that is handed to the Where as the field's value:
                // codes A and B give " in ('A','B')", and an empty collection gives " in ()".
                StringBuilder sb = new StringBuilder(" in (");

                // Set after the first item, so a comma goes before every code except the first.
                bool seperator = false;
                foreach (NodeImplementation item in this)
                {
                    if (seperator)
                        sb.Append(",");

                    sb.Append("'");
                    sb.Append(EscapeSqlLiteral(item.Code));
                    sb.Append("'");
                    seperator = true;
                }

                sb.Append(")");

                where = new Where(new Field(tableName, "C004_CODE", FieldType.String, sb.ToString()), Operator.Dummy, true);
            }

            return where;

        }

        /// <summary>
        /// Joins the raw codes with commas, without quoting or escaping: codes A and B give "A,B",
        /// and an empty collection gives an empty string.
        /// </summary>
        public string ToStringList()
        {
            string sRv = "";
            if (this != null)
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (NodeImplementation item in this)
                    {
                        sb.Append(item.Code);
                        sb.Append(",");
                    }

                    // The length check skips the trailing-comma removal when there were no items.
                    if (sb.Length > 0)
                        sb.Remove(sb.Length - 1, 1);

                    sRv = sb.ToString();
                }
                catch
                {

                }
            }

            return sRv;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public NodeImplementationCollection CloneValues()
        {
            // Each item is copied with its own CloneValues, so the new collection shares no
            // NodeImplementation objects with this one; the codes, and so the keys, stay the same.
            NodeImplementationCollection nic = new NodeImplementationCollection();

            foreach (NodeImplementation ni in this)
            {
                nic.Add(ni.CloneValues());
            }

            return nic;
        }
    }


    /// <summary>
    /// Unique combination of NodeImplementation, Material and Manufacturer
    /// </summary>
    public class NodeImplementationForManufacturerAndMaterial
    {
        /// <summary>
        /// Plain holder of three references with no equality override, so two instances holding the
        /// same three values are still unequal to Equals.
        /// </summary>
        private NodeImplementation m_nodeImplementation;
        public NodeImplementation NodeImplementation
        {
            get { return m_nodeImplementation; }
            set { m_nodeImplementation = value; }
        }

        private Material m_material;

        public Material Material
        {
            get { return m_material; }
            set { m_material = value; }
        }


        private Manufacturer m_manufacturer;

        public Manufacturer Manufacturer
        {
            get { return m_manufacturer; }
            set { m_manufacturer = value; }
        }

    }
}
