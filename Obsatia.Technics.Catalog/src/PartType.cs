/*
 * Describes a catalogue part type by code, description, domain, interpretation, sub-types,
 * connection count and component flag, and offers static properties that build preset types. Each
 * preset property creates a new object on every read, so callers can change the result without
 * affecting later reads. PartTypeCollection keys these objects by Code, so lookups by code go
 * through KeyedCollection, and two items with the same code cannot be held at once.
 */
using System;
using Obsatia.Technics.DataBase.Properties;
using SmartAssembly.Attributes;
using Galritra.Properties;

namespace Obsatia.Technics.Catalog
{
    [DoNotPruneType, DoNotObfuscateType, Serializable]
    public class PartType
    {
        private int id = 0;
        /// <summary>
        /// These eight constants are the codes the matching presets below use; the other presets
        /// use literal codes such as "AFSL" for Valve, so only these eight can be compared by name.
        /// </summary>
        public const string BranchCode = "A";
        public const string TeeCode = "T";
        public const string ElbowCode = "B";
        public const string ReducerCode = "V";
        public const string ReducerCouplingCode = "VK";
        public const string PumpCode = "POMP";
        public const string CapCode = "EIND";
        public const string CouplingCode = "RK";

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Defaults to the empty string, which is also the code the Pipe preset sets.
        /// </summary>
        private string m_code = "";
        public virtual string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        public override string ToString()
        {
            // Returns "" rather than null when Code was set to null, so formatting a PartType
            // never yields a null string.
            if (m_code == null) return "";
            return m_code;

        }

        private string m_description = "";
        public virtual string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// No initializer, so Parent is null until assigned; the ThreadRod and BracketRail presets
        /// leave it null.
        /// </summary>
        private Domain m_domain;
        public virtual Domain Parent
        {
            get { return m_domain; }
            set { m_domain = value; }
        }

        /// <summary>
        /// Each PartType gets its own Interpretation at construction, so the getter returns a
        /// non-null object unless a caller assigns null.
        /// </summary>
        private Interpretation m_interpretation = new Interpretation();
        public virtual Interpretation Interpretation
        {
            get { return m_interpretation; }
            set { m_interpretation = value; }
        }

        private SubTypeCollection m_subTypeCollection;
        public virtual SubTypeCollection SubTypeCollection
        {
            get
            {
                // The first read creates an empty collection and stores it, so later reads return
                // that same instance; if the setter is given null, the next read creates a new
                // empty one.
                if (m_subTypeCollection == null)
                {
                    m_subTypeCollection = new SubTypeCollection();
                }
                return m_subTypeCollection;
            }
            set { m_subTypeCollection = value; }
        }

        /// <summary>
        /// Stays 0 unless set; presets such as Reducer, Pump and Valve never set it. A 0 therefore
        /// looks the same as Bracket's explicit 0 and does not tell "no connections" apart from
        /// "not given".
        /// </summary>
        private int m_numberOfConnections = 0;
        public virtual int NumberOfConnections
        {
            get
            {
                return m_numberOfConnections;
            }
            set
            {
                m_numberOfConnections = value;
            }
        }

        /// <summary>
        /// Defaults to false, and none of the presets here sets it.
        /// </summary>
        private bool m_isComponent;
        public virtual bool IsComponent
        {
            get { return m_isComponent; }
            set { m_isComponent = value; }
        }
        /// <summary>
        /// Every read builds a new PartType. Two reads of Branch give equal values but distinct
        /// objects, so comparing them by reference gives false. Description is read from Resource
        /// on each call.
        /// </summary>
        public static PartType Branch
        {
            get
            {
                return new PartType() { Code = PartType.BranchCode, Description = Resource.Branch, NumberOfConnections = 2, Parent = Domain.Hulpstuk };
            }
        }

        public static PartType Tee
        {
            get
            {
                // Tee is given 3 connections, one more than Branch and Elbow.
                return new PartType() { Code = PartType.TeeCode, Description = Resource.Tee, NumberOfConnections = 3, Parent = Domain.Hulpstuk };
            }
        }

