/*
 * Describes one connection method: its code, its description, how it is displayed, and flags that
 * control where it may be applied. Fits decides whether two methods can be joined by comparing
 * their codes and their contra methods. FitsOnMaterial checks a pipe material against an explicit
 * list, or asks PipeMaterialController when no list has been set. The static properties build a
 * fresh instance with a reserved code on every access. ConnectionMethodCollection indexes
 * instances by Code.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using Obsatia.Technics.Catalog.Preferences;

namespace Obsatia.Technics.Catalog
{
    /// <summary>Sets a description for an individual connectionmethod and
    /// determines how it should be displayed.
    /// </summary>
    [Serializable()]
    [SmartAssembly.Attributes.DoNotPruneType]
    [SmartAssembly.Attributes.DoNotObfuscateType]
    public class ConnectionMethod
    {
        private int id;

        /// <summary>Unique id of the ConnectionMethod.</summary>
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Starts as empty rather than null, so Fits treats a freshly constructed instance as
        /// matching anything until a code is assigned.
        /// </summary>
        private string m_code = "";

        public virtual string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        //Voor juiste weergave in keuzelijsten
        public override string ToString()
        {
            // A null code is shown as an empty string, so list controls never receive null from
            // ToString.
            return m_code == null ? "" : m_code;
        }

        private string m_description = "";

        public virtual string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// Every instance gets its own ConnectorDisplay, so DisplayModule works without setup. A
        /// replacement assigned through the internal setter may be null.
        /// </summary>
        private ConnectorDisplay m_connectorDisplay = new ConnectorDisplay();

        internal virtual ConnectorDisplay ConnectorDisplay
        {
            get { return m_connectorDisplay; }
            set { m_connectorDisplay = value; }
        }

        public virtual String DisplayModule
        {
            get
            {
                // A null ConnectorDisplay reads as an empty module name.
                if (ConnectorDisplay != null) return ConnectorDisplay.DisplayModule;
                return "";
            }
            // Writes through to ConnectorDisplay without a null check, so ConnectorDisplay must be
            // non-null whenever this setter runs.
            set { ConnectorDisplay.DisplayModule = value; }
        }

        private bool m_dummy;

        /// <summary>If true, the connector is not a physical connector and is automatically ignored.
        /// The connector will, however, still allow the user to select it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public virtual bool Dummy
        {
            get { return m_dummy; }
            set { m_dummy = value; }
        }

        private bool m_zaagStaat;

        [Newtonsoft.Json.JsonIgnore]
        public virtual bool ZaagStaat
        {
            get { return m_zaagStaat; }
            set { m_zaagStaat = value; }
        }

        private string m_couplePart = "";

        [Newtonsoft.Json.JsonIgnore]
        public virtual string CouplePart
        {
            get { return m_couplePart; }
            set { m_couplePart = value; }
        }

        private int m_number;

        public virtual int Number
        {
            get { return m_number; }
            set { m_number = value; }
        }

        private int m_minimalSize;

        /// <summary>Minimum size a segment should be to get this connectionmethod applied.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public virtual int MinimalSize
        {
            get { return m_minimalSize; }
            set { m_minimalSize = value; }
        }

        private int m_margin;

        [Newtonsoft.Json.JsonIgnore]
        public virtual int Margin
        {
            get { return m_margin; }
            set { m_margin = value; }
        }

        private ConnectionMethod m_contramethod;

        /// <summary>
        /// Left out of both XML and JSON output, so after a round trip through either format this
        /// is null and HasContraMethod returns false.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        [Newtonsoft.Json.JsonIgnore]
        public virtual ConnectionMethod ContraMethod
        {
            get
            {
                return m_contramethod;
            }
            set { m_contramethod = value; }
        }

        public virtual bool HasContraMethod()
        {
            // A contra method counts only when it exists and its code is neither null nor empty.
            // An instance with Code "" is treated the same as having none.
            if (m_contramethod == null) return false;
            if (m_contramethod.Code == null) return false;
            if (m_contramethod.Code == "") return false;
            return true;
        }

        private bool m_couplingIsStandard;

        [Newtonsoft.Json.JsonIgnore]
        public virtual bool CouplingIsStandard
        {
            get { return m_couplingIsStandard; }
            set { m_couplingIsStandard = value; }
        }

        private bool m_idContraKop;

        [Newtonsoft.Json.JsonIgnore]
        public virtual bool IdContraKop
        {
            get { return m_idContraKop; }
            set { m_idContraKop = value; }
        }

        private bool m_connectorOnSpie;

        public bool ConnectorOnSpie
        {
            get { return m_connectorOnSpie; }
            set { m_connectorOnSpie = value; }
        }

        private FlangeType m_flangeType;

        public FlangeType FlangeType
        {
            get { return m_flangeType; }
            set { m_flangeType = value; }
        }

        private bool m_fitsOnSegment;

        public bool FitsOnSegment
        {
            get { return m_fitsOnSegment; }
            set { m_fitsOnSegment = value; }
        }

        private string m_canBePrefabCoupling;

        [Newtonsoft.Json.JsonIgnore]
        public string CanBePrefabCoupling
        {
            get { return m_canBePrefabCoupling; }
            set { m_canBePrefabCoupling = value; }
        }

        /// <summary>
        /// Null and empty mean different things here. Null means no explicit list, so
        /// FitsOnMaterial asks the controller. An empty collection, as left by ClearPipeMaterial,
        /// means no material matches.
        /// </summary>
        private MaterialCollection m_pipeMaterials;

        public void AddPipeMaterial(Material item)
        {
            // Created on first add, which switches FitsOnMaterial from the controller lookup to
            // this list.
            if (m_pipeMaterials == null) m_pipeMaterials = new MaterialCollection();
            m_pipeMaterials.Add(item);
        }

        public void ClearPipeMaterial()
        {
            // Replaces the list with an empty one instead of null, so afterwards FitsOnMaterial
            // returns false for every material until materials are added again.
            m_pipeMaterials = new MaterialCollection();
        }

        public bool FitsOnMaterial(Material pipeMaterial)
        {
            // FitsOnSegment gates everything: when it is false, no material fits, whatever the
            // list or controller would say.
            if (!m_fitsOnSegment) return false;
            if (m_pipeMaterials == null)
            {
                // Only reached while no explicit list exists. The decision is delegated to
                // PipeMaterialController, passing this method along.
                PipeMaterialController pipeMaterialController = new PipeMaterialController();
                return pipeMaterialController.MaterialFitsConnectionMethod(pipeMaterial, this);
            }
            // Looked up by the material's Code, so pipeMaterial must be non-null here.
            return m_pipeMaterials.Contains(pipeMaterial.Code);

        }

        private bool m_fitsOnSelf;

        public bool FitsOnSelf
        {
            get { return m_fitsOnSelf; }
            set { m_fitsOnSelf = value; }
        }

        private bool m_isControl;

        public bool IsControl
        {
            get { return m_isControl; }
            set { m_isControl = value; }
        }

        public bool Fits(ConnectionMethod connectionMethod)
        {
            // A missing argument, or one with an empty code, is a wildcard and always fits. A null
            // code does not count as a wildcard and falls through to the comparisons below.
            if (connectionMethod == null) return true;
            if (connectionMethod.Code == "") return true;
            // Only the argument's IsControl is tested here. A control argument fits only a control
            // method, and the code checks are skipped.
            if (connectionMethod.IsControl) return m_isControl;

            // Equal codes can still be rejected when either side names a different contra. For
            // example, this "X" with contra "Z" against "X" gives false. Without contras, the pair
            // fits only if at least one side has FitsOnSelf set.
            if (m_code == connectionMethod.Code)
            {
                if (m_contramethod != null && m_contramethod.Code != "" && m_contramethod.Code != connectionMethod.Code) return false;
                if (connectionMethod.m_contramethod != null && connectionMethod.ContraMethod.Code != "" && connectionMethod.ContraMethod.Code != m_code) return false;
                return m_fitsOnSelf || connectionMethod.FitsOnSelf;
            }

            //Not the same, but maybe the contras can match each others:
            if (m_contramethod != null && m_contramethod.Code != "" && m_contramethod.Code == connectionMethod.Code)
                return true;
            // Different codes fit when one side's contra equals the other's code. For example,
            // this "X" with contra "Y" against a method whose code is "Y" returns true.
            if (connectionMethod.m_contramethod != null && connectionMethod.ContraMethod.Code != "" && connectionMethod.ContraMethod.Code == m_code)
                return true;

            return false;
        }

        [Newtonsoft.Json.JsonIgnore]
        public static ConnectionMethod NotApplicable
        {
            get
            {
                // Returns a new object on each access, so instances are not reference-equal. Test
                // with IsNotApplicable, which compares the code.
                return new ConnectionMethod { Code = "NVT" };
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public bool IsNotApplicable { get { return m_code == "NVT"; } }

        private bool m_isAnymethodToSegment = false;

        [Newtonsoft.Json.JsonIgnore]
        public bool IsAnymethodToSegment
        {
            get { return m_isAnymethodToSegment; }
            set { m_isAnymethodToSegment = value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public static ConnectionMethod AnyMethodToSegment
        {
            get
            {
                // FitsOnSegment is set and no pipe material list exists, so FitsOnMaterial on this
                // instance always consults PipeMaterialController.
                return new ConnectionMethod
                {
                    Code = "AnyMethodToSegment",
                    IsAnymethodToSegment = true,
                    FitsOnSegment = true,
                };
            }
        }

        public static ConnectionMethod Drill
        {
            get
            {
                // Like the other factory properties, this builds a new instance each time, so
                // changes made to the result do not affect later calls.
                ConnectionMethod connectionMethod = new ConnectionMethod();
                connectionMethod.Code = "BOREN";
                connectionMethod.Drilled = true;
                return connectionMethod;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public static ConnectionMethod Support
        {
            get
            {
                ConnectionMethod connectionMethod = new ConnectionMethod();
                connectionMethod.Code = "STPT";
                connectionMethod.Description = "Steunpunt";
                connectionMethod.Drilled = false;
                return connectionMethod;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public static ConnectionMethod TakeOut
        {
            get
            {
                ConnectionMethod connectionMethod = new ConnectionMethod();
                connectionMethod.Code = "UITH";
                connectionMethod.TakenOut = true;
                return connectionMethod;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public static ConnectionMethod Cut
        {
            get
            {
                ConnectionMethod connectionMethod = new ConnectionMethod();
                connectionMethod.Code = "UITSN";
                connectionMethod.CutOut = true;
                return connectionMethod;
            }
        }

        /// <summary>
        /// Identified purely by its code. Any instance whose Code is "KANPRF" answers true, whoever
        /// built it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsDuctFlange { get { return m_code == "KANPRF"; } }

        private bool m_drilled = false;
        public bool Drilled
        {
            get { return m_drilled; }
            set { m_drilled = value; }
        }

        private bool m_takenOut = false;
        [Newtonsoft.Json.JsonIgnore]
        public bool TakenOut
        {
            get { return m_takenOut; }
            set { m_takenOut = value; }
        }

        private bool m_cutOut = false;
        [Newtonsoft.Json.JsonIgnore]
        public bool CutOut
        {
            get { return m_cutOut; }
            set { m_cutOut = value; }
        }

        private bool m_supporting = false;
        [Newtonsoft.Json.JsonIgnore]
        public bool Supporting
        {
            get { return m_supporting; }
            set { m_supporting = value; }
        }

        private bool m_passOnSegment;
        [Newtonsoft.Json.JsonIgnore]
        public bool PassOnSegment
        {
            get { return m_passOnSegment; }
            set { m_passOnSegment = value; }
        }

        private bool m_weldSpace;
        [Newtonsoft.Json.JsonIgnore]
        public bool WeldSpace
        {
            get { return m_weldSpace; }
            set { m_weldSpace = value; }
        }

        private bool m_extendable;
        [Newtonsoft.Json.JsonIgnore]
        public bool Extendable
        {
            get { return m_extendable; }
            set { m_extendable = value; }
        }

        private bool m_heatseal;
        [Newtonsoft.Json.JsonIgnore]
        public bool Heatseal
        {
            get { return m_heatseal; }
            set { m_heatseal = value; }
        }

        private bool m_isContra;
        [Newtonsoft.Json.JsonIgnore]
        public bool IsContra
        {
            get { return m_isContra; }
            set { m_isContra = value; }
        }

        /// <summary>
        /// Returns a copy that is independent for FlangeType and ConnectorDisplay, each of which is
        /// copied through its own CloneValues. All other fields are copied as they stand.
        /// </summary>
        public virtual ConnectionMethod CloneValues()
        {
            // MemberwiseClone copies references, so ContraMethod and any existing pipe material
            // list stay shared with the original. AddPipeMaterial on the clone also changes the
            // original's list once that list exists.
            ConnectionMethod clone = MemberwiseClone() as ConnectionMethod;

            if (m_flangeType != null)
                clone.FlangeType = m_flangeType.CloneValues();

            if (m_connectorDisplay != null)
                clone.ConnectorDisplay = m_connectorDisplay.CloneValues();

            return clone;
        }
    }

    /// <summary>
    /// Keyed by Code. Adding two methods with the same code throws ArgumentException. Changing Code
    /// after an item is added does not update its key, so lookups by the new code fail.
    /// </summary>
    public class ConnectionMethodCollection : KeyedCollection<string, ConnectionMethod>
    {
        public ConnectionMethodCollection() : base() { }
        public ConnectionMethodCollection(ConnectionMethod[] array) : this()
        {
            // A null array yields an empty collection. A duplicate code throws partway through,
            // after the earlier items have already been added.
            if (array == null) return;
            foreach (ConnectionMethod connecttionMethod in array)
            {
                Add(connecttionMethod);
            }
        }

        protected override string GetKeyForItem(ConnectionMethod item)
        {
            // The key is read once, at insertion, from the item's current Code.
            return item.Code;
        }
    }
}
