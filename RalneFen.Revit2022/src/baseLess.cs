/*
 * Translates between the product's own built-in-parameter, parameter-type and parameter-group
 * enums and the platform's ForgeTypeId identifiers, and wraps platform calls that take those
 * identifiers. Built-in parameters and groups are cast by number and handed to ParameterUtils,
 * with an empty id when that call throws. Types and the reverse directions use long first-match
 * if-chains that fall back to Text, Disable or Invalid. The wrappers for parameter lookup, family
 * parameter creation, parameter binding and shared-parameter options convert their enum arguments
 * first and pass the ids on. All members are static, so no state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

using RalneFen.Revit2021;
using Definitions = RalneFen.Definitions;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace RalneFen.Revit2022
{
    /// <summary>
    /// This is the helper layer for the 2022 platform version. It converts the product's own
    /// parameter type, group and unit enums to ForgeTypeId and back, and wraps the calls whose
    /// signatures changed to take ForgeTypeId.
    /// </summary>
    public class baseLess
    {
        #region Method
        #region GetDisplayUnitTypeObject()

        /// <summary>
        /// Returns the Revit DisplayUnitType. 
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public static object GetDisplayUnitTypeObject(Parameter parameter)
        {
            // From this platform version on, the unit is a ForgeTypeId instead of the
            // DisplayUnitType enum. It is returned as object so callers shared with older versions
            // keep a single signature.
            return parameter.GetUnitTypeId();
        }
        #endregion //End Method GetDisplayUnitTypeObject()
        #region SetEntityData<T>()

        /// <summary>
        /// Stores a value in an extensible-storage entity. The value is stored in the unit given by
        /// the product's display unit type.
        /// </summary>
        public static void SetEntityData<T>(string fieldName, T value, Entity entity, Definitions.RevitDisplayUnitType revitDisplayUnitType)
        {
            // The unit goes through the 2021 helper's ForgeTypeId conversion. The field's schema
            // must declare a matching spec for this unit, otherwise the platform rejects the Set
            // call.
            entity.Set<T>(fieldName, value, RalneFen.Revit2021.baseLess.GetForgeTypeId(revitDisplayUnitType));
        }
        #endregion //End Method SetEntityData<T>()
        #region GetParameter()

        /// <summary>
        /// Returns the Parameter of the Element based on the built parameter.
        /// </summary>
        /// <param name="element">The element the parameter is taken from.</param>
        /// <param name="builtInParameter">
        /// The Revit built in parameter from the namespaces:
        /// RalneFen.Definitions.IFC
        /// RalneFen.Definitions.Revit2018
        /// RalneFen.Definitions.Revit2017
        /// etc.
        /// </param>
        /// <returns>The Parameter</returns>
        public static Parameter GetParameter(Element element, Definitions.RevitBuiltInParameter builtInParameter)
        {
            // Stays null when the element is null or the element has no such parameter.
            Parameter parameter = null;

            // A null element returns null instead of throwing, so callers must check the result.
            if (element == null)
                return parameter;

            // The argument's static type is RevitBuiltInParameter, so C# picks the overload that
            // asks ParameterUtils for the parameter id, not the type or group overloads. For
            // INVALID, or for a number the platform rejects, that overload gives an empty
            // ForgeTypeId, and the element lookup below then runs with that empty id. The lookup's
            // result for an empty id depends on the platform, not on this code.
            ForgeTypeId forgeTypeId = GetForgeTypeId(builtInParameter);

            // This null check can only take the else branch if GetForgeTypeId returns null. The
            // overload shown returns an empty id instead, so the ForgeTypeId lookup is the path
            // actually used.
            if (forgeTypeId != null)
                parameter = element.GetParameter(forgeTypeId);
            else
                parameter = element.get_Parameter((BuiltInParameter)builtInParameter);

            // Two things decide the result: a null element, which returns before any conversion,
            // and whatever element.GetParameter returns for the converted id. No exception is
            // caught here, so anything thrown by the element lookup reaches the caller. Callers
            // that use the result must test for null before reading a value or a definition from
            // it.
            return parameter;
        }

        #endregion //End Method GetParameter()
        #region GetParameterType() Definition

        /// <summary>
        /// Returns the ParameterType of the Definition.
        /// </summary>
        /// <param name="definition">The Revit Definition.</param>
        /// <returns>The RevitParameterType.</returns>
        public static Definitions.RevitParameterType GetParameterType(Definition definition)
        {
            // Converts the definition's data-type ForgeTypeId back to the product's own enum.
            // Unknown types come back as Disable.
            return GetParameterTypeForForge(definition.GetDataType());
        }
        #endregion //End Method GetParameterType() Definition
        #region GetParameterGroup()/GetBuiltInParameterGroup

        /// <summary>
        /// Returns the BuiltInParameterGroup of the Definition.
        /// </summary>
        /// <param name="definition">The Revit Definition.</param>
        /// <returns>The RevitBuiltInParameterGroup.</returns>
        public static Definitions.RevitBuiltInParameterGroup GetParameterGroup(Definition definition)
        {
            // Converts the definition's group ForgeTypeId back to the product's own enum. Unknown
            // groups come back as Invalid.
            return GetParameterGroupForForge(definition.GetGroupTypeId());
        }
        #endregion //End Method GetParameterGroup()/GetBuiltInParameterGroup
        #region GetParameterTypeForForge()

        /// <summary>
        /// Returns The Definitions.RevitParameterType of the ForgeTypeId.
        /// </summary>
        /// <param name="forgeTypeId">The ForgeTypeId that is checked.</param>
        /// <returns>The settled Definitions.RevitParameterType.</returns>
        public static Definitions.RevitParameterType GetParameterTypeForForge(ForgeTypeId forgeTypeId)
        {
            // Disable is the result for any spec id that is neither listed below nor a
            // family-category id.
            Definitions.RevitParameterType ret = Definitions.RevitParameterType.Disable;
            // The branches are tested top to bottom and the first match decides. Several spec ids
            // map to the same product value, for example HeatCapacityPerArea and
            // HeatingLoadDividedByArea, or Angle and RotationAngle, so this mapping cannot always
            // be reversed back to the same spec id.
            if (forgeTypeId == SpecTypeId.String.Text)
                ret = Definitions.RevitParameterType.Text;
            else if (forgeTypeId == SpecTypeId.String.Url)
                ret = Definitions.RevitParameterType.URL;
            else if (forgeTypeId == SpecTypeId.String.MultilineText)
                ret = Definitions.RevitParameterType.MultilineText;
            else if (forgeTypeId == SpecTypeId.Int.Integer)
                ret = Definitions.RevitParameterType.Integer;
            else if (forgeTypeId == SpecTypeId.Int.NumberOfPoles)
                ret = Definitions.RevitParameterType.NumberOfPoles;
            else if (forgeTypeId == SpecTypeId.Reference.Image)
                ret = Definitions.RevitParameterType.Image;
            else if (forgeTypeId == SpecTypeId.Reference.LoadClassification)
                ret = Definitions.RevitParameterType.LoadClassification;
            else if (forgeTypeId == SpecTypeId.Reference.Material)
                ret = Definitions.RevitParameterType.Material;
            else if (forgeTypeId == SpecTypeId.Boolean.YesNo)
                ret = Definitions.RevitParameterType.YesNo;
            else if (forgeTypeId == ParameterTypeId.ElemTypeParam)
                ret = Definitions.RevitParameterType.FamilyType;
            else if (forgeTypeId == SpecTypeId.WireDiameter)
                ret = Definitions.RevitParameterType.WireDiameter;
            else if (forgeTypeId == SpecTypeId.HeatGain)
                ret = Definitions.RevitParameterType.HVAC_HeatGain;
            else if (forgeTypeId == SpecTypeId.HeatCapacityPerArea)
                ret = Definitions.RevitParameterType.HVAC_HeatingLoadDividedByArea;
            else if (forgeTypeId == SpecTypeId.ForceScale)
                ret = Definitions.RevitParameterType.ForceScale;
            else if (forgeTypeId == SpecTypeId.Force)
                ret = Definitions.RevitParameterType.Force;
            else if (forgeTypeId == SpecTypeId.Flow)
                ret = Definitions.RevitParameterType.FLOW;
            else if (forgeTypeId == SpecTypeId.Factor)
                ret = Definitions.RevitParameterType.HVAC_Factor;
            else if (forgeTypeId == SpecTypeId.Energy)
                ret = Definitions.RevitParameterType.HVAC_Energy;
            else if (forgeTypeId == SpecTypeId.ElectricalTemperatureDifference)
                ret = Definitions.RevitParameterType.ElectricalTemperatureDifference;
            else if (forgeTypeId == SpecTypeId.ElectricalTemperature)
                ret = Definitions.RevitParameterType.ElectricalTemperature;
            else if (forgeTypeId == SpecTypeId.ElectricalResistivity)
                ret = Definitions.RevitParameterType.Electrical_Resistivity;
            else if (forgeTypeId == SpecTypeId.ElectricalPowerDensity)
                ret = Definitions.RevitParameterType.Electrical_Power_Density;
            else if (forgeTypeId == SpecTypeId.ElectricalPower)
                ret = Definitions.RevitParameterType.ElectricalPower;
            else if (forgeTypeId == SpecTypeId.ElectricalPotential)
                ret = Definitions.RevitParameterType.Voltage;
            else if (forgeTypeId == SpecTypeId.ElectricalFrequency)
                ret = Definitions.RevitParameterType.FREQUENCY;
            else if (forgeTypeId == SpecTypeId.HeatTransferCoefficient)
                ret = Definitions.RevitParameterType.HVAC_DuctHeatLoss;
            else if (forgeTypeId == SpecTypeId.Efficacy)
                ret = Definitions.RevitParameterType.HVAC_LightingLuminousEfficacy;
            else if (forgeTypeId == SpecTypeId.HeatingLoad)
                ret = Definitions.RevitParameterType.HVAC_HeatingLoad;
            else if (forgeTypeId == SpecTypeId.HeatingLoadDividedByVolume)
                ret = Definitions.RevitParameterType.HVAC_HeatingLoadDividedByVolume;
            else if (forgeTypeId == SpecTypeId.Illuminance)
                ret = Definitions.RevitParameterType.ILLUMINANCE;
            else if (forgeTypeId == SpecTypeId.HvacViscosity)
                ret = Definitions.RevitParameterType.HVAC_ViscosityModel;
            else if (forgeTypeId == SpecTypeId.HvacVelocity)
                ret = Definitions.RevitParameterType.HVAC_Velocity;
            else if (forgeTypeId == SpecTypeId.HvacTemperatureDifference)
                ret = Definitions.RevitParameterType.HvacTemperatureDifference;
            else if (forgeTypeId == SpecTypeId.HvacTemperature)
                ret = Definitions.RevitParameterType.HVAC_Temperature;
            else if (forgeTypeId == SpecTypeId.HvacSlope)
                ret = Definitions.RevitParameterType.HvacSlope;
            else if (forgeTypeId == SpecTypeId.HvacRoughness)
                ret = Definitions.RevitParameterType.HVAC_Roughness;
            else if (forgeTypeId == SpecTypeId.HvacPressure)
                ret = Definitions.RevitParameterType.HVAC_Pressure;
            else if (forgeTypeId == SpecTypeId.HvacPowerDensity)
                ret = Definitions.RevitParameterType.HVAC_Power_Density;
            else if (forgeTypeId == SpecTypeId.HvacPower)
                ret = Definitions.RevitParameterType.HVAC_Power;
            else if (forgeTypeId == SpecTypeId.HvacFriction)
                ret = Definitions.RevitParameterType.HVAC_Friction;
            else if (forgeTypeId == SpecTypeId.HvacEnergy)
                ret = Definitions.RevitParameterType.HvacEnergy;
            else if (forgeTypeId == SpecTypeId.HvacDensity)
                ret = Definitions.RevitParameterType.HVAC_Density;
            else if (forgeTypeId == SpecTypeId.HeatingLoadDividedByArea)
                ret = Definitions.RevitParameterType.HVAC_HeatingLoadDividedByArea;
            else if (forgeTypeId == SpecTypeId.Length)
                ret = Definitions.RevitParameterType.LENGTH;
            else if (forgeTypeId == SpecTypeId.DuctSize)
                ret = Definitions.RevitParameterType.DUCT_SIZE;
            else if (forgeTypeId == SpecTypeId.DuctInsulationThickness)
                ret = Definitions.RevitParameterType.DuctInsulationThickness;
            else if (forgeTypeId == SpecTypeId.AreaForce)
                ret = Definitions.RevitParameterType.AreaForce;
            else if (forgeTypeId == SpecTypeId.AreaDividedByHeatingLoad)
                ret = Definitions.RevitParameterType.AreaDividedByHeatingLoad;
            else if (forgeTypeId == SpecTypeId.AreaDividedByCoolingLoad)
                ret = Definitions.RevitParameterType.AreaDividedByCoolingLoad;
            else if (forgeTypeId == SpecTypeId.Area)
                ret = Definitions.RevitParameterType.AREA;
            else if (forgeTypeId == SpecTypeId.ApparentPower)
                ret = Definitions.RevitParameterType.Apparent_Power;
            else if (forgeTypeId == SpecTypeId.Angle)
                ret = Definitions.RevitParameterType.ANGLE;
            else if (forgeTypeId == SpecTypeId.AirFlowDividedByVolume)
                ret = Definitions.RevitParameterType.AirFlowDividedByVolume;
            else if (forgeTypeId == SpecTypeId.AirFlowDividedByCoolingLoad)
                ret = Definitions.RevitParameterType.AirFlowDividedByCoolingLoad;
            else if (forgeTypeId == SpecTypeId.AirFlowDensity)
                ret = Definitions.RevitParameterType.HVAC_AirFlowPerHeatLoad;
            else if (forgeTypeId == SpecTypeId.AirFlow)
                ret = Definitions.RevitParameterType.HVAC_Airflow;
            else if (forgeTypeId == SpecTypeId.Acceleration)
                ret = Definitions.RevitParameterType.Acceleration;
            else if (forgeTypeId == SpecTypeId.Custom)
                ret = Definitions.RevitParameterType.CUSTOM;
            else if (forgeTypeId == SpecTypeId.BarDiameter)
                ret = Definitions.RevitParameterType.BarDiameter;
            else if (forgeTypeId == SpecTypeId.DuctLiningThickness)
                ret = Definitions.RevitParameterType.THICKNESS;
            else if (forgeTypeId == SpecTypeId.CableTraySize)
                ret = Definitions.RevitParameterType.CABLETRAY_SIZE;
            else if (forgeTypeId == SpecTypeId.ConduitSize)
                ret = Definitions.RevitParameterType.CONDUIT_SIZE;
            else if (forgeTypeId == SpecTypeId.Displacement)
                ret = Definitions.RevitParameterType.Displacement;
            else if (forgeTypeId == SpecTypeId.DemandFactor)
                ret = Definitions.RevitParameterType.ELECTRICAL_DemandFactor;
            else if (forgeTypeId == SpecTypeId.Current)
                ret = Definitions.RevitParameterType.ELECTRICAL_CURRENT;
            else if (forgeTypeId == SpecTypeId.Currency)
                ret = Definitions.RevitParameterType.Currency;
            else if (forgeTypeId == SpecTypeId.CrossSection)
                ret = Definitions.RevitParameterType.CrossSection;
            else if (forgeTypeId == SpecTypeId.CrackWidth)
                ret = Definitions.RevitParameterType.CrackWidth;
            else if (forgeTypeId == SpecTypeId.CoolingLoadDividedByVolume)
                ret = Definitions.RevitParameterType.HVAC_CoolingLoadDividedByVolume;
            else if (forgeTypeId == SpecTypeId.CoolingLoadDividedByArea)
                ret = Definitions.RevitParameterType.HVAC_CoolingLoadDividedByArea;
            else if (forgeTypeId == SpecTypeId.CoolingLoad)
                ret = Definitions.RevitParameterType.HVAC_CoolingLoad;
            else if (forgeTypeId == SpecTypeId.ColorTemperature)
                ret = Definitions.RevitParameterType.ELECTRICAL_TEMPERATURE;
            else if (forgeTypeId == SpecTypeId.LinearForce)
                ret = Definitions.RevitParameterType.LinearForce;
            else if (forgeTypeId == SpecTypeId.ReinforcementCover)
                ret = Definitions.RevitParameterType.ReinforcementCover;
            else if (forgeTypeId == SpecTypeId.SpecificHeat)
                ret = Definitions.RevitParameterType.SpecificHeat;
            else if (forgeTypeId == SpecTypeId.Slope)
                ret = Definitions.RevitParameterType.HVAC_HeatLossCoefficient;
            else if (forgeTypeId == SpecTypeId.SectionProperty)
                ret = Definitions.RevitParameterType.SectionProperty;
            else if (forgeTypeId == SpecTypeId.SectionModulus)
                ret = Definitions.RevitParameterType.SectionModulus;
            else if (forgeTypeId == SpecTypeId.SectionDimension)
                ret = Definitions.RevitParameterType.SectionDimension;
            else if (forgeTypeId == SpecTypeId.SectionArea)
                ret = Definitions.RevitParameterType.SectionArea;
            else if (forgeTypeId == SpecTypeId.RotationAngle)
                ret = Definitions.RevitParameterType.ANGLE;
            else if (forgeTypeId == SpecTypeId.Rotation)
                ret = Definitions.RevitParameterType.Rotation;
            else if (forgeTypeId == SpecTypeId.ReinforcementVolume)
                ret = Definitions.RevitParameterType.ReinforcementVolume;
            else if (forgeTypeId == SpecTypeId.ReinforcementSpacing)
                ret = Definitions.RevitParameterType.ReinforcementSpacing;
            else if (forgeTypeId == SpecTypeId.ReinforcementLength)
                ret = Definitions.RevitParameterType.ReinforcementLength;
            else if (forgeTypeId == SpecTypeId.SpecificHeatOfVaporization)
                ret = Definitions.RevitParameterType.HVAC_SpecificHeatOfVaporization;
            else if (forgeTypeId == SpecTypeId.LinearForceScale)
                ret = Definitions.RevitParameterType.LinearForceScale;
            else if (forgeTypeId == SpecTypeId.Speed)
                ret = Definitions.RevitParameterType.SLOPE;
            else if (forgeTypeId == SpecTypeId.Weight)
                ret = Definitions.RevitParameterType.Weight;
            else if (forgeTypeId == SpecTypeId.Wattage)
                ret = Definitions.RevitParameterType.LIGHTNINGPOWER;
            else if (forgeTypeId == SpecTypeId.WarpingConstant)
                ret = Definitions.RevitParameterType.WarpingConstant;
            else if (forgeTypeId == SpecTypeId.Volume)
                ret = Definitions.RevitParameterType.VOLUME;
            else if (forgeTypeId == SpecTypeId.UnitWeight)
                ret = Definitions.RevitParameterType.HVAC_UnitWeight;
            else if (forgeTypeId == SpecTypeId.Time)
                ret = Definitions.RevitParameterType.TIME;
            else if (forgeTypeId == SpecTypeId.ThermalResistance)
                ret = Definitions.RevitParameterType.ThermalResistance;
            else if (forgeTypeId == SpecTypeId.ThermalMass)
                ret = Definitions.RevitParameterType.ThermalMass;
            else if (forgeTypeId == SpecTypeId.ThermalExpansionCoefficient)
                ret = Definitions.RevitParameterType.PipingThermalExpansion;
            else if (forgeTypeId == SpecTypeId.ThermalConductivity)
                ret = Definitions.RevitParameterType.ThermalConductivity;
            else if (forgeTypeId == SpecTypeId.SurfaceAreaPerUnitLength)
                ret = Definitions.RevitParameterType.SurfaceAreaPerUnitLength;
            else if (forgeTypeId == SpecTypeId.StructuralVelocity)
                ret = Definitions.RevitParameterType.StructuralVelocity;
            else if (forgeTypeId == SpecTypeId.StructuralFrequency)
                ret = Definitions.RevitParameterType.STRUCTURAL_FREQUENCY;
            else if (forgeTypeId == SpecTypeId.Stress)
                ret = Definitions.RevitParameterType.Stress;
            else if (forgeTypeId == SpecTypeId.Stationing)
                ret = Definitions.RevitParameterType.Stationing;
            else if (forgeTypeId == SpecTypeId.WeightPerUnitLength)
                ret = Definitions.RevitParameterType.StructuralLinearWeight;
            else if (forgeTypeId == SpecTypeId.ReinforcementAreaPerUnitLength)
                ret = Definitions.RevitParameterType.ReinforcementAreaPerUnitLength;
            else if (forgeTypeId == SpecTypeId.Pulsation)
                ret = Definitions.RevitParameterType.Pulsatance;
            else if (forgeTypeId == SpecTypeId.Permeability)
                ret = Definitions.RevitParameterType.Permeability;
            else if (forgeTypeId == SpecTypeId.Period)
                ret = Definitions.RevitParameterType.Period;
            else if (forgeTypeId == SpecTypeId.Number)
                ret = Definitions.RevitParameterType.NUMBER;
            else if (forgeTypeId == SpecTypeId.MomentOfInertia)
                ret = Definitions.RevitParameterType.MomentOfInertia;
            else if (forgeTypeId == SpecTypeId.Moment)
                ret = Definitions.RevitParameterType.Moment;
            else if (forgeTypeId == SpecTypeId.MassPerUnitLength)
                ret = Definitions.RevitParameterType.MassPerUnitLength;
            else if (forgeTypeId == SpecTypeId.MassPerUnitArea)
                ret = Definitions.RevitParameterType.MassPerUnitArea;
            else if (forgeTypeId == SpecTypeId.MassDensity)
                ret = Definitions.RevitParameterType.MassDensity;
            else if (forgeTypeId == SpecTypeId.Mass)
                ret = Definitions.RevitParameterType.Mass;
            else if (forgeTypeId == SpecTypeId.LuminousIntensity)
                ret = Definitions.RevitParameterType.LuminousIntensity;
            else if (forgeTypeId == SpecTypeId.LuminousFlux)
                ret = Definitions.RevitParameterType.LuminousFlux;
            else if (forgeTypeId == SpecTypeId.Luminance)
                ret = Definitions.RevitParameterType.Luminance;
            else if (forgeTypeId == SpecTypeId.LinearMomentScale)
                ret = Definitions.RevitParameterType.LinearMomentScale;
            else if (forgeTypeId == SpecTypeId.LinearMoment)
                ret = Definitions.RevitParameterType.LinearMomentScale;
            else if (forgeTypeId == SpecTypeId.PipeDimension)
                ret = Definitions.RevitParameterType.PipeDimension;
            else if (forgeTypeId == SpecTypeId.ReinforcementArea)
                ret = Definitions.RevitParameterType.ReinforcementArea;
            else if (forgeTypeId == SpecTypeId.PipeInsulationThickness)
                ret = Definitions.RevitParameterType.PipeInsulationThickness;
            else if (forgeTypeId == SpecTypeId.PipeSize)
                ret = Definitions.RevitParameterType.USERCLASSIFICATION;
            else if (forgeTypeId == SpecTypeId.PipingVolume)
                ret = Definitions.RevitParameterType.PipingVolume;
            else if (forgeTypeId == SpecTypeId.PipingViscosity)
                ret = Definitions.RevitParameterType.PipingViscosity;
            else if (forgeTypeId == SpecTypeId.PipingVelocity)
                ret = Definitions.RevitParameterType.PipingVelocity;
            else if (forgeTypeId == SpecTypeId.PipingTemperatureDifference)
                ret = Definitions.RevitParameterType.PipingTemperatureDifference;
            else if (forgeTypeId == SpecTypeId.PipingTemperature)
                ret = Definitions.RevitParameterType.PipingTemperature;
            else if (forgeTypeId == SpecTypeId.PipingSlope)
                ret = Definitions.RevitParameterType.HVAC_HeatLossCoefficientUnitArea;
            else if (forgeTypeId == SpecTypeId.PipingRoughness)
                ret = Definitions.RevitParameterType.PipingRoughness;
            else if (forgeTypeId == SpecTypeId.PipingPressure)
                ret = Definitions.RevitParameterType.PipingPressure;
            else if (forgeTypeId == SpecTypeId.PipingMass)
                ret = Definitions.RevitParameterType.PipingMass;
            else if (forgeTypeId == SpecTypeId.PipingFriction)
                ret = Definitions.RevitParameterType.PipingFriction;
            else if (forgeTypeId == SpecTypeId.PipingDensity)
                ret = Definitions.RevitParameterType.PipingDensity;
            else if (forgeTypeId == SpecTypeId.PipeMassPerUnitLength)
                ret = Definitions.RevitParameterType.PipeMassPerUnitLength;
            else
            {
                // Reached only when none of the known spec ids matched.
                string typeId = forgeTypeId.TypeId.ToString();
                // Family-type parameters carry a spec id of the form
                // "autodesk.revit.category.family:<category>" instead of
                // ParameterTypeId.ElemTypeParam, so they are recognised by this prefix. Any other
                // unmatched id leaves the result at Disable.
                if (!string.IsNullOrEmpty(typeId) && typeId.StartsWith("autodesk.revit.category.family:"))
                    ret = Definitions.RevitParameterType.FamilyType;
            }
            // The chain decides the result, so a round trip through this method and the
            // RevitParameterType overload of GetForgeTypeId does not always return the starting
            // id. For example, SpecTypeId.RotationAngle becomes ANGLE here, and ANGLE converts
            // back to SpecTypeId.Angle because that branch comes first. Likewise
            // SpecTypeId.HeatingLoadDividedByArea becomes HVAC_HeatingLoadDividedByArea and
            // converts back to SpecTypeId.HeatCapacityPerArea. An unlisted spec becomes Disable,
            // which the reverse method then turns into Text.
            return ret;
        }
        #endregion //End Method GetParameterTypeForForge()
        #region IsDefinitionOfBuiltInParameter()

        /// <summary>
        /// Return if the definition is a definition of a RevitBuiltInParameter. E. g. GEOM.STRUCTURAL_BEAM_END_0_Z_OFFSET_VALUE
        /// </summary>
        /// <param name="definition"></param>
        /// <param name="builtInParameter"></param>
        /// <returns>true/ false</returns>
        public static bool IsDefinitionOfBuiltInParameter(Definition definition, Definitions.RevitBuiltInParameter builtInParameter)
        {
            // Compares the definition's parameter id with the parameter id of the built-in parameter.
            // For INVALID, or a value the platform rejects, the comparison is made against an
            // empty id. Only internal definitions carry a parameter id.
            InternalDefinition internalDefinition = definition as InternalDefinition;
            // The `as` cast gives null both for a null definition and for a definition that is not
            // an InternalDefinition, such as an ExternalDefinition read from a shared-parameter
            // file. In either case the && stops before GetParameterTypeId or GetForgeTypeId is
            // called, so the method returns false. If a definition reports an empty parameter id,
            // it compares equal to the empty id produced for INVALID, so such pairs would return
            // true.
            return (internalDefinition != null && internalDefinition.GetParameterTypeId() == GetForgeTypeId(builtInParameter));
        }
        #endregion //End Method IsDefinitionOfBuiltInParameter()
        #region GetParameterGroupForForge()

        /// <summary>
        /// Returns the Parameter Group Data of forge as RevitBuiltInParameterGroup
        /// </summary>
        /// <param name="forgeTypeId"></param>
        /// <returns></returns>
        public static Definitions.RevitBuiltInParameterGroup GetParameterGroupForForge(ForgeTypeId forgeTypeId)
        {
            // Invalid is returned for any group id without a branch below, including an empty id.
            Definitions.RevitBuiltInParameterGroup ret = Definitions.RevitBuiltInParameterGroup.Invalid;
            // Each group id is tested in turn, and the first match decides.
            if (forgeTypeId == GroupTypeId.AdskModelProperties)
                ret = Definitions.RevitBuiltInParameterGroup.Adsk_model_properties;
            else if (forgeTypeId == GroupTypeId.AlternateUnits)
                ret = Definitions.RevitBuiltInParameterGroup.PG_ALTERNATE_UNITS;
            else if (forgeTypeId == GroupTypeId.AnalysisResults)
                ret = Definitions.RevitBuiltInParameterGroup.PG_ANALYSIS_RESULTS;
            else if (forgeTypeId == GroupTypeId.AnalyticalAlignment)
                ret = Definitions.RevitBuiltInParameterGroup.PG_STRUCTURAL_ANALYTICAL_ALIGNMENT;
            else if (forgeTypeId == GroupTypeId.AnalyticalModel)
                ret = Definitions.RevitBuiltInParameterGroup.PG_STRUCTURAL_ANALYTICAL_MODEL;
            else if (forgeTypeId == GroupTypeId.AnalyticalProperties)
                ret = Definitions.RevitBuiltInParameterGroup.PG_STRUCTURAL_ANALYTICAL_PROPERTIES;
            else if (forgeTypeId == GroupTypeId.Area)
                ret = Definitions.RevitBuiltInParameterGroup.PG_AREA;
            else if (forgeTypeId == GroupTypeId.ConceptualEnergyData)
                ret = Definitions.RevitBuiltInParameterGroup.Data;
            else if (forgeTypeId == GroupTypeId.ConceptualEnergyDataBuildingServices)
                ret = Definitions.RevitBuiltInParameterGroup.PG_ENERGY_DATAA_SPACE_BUILDINGSERVICES;
            else if (forgeTypeId == GroupTypeId.Constraints)
                ret = Definitions.RevitBuiltInParameterGroup.PG_CONSTRAINTS;
            else if (forgeTypeId == GroupTypeId.Construction)
                ret = Definitions.RevitBuiltInParameterGroup.PG_CONSTRUCTION;
            else if (forgeTypeId == GroupTypeId.ContinuousrailBeginBottomExtension)
                ret = Definitions.RevitBuiltInParameterGroup.PG_CONTINUOUSRAIL_BEGIN_BOTTOM_EXTENSION;
            else if (forgeTypeId == GroupTypeId.ContinuousrailEndTopExtension)
                ret = Definitions.RevitBuiltInParameterGroup.PG_CONTINUOUSRAIL_END_TOP_EXTENSION;
            else if (forgeTypeId == GroupTypeId.CouplerArray)
                ret = Definitions.RevitBuiltInParameterGroup.PG_REBAR_COUPLER;
            else if (forgeTypeId == GroupTypeId.CurtainGrid)
                ret = Definitions.RevitBuiltInParameterGroup.PG_CURTAIN_GRID;
            else if (forgeTypeId == GroupTypeId.CurtainGridHoriz)
                ret = Definitions.RevitBuiltInParameterGroup.PG_CURTAIN_GRID_HORIZ;
            else if (forgeTypeId == GroupTypeId.CurtainGridn1)
                ret = Definitions.RevitBuiltInParameterGroup.PG_CURTAIN_GRID_N1;
            else if (forgeTypeId == GroupTypeId.CurtainGridn2)
                ret = Definitions.RevitBuiltInParameterGroup.PG_CURTAIN_GRID_N2;
            else if (forgeTypeId == GroupTypeId.CurtainGridU)
                ret = Definitions.RevitBuiltInParameterGroup.PG_CURTAIN_GRIDU;
            else if (forgeTypeId == GroupTypeId.CurtainGridV)
                ret = Definitions.RevitBuiltInParameterGroup.PG_CURTAIN_GRIDV;
            else if (forgeTypeId == GroupTypeId.CurtainGridVert)
                ret = Definitions.RevitBuiltInParameterGroup.PG_CURTAIN_GRID_VERT;
            else if (forgeTypeId == GroupTypeId.CurtainMullionHoriz)
                ret = Definitions.RevitBuiltInParameterGroup.PG_CURTAIN_MULLION_HORIZ;
            else if (forgeTypeId == GroupTypeId.CurtainMullionn1)
                ret = Definitions.RevitBuiltInParameterGroup.PG_CURTAIN_MULLION_N1;
            else if (forgeTypeId == GroupTypeId.CurtainMullionn2)
                ret = Definitions.RevitBuiltInParameterGroup.PG_CURTAIN_MULLION_N2;
            else if (forgeTypeId == GroupTypeId.CurtainMullionVert)
                ret = Definitions.RevitBuiltInParameterGroup.PG_CURTAIN_MULLION_VERT;
            else if (forgeTypeId == GroupTypeId.Data)
                ret = Definitions.RevitBuiltInParameterGroup.PG_DATA;
            else if (forgeTypeId == GroupTypeId.Display)
                ret = Definitions.RevitBuiltInParameterGroup.PG_DISPLAY;
            else if (forgeTypeId == GroupTypeId.DivisionGeometry)
                ret = Definitions.RevitBuiltInParameterGroup.PG_DIVISION_GEOMETRY;
            else if (forgeTypeId == GroupTypeId.Electrical)
                ret = Definitions.RevitBuiltInParameterGroup.Electrical;
            else if (forgeTypeId == GroupTypeId.ElectricalAnalysis)
                ret = Definitions.RevitBuiltInParameterGroup.PG_ELECTRICAL_ANALYSIS;
            else if (forgeTypeId == GroupTypeId.ElectricalCircuiting)
                ret = Definitions.RevitBuiltInParameterGroup.PG_ELECTRICAL_CIRCUITNG;
            else if (forgeTypeId == GroupTypeId.ElectricalEngineering)
                ret = Definitions.RevitBuiltInParameterGroup.PG_ELECTRICAL_ENGINEERING;
            else if (forgeTypeId == GroupTypeId.ElectricalLighting)
                ret = Definitions.RevitBuiltInParameterGroup.PG_ELECTRICAL_LIGHTING;
            else if (forgeTypeId == GroupTypeId.ElectricalLoads)
                ret = Definitions.RevitBuiltInParameterGroup.PG_ELECTRICAL_LOADS;
            else if (forgeTypeId == GroupTypeId.EnergyAnalysis)
                ret = Definitions.RevitBuiltInParameterGroup.PG_GREEN_BULDING;
            else if (forgeTypeId == GroupTypeId.EnergyAnalysisAdvanced)
                ret = Definitions.RevitBuiltInParameterGroup.PG_ENERGY_ANALYSIS_ADVANCED;
            else if (forgeTypeId == GroupTypeId.EnergyAnalysisBldgConsMtlThermalProps)
                ret = Definitions.RevitBuiltInParameterGroup.PG_ENERGY_ANALYSIS_BLDG_CONSTRUCTION_MTL_THERMAL_PROPS;
            else if (forgeTypeId == GroupTypeId.EnergyAnalysisBuildingData)
                ret = Definitions.RevitBuiltInParameterGroup.PG_ENERGY_ANALYSIS_BUILDING_DATA;
            else if (forgeTypeId == GroupTypeId.EnergyAnalysisConceptualModel)
                ret = Definitions.RevitBuiltInParameterGroup.PG_ENERGY_CONCEPTUAL_ANALYSIS;
            else if (forgeTypeId == GroupTypeId.EnergyAnalysisDetailedAndConceptualModels)
                ret = Definitions.RevitBuiltInParameterGroup.PG_ENERGY_ANALYSIS;
            else if (forgeTypeId == GroupTypeId.EnergyAnalysisDetailedModel)
                ret = Definitions.RevitBuiltInParameterGroup.PG_ENERGY_DETAILED_ANALYSIS;
            else if (forgeTypeId == GroupTypeId.EnergyAnalysisRoomSpaceData)
                ret = Definitions.RevitBuiltInParameterGroup.PG_ENERGY_ANALYSIS_ROOM_SPACE_DATA;
            else if (forgeTypeId == GroupTypeId.FabricationProductData)
                ret = Definitions.RevitBuiltInParameterGroup.PG_FABRICATION_PART;
            else if (forgeTypeId == GroupTypeId.FireProtection)
                ret = Definitions.RevitBuiltInParameterGroup.PG_FIRE_PROTECTION;
            else if (forgeTypeId == GroupTypeId.Fitting)
                ret = Definitions.RevitBuiltInParameterGroup.PG_FITTING;
            else if (forgeTypeId == GroupTypeId.Flexible)
                ret = Definitions.RevitBuiltInParameterGroup.PG_FLEXIBLE;
            else if (forgeTypeId == GroupTypeId.Forces)
                ret = Definitions.RevitBuiltInParameterGroup.PG_FORCES;
            else if (forgeTypeId == GroupTypeId.General)
                ret = Definitions.RevitBuiltInParameterGroup.PG_GENERAL;
            else if (forgeTypeId == GroupTypeId.GeoLocation)
                ret = Definitions.RevitBuiltInParameterGroup.PG_GEO_LOCATION;
            else if (forgeTypeId == GroupTypeId.Geometry)
                ret = Definitions.RevitBuiltInParameterGroup.PG_GEOMETRY;
            else if (forgeTypeId == GroupTypeId.GeometryPositioning)
                ret = Definitions.RevitBuiltInParameterGroup.Geometry;
            else if (forgeTypeId == GroupTypeId.Graphics)
                ret = Definitions.RevitBuiltInParameterGroup.PG_GRAPHICS;
            else if (forgeTypeId == GroupTypeId.GreenBuilding)
                ret = Definitions.RevitBuiltInParameterGroup.Green_Building;
            else if (forgeTypeId == GroupTypeId.IdentityData)
                ret = Definitions.RevitBuiltInParameterGroup.PG_IDENTITY_DATA;
            else if (forgeTypeId == GroupTypeId.Ifc)
                ret = Definitions.RevitBuiltInParameterGroup.PG_IFC;
            else if (forgeTypeId == GroupTypeId.Insulation)
                ret = Definitions.RevitBuiltInParameterGroup.PG_INSULATION;
            else if (forgeTypeId == GroupTypeId.Length)
                ret = Definitions.RevitBuiltInParameterGroup.PG_Length;
            else if (forgeTypeId == GroupTypeId.LightPhotometrics)
                ret = Definitions.RevitBuiltInParameterGroup.PG_Photometrics;
            else if (forgeTypeId == GroupTypeId.Lining)
                ret = Definitions.RevitBuiltInParameterGroup.PG_LINING;
            else if (forgeTypeId == GroupTypeId.Materials)
                ret = Definitions.RevitBuiltInParameterGroup.PG_MATERIALS;
            else if (forgeTypeId == GroupTypeId.Mechanical)
                ret = Definitions.RevitBuiltInParameterGroup.PG_MECHANICAL;
            else if (forgeTypeId == GroupTypeId.MechanicalAirflow)
                ret = Definitions.RevitBuiltInParameterGroup.PG_MECHANICAL_AIRFLOW;
            else if (forgeTypeId == GroupTypeId.MechanicalLoads)
                ret = Definitions.RevitBuiltInParameterGroup.PG_MECHANICAL_LOADS;
            else if (forgeTypeId == GroupTypeId.Moments)
                ret = Definitions.RevitBuiltInParameterGroup.PG_MOMENTS;
            else if (forgeTypeId == GroupTypeId.Nodes)
                ret = Definitions.RevitBuiltInParameterGroup.PG_NODES;
            else if (forgeTypeId == GroupTypeId.OverallLegend)
                ret = Definitions.RevitBuiltInParameterGroup.PG_OVERALL_LEGEND;
            else if (forgeTypeId == GroupTypeId.Pattern)
                ret = Definitions.RevitBuiltInParameterGroup.PG_PATTERN;
            else if (forgeTypeId == GroupTypeId.PatternApplication)
                ret = Definitions.RevitBuiltInParameterGroup.PG_PATTERN_APPLICATION;
            else if (forgeTypeId == GroupTypeId.Phasing)
                ret = Definitions.RevitBuiltInParameterGroup.Phasing;
            else if (forgeTypeId == GroupTypeId.Plumbing)
                ret = Definitions.RevitBuiltInParameterGroup.PG_PLUMBING;
            else if (forgeTypeId == GroupTypeId.PrimaryEnd)
                ret = Definitions.RevitBuiltInParameterGroup.PG_PRIMARY_END;
            else if (forgeTypeId == GroupTypeId.PrimaryUnits)
                ret = Definitions.RevitBuiltInParameterGroup.PG_PRIMARY_UNITS;
            else if (forgeTypeId == GroupTypeId.Profile)
                ret = Definitions.RevitBuiltInParameterGroup.PG_PROFILE;
            else if (forgeTypeId == GroupTypeId.Profilen1)
                ret = Definitions.RevitBuiltInParameterGroup.PG_PROFILE_N1;
            else if (forgeTypeId == GroupTypeId.Profilen2)
                ret = Definitions.RevitBuiltInParameterGroup.PG_PROFILE_N2;
            else if (forgeTypeId == GroupTypeId.RailingSystemFamilyHandrails)
                ret = Definitions.RevitBuiltInParameterGroup.PG_RAILING_SYSTEM_FAMILY_HANDRAILS;
            else if (forgeTypeId == GroupTypeId.RailingSystemFamilySegmentPattern)
                ret = Definitions.RevitBuiltInParameterGroup.PG_RAILING_SYSTEM_FAMILY_SEGMENT_PATTERN;
            else if (forgeTypeId == GroupTypeId.RailingSystemFamilyTopRail)
                ret = Definitions.RevitBuiltInParameterGroup.PG_RAILING_SYSTEM_FAMILY_TOP_RAIL;
            else if (forgeTypeId == GroupTypeId.RailingSystemSecondaryFamilyHandrails)
                ret = Definitions.RevitBuiltInParameterGroup.PG_RAILING_SYSTEM_SECONDARY_FAMILY_HANDRAILS;
            else if (forgeTypeId == GroupTypeId.RailingSystemSegmentPatternRemainder)
                ret = Definitions.RevitBuiltInParameterGroup.PG_RAILING_SYSTEM_SEGMENT_PATTERN_REMAINDER;
            else if (forgeTypeId == GroupTypeId.RailingSystemSegmentPatternRepeat)
                ret = Definitions.RevitBuiltInParameterGroup.PG_RAILING_SYSTEM_SEGMENT_PATTERN_REPEAT;
            else if (forgeTypeId == GroupTypeId.RailingSystemSegmentPosts)
                ret = Definitions.RevitBuiltInParameterGroup.PG_RAILING_SYSTEM_SEGMENT_POSTS;
            else if (forgeTypeId == GroupTypeId.RailingSystemSegmentUGrid)
                ret = Definitions.RevitBuiltInParameterGroup.PG_RAILING_SYSTEM_SEGMENT_U_GRID;
            else if (forgeTypeId == GroupTypeId.RailingSystemSegmentVGrid)
                ret = Definitions.RevitBuiltInParameterGroup.PG_RAILING_SYSTEM_SEGMENT_V_GRID;
            else if (forgeTypeId == GroupTypeId.RebarArray)
                ret = Definitions.RevitBuiltInParameterGroup.PG_REBAR_ARRAY;
            else if (forgeTypeId == GroupTypeId.RebarSystemLayers)
                ret = Definitions.RevitBuiltInParameterGroup.PG_REBAR_SYSTEM_LAYERS;
            else if (forgeTypeId == GroupTypeId.Reference)
                ret = Definitions.RevitBuiltInParameterGroup.PG_REFERENCE;
            else if (forgeTypeId == GroupTypeId.ReleasesMemberForces)
                ret = Definitions.RevitBuiltInParameterGroup.PG_RELEASE_MEMBER_FORCES;
            else if (forgeTypeId == GroupTypeId.RotationAbout)
                ret = Definitions.RevitBuiltInParameterGroup.PG_ROTATIONABOUT;
            else if (forgeTypeId == GroupTypeId.RouteAnalysis)
                ret = Definitions.RevitBuiltInParameterGroup.PG_ROUTE_ANALYSIS;
            else if (forgeTypeId == GroupTypeId.SecondaryEnd)
                ret = Definitions.RevitBuiltInParameterGroup.PG_SECONDARY_END;
            else if (forgeTypeId == GroupTypeId.SegmentsFittings)
                ret = Definitions.RevitBuiltInParameterGroup.PG_SEGMENTS_FITTINGS;
            else if (forgeTypeId == GroupTypeId.SlabShapeEdit)
                ret = Definitions.RevitBuiltInParameterGroup.PG_SLAB_SHAPE_EDIT;
            else if (forgeTypeId == GroupTypeId.SplitProfileDimensions)
                ret = Definitions.RevitBuiltInParameterGroup.PG_SPLIT_PROFILE_DIMENSIONS;
            else if (forgeTypeId == GroupTypeId.StairRisers)
                ret = Definitions.RevitBuiltInParameterGroup.PG_STAIR_RISERS;
            else if (forgeTypeId == GroupTypeId.StairsCalculatorRules)
                ret = Definitions.RevitBuiltInParameterGroup.PG_STAIRS_CALCULATORRULES;
            else if (forgeTypeId == GroupTypeId.StairsOpenEndConnection)
                ret = Definitions.RevitBuiltInParameterGroup.PG_STAIRS_OPEN_END_CONNECTION;
            else if (forgeTypeId == GroupTypeId.StairsSupports)
                ret = Definitions.RevitBuiltInParameterGroup.PG_STAIRS_SUPPORTS;
            else if (forgeTypeId == GroupTypeId.StairsTreadsRisers)
                ret = Definitions.RevitBuiltInParameterGroup.PG_STAIRS_TREADS_RISERS;
            else if (forgeTypeId == GroupTypeId.StairStringers)
                ret = Definitions.RevitBuiltInParameterGroup.PG_STAIR_STRINGERS;
            else if (forgeTypeId == GroupTypeId.StairsWinders)
                ret = Definitions.RevitBuiltInParameterGroup.PG_STAIRS_WINDERS;
            else if (forgeTypeId == GroupTypeId.StairTreads)
                ret = Definitions.RevitBuiltInParameterGroup.PG_STAIR_TREADS;
            else if (forgeTypeId == GroupTypeId.Structural)
                ret = Definitions.RevitBuiltInParameterGroup.PG_STRUCTURAL;
            else if (forgeTypeId == GroupTypeId.StructuralAnalysis)
                ret = Definitions.RevitBuiltInParameterGroup.PG_STRUCTURAL_ANALYSIS;
            else if (forgeTypeId == GroupTypeId.StructuralSectionGeometry)
                ret = Definitions.RevitBuiltInParameterGroup.PG_SECTION_GEOMETRY;
            else if (forgeTypeId == GroupTypeId.Support)
                ret = Definitions.RevitBuiltInParameterGroup.PG_SUPPORT;
            else if (forgeTypeId == GroupTypeId.SystemtypeRisedrop)
                ret = Definitions.RevitBuiltInParameterGroup.PG_SYSTEMTYPE_RISEDROP;
            else if (forgeTypeId == GroupTypeId.Termination)
                ret = Definitions.RevitBuiltInParameterGroup.PG_TERMINATION;
            else if (forgeTypeId == GroupTypeId.Text)
                ret = Definitions.RevitBuiltInParameterGroup.PG_TEXT;
            else if (forgeTypeId == GroupTypeId.Title)
                ret = Definitions.RevitBuiltInParameterGroup.PG_TITILE;
            else if (forgeTypeId == GroupTypeId.TranslationIn)
                ret = Definitions.RevitBuiltInParameterGroup.PG_TRANSLATE_IN;
            else if (forgeTypeId == GroupTypeId.TrussFamilyBottomChord)
                ret = Definitions.RevitBuiltInParameterGroup.PG_TRUSS_FAMILY_BOTTOM_CHORD;
            else if (forgeTypeId == GroupTypeId.TrussFamilyDiagWeb)
                ret = Definitions.RevitBuiltInParameterGroup.PG_TRUSS_FAMILY_DIAG_WEB;
            else if (forgeTypeId == GroupTypeId.TrussFamilyTopChord)
                ret = Definitions.RevitBuiltInParameterGroup.PG_TRUSS_FAMILY_TOP_CHORD;
            else if (forgeTypeId == GroupTypeId.TrussFamilyVertWeb)
                ret = Definitions.RevitBuiltInParameterGroup.PG_TRUSS_FAMILY_VERT_WEB;
            else if (forgeTypeId == GroupTypeId.Underlay)
                ret = Definitions.RevitBuiltInParameterGroup.PG_UNDERLAY;
            else if (forgeTypeId == GroupTypeId.ViewCamera)
                ret = Definitions.RevitBuiltInParameterGroup.PG_VIEW_CAMERA;
            else if (forgeTypeId == GroupTypeId.ViewExtents)
                ret = Definitions.RevitBuiltInParameterGroup.PG_VIEW_EXTENTS;
            else if (forgeTypeId == GroupTypeId.Visibility)
                ret = Definitions.RevitBuiltInParameterGroup.PG_VISIBILITY;

            // Returns Invalid when nothing matched, so callers must handle that value.
            return ret;
        }
        #endregion //End Method GetParameterGroupForForge()
        #region GetForgeTypeId()

        /// <summary>
        /// Returns the Revit.DB.ForgeTypeId from the different selections in RevitBuiltInParameter
        /// </summary>
        /// <param name="builtInParameter">RevitBuiltInParameter</param>
        /// <returns>Revit.DB.ForgeTypeId</returns>
        public static ForgeTypeId GetForgeTypeId(Definitions.RevitBuiltInParameter builtInParameter)
        {
            // An empty ForgeTypeId is returned for INVALID and whenever the platform rejects the
            // value. Callers therefore get an empty id, never null, from this method.
            ForgeTypeId forgeTypeId = new ForgeTypeId();

            // Bypass the invalid built in parameter
            if (builtInParameter == Definitions.RevitBuiltInParameter.INVALID)
                return forgeTypeId;

            // The cast to BuiltInParameter reuses the product enum's number, so the product values
            // must keep the same numbers as the platform enum for the lookup to mean the same
            // parameter. The cast itself never throws in C#, because any integer fits an enum.
            // Only the ParameterUtils call can fail, and the catch below covers that case.
            try
            {
                // Throws for enum values the platform does not know. The exception is swallowed,
                // and the empty id is kept.
                forgeTypeId = ParameterUtils.GetParameterTypeId((BuiltInParameter)builtInParameter);
            }
            catch { }
            // Returns either the platform's parameter id or the empty id created at the top, never
            // null. GetParameter, IsDefinitionOfBuiltInParameter and GetFamilyManagerParameter all
            // take this result as given. They cannot tell INVALID apart from a rejected value,
            // because both produce the same empty id.
            return forgeTypeId;
        }
        #endregion //End Method GetForgeTypeId()
        #region GetForgeTypeId() ParameterType

        /// <summary>
        /// Returns the Revit.DB.ForgeTypeId from the different selections in ParameterType
        /// </summary>
        /// <param name="paramType">Types.ParameterType</param>
        /// <returns>Revit.DB.ForgeTypeId</returns>
        public static ForgeTypeId GetForgeTypeId(Definitions.RevitParameterType paramType)
        {
            // Text is the fallback, so any product type without a branch below becomes a text
            // parameter instead of failing.
            ForgeTypeId forgeTypeId = SpecTypeId.String.Text;
            // The branches are tested top to bottom and the first match wins. A product value
            // listed more than once always resolves to its earliest branch, so reordering the
            // branches changes the result.
            if (paramType == Definitions.RevitParameterType.Text)
                forgeTypeId = SpecTypeId.String.Text;
            else if (paramType == Definitions.RevitParameterType.URL)
                forgeTypeId = SpecTypeId.String.Url;
            else if (paramType == Definitions.RevitParameterType.MultilineText)
                forgeTypeId = SpecTypeId.String.MultilineText;
            else if (paramType == Definitions.RevitParameterType.Integer)
                forgeTypeId = SpecTypeId.Int.Integer;
            else if (paramType == Definitions.RevitParameterType.NumberOfPoles)
                forgeTypeId = SpecTypeId.Int.NumberOfPoles;
            else if (paramType == Definitions.RevitParameterType.Image)
                forgeTypeId = SpecTypeId.Reference.Image;
            else if (paramType == Definitions.RevitParameterType.LoadClassification)
                forgeTypeId = SpecTypeId.Reference.LoadClassification;
            else if (paramType == Definitions.RevitParameterType.Material)
                forgeTypeId = SpecTypeId.Reference.Material;
            else if (paramType == Definitions.RevitParameterType.YesNo)
                forgeTypeId = SpecTypeId.Boolean.YesNo;
            else if (paramType == Definitions.RevitParameterType.FamilyType)
                forgeTypeId = ParameterTypeId.ElemTypeParam;
            else if (paramType == Definitions.RevitParameterType.WireDiameter)
                forgeTypeId = SpecTypeId.WireDiameter;
            else if(paramType == Definitions.RevitParameterType.HVAC_HeatGain)
                forgeTypeId = SpecTypeId.HeatGain;
            else if (paramType == Definitions.RevitParameterType.HVAC_HeatingLoadDividedByArea)
                forgeTypeId = SpecTypeId.HeatCapacityPerArea;
            else if(paramType == Definitions.RevitParameterType.ForceScale)
                forgeTypeId = SpecTypeId.ForceScale;
            else if(paramType == Definitions.RevitParameterType.Force)
                forgeTypeId = SpecTypeId.Force;
            else if(paramType == Definitions.RevitParameterType.FLOW)
                forgeTypeId = SpecTypeId.Flow;
            else if (paramType == Definitions.RevitParameterType.HVAC_Factor)
                forgeTypeId = SpecTypeId.Factor;
            else if (paramType == Definitions.RevitParameterType.HVAC_Energy)
                forgeTypeId = SpecTypeId.Energy;
            else if (paramType == Definitions.RevitParameterType.ElectricalTemperatureDifference)
                forgeTypeId = SpecTypeId.ElectricalTemperatureDifference;
            else if (paramType == Definitions.RevitParameterType.ElectricalTemperature)
                forgeTypeId = SpecTypeId.ElectricalTemperature;
            else if (paramType == Definitions.RevitParameterType.Electrical_Resistivity)
                forgeTypeId = SpecTypeId.ElectricalResistivity;
            else if (paramType == Definitions.RevitParameterType.Electrical_Power_Density)
                forgeTypeId = SpecTypeId.ElectricalPowerDensity;
            else if (paramType == Definitions.RevitParameterType.ElectricalPower)
                forgeTypeId = SpecTypeId.ElectricalPower;
            else if (paramType == Definitions.RevitParameterType.Voltage)
                forgeTypeId = SpecTypeId.ElectricalPotential;
            else if (paramType == Definitions.RevitParameterType.FREQUENCY)
                forgeTypeId = SpecTypeId.ElectricalFrequency;
            else if(paramType == Definitions.RevitParameterType.HVAC_DuctHeatLoss)
                forgeTypeId = SpecTypeId.HeatTransferCoefficient;
            else if(paramType == Definitions.RevitParameterType.HVAC_LightingLuminousEfficacy)
                forgeTypeId = SpecTypeId.Efficacy;
            else if(paramType == Definitions.RevitParameterType.HVAC_HeatingLoad)
                forgeTypeId = SpecTypeId.HeatingLoad;
            else if(paramType == Definitions.RevitParameterType.HVAC_HeatingLoadDividedByVolume)
                forgeTypeId = SpecTypeId.HeatingLoadDividedByVolume;
            else if(paramType == Definitions.RevitParameterType.ILLUMINANCE)
                forgeTypeId = SpecTypeId.Illuminance;
            else if(paramType == Definitions.RevitParameterType.HVAC_ViscosityModel)
                forgeTypeId = SpecTypeId.HvacViscosity;
            else if(paramType == Definitions.RevitParameterType.HVAC_Velocity)
                forgeTypeId = SpecTypeId.HvacVelocity;
            else if(paramType == Definitions.RevitParameterType.HvacTemperatureDifference)
                forgeTypeId = SpecTypeId.HvacTemperatureDifference;
            else if(paramType == Definitions.RevitParameterType.HVAC_Temperature)
                forgeTypeId = SpecTypeId.HvacTemperature;
            else if(paramType == Definitions.RevitParameterType.HvacSlope)
                forgeTypeId = SpecTypeId.HvacSlope;
            else if(paramType == Definitions.RevitParameterType.HVAC_Roughness)
                forgeTypeId = SpecTypeId.HvacRoughness;
            else if(paramType == Definitions.RevitParameterType.HVAC_Pressure)
                forgeTypeId = SpecTypeId.HvacPressure;
            else if(paramType == Definitions.RevitParameterType.HVAC_Power_Density)
                forgeTypeId = SpecTypeId.HvacPowerDensity;
            else if(paramType == Definitions.RevitParameterType.HVAC_Power)
                forgeTypeId = SpecTypeId.HvacPower;
            else if(paramType == Definitions.RevitParameterType.HVAC_Friction)
                forgeTypeId = SpecTypeId.HvacFriction;
            else if(paramType == Definitions.RevitParameterType.HvacEnergy)
                forgeTypeId = SpecTypeId.HvacEnergy;
            else if(paramType == Definitions.RevitParameterType.HVAC_Density)
                forgeTypeId = SpecTypeId.HvacDensity;
            else if(paramType == Definitions.RevitParameterType.HVAC_HeatingLoadDividedByArea)
                forgeTypeId = SpecTypeId.HeatingLoadDividedByArea;
            else if(paramType == Definitions.RevitParameterType.LENGTH)
                forgeTypeId = SpecTypeId.Length;
            else if (paramType == Definitions.RevitParameterType.DUCT_SIZE)
                forgeTypeId = SpecTypeId.DuctSize;
            else if(paramType == Definitions.RevitParameterType.DuctInsulationThickness)
                forgeTypeId = SpecTypeId.DuctInsulationThickness;
            else if(paramType == Definitions.RevitParameterType.AreaForce)
                forgeTypeId = SpecTypeId.AreaForce;
            else if(paramType == Definitions.RevitParameterType.AreaDividedByHeatingLoad)
                forgeTypeId = SpecTypeId.AreaDividedByHeatingLoad;
            else if(paramType == Definitions.RevitParameterType.AreaDividedByCoolingLoad)
                forgeTypeId = SpecTypeId.AreaDividedByCoolingLoad;
            else if(paramType == Definitions.RevitParameterType.AREA)
                forgeTypeId = SpecTypeId.Area;
            else if(paramType == Definitions.RevitParameterType.Apparent_Power)
                forgeTypeId = SpecTypeId.ApparentPower;
            else if(paramType == Definitions.RevitParameterType.ANGLE)
                forgeTypeId = SpecTypeId.Angle;
            else if (paramType == Definitions.RevitParameterType.AirFlowDividedByVolume)
                forgeTypeId = SpecTypeId.AirFlowDividedByVolume;
            else if(paramType == Definitions.RevitParameterType.AirFlowDividedByCoolingLoad)
                forgeTypeId = SpecTypeId.AirFlowDividedByCoolingLoad;
            else if(paramType == Definitions.RevitParameterType.HVAC_AirFlowPerHeatLoad)
                forgeTypeId = SpecTypeId.AirFlowDensity;
            else if(paramType == Definitions.RevitParameterType.HVAC_Airflow)
                forgeTypeId = SpecTypeId.AirFlow;
            else if(paramType == Definitions.RevitParameterType.Acceleration)
                forgeTypeId = SpecTypeId.Acceleration;
            else if(paramType == Definitions.RevitParameterType.CUSTOM)
                forgeTypeId = SpecTypeId.Custom;
            else if(paramType == Definitions.RevitParameterType.BarDiameter)
                forgeTypeId = SpecTypeId.BarDiameter;
            else if(paramType == Definitions.RevitParameterType.THICKNESS)
                forgeTypeId = SpecTypeId.DuctLiningThickness;
            else if(paramType == Definitions.RevitParameterType.CABLETRAY_SIZE)
                forgeTypeId = SpecTypeId.CableTraySize;
            else if(paramType == Definitions.RevitParameterType.CONDUIT_SIZE)
                forgeTypeId = SpecTypeId.ConduitSize;
            else if(paramType == Definitions.RevitParameterType.Displacement)
                forgeTypeId = SpecTypeId.Displacement;
            else if(paramType == Definitions.RevitParameterType.ELECTRICAL_DemandFactor)
                forgeTypeId = SpecTypeId.DemandFactor;
            else if(paramType == Definitions.RevitParameterType.ELECTRICAL_CURRENT)
                forgeTypeId = SpecTypeId.Current;
            else if(paramType == Definitions.RevitParameterType.Currency)
                forgeTypeId = SpecTypeId.Currency;
            else if(paramType == Definitions.RevitParameterType.CrossSection)
                forgeTypeId = SpecTypeId.CrossSection;
            else if(paramType == Definitions.RevitParameterType.CrackWidth)
                forgeTypeId = SpecTypeId.CrackWidth;
            else if(paramType == Definitions.RevitParameterType.HVAC_CoolingLoadDividedByVolume)
                forgeTypeId = SpecTypeId.CoolingLoadDividedByVolume;
            else if(paramType == Definitions.RevitParameterType.HVAC_CoolingLoadDividedByArea)
                forgeTypeId = SpecTypeId.CoolingLoadDividedByArea;
            else if(paramType == Definitions.RevitParameterType.HVAC_CoolingLoad)
                forgeTypeId = SpecTypeId.CoolingLoad;
            else if(paramType == Definitions.RevitParameterType.ELECTRICAL_TEMPERATURE)
                forgeTypeId = SpecTypeId.ColorTemperature;
            else if(paramType == Definitions.RevitParameterType.LinearForce)
                forgeTypeId = SpecTypeId.LinearForce;
            else if(paramType == Definitions.RevitParameterType.ReinforcementCover)
                forgeTypeId = SpecTypeId.ReinforcementCover;
            else if(paramType == Definitions.RevitParameterType.SpecificHeat)
                forgeTypeId = SpecTypeId.SpecificHeat;
            else if(paramType == Definitions.RevitParameterType.HVAC_HeatLossCoefficient)
                forgeTypeId = SpecTypeId.Slope;
            else if(paramType == Definitions.RevitParameterType.SectionProperty)
                forgeTypeId = SpecTypeId.SectionProperty;
            else if(paramType == Definitions.RevitParameterType.SectionModulus)
                forgeTypeId = SpecTypeId.SectionModulus;
            else if(paramType == Definitions.RevitParameterType.SectionDimension)
                forgeTypeId = SpecTypeId.SectionDimension;
            else if(paramType == Definitions.RevitParameterType.SectionArea)
                forgeTypeId = SpecTypeId.SectionArea;
            else if(paramType == Definitions.RevitParameterType.ANGLE)
                forgeTypeId = SpecTypeId.RotationAngle;
            else if(paramType == Definitions.RevitParameterType.Rotation)
                forgeTypeId = SpecTypeId.Rotation;
            else if(paramType == Definitions.RevitParameterType.ReinforcementVolume)
                forgeTypeId = SpecTypeId.ReinforcementVolume;
            else if(paramType == Definitions.RevitParameterType.ReinforcementSpacing)
                forgeTypeId = SpecTypeId.ReinforcementSpacing;
            else if(paramType == Definitions.RevitParameterType.ReinforcementLength)
                forgeTypeId = SpecTypeId.ReinforcementLength;
            else if(paramType == Definitions.RevitParameterType.HVAC_SpecificHeatOfVaporization)
                forgeTypeId = SpecTypeId.SpecificHeatOfVaporization;
            else if(paramType == Definitions.RevitParameterType.LinearForceScale)
                forgeTypeId = SpecTypeId.LinearForceScale;
            else if(paramType == Definitions.RevitParameterType.SLOPE)
                forgeTypeId = SpecTypeId.Speed;
            else if(paramType == Definitions.RevitParameterType.Weight)
                forgeTypeId = SpecTypeId.Weight;
            else if(paramType == Definitions.RevitParameterType.LIGHTNINGPOWER)
                forgeTypeId = SpecTypeId.Wattage;
            else if(paramType == Definitions.RevitParameterType.WarpingConstant)
                forgeTypeId = SpecTypeId.WarpingConstant;
            else if(paramType == Definitions.RevitParameterType.VOLUME)
                forgeTypeId = SpecTypeId.Volume;
            else if(paramType == Definitions.RevitParameterType.HVAC_UnitWeight)
                forgeTypeId = SpecTypeId.UnitWeight;
            else if(paramType == Definitions.RevitParameterType.TIME)
                forgeTypeId = SpecTypeId.Time;
            else if(paramType == Definitions.RevitParameterType.ThermalResistance)
                forgeTypeId = SpecTypeId.ThermalResistance;
            else if(paramType == Definitions.RevitParameterType.ThermalMass)
                forgeTypeId = SpecTypeId.ThermalMass;
            else if(paramType == Definitions.RevitParameterType.PipingThermalExpansion)
                forgeTypeId = SpecTypeId.ThermalExpansionCoefficient;
            else if(paramType == Definitions.RevitParameterType.ThermalConductivity)
                forgeTypeId = SpecTypeId.ThermalConductivity;
            else if(paramType == Definitions.RevitParameterType.SurfaceAreaPerUnitLength)
                forgeTypeId = SpecTypeId.SurfaceAreaPerUnitLength;
            else if(paramType == Definitions.RevitParameterType.StructuralVelocity)
                forgeTypeId = SpecTypeId.StructuralVelocity;
            else if(paramType == Definitions.RevitParameterType.STRUCTURAL_FREQUENCY)
                forgeTypeId = SpecTypeId.StructuralFrequency;
            else if(paramType == Definitions.RevitParameterType.Stress)
                forgeTypeId = SpecTypeId.Stress;
            else if(paramType == Definitions.RevitParameterType.Stationing)
                forgeTypeId = SpecTypeId.Stationing;
            else if(paramType == Definitions.RevitParameterType.StructuralLinearWeight)
                forgeTypeId = SpecTypeId.WeightPerUnitLength;
            else if(paramType == Definitions.RevitParameterType.ReinforcementAreaPerUnitLength)
                forgeTypeId = SpecTypeId.ReinforcementAreaPerUnitLength;
            else if(paramType == Definitions.RevitParameterType.Pulsatance)
                forgeTypeId = SpecTypeId.Pulsation;
            else if(paramType == Definitions.RevitParameterType.Permeability)
                forgeTypeId = SpecTypeId.Permeability;
            else if(paramType == Definitions.RevitParameterType.Period)
                forgeTypeId = SpecTypeId.Period;
            else if(paramType == Definitions.RevitParameterType.NUMBER)
                forgeTypeId = SpecTypeId.Number;
            else if(paramType == Definitions.RevitParameterType.MomentOfInertia)
                forgeTypeId = SpecTypeId.MomentOfInertia;
            else if(paramType == Definitions.RevitParameterType.Moment)
                forgeTypeId = SpecTypeId.Moment;
            else if(paramType == Definitions.RevitParameterType.MassPerUnitLength)
                forgeTypeId = SpecTypeId.MassPerUnitLength;
            else if(paramType == Definitions.RevitParameterType.MassPerUnitArea)
                forgeTypeId = SpecTypeId.MassPerUnitArea;
            else if(paramType == Definitions.RevitParameterType.MassDensity)
                forgeTypeId = SpecTypeId.MassDensity;
            else if(paramType == Definitions.RevitParameterType.Mass)
                forgeTypeId = SpecTypeId.Mass;
            else if(paramType == Definitions.RevitParameterType.LuminousIntensity)
                forgeTypeId = SpecTypeId.LuminousIntensity;
            else if(paramType == Definitions.RevitParameterType.LuminousFlux)
                forgeTypeId = SpecTypeId.LuminousFlux;
            else if(paramType == Definitions.RevitParameterType.Luminance)
                forgeTypeId = SpecTypeId.Luminance;
            else if (paramType == Definitions.RevitParameterType.LinearMomentScale)
                forgeTypeId = SpecTypeId.LinearMomentScale;
            else if(paramType == Definitions.RevitParameterType.LinearMomentScale)
                forgeTypeId = SpecTypeId.LinearMoment;
            else if(paramType == Definitions.RevitParameterType.PipeDimension)
                forgeTypeId = SpecTypeId.PipeDimension;
            else if(paramType == Definitions.RevitParameterType.ReinforcementArea)
                forgeTypeId = SpecTypeId.ReinforcementArea;
            else if(paramType == Definitions.RevitParameterType.PipeInsulationThickness)
                forgeTypeId = SpecTypeId.PipeInsulationThickness;
            else if(paramType == Definitions.RevitParameterType.USERCLASSIFICATION)
                forgeTypeId = SpecTypeId.PipeSize;
            else if(paramType == Definitions.RevitParameterType.PipingVolume)
                forgeTypeId = SpecTypeId.PipingVolume;
            else if(paramType == Definitions.RevitParameterType.PipingViscosity)
                forgeTypeId = SpecTypeId.PipingViscosity;
            else if(paramType == Definitions.RevitParameterType.PipingVelocity)
                forgeTypeId = SpecTypeId.PipingVelocity;
            else if(paramType == Definitions.RevitParameterType.PipingTemperatureDifference)
                forgeTypeId = SpecTypeId.PipingTemperatureDifference;
            else if(paramType == Definitions.RevitParameterType.PipingTemperature)
                forgeTypeId = SpecTypeId.PipingTemperature;
            else if(paramType == Definitions.RevitParameterType.HVAC_HeatLossCoefficientUnitArea)
                forgeTypeId = SpecTypeId.PipingSlope;
            else if(paramType == Definitions.RevitParameterType.PipingRoughness)
                forgeTypeId = SpecTypeId.PipingRoughness;
            else if(paramType == Definitions.RevitParameterType.PipingPressure)
                forgeTypeId = SpecTypeId.PipingPressure;
            else if(paramType == Definitions.RevitParameterType.PipingMass)
                forgeTypeId = SpecTypeId.PipingMass;
            else if(paramType == Definitions.RevitParameterType.PipingFriction)
                forgeTypeId = SpecTypeId.PipingFriction;
            else if(paramType == Definitions.RevitParameterType.PipingDensity)
                forgeTypeId = SpecTypeId.PipingDensity;
            else if(paramType == Definitions.RevitParameterType.PipeMassPerUnitLength)
                forgeTypeId = SpecTypeId.PipeMassPerUnitLength;

            // Worked cases: ANGLE matches its first branch and gives SpecTypeId.Angle, so the
            // later ANGLE branch for RotationAngle is never reached. LinearMomentScale gives
            // SpecTypeId.LinearMomentScale for the same reason. Disable has no branch, so it keeps
            // the Text default. A definition whose spec GetParameterTypeForForge could not map
            // therefore comes back here as a text spec, not as its original spec.
            return forgeTypeId;
        }
        #endregion //End Method GetForgeTypeId() ParameterType
        #region GetForgeTypeId() BuiltInParameterGroup

        /// <summary>
        /// Returns the Revit.DB.ForgeTypeId from the different selections in RevitBuiltInParameterGroup
        /// </summary>
        /// <param name="builtInParameterGroup">RevitBuiltInParameterGroup</param>
        /// <returns>Revit.DB.ForgeTypeId</returns>
        public static ForgeTypeId GetForgeTypeId(Definitions.RevitBuiltInParameterGroup builtInParameterGroup)
        {
            // Starts as an empty ForgeTypeId, so a group the platform cannot map yields an empty
            // id instead of an exception.
            ForgeTypeId forgeTypeId = new ForgeTypeId();
            // There is no early check for Invalid here, unlike the built-in-parameter overload.
            // Every group value, Invalid included, is cast by number and passed to ParameterUtils.
            // The product group enum must therefore share its numbers with the platform's
            // BuiltInParameterGroup for the right group id to come back.
            try
            {
                // Any exception here is swallowed, and the empty id set above is returned.
                forgeTypeId = ParameterUtils.GetParameterGroupTypeId((BuiltInParameterGroup)builtInParameterGroup);
            }
            catch { }
            // Returns the platform's group id or the empty id, never null. Both
            // AddFamilyManagerParameter overloads and InsertParameterBinding pass this value
            // directly into platform calls. Those callers do no further check, so any effect of an
            // empty group id is decided by the platform method that receives it.
            return forgeTypeId;
        }
        #endregion //End Method GetForgeTypeId() BuiltInParameterGroup
        #region AddFamilyManagerParameter()

        /// <summary>
        /// The definition already carries its own spec from the shared-parameter file, so only the
        /// group and the instance flag are passed. True creates an instance parameter, and false
        /// creates a type parameter. The family manager belongs to the family document being
        /// edited. Any exception from AddParameter, for example one caused by a name clash, is not
        /// caught here and goes to the caller.
        /// </summary>
        public static FamilyParameter AddFamilyManagerParameter(FamilyManager familyManager, ExternalDefinition externalDefinition,
            Definitions.RevitBuiltInParameterGroup builtInParameterGroup, bool isInstance)
        {
            // The group is translated through GetForgeTypeId. A group the platform cannot map is
            // passed on as an empty id.
            return familyManager.AddParameter(externalDefinition, GetForgeTypeId(builtInParameterGroup), isInstance);
        }

        /// <summary>
        /// Creates a family parameter by name, without a shared-parameter definition, so both group
        /// and spec come from the product enums. For example, passing Disable as the type gives a
        /// text parameter, because Disable has no branch in the type conversion. Passing CUSTOM
        /// gives SpecTypeId.Custom. No argument is checked here, so a null or empty name is left to
        /// the platform call.
        /// </summary>
        public static FamilyParameter AddFamilyManagerParameter(FamilyManager familyManager, String name,
            Definitions.RevitBuiltInParameterGroup builtInParameterGroup, Definitions.RevitParameterType parameterType,
            bool isInstance)
        {
            // Both the group and the type are translated first. A type without a mapping is
            // created as text because of the Text fallback in the type conversion.
            return familyManager.AddParameter(name, GetForgeTypeId(builtInParameterGroup), GetForgeTypeId(parameterType), isInstance);
        }
        #endregion
        #region InsertParameterBinding

        /// <summary>
        /// The definition and the binding object pass through unchanged, and only the group enum is
        /// converted. The returned flag is the binding map's own answer, so this method adds no
        /// handling of its own for a false result, such as one for a definition that is already
        /// bound.
        /// </summary>
        public static bool InsertParameterBinding(BindingMap bindingMap, Definition definition, Binding elementBinding, 
            Definitions.RevitBuiltInParameterGroup parameterGroup)
        {
            // Returns the result of the binding map's Insert as given, so false is passed straight
            // back to the caller.
            return bindingMap.Insert(definition, elementBinding, GetForgeTypeId(parameterGroup));
        }
        #endregion
        #region GetFamilyManagerParameter()

        /// <summary>
        /// Returns the FamilyParameter from the FamilyManager.
        /// </summary>
        /// <param name="familyManager"></param>
        /// <param name="builtInParameter"></param>
        /// <returns></returns>
        public static FamilyParameter GetFamilyManagerParameter(FamilyManager familyManager, Definitions.RevitBuiltInParameter builtInParameter)
        {
            // For INVALID, or an unmapped built-in parameter, the lookup is made with an empty id.
            return familyManager.GetParameter(GetForgeTypeId(builtInParameter));
        }
        #endregion //End Method GetFamilyManagerParameter()
        #region CreateExternalDefinitionCreationOptions()
        /// <summary>
        /// Return the ExternalDefinitionCreationOptions.
        /// </summary>
        /// <param name="name">The name of the Definition.</param>
        /// <param name="parameterType"></param>
        /// <returns></returns>
        public static ExternalDefinitionCreationOptions CreateExternalDefinitionCreationOptions(String name,
            Definitions.RevitParameterType parameterType)
        {
            // The parameter type becomes the spec of the shared-parameter definition. Unmapped
            // types are created as text.
            return new ExternalDefinitionCreationOptions(name, GetForgeTypeId(parameterType));
        }
        #endregion
        #region AddCorrectionFactorsToTemperatureRatingType()

        /// <summary>
        /// Adds correction factors based on the temperature <br></br>
        /// having the  knowledge that they are ordered ascending <br></br>
        /// </summary>
        /// <param name="temperatureRatingType">The TemperatureRatingType.</param>
        /// <param name="removeExistingValues">Should existing correction factors be removed.</param>
        /// <param name="correctionFactors"></param>
        public static string AddCorrectionFactorsToTemperatureRatingType(TemperatureRatingType temperatureRatingType,
            bool removeExistingValues, Dictionary<double, double> correctionFactors)
        {
            // Collects one message line per correction factor that could not be added because its
            // temperature already exists.
            StringBuilder strBuilder = new StringBuilder();
            // Filled after any removal has finished. Contains does a linear search over this list
            // for each input key. With n existing factors and m new keys, that gives up to n times
            // m comparisons, all using exact double equality.
            List<double> temperatures = new List<double>();
            // Remove existing CorrectionFactors.
            if (removeExistingValues)
            {
                // Every existing factor is removed before the temperatures are collected, so
                // afterwards the duplicate check below only sees what survived the removal.
                foreach (CorrectionFactor correctionFactor in temperatureRatingType.CorrectionFactors)
                {
                    // When removeExistingValues is false this block is skipped, so the old factors
                    // stay. Their temperatures then block equal keys from the input, and each
                    // blocked key is reported in the returned text. Every factor passed to the
                    // removal comes from the rating type's own CorrectionFactors collection.
                    temperatureRatingType.RemoveCorrectionFactor(correctionFactor);
                }
            }

            // Retrieve existing correctionFactors
            foreach (CorrectionFactor correctionFactor in temperatureRatingType.CorrectionFactors)
            {
                // Snapshot of the temperatures already present. New keys added below are not
                // appended here, but dictionary keys are already unique, so the input cannot clash
                // with itself.
                temperatures.Add(correctionFactor.GetTemperature());
            }

            // Add CorrectionFactors
            foreach (KeyValuePair<double, double> cf in correctionFactors)
            {
                // Temperatures are compared with exact double equality. With 30.0 already present,
                // a key of 30 is skipped and reported, while a key of 30.0001 is added as a
                // separate factor.
                if (!temperatures.Contains(cf.Key))
                {
                    // Factors are added in the dictionary's enumeration order. The summary expects
                    // ascending temperatures, so callers that need that order must supply the keys
                    // already sorted.
                    temperatureRatingType.AddCorrectionFactor(cf.Key, cf.Value);
                }
                else
                {
                    // Skipped temperatures are reported instead of thrown, so one duplicate does
                    // not stop the rest of the factors from being added.
                    strBuilder.AppendLine("The following CorrectionFactor wasn't added, because the CorrectionFactor temperature: '"
                        + cf.Key.ToString() + "' already exists!");
                }
            }
            // Returns an empty string when every factor was added. Otherwise it returns one line
            // per skipped temperature, which callers can show or log.
            return strBuilder.ToString();
        }
        #endregion
        #region GetFilterStringRule()

        /// <summary>
        /// The value provider chooses what is read from each element, the evaluator chooses how the
        /// strings are compared, and ruleString is the text compared against. No argument is
        /// checked or converted here, so null or empty values reach the platform constructor
        /// unchanged. That constructor alone decides whether to accept or reject them.
        /// </summary>
        public static FilterStringRule GetFilterStringRule(FilterableValueProvider valueProvider, FilterStringRuleEvaluator evaluator, string ruleString)
        {
            // Builds the rule from the three arguments as given. This helper keeps the constructor
            // call in one place for the code that uses it.
            return new FilterStringRule(valueProvider, evaluator, ruleString);
        }
        #endregion

        #endregion //End Method
    }
}
