/*
 * Finds or creates piping and duct system types by name, assigns them to pipes and ducts, and
 * looks up or creates piping and mechanical systems in the document passed to the constructor.
 * Name lookups compare lowercased names and take the first match. Creation only happens when that
 * lookup returns null, so repeated calls with the same name reuse one type. The creation methods
 * add elements and set parameters, so they need an open transaction. SetMepSystemType branches on
 * the curve's class to choose the piping or duct lookup and the matching built-in system type
 * parameter.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using RalneFen.Definitions;

namespace RalneFen.RevitLayer
{
    public class MepSystemController
    {
        /// <summary>
        /// Every collector and creation call works against this document, which is fixed at
        /// construction.
        /// </summary>
        private Document _workingDocument;

        #region Constructor

        public MepSystemController(Document document)
        {
            _workingDocument = document;
        }

        #endregion

        #region Get/Create PipingSystem

        /// <summary>
        /// Returns null for an empty name; otherwise it returns the existing type with that name,
        /// ignoring case, or a newly created one.
        /// </summary>
        public PipingSystemType GetOrCreatePipingSystemType(string mepSystemTypeName, string systemTypeCode, string systemTypeDescription, int mepSystemClassificationValue)
        {
            PipingSystemType systemtype = null;

            // Null or empty names return null without querying, which also keeps a null name away
            // from the lowercasing in GetPipingSystemType.
            if (string.IsNullOrEmpty(mepSystemTypeName))
            {
                return systemtype;
            }

            systemtype = GetPipingSystemType(mepSystemTypeName);

            if (systemtype == null)
            {
                // The name is passed as both name and description. The caller's description, or
                // the name when it is empty, goes to the annotation code parameter and becomes the
                // abbreviation. For example ("CW", code, "", value) creates a type named and
                // described "CW" with abbreviation "CW".
                systemtype = CreatePipingSystemType(mepSystemTypeName,
                    mepSystemTypeName,
                    string.IsNullOrEmpty(systemTypeDescription)
                        ? mepSystemTypeName
                        : systemTypeDescription,
                    mepSystemClassificationValue);
            }

            return systemtype;
        }

        #endregion

        #region Get/Create MechanicalSystem

        /// <summary>
        /// Duct counterpart of GetOrCreatePipingSystemType; a newly created type gets an air
        /// classification even when the value given is not one.
        /// </summary>
        public MechanicalSystemType GetOrCreateMechanicalSystemType(string mepSystemTypeName, string systemTypeCode, string systemTypeDescription, int mepSystemClassificationValue)
        {
            MechanicalSystemType systemtype = null;

            if (string.IsNullOrEmpty(mepSystemTypeName))
            {
                return systemtype;
            }

            systemtype = GetDuctSystemType(mepSystemTypeName);

            if (systemtype == null)
            {
                // Same argument mapping as the piping branch: the name twice, then the description
                // or, when it is empty, the name as the abbreviation.
                systemtype = CreateDuctSystemType(mepSystemTypeName,
                    mepSystemTypeName,
                    string.IsNullOrEmpty(systemTypeDescription)
                        ? mepSystemTypeName
                        : systemTypeDescription,
                    mepSystemClassificationValue);
            }

            return systemtype;

        }

        #endregion

        #region Set MEPSystemType to MEPCurve (Pipe/Duct)

        /// <summary>
        /// Set the MEP system type for the specified pipe or duct.
        /// If no system type with that name exists, a new one is created.
        /// </summary>
        public bool SetMepSystemType(MEPCurve mepCurve,
            string mepSystemTypeName,
            string systemTypeCode,
            string systemTypeDescription,
            int mepSystemClassificationValue)
        {
            bool setSystemTypeSuccessful = false;

            // A null curve or an empty name returns false before any lookup.
            if (mepCurve == null || string.IsNullOrEmpty(mepSystemTypeName))
            {
                return setSystemTypeSuccessful;
            }

            MEPSystemType systemType = null;

            MEPSystem pSystemRF = null;

            // Defaults to the piping parameter and only the duct branch switches it. A curve of
            // any other class leaves systemType null, and the method returns false below.
            RevitBuiltInParameter systemTypeParameter = RevitBuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM;

            // Flex pipes take the piping branch and flex ducts the duct branch, so rigid and
            // flexible curves share one system type per name.
            if (mepCurve is Pipe || mepCurve is FlexPipe)
            {
                systemType = GetPipingSystemType(mepSystemTypeName);

                if (systemType == null)
                {
                    // Unlike GetOrCreatePipingSystemType, the description is passed through as the
                    // annotation code with no fallback, so an empty one leaves the abbreviation
                    // unset.
                    systemType = CreatePipingSystemType(mepSystemTypeName,
                        mepSystemTypeName,
                        systemTypeDescription,
                        mepSystemClassificationValue);
                }
            }
            else if (mepCurve is Duct || mepCurve is FlexDuct)
            {
                systemType = GetDuctSystemType(mepSystemTypeName);

                if (systemType == null)
                {
                    systemType = CreateDuctSystemType(mepSystemTypeName,
                        mepSystemTypeName,
                        systemTypeDescription,
                        mepSystemClassificationValue);
                }

                systemTypeParameter = RevitBuiltInParameter.RBS_DUCT_SYSTEM_TYPE_PARAM;
            }
            else
            {

            }

            if (systemType == null)
            {
                return setSystemTypeSuccessful;
            }

            if (pSystemRF != null)
            {
                pSystemRF.Add(mepCurve.ConnectorManager.Connectors);
            }

            // The parameter is fetched through baseLess by built-in id. A missing or read-only
            // parameter leaves the result false, even though a new system type may already have
            // been created.
            Parameter systemTypeParam = RalneFen.Revit20xx.baseLess.GetParameter(mepCurve, systemTypeParameter);

            if (systemTypeParam != null
                && !systemTypeParam.IsReadOnly)
            {
                systemTypeParam.Set(systemType.Id);
                setSystemTypeSuccessful = true;
            }

            return setSystemTypeSuccessful;
        }

        #endregion

        #region Get/Create PipingSystem

        /// <summary>
        /// Gets all PipingSystemTypes in the Revit file.
        /// </summary>
        /// <returns>The list of PipingSystemTypes</returns>
        public List<MEPSystemType> GetPipingSystemTypes()
        {
            var systemTypes = new List<MEPSystemType>();
            // The iterator is reset before use, and each element is cast so that only
            // PipingSystemType instances are added.
            var filteredElementIterator = new FilteredElementCollector(_workingDocument).OfClass(typeof(PipingSystemType)).GetElementIterator();
            filteredElementIterator.Reset();

            while (filteredElementIterator.MoveNext())
            {
                var systemType = filteredElementIterator.Current as PipingSystemType;
                if (systemType != null)
                {
                    systemTypes.Add(systemType);
                }
            }

            return systemTypes;
        }

        /// <summary>
        /// Get the specified PipingSystemType.
        /// Returns null if it doesn't exist.
        /// </summary>
        public PipingSystemType GetPipingSystemType(string name)
        {
            PipingSystemType systemType = null;
            List<Element> elements = new FilteredElementCollector(_workingDocument)
              .OfClass(typeof(PipingSystemType))
              .Where(element => element.Name.ToLower().Equals(name.ToLower())).ToList();

            if (elements.Count > 0)
            {
                return elements[0] as PipingSystemType;
            }

            return systemType;
        }

        /// <summary>
        /// Create a new PipingSystemType.
        /// </summary>
        public PipingSystemType CreatePipingSystemType(string name, string description, string annotationCode, int mepSystemClassificationValue)
        {
            PipingSystemType systemType = null;

            // The integer is cast straight to the enum; only Undefined is replaced by OtherPipe,
            // and other values go through unchanged.
            MEPSystemClassification systemClassification = (MEPSystemClassification)mepSystemClassificationValue;
            if (systemClassification == MEPSystemClassification.Undefined)
            {
                systemClassification = MEPSystemClassification.OtherPipe;
            }

            systemType = PipingSystemType.Create(_workingDocument, systemClassification, name);

            if (!string.IsNullOrEmpty(annotationCode))
            {
                systemType.Abbreviation = annotationCode;
            }

            if (!string.IsNullOrEmpty(description))
            {
                // The description is stored in the type's built-in model description parameter,
                // fetched through baseLess.
                RalneFen.Revit20xx.baseLess.GetParameter(systemType, RevitBuiltInParameter.ALL_MODEL_TYPE_DESCRIPTION)
                    .Set(description);
            }

            // The single-line and two-line rise/drop symbols are set from fixed enum values cast
            // from integers.
            systemType.SingleLineBendDropType = (RiseDropSymbol)13;
            systemType.SingleLineBendRiseType = (RiseDropSymbol)1;
            systemType.SingleLineJunctionDropType = (RiseDropSymbol)15;
            systemType.SingleLineJunctionRiseType = (RiseDropSymbol)1;
            systemType.TwoLineDropType = (RiseDropSymbol)11;
            systemType.TwoLineRiseType = (RiseDropSymbol)1;

            return systemType;
        }

        #endregion

        #region Get/Create MechanicalSystem

        /// <summary>
        /// Gets all DuctSystemTypes in the Revit file.
        /// </summary>
        /// <returns>The list of DuctSystemTypes</returns>
        public List<MEPSystemType> GetDuctSystemTypes()
        {
            var systemTypes = new List<MEPSystemType>();
            // Same pattern as GetPipingSystemTypes, keeping only MechanicalSystemType instances.
            var filteredElementIterator = new FilteredElementCollector(_workingDocument).OfClass(typeof(Autodesk.Revit.DB.Mechanical.MechanicalSystemType)).GetElementIterator();
            filteredElementIterator.Reset();

            while (filteredElementIterator.MoveNext())
            {
                var systemType = filteredElementIterator.Current as Autodesk.Revit.DB.Mechanical.MechanicalSystemType;
                if (systemType != null)
                {
                    systemTypes.Add(systemType);
                }
            }

            return systemTypes;
        }

        /// <summary>
        /// Get the specified DuctSystemType.
        /// Returns null if it doesn't exist.
        /// </summary>
        public MechanicalSystemType GetDuctSystemType(string name)
        {
            MechanicalSystemType systemType = null;
            List<Element> elements = new FilteredElementCollector(_workingDocument)
              .OfClass(typeof(MechanicalSystemType))
              .Where(element => element.Name.ToLower().Equals(name.ToLower())).ToList();

            if (elements.Count > 0)
            {
                return elements[0] as MechanicalSystemType;
            }

            return systemType;
        }

        /// <summary>
        /// Create a new DuctSystemType.
        /// </summary>
        public MechanicalSystemType CreateDuctSystemType(string name, string description, string annotationCode, int mepSystemClassificationValue)
        {
            MechanicalSystemType systemType = null;

            // Undefined or any non-duct classification is replaced with OtherAir so that the
            // created type always has a usable classification.
            MEPSystemClassification systemClassification = (MEPSystemClassification)mepSystemClassificationValue;
            if (systemClassification != MEPSystemClassification.SupplyAir
                && systemClassification != MEPSystemClassification.ReturnAir
                && systemClassification != MEPSystemClassification.ExhaustAir
                && systemClassification != MEPSystemClassification.OtherAir)
            {
                systemClassification = MEPSystemClassification.OtherAir;
            }

            // The classification chosen above is always one of the four air values.
            systemType = MechanicalSystemType.Create(_workingDocument, systemClassification, name);

            if (!string.IsNullOrEmpty(annotationCode))
            {
                systemType.Abbreviation = annotationCode;
            }

            if (!string.IsNullOrEmpty(description))
            {
                RalneFen.Revit20xx.baseLess.GetParameter(systemType, RevitBuiltInParameter.ALL_MODEL_TYPE_DESCRIPTION)
                    .Set(description);
            }

            // The rise/drop settings are set from a fixed enum value cast from an integer.
            systemType.RiseDropSettings = (RiseDropSymbol)2;

            return systemType;
        }

        #endregion

        #region Get CreateMEPSystem

        /// <summary>
        /// Gets an existing MEP system
        /// </summary>
        /// <param name="mepSystemType">Piping system type or Duct Sytem Type</param>
        /// <returns>The MEP system</returns>
        public MechanicalSystem GetMepSystem(MechanicalSystemType mepSystemType)
        {
            // Overload resolution picks this version for MechanicalSystemType arguments, the
            // PipingSystemType one for piping types and the MEPSystemType one otherwise.
            MechanicalSystem pSystemRF = null;
            // A system is found by its own name matching the type's name, ignoring case; a system
            // of this type with a different name is not found.
            List<Element> elements = new FilteredElementCollector(_workingDocument)
             .OfClass(typeof(MechanicalSystem))
             .Where(element => element.Name.ToLower().Equals(mepSystemType.Name.ToLower())).ToList();

            if (elements.Count > 0)
            {
                pSystemRF = elements[0] as MechanicalSystem;
            }

            return pSystemRF;
        }

        /// <summary>
        /// Gets an existing MEP system
        /// </summary>
        /// <param name="mepSystemType">Piping system type or Duct Sytem Type</param>
        /// <returns>The MEP system</returns>
        public PipingSystem GetMepSystem(PipingSystemType mepSystemType)
        {
            PipingSystem pSystemRF = null;
            List<Element> elements = new FilteredElementCollector(_workingDocument)
             .OfClass(typeof(PipingSystem))
             .Where(element => element.Name.ToLower().Equals(mepSystemType.Name.ToLower())).ToList();

            if (elements.Count > 0)
            {
                pSystemRF = elements[0] as PipingSystem;
            }

            return pSystemRF;
        }

        /// <summary>
        /// Gets an existing MEP system
        /// </summary>
        /// <param name="mepSystemType">Piping system type or Duct Sytem Type</param>
        /// <returns>The MEP system</returns>
        public MEPSystem GetMepSystem(MEPSystemType mepSystemType)
        {
            MEPSystem pSystemRF = null;
            // Queries the MEPSystem base class, so piping and mechanical systems are both
            // candidates, and the first name match of either kind is returned.
            List<Element> elements = new FilteredElementCollector(_workingDocument)
             .OfClass(typeof(MEPSystem))
             .Where(element => element.Name.ToLower().Equals(mepSystemType.Name.ToLower())).ToList();

            if (elements.Count > 0)
            {
                pSystemRF = elements[0] as MEPSystem;
            }

            return pSystemRF;
        }

        /// <summary>
        /// Creates a MechanicalSystem for connectors in a Duct
        /// </summary>
        /// <param name="connectorSet">Connectors from a Duct</param>
        public MechanicalSystem CreateMechanicalSystem(ConnectorSet connectorSet)
        {
            // Null or empty sets return null before anything is created.
            if (connectorSet == null || connectorSet.Size.Equals(0))
            {
                return null;
            }

            DuctSystemType systemType = 0;
            // Each connector overwrites the type, so the system type of the last connector in
            // iteration order is used; with two connectors, the second one's type wins.
            foreach (var connector in connectorSet)
            {
                systemType = ((Connector)connector).DuctSystemType;
            }

            // Passing null as the first argument creates the system without a base equipment
            // connector.
            return _workingDocument.Create.NewMechanicalSystem(null, connectorSet, systemType);
        }

        /// <summary>
        /// Creates a PipingSystem for connectors in a Pipe
        /// </summary>
        /// <param name="connectorSet">Connectors from a Pipe</param>
        public PipingSystem CreatePipingSystem(ConnectorSet connectorSet)
        {
            if (connectorSet == null || connectorSet.Size.Equals(0))
            {
                return null;
            }

            Autodesk.Revit.DB.Plumbing.PipeSystemType systemType = 0;

            foreach (var connector in connectorSet)
            {
                // As in CreateMechanicalSystem, the last connector's pipe system type decides; the
                // as-cast assumes every element is a Connector.
                systemType = (connector as Connector).PipeSystemType;
            }
            // The new piping system has no base equipment connector, because null is passed.
            return _workingDocument.Create.NewPipingSystem(null, connectorSet, systemType);
        }

        #endregion
    }
}