        public static PartType Elbow
        {
            get
            {
                return new PartType() { Code = PartType.ElbowCode, Description = Resource.Elbow, NumberOfConnections = 2, Parent = Domain.Hulpstuk };
            }
        }
        public static PartType Reducer
        {
            get
            {
                // Unlike Elbow, Reducer leaves NumberOfConnections at its default of 0.
                return new PartType() { Code = ReducerCode, Description = Resource.Reducer, Parent = Domain.Hulpstuk };
            }
        }
        public static PartType ReducerCoupling
        {
            get
            {
                return new PartType() { Code = ReducerCouplingCode, Description = Resource.ReducerCoupling, Parent = Domain.Hulpstuk };
            }
        }
        public static PartType Pump
        {
            get
            {
                return new PartType() { Code = PartType.PumpCode, Description = Resource.Pump, Parent = Domain.Appendage };
            }
        }
        public static PartType Valve
        {
            get
            {
                // Valve uses a literal code with no matching constant, so code checks for it must
                // repeat the string.
                return new PartType() { Code = "AFSL", Description = Resource.Valve, Parent = Domain.Appendage };
            }
        }
        public static PartType Cap
        {
            get
            {
                return new PartType() { Code = CapCode, Description = Resource.Cap, NumberOfConnections = 1, Parent = Domain.Hulpstuk };
            }
        }
        public static PartType ShapeAdapter
        {
            get
            {
                return new PartType() { Code = "VV", Description = Resource.ShapeAdapter, NumberOfConnections = 2, Parent = Domain.Hulpstuk };
            }
        }
        public static PartType Coupling
        {
            get
            {
                return new PartType() { Code = CouplingCode, Description = Resource.Coupling, NumberOfConnections = 2, Parent = Domain.Hulpstuk };
            }
        }
        public static PartType Flange
        {
            get
            {
                return new PartType() { Code = "FLENS", Description = Resource.Flange, NumberOfConnections = 2, Parent = Domain.Hulpstuk };
            }
        }
        public static PartType Cross
        {
            get
            {
                // Cross sets 4 connections, the most of any preset here.
                return new PartType() { Code = "X", Description = Resource.Cross, NumberOfConnections = 4, Parent = Domain.Hulpstuk };
            }
        }
        public static PartType Trap
        {
            get
            {
                return new PartType() { Code = "AFSCH", Description = Resource.Trap, Parent = Domain.Appendage };
            }
        }
        public static PartType Actuator
        {
            get
            {
                return new PartType() { Code = "BED", Description = Resource.Actuator, Parent = Domain.Appendage };
            }
        }
        public static PartType Measure
        {
            get
            {
                return new PartType() { Code = "METER", Description = Resource.Measure, Parent = Domain.Appendage };
            }
        }
        public static PartType Filter
        {
            get
            {
                return new PartType() { Code = "FILT", Description = Resource.Filter, Parent = Domain.Appendage };
            }
        }
        public static PartType Compensator
        {
            get
            {
                return new PartType() { Code = "CMPS", Description = Resource.Compensator, Parent = Domain.Appendage };
            }
        }
        public static PartType Generator
        {
            get
            {
                return new PartType() { Code = "OPW", Description = Resource.Generator, Parent = Domain.Appendage };
            }
        }
        public static PartType Radiator
        {
            get
            {
                return new PartType() { Code = "RAD", Description = Resource.Radiator, Parent = Domain.Debiet };
            }
        }
        public static PartType RadiatorConnectionSet
        {
            get
            {
                return new PartType() { Code = "RADA", Description = Resource.RadiatorConnectionSet, Parent = Domain.Appendage };
            }
        }
        public static PartType Drain
        {
            get
            {
                return new PartType() { Code = "LOZ", Description = Resource.Drain, Parent = Domain.Debiet };
            }
        }
        public static PartType Tappoint
        {
            get
            {
                return new PartType() { Code = "TAP", Description = Resource.Tappoint, Parent = Domain.Debiet };
            }
        }
        public static PartType ExpansionTank
        {
            get
            {
                return new PartType() { Code = "EXP", Description = Resource.Expansiontank, Parent = Domain.Appendage };
            }
        }
        public static PartType AirHandler
        {
            get
            {
                return new PartType() { Code = "LUCHT", Description = Resource.Airhandler, Parent = Domain.Apparaat };
            }
        }
        public static PartType AirVent
        {
            get
            {
                return new PartType() { Code = "ROOS", Description = Resource.AirVent, Parent = Domain.Debiet };
            }
        }
        public static PartType Terminal
        {
            get
            {
                return new PartType() { Code = "COMP", Description = Resource.Terminal, Parent = Domain.Debiet };
            }
        }
        public static PartType VolumeUnit
        {
            get
            {
                return new PartType() { Code = "VUNIT", Description = Resource.VolumeUnit, Parent = Domain.Appendage };
            }
        }
        public static PartType Pipe
        {
            get
            {
                // Pipe sets Code to "", so in a PartTypeCollection its key clashes with any other
                // item whose Code is "", including a newly constructed PartType.
                return new PartType() { Code = "", Description = Resource.Pipe, NumberOfConnections = 2, Parent = Domain.Transport };
            }
        }
        public static PartType Fixture
        {
            get
            {
                return new PartType() { Code = "VERL", Description = Resource.Fixture, Parent = Domain.E_Componenten };
            }
        }
        public static PartType Duct
        {
            get
            {
                return new PartType() { Code = "KAN", Description = Resource.Duct, NumberOfConnections = 2, Parent = Domain.Transport };
            }
        }
        public static PartType Offset
        {
            get
            {
                return new PartType() { Code = "S", Description = Resource.Offset, NumberOfConnections = 2, Parent = Domain.Hulpstuk };
            }
        }
        public static PartType Splitting
        {
            get
            {
                return new PartType() { Code = "SPL", Description = Resource.Splitting, NumberOfConnections = 3, Parent = Domain.Hulpstuk };
            }
        }
        public static PartType Bracket
        {
            get
            {
                // Bracket sets 0 connections explicitly and uses the Bevestiging domain.
                return new PartType() { Code = "BGL", Description = Resource.Bracket, NumberOfConnections = 0, Parent = Domain.Bevestiging };
            }
        }
        public static PartType ThreadRod
        {
            get
            {
                // ThreadRod and the BracketRail preset below set no Parent, so their Parent is
                // null.
                return new PartType() { Code = "DS", Description = Resource.ThreadRod, NumberOfConnections = 0 };
            }
        }
        public static PartType BracketRail
        {
            get
            {
                return new PartType() { Code = "BGLRL", Description = Resource.BracketRail, NumberOfConnections = 0};
            }
        }
        public static PartType Closure
        {
            get
            {
                return new PartType() { Code = "AFD", Description = Resource.Closure, NumberOfConnections = 2, Parent = Domain.Hulpstuk };
            }
        }

        public virtual PartType CloneValues()
        {
            // The copy is shallow: Parent, Interpretation and SubTypeCollection point to the same
            // objects as in the source, so changing those objects through the clone also changes
            // the source. Assigning a new object to a clone's property does not affect the source.
            // If the source had not yet created its sub-type collection, each copy later creates
            // its own.
            return this.MemberwiseClone() as PartType;
        }
    }

    /// <summary>
    /// A KeyedCollection keyed by Code. Adding a second item with an existing code throws
    /// ArgumentException. If an item's Code changes after it is added, the stored key stays the
    /// same, so lookups by the new code fail.
    /// </summary>
    public class PartTypeCollection : System.Collections.ObjectModel.KeyedCollection<string, PartType>
    {
        public PartTypeCollection() { }

        public PartTypeCollection(PartType[] array)
        {
            // A null array gives an empty collection instead of an exception.
            if (array == null) return;
            foreach (PartType item in array)
            {
                // If the array holds two items with the same Code, Add throws on the second one,
                // and the constructor fails.
                Add(item);
            }
        }

        protected override string GetKeyForItem(PartType item)
        {
            // The key is taken from Code when an item is added, e.g. adding PartType.Tee stores it
            // under "T".
            return item.Code;
        }
    }
}
