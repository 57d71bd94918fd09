/*
 * Groups the settings of one routing type, flagged as duct, cable tray or flex as needed.
 * PipeSettingsDefinition only stores things: material, segment, duct sizes, family containers,
 * routing rules and free parameter values, and it creates none of its lists. RoutingRuleDefinition
 * pairs a group type with family and type name criteria and a TMPrimarySizeCriterion size window.
 * TMPrimarySizeCriterion supplies the full-range All and the zero-width None windows.
 */
using System.Collections.Generic;
using System.Linq;
using RalneFen.Technical;
using RalneFen.Technical.Products;

namespace RalneFen.Definitions
{
    public class PipeSettingsDefinition
    {
        #region Properties
        public string PipeTypeName { get; set; }
        private bool m_isDuct;
        public bool IsDuct
        {
            get { return m_isDuct; }
            set { m_isDuct = value; }
        }

        private bool m_isCableTray;
        public bool IsCableTray
        {
            get { return m_isCableTray; }
            set { m_isCableTray = value; }
        }

        private bool m_isFlex;
        public bool IsFlex
        {
            get { return m_isFlex; }
            set { m_isFlex = value; }
        }

        private int m_shapeValue;
        public int Shape
        {
            get { return m_shapeValue; }
            set { m_shapeValue = value; }
        }
        private string m_pipeSystemCode;
        public string PipeSystemCode
        {
            get { return m_pipeSystemCode; }
            set { m_pipeSystemCode = value; }
        }

        public List<FamilyContainer> FamilyContainers { get; set; }
        
        public MaterialDefinition MaterialDefinition { get; set; }

        public PipeSegmentDefinition PipeSegmentDefinition { get; set; }

        public List<DuctSizeDefinition> DuctSizeDefinitions { get; set; }

        public List<RoutingRuleDefinition> RoutingRules { get; set; }

        private TMJunctionType m_preferredJunctionType;
        public TMJunctionType PreferredJunctionType
        {
            get { return m_preferredJunctionType; }
            set { m_preferredJunctionType = value; }
        }
        

        public Dictionary<string, string> ParameterValues { get; set; }

        private string m_manufacturer;
        public string Manufacturer
        {
            get { return m_manufacturer; }
            set { m_manufacturer = value; }
        }
        public string Culture { get; set; }

        public string StandardName { get; set; }

        public string ContentURL { get; set; }

        #endregion

        /// <summary>
        /// Sets nothing: strings, lists and objects start null, the flags false and Shape 0.
        /// </summary>
        public PipeSettingsDefinition()
        {
        }

    }

    /// <summary>
    /// Every constructor sets a new PrimarySizeCriterion, so it is non-null unless later assigned
    /// null. Only the first two constructors leave FamilyName and TypeName null and Description
    /// empty.
    /// </summary>
    public class RoutingRuleDefinition
    {
        //Parameterless constructor needs to be available for web api/Json.Net serialization to work
        public RoutingRuleDefinition()
        {
            GroupType = TMRoutingPreferenceRuleGroupType.Undefined;
            PrimarySizeCriterion = TMPrimarySizeCriterion.All();
            Description = "";
        }

        public RoutingRuleDefinition(TMRoutingPreferenceRuleGroupType groupType)
        {
            GroupType = groupType;
            PrimarySizeCriterion = TMPrimarySizeCriterion.All();
            Description = "";
        }

        /// <summary>
        /// Description joins the names with " - ", e.g. ("Elbow", "Standard") gives "Elbow -
        /// Standard"; a null name formats as empty text.
        /// </summary>
        public RoutingRuleDefinition(TMRoutingPreferenceRuleGroupType groupType, string familyName, string typeName)
        {
            GroupType = groupType;
            FamilyName = familyName;
            TypeName = typeName;
            PrimarySizeCriterion = TMPrimarySizeCriterion.All();

            Description = string.Format("{0} - {1}", familyName, typeName);
        }

        /// <summary>
        /// Stores the material name in FamilyName and the schedule type name in TypeName, and
        /// limits the rule to sizes from minSize to maxSize; the bounds are not checked for order.
        /// </summary>
        public RoutingRuleDefinition(TMRoutingPreferenceRuleGroupType groupType, string materialName, string scheduleTypeName, double minSize, double maxSize)
        {
            GroupType = groupType;
            FamilyName = materialName;
            TypeName = scheduleTypeName;
            PrimarySizeCriterion = new TMPrimarySizeCriterion(minSize, maxSize);

            Description = string.Format("{0} - {1}", materialName, scheduleTypeName);
        }

        private TMRoutingPreferenceRuleGroupType m_groupType = TMRoutingPreferenceRuleGroupType.Undefined;

        public TMRoutingPreferenceRuleGroupType GroupType
        {
            // Covers getting and setting values of the enum
            get { return m_groupType; }
            set { m_groupType = value; }
        }

        /// <summary>
        /// This is used as Family Name / Pipe Segment name Criterion
        /// </summary>
        public string FamilyName { get; set; }

        /// <summary>
        /// This is used as Type Name / Pipe Schedule Type NameCriterion
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// Stays -1 until assigned.
        /// </summary>
        private int m_idInt = -1;

        public int IdInt
        {
            get { return m_idInt; }
            set { m_idInt = value; }
        }

        public string Description { get; set; }

        public TMPrimarySizeCriterion PrimarySizeCriterion { get; set; }

        /// <summary>
        /// MemberwiseClone copies fields only, so the clone shares the original's
        /// TMPrimarySizeCriterion instance; changing MinimumSize through the clone changes the
        /// original too. Assign a new criterion to keep them apart.
        /// </summary>
        public RoutingRuleDefinition CloneValues()
        {
            return MemberwiseClone() as RoutingRuleDefinition;
        }
    }

    public class TMPrimarySizeCriterion
    {
        public TMPrimarySizeCriterion(double minimumSize, double maximumSize)
        {
            MaximumSize = maximumSize;
            MinimumSize = minimumSize;
        }

        public double MaximumSize { get; set; }

        public double MinimumSize { get; set; }

        /// <summary>
        /// Spans double.MinValue to double.MaxValue, so any finite size falls inside; each call
        /// returns a new instance.
        /// </summary>
        public static TMPrimarySizeCriterion All()
        {
            return new TMPrimarySizeCriterion(double.MinValue, double.MaxValue);
        }

        /// <summary>
        /// Both bounds are zero; each call returns a new instance.
        /// </summary>
        public static TMPrimarySizeCriterion None()
        {
            return new TMPrimarySizeCriterion(0.0, 0.0);
        }
    }
}
