/*
 * Bridges the add-in's own unit, parameter and built-in codes to the Revit API, which names units
 * and specs by ForgeTypeId. Two large switches do the translating: one maps display unit codes to
 * unit ids, the other maps unit type codes to spec ids. The conversion helpers then pass a unit id
 * to UnitUtils to move values between internal units and display units, and return the value
 * untouched when no unit results. The other helpers cast the add-in's parameter, group and
 * built-in codes to the host enums by number, wrap family, binding and filter calls, store and
 * read extensible-storage fields, and load correction factors into a temperature rating type.
 * Every member is static and there are no fields, so calls can come in any order.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.ExtensibleStorage;
using RalneFen.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RalneFenCode = RalneFen.Definitions;
using RalneFen.Definitions;

namespace RalneFen.Revit2021
{
    /// <summary>
    /// Holds only static helpers and no fields, so there is no setup call before use. Each method
    /// gets everything it needs from its arguments and the host API.
    /// </summary>
    public class baseLess
    {
        /// <summary>
        /// Returns the parameter's unit id boxed as object, so callers can pass it back to
        /// ConvertToApi(double, object), which handles a ForgeTypeId.
        /// </summary>
        public static object GetDisplayUnitTypeObject(Autodesk.Revit.DB.Parameter parameter)
			{
				// The result is boxed, so only ConvertToApi(double, object) can use it directly.
				// There the ForgeTypeId branch converts with this exact unit instead of mapping a
				// display code, and any other object type loses the conversion.
				return parameter.GetUnitTypeId();
		}
        /// <summary>
        /// The display unit code is cast to the host's DisplayUnitType, so both enums must share
        /// numeric values for the cast to pick the intended unit.
        /// </summary>
        public static void SetEntityData<T>(string fieldName, T value, Entity entity, RevitDisplayUnitType revitDisplayUnitType)
        {
            // The value is converted to internal units for the given display unit when stored.
            entity.Set<T>(fieldName, value, (DisplayUnitType)revitDisplayUnitType);
        }

        /// <summary>
        /// Stores a value without unit conversion. This overload suits fields whose schema has no
        /// unit spec.
        /// </summary>
        public static void SetEntityData<T>(string fieldName, T value, Entity entity)
        {
            // value.GetType() is called for the log text, so a null value throws here before
            // anything is stored.
            RalneFen.Logging.Logging.ForApp("RalneFen").LogText(LogEntryType.Verbose, "SetEntityData", "Set data for field " + fieldName + " type " + value.GetType().ToString());
            // The log line is written before the store, so a failure inside Set still leaves a
            // Verbose entry naming the field and the value's runtime type, for example
            // System.Double.
            entity.Set<T>(fieldName, value);
        }
        /// <summary>
        /// Reads a field converted from internal units into the unit mapped from the display code.
        /// DUT_UNDEFINED maps to a null unit.
        /// </summary>
        public static T GetEntityData<T>(string fieldName, Entity entity, RevitDisplayUnitType revitDisplayUnitType)
        {
            // The display code is mapped the same way the converters map it. A code without a case
            // reads the field in millimeters, and DUT_UNDEFINED hands the host a null unit.
            return entity.Get<T>(fieldName, GetForgeTypeId(revitDisplayUnitType));
        }

        /// <summary>
        /// Sets the unit spec on a schema field. A null builder is ignored, and the call does
        /// nothing.
        /// </summary>
        public static void SetSchemaUnitType(Autodesk.Revit.DB.ExtensibleStorage.FieldBuilder fieldBuilder, RevitUnitType revitUnitType)
			{
            if (fieldBuilder == null) return;

				// An unlisted unit type makes GetForgeTypeId throw here, before SetSpec runs, so
				// the builder keeps the spec it had before the call.
				ForgeTypeId spec = GetForgeTypeId(revitUnitType);
				// SetSpec gets a spec id such as SpecTypeId.Length for UT_Length, not a unit id.
				// The display-unit mapping in the other GetForgeTypeId overload plays no part in
				// schema fields.
				fieldBuilder.SetSpec(spec);
			}

			/// <summary>
			/// Converts a value from the host's internal units to the given display unit. When no
			/// valid unit results, such as for DUT_UNDEFINED, the value is returned unchanged. For
			/// example, 1.0 internal feet to DUT_MILLIMETERS gives 304.8.
			/// </summary>
			public static double ConvertFromApi(RevitDisplayUnitType to, double value)
			{
				// The display code is mapped first. A code without a case yields millimeters, so
				// its value is converted as millimeters and not left alone.
				ForgeTypeId unit = GetForgeTypeId(to);

				// This check chooses between converting and passing through. A null id, or an id
				// the host does not class as a unit, goes to the else branch.
				if (UnitUtils.IsUnit(unit))
				{
					// Example: 2.0 internal feet with DUT_METERS gives 2.0 × 0.3048 = 0.6096, and
					// with DUT_CENTIMETERS gives 60.96.
					return UnitUtils.ConvertFromInternalUnits(value, unit);
				}
				else
				{
					// The caller gets back the number it passed in and cannot tell from the result
					// alone whether a conversion happened.
					return value;
				}
			}

			/// <summary>
			/// Converts from internal units to the parameter's unit. A null parameter, or a
			/// parameter whose unit id is not a unit, leaves the value as is.
			/// </summary>
			public static double ConvertFromApi(Autodesk.Revit.DB.Parameter toParameter, double value)
			{
				// Returning early keeps GetUnitTypeId from being called on null, which would throw
				// a NullReferenceException.
				if (toParameter == null) return value;

				// The parameter's own unit id is used, so the result follows that parameter's
				// display unit. For a length parameter in millimeters, 1.0 internal foot becomes
				// 304.8.
				if (UnitUtils.IsUnit(toParameter.GetUnitTypeId()))
				{
					// GetUnitTypeId is read again instead of stored. Nothing changes the parameter
					// between the two reads, so the id that passed the check is the one used.
					return UnitUtils.ConvertFromInternalUnits(value, toParameter.GetUnitTypeId());
				}
				else
				{
					// Callers cannot assume the result is in display units. For a parameter whose
					// unit id is not a unit, it is the input number unchanged.
					return value;
				}
			}

			/// <summary>
			/// Follows the same steps as the Parameter overload, for a family parameter read
			/// through FamilyManager. Null returns the value, a unit id converts it, and any other
			/// id passes it through.
			/// </summary>
			public static double ConvertFromApi(FamilyParameter toParameter, double value)
			{
				// This early return covers a lookup that found nothing, such as a null result
				// passed on from GetFamilyManagerParameter.
				if (toParameter == null) return value;

				if (UnitUtils.IsUnit(toParameter.GetUnitTypeId()))
				{
					// Example: 0.5 internal feet for a family parameter in centimeters gives 0.5 ×
					// 30.48 = 15.24.
					return UnitUtils.ConvertFromInternalUnits(value, toParameter.GetUnitTypeId());
				}
				else
				{
					return value;
				}
			}

			/// <summary>
			/// Converts a value in the given display unit to internal units. For example, 304.8
			/// with DUT_MILLIMETERS gives 1.0 internal foot. Unmapped units pass the value through.
			/// </summary>
			public static double ConvertToApi(double value, RevitDisplayUnitType from)
			{
				// There is no null check, since an enum argument cannot be null. The mapping alone
				// decides between null, a listed unit and the millimeter fallback.
				ForgeTypeId unit = GetForgeTypeId(from);

				if (UnitUtils.IsUnit(unit))
				{
					// Example: 100.0 with DUT_CENTIMETERS gives 100 / 30.48 ≈ 3.2808 internal
					// feet, and 304.8 with an unlisted code gives 1.0, because it is read as
					// millimeters.
					return UnitUtils.ConvertToInternalUnits(value, unit);
				}
				else
				{
					// DUT_UNDEFINED ends here, so a value meant to be unitless is stored exactly
					// as given.
					return value;
				}
			}
			/// <summary>
			/// Dispatches on the runtime type of the unit source. Any object that is not one of the
			/// checked types ends up with a null unit and is returned unconverted.
			/// </summary>
			public static double ConvertToApi(double value, object from)
			{
				// Starts as null, so if no type check below assigns a unit, the final IsUnit test
				// fails and the value comes back as is.
				ForgeTypeId unit = null;

				// The checks run in this order, and each match returns at once. Only a ForgeTypeId
				// reaches the conversion at the end of this method.
				if (from is RevitDisplayUnitType)
				{
					// A boxed RevitDisplayUnitType passes the is-test. The unboxing cast selects
					// the enum overload, which maps the code through GetForgeTypeId.
					return ConvertToApi(value, (RevitDisplayUnitType)from);
				}
				// A null argument fails every is-test, this one included, and ends with a null
				// unit and an unconverted value.
				if (from is Autodesk.Revit.DB.Parameter)
				{
					// The as-cast gives the argument the static type Parameter, so overload
					// resolution picks the Parameter overload and this method does not call
					// itself.
					return ConvertToApi(value, from as Autodesk.Revit.DB.Parameter);
				}
				if (from is FamilyParameter)
				{
					// FamilyParameter is tested on its own, after Parameter. The cast again picks
					// the typed overload and not this object one.
					return ConvertToApi(value, from as FamilyParameter);
				}
				if (from is ForgeTypeId)
				{
					// A ForgeTypeId is used with no mapping. An id taken from
					// GetDisplayUnitTypeObject therefore converts with exactly that parameter's
					// unit.
					unit = from as ForgeTypeId;
				}
				else
				{
					// Any other runtime type, for example a string or a boxed double, leaves the
					// unit null, so the value is returned unconverted.
					unit = null;
				}

				// With the millimeter unit id, 304.8 gives 1.0 internal foot. With a null unit the
				// test fails and the value is returned.
				if (UnitUtils.IsUnit(unit))
				{
					return UnitUtils.ConvertToInternalUnits(value, unit);
				}
				else
				{
					return value;
				}
			}

			/// <summary>
			/// A null parameter, or a parameter without a real unit, such as a text or integer
			/// parameter, returns the value unchanged.
			/// </summary>
			public static double ConvertToApi(double value, Autodesk.Revit.DB.Parameter fromParameter)
			{
				// Null returns before any member is read, so a missing parameter leaves the value
				// untouched.
				if (fromParameter == null) return value;

				if (UnitUtils.IsUnit(fromParameter.GetUnitTypeId()))
				{
					// Example: for a parameter shown in meters, a value of 3.048 gives 3.048 /
					// 0.3048 = 10.0 internal feet.
					return UnitUtils.ConvertToInternalUnits(value, fromParameter.GetUnitTypeId());
				}
				else
				{
					return value;
				}
			}
			/// <summary>
			/// Mirrors the Parameter overload for family parameters. ConvertToApi(double, object)
			/// reaches it when given a FamilyParameter.
			/// </summary>
			public static double ConvertToApi(double value, FamilyParameter fromParameter)
			{
				if (fromParameter == null) return value;

				if (UnitUtils.IsUnit(fromParameter.GetUnitTypeId()))
				{
					// Example: 1000.0 for a family parameter in millimeters gives 1000 / 304.8 ≈
					// 3.2808 internal feet.
					return UnitUtils.ConvertToInternalUnits(value, fromParameter.GetUnitTypeId());
				}
				else
				{
					return value;
				}
			}

			/// <summary>
			/// Maps the add-in's display unit codes to the host's ForgeTypeId units. DUT_UNDEFINED
			/// gives null, and unlisted codes give millimeters.
			/// </summary>
			public static ForgeTypeId GetForgeTypeId(RevitDisplayUnitType revitDisplayUnitType)
			{
				// Any enum value without a case falls through to millimeters instead of failing.
				// This is unlike the spec mapping below, which throws.
				ForgeTypeId spec = UnitTypeId.Millimeters;
				// The switch has no default label, so the result depends only on which case, if
				// any, matches. Cases compare the enum's numeric value, and two codes sharing a
				// number could not both have a case, because the compiler rejects duplicate
				// labels.
				switch (revitDisplayUnitType)
				{
					// A null result makes ConvertFromApi and ConvertToApi return the value
					// unchanged, because UnitUtils.IsUnit does not accept it as a unit.
					case RevitDisplayUnitType.DUT_UNDEFINED:
						spec = null;
						break;
					case RevitDisplayUnitType.DUT_CUSTOM:
						// DUT_CUSTOM maps to the host's custom unit id. Whether the converters
						// then convert or pass the value through depends on what UnitUtils.IsUnit
						// says for that id.
						spec = UnitTypeId.Custom;
						break;
					case RevitDisplayUnitType.DUT_METERS:
						// Example: with DUT_METERS, ConvertToApi turns 1.0 into about 3.2808
						// internal feet, and ConvertFromApi turns 1.0 foot into 0.3048.
						spec = UnitTypeId.Meters;
						break;
					case RevitDisplayUnitType.DUT_CENTIMETERS:
						spec = UnitTypeId.Centimeters;
						break;
					case RevitDisplayUnitType.DUT_MILLIMETERS:
						// This case gives the same id as the fallback, so a listed millimeter code
						// and an unlisted code convert identically.
						spec = UnitTypeId.Millimeters;
						break;
					case RevitDisplayUnitType.DUT_DECIMAL_FEET:
						// Feet is the host's internal length unit. With DUT_DECIMAL_FEET both
						// conversion directions return the value unchanged, so 2.5 stays 2.5.
						spec = UnitTypeId.Feet;
						break;
					case RevitDisplayUnitType.DUT_FEET_FRACTIONAL_INCHES:
						spec = UnitTypeId.FeetFractionalInches;
						break;
					case RevitDisplayUnitType.DUT_FRACTIONAL_INCHES:
						spec = UnitTypeId.FractionalInches;
						break;
					case RevitDisplayUnitType.DUT_DECIMAL_INCHES:
						// Inches relate to the internal foot by a factor of 12, so 1.0 internal
						// foot reads as 12.0 with DUT_DECIMAL_INCHES and 0.5 inches stores as
						// about 0.04167.
						spec = UnitTypeId.Inches;
						break;
					case RevitDisplayUnitType.DUT_ACRES:
						spec = UnitTypeId.Acres;
						break;
					case RevitDisplayUnitType.DUT_HECTARES:
						// One hectare is 10,000 square meters, so a value read with DUT_HECTARES
						// is one ten-thousandth of the same value read with DUT_SQUARE_METERS.
						spec = UnitTypeId.Hectares;
						break;
					case RevitDisplayUnitType.DUT_METERS_CENTIMETERS:
						spec = UnitTypeId.MetersCentimeters;
						break;
					case RevitDisplayUnitType.DUT_CUBIC_YARDS:
						// One cubic yard is 27 cubic feet, so 1.0 with DUT_CUBIC_YARDS stores as
						// 27.0 internal cubic feet.
						spec = UnitTypeId.CubicYards;
						break;
					case RevitDisplayUnitType.DUT_SQUARE_FEET:
						// 1.0 internal square foot reads as 1.0 with DUT_SQUARE_FEET and about
						// 0.0929 with DUT_SQUARE_METERS.
						spec = UnitTypeId.SquareFeet;
						break;
					case RevitDisplayUnitType.DUT_SQUARE_METERS:
						spec = UnitTypeId.SquareMeters;
						break;
					case RevitDisplayUnitType.DUT_CUBIC_FEET:
						spec = UnitTypeId.CubicFeet;
						break;
					case RevitDisplayUnitType.DUT_CUBIC_METERS:
						// Example: 1.0 internal cubic foot reads as about 0.0283 with
						// DUT_CUBIC_METERS.
						spec = UnitTypeId.CubicMeters;
						break;
					case RevitDisplayUnitType.DUT_DECIMAL_DEGREES:
						// The host keeps angles in radians internally, so with DUT_DECIMAL_DEGREES
						// π/2 reads as 90.0, and 180.0 stores as π.
						spec = UnitTypeId.Degrees;
						break;
					case RevitDisplayUnitType.DUT_DEGREES_AND_MINUTES:
						spec = UnitTypeId.DegreesMinutes;
						break;
					case RevitDisplayUnitType.DUT_GENERAL:
						spec = UnitTypeId.General;
						break;
					case RevitDisplayUnitType.DUT_FIXED:
						spec = UnitTypeId.Fixed;
						break;
					case RevitDisplayUnitType.DUT_PERCENTAGE:
						spec = UnitTypeId.Percentage;
						break;
					case RevitDisplayUnitType.DUT_SQUARE_INCHES:
						spec = UnitTypeId.SquareInches;
						break;
					case RevitDisplayUnitType.DUT_SQUARE_CENTIMETERS:
						spec = UnitTypeId.SquareCentimeters;
						break;
					case RevitDisplayUnitType.DUT_SQUARE_MILLIMETERS:
						// One square foot is 92,903.04 square millimeters, which is the factor
						// DUT_SQUARE_MILLIMETERS applies when reading an internal area.
						spec = UnitTypeId.SquareMillimeters;
						break;
					case RevitDisplayUnitType.DUT_CUBIC_INCHES:
						spec = UnitTypeId.CubicInches;
						break;
					case RevitDisplayUnitType.DUT_CUBIC_CENTIMETERS:
						spec = UnitTypeId.CubicCentimeters;
						break;
					case RevitDisplayUnitType.DUT_CUBIC_MILLIMETERS:
						spec = UnitTypeId.CubicMillimeters;
						break;
					case RevitDisplayUnitType.DUT_LITERS:
						// 1.0 internal cubic foot reads as about 28.317 with DUT_LITERS.
						spec = UnitTypeId.Liters;
						break;
					case RevitDisplayUnitType.DUT_US_GALLONS:
						// 1.0 internal cubic foot reads as about 7.4805 with DUT_US_GALLONS.
						spec = UnitTypeId.UsGallons;
						break;
					case RevitDisplayUnitType.DUT_KILOGRAMS_PER_CUBIC_METER:
						spec = UnitTypeId.KilogramsPerCubicMeter;
						break;
					case RevitDisplayUnitType.DUT_POUNDS_MASS_PER_CUBIC_FOOT:
						spec = UnitTypeId.PoundsMassPerCubicFoot;
						break;
					case RevitDisplayUnitType.DUT_POUNDS_MASS_PER_CUBIC_INCH:
						spec = UnitTypeId.PoundsMassPerCubicInch;
						break;
					case RevitDisplayUnitType.DUT_BRITISH_THERMAL_UNITS:
						spec = UnitTypeId.BritishThermalUnits;
						break;
					case RevitDisplayUnitType.DUT_CALORIES:
						spec = UnitTypeId.Calories;
						break;
					case RevitDisplayUnitType.DUT_KILOCALORIES:
						// One kilocalorie is 1000 calories, so the same energy reads 1000 times
						// larger with DUT_CALORIES than with DUT_KILOCALORIES.
						spec = UnitTypeId.Kilocalories;
						break;
					case RevitDisplayUnitType.DUT_JOULES:
						spec = UnitTypeId.Joules;
						break;
					case RevitDisplayUnitType.DUT_KILOWATT_HOURS:
						// One kilowatt hour is 3,600,000 joules, so a value read with DUT_JOULES
						// is 3.6 million times the one read with DUT_KILOWATT_HOURS.
						spec = UnitTypeId.KilowattHours;
						break;
					case RevitDisplayUnitType.DUT_THERMS:
						spec = UnitTypeId.Therms;
						break;
					case RevitDisplayUnitType.DUT_INCHES_OF_WATER_60F_PER_100_FEET:
						spec = UnitTypeId.InchesOfWater60DegreesFahrenheitPer100Feet;
						break;
					case RevitDisplayUnitType.DUT_PASCALS_PER_METER:
						spec = UnitTypeId.PascalsPerMeter;
						break;
					case RevitDisplayUnitType.DUT_WATTS:
						spec = UnitTypeId.Watts;
						break;
					case RevitDisplayUnitType.DUT_KILOWATTS:
						// DUT_KILOWATTS reads a power one thousandth as large as DUT_WATTS does,
						// so 2500 W shows as 2.5.
						spec = UnitTypeId.Kilowatts;
						break;
					case RevitDisplayUnitType.DUT_BRITISH_THERMAL_UNITS_PER_SECOND:
						spec = UnitTypeId.BritishThermalUnitsPerSecond;
						break;
					case RevitDisplayUnitType.DUT_BRITISH_THERMAL_UNITS_PER_HOUR:
						spec = UnitTypeId.BritishThermalUnitsPerHour;
						break;
					case RevitDisplayUnitType.DUT_CALORIES_PER_SECOND:
						spec = UnitTypeId.CaloriesPerSecond;
						break;
					case RevitDisplayUnitType.DUT_KILOCALORIES_PER_SECOND:
						spec = UnitTypeId.KilocaloriesPerSecond;
						break;
					case RevitDisplayUnitType.DUT_WATTS_PER_SQUARE_FOOT:
						spec = UnitTypeId.WattsPerSquareFoot;
						break;
					case RevitDisplayUnitType.DUT_WATTS_PER_SQUARE_METER:
						spec = UnitTypeId.WattsPerSquareMeter;
						break;
					case RevitDisplayUnitType.DUT_INCHES_OF_WATER_60F:
						spec = UnitTypeId.InchesOfWater60DegreesFahrenheit;
						break;
					case RevitDisplayUnitType.DUT_PASCALS:
						spec = UnitTypeId.Pascals;
						break;
					case RevitDisplayUnitType.DUT_KILOPASCALS:
						// 1 kPa is 1000 Pa and 1 MPa is 1000 kPa. The three pressure codes differ
						// only by these factors.
						spec = UnitTypeId.Kilopascals;
						break;
					case RevitDisplayUnitType.DUT_MEGAPASCALS:
						spec = UnitTypeId.Megapascals;
						break;
					case RevitDisplayUnitType.DUT_POUNDS_FORCE_PER_SQUARE_INCH:
						spec = UnitTypeId.PoundsForcePerSquareInch;
						break;
					case RevitDisplayUnitType.DUT_INCHES_OF_MERCURY_32F:
						spec = UnitTypeId.InchesOfMercury32DegreesFahrenheit;
						break;
					case RevitDisplayUnitType.DUT_MILLIMETERS_OF_MERCURY_32F:
						spec = UnitTypeId.MillimetersOfMercury;
						break;
					case RevitDisplayUnitType.DUT_ATMOSPHERES:
						// One atmosphere is 101,325 pascals, so 1.0 with DUT_ATMOSPHERES and
						// 101325.0 with DUT_PASCALS store the same internal value.
						spec = UnitTypeId.Atmospheres;
						break;
					case RevitDisplayUnitType.DUT_BARS:
						// One bar is 100,000 pascals, which makes 1.0 bar a little less than 1.0
						// atmosphere.
						spec = UnitTypeId.Bars;
						break;
					case RevitDisplayUnitType.DUT_FAHRENHEIT:
						spec = UnitTypeId.Fahrenheit;
						break;
					case RevitDisplayUnitType.DUT_CELSIUS:
						// The host keeps temperatures in kelvin internally, so with DUT_CELSIUS
						// 293.15 reads as 20.0. Differences use the interval codes further down,
						// which have no offset.
						spec = UnitTypeId.Celsius;
						break;
					case RevitDisplayUnitType.DUT_KELVIN:
						spec = UnitTypeId.Kelvin;
						break;
					case RevitDisplayUnitType.DUT_RANKINE:
						spec = UnitTypeId.Rankine;
						break;
					case RevitDisplayUnitType.DUT_FEET_PER_MINUTE:
						// 1 m/s equals about 196.85 ft/min, so the same speed reads that much
						// larger with DUT_FEET_PER_MINUTE than with DUT_METERS_PER_SECOND.
						spec = UnitTypeId.FeetPerMinute;
						break;
					case RevitDisplayUnitType.DUT_METERS_PER_SECOND:
						spec = UnitTypeId.MetersPerSecond;
						break;
					case RevitDisplayUnitType.DUT_CENTIMETERS_PER_MINUTE:
						spec = UnitTypeId.CentimetersPerMinute;
						break;
					case RevitDisplayUnitType.DUT_CUBIC_FEET_PER_MINUTE:
						spec = UnitTypeId.CubicFeetPerMinute;
						break;
					case RevitDisplayUnitType.DUT_LITERS_PER_SECOND:
						spec = UnitTypeId.LitersPerSecond;
						break;
					case RevitDisplayUnitType.DUT_CUBIC_METERS_PER_SECOND:
						spec = UnitTypeId.CubicMetersPerSecond;
						break;
					case RevitDisplayUnitType.DUT_CUBIC_METERS_PER_HOUR:
						// 1 L/s equals 3.6 m³/h, so a flow of 10 L/s reads as 36.0 with
						// DUT_CUBIC_METERS_PER_HOUR.
						spec = UnitTypeId.CubicMetersPerHour;
						break;
					case RevitDisplayUnitType.DUT_US_GALLONS_PER_MINUTE:
						spec = UnitTypeId.UsGallonsPerMinute;
						break;
					case RevitDisplayUnitType.DUT_US_GALLONS_PER_HOUR:
						spec = UnitTypeId.UsGallonsPerHour;
						break;
					case RevitDisplayUnitType.DUT_AMPERES:
						spec = UnitTypeId.Amperes;
						break;
					case RevitDisplayUnitType.DUT_KILOAMPERES:
						spec = UnitTypeId.Kiloamperes;
						break;
					case RevitDisplayUnitType.DUT_MILLIAMPERES:
						// The current codes differ by factors of 1000, so 1.5 A reads as 1500 with
						// DUT_MILLIAMPERES and 0.0015 with DUT_KILOAMPERES.
						spec = UnitTypeId.Milliamperes;
						break;
					case RevitDisplayUnitType.DUT_VOLTS:
						spec = UnitTypeId.Volts;
						break;
					case RevitDisplayUnitType.DUT_KILOVOLTS:
						// 1 kV is 1000 V and 1 V is 1000 mV, so 0.4 kV and 400 V store the same
						// internal value.
						spec = UnitTypeId.Kilovolts;
						break;
					case RevitDisplayUnitType.DUT_MILLIVOLTS:
						spec = UnitTypeId.Millivolts;
						break;
					case RevitDisplayUnitType.DUT_HERTZ:
						spec = UnitTypeId.Hertz;
						break;
					case RevitDisplayUnitType.DUT_CYCLES_PER_SECOND:
						spec = UnitTypeId.CyclesPerSecond;
						break;
					case RevitDisplayUnitType.DUT_LUX:
						spec = UnitTypeId.Lux;
						break;
					case RevitDisplayUnitType.DUT_FOOTCANDLES:
						spec = UnitTypeId.Footcandles;
						break;
					case RevitDisplayUnitType.DUT_FOOTLAMBERTS:
						spec = UnitTypeId.Footlamberts;
						break;
					case RevitDisplayUnitType.DUT_CANDELAS_PER_SQUARE_METER:
						spec = UnitTypeId.CandelasPerSquareMeter;
						break;
					case RevitDisplayUnitType.DUT_CANDELAS:
						spec = UnitTypeId.Candelas;
						break;
					case RevitDisplayUnitType.DUT_LUMENS:
						spec = UnitTypeId.Lumens;
						break;
					case RevitDisplayUnitType.DUT_VOLT_AMPERES:
						spec = UnitTypeId.VoltAmperes;
						break;
					case RevitDisplayUnitType.DUT_KILOVOLT_AMPERES:
						spec = UnitTypeId.KilovoltAmperes;
						break;
					case RevitDisplayUnitType.DUT_HORSEPOWER:
						spec = UnitTypeId.Horsepower;
						break;
					case RevitDisplayUnitType.DUT_NEWTONS:
						spec = UnitTypeId.Newtons;
						break;
					case RevitDisplayUnitType.DUT_DEKANEWTONS:
						spec = UnitTypeId.Dekanewtons;
						break;
					case RevitDisplayUnitType.DUT_KILONEWTONS:
						// 1 kN is 1000 N and 1 MN is 1000 kN. The newton-based force codes differ
						// only by these factors.
						spec = UnitTypeId.Kilonewtons;
						break;
					case RevitDisplayUnitType.DUT_MEGANEWTONS:
						spec = UnitTypeId.Meganewtons;
						break;
					case RevitDisplayUnitType.DUT_KIPS:
						spec = UnitTypeId.Kips;
						break;
					case RevitDisplayUnitType.DUT_KILOGRAMS_FORCE:
						// DUT_ACCELERATION_KILOGRAMS_FORCE further down maps to this same unit id,
						// so both codes convert identically.
						spec = UnitTypeId.KilogramsForce;
						break;
					case RevitDisplayUnitType.DUT_TONNES_FORCE:
						spec = UnitTypeId.TonnesForce;
						break;
					case RevitDisplayUnitType.DUT_POUNDS_FORCE:
						spec = UnitTypeId.PoundsForce;
						break;
					case RevitDisplayUnitType.DUT_NEWTONS_PER_METER:
						spec = UnitTypeId.NewtonsPerMeter;
						break;
					case RevitDisplayUnitType.DUT_DEKANEWTONS_PER_METER:
						spec = UnitTypeId.DekanewtonsPerMeter;
						break;
					case RevitDisplayUnitType.DUT_KILONEWTONS_PER_METER:
						spec = UnitTypeId.KilonewtonsPerMeter;
						break;
					case RevitDisplayUnitType.DUT_MEGANEWTONS_PER_METER:
						spec = UnitTypeId.MeganewtonsPerMeter;
						break;
					case RevitDisplayUnitType.DUT_KIPS_PER_FOOT:
						spec = UnitTypeId.KipsPerFoot;
						break;
					case RevitDisplayUnitType.DUT_KILOGRAMS_FORCE_PER_METER:
						spec = UnitTypeId.KilogramsForcePerMeter;
						break;
					case RevitDisplayUnitType.DUT_TONNES_FORCE_PER_METER:
						spec = UnitTypeId.TonnesForcePerMeter;
						break;
					case RevitDisplayUnitType.DUT_POUNDS_FORCE_PER_FOOT:
						spec = UnitTypeId.PoundsForcePerFoot;
						break;
					case RevitDisplayUnitType.DUT_NEWTONS_PER_SQUARE_METER:
						spec = UnitTypeId.NewtonsPerSquareMeter;
						break;
					case RevitDisplayUnitType.DUT_DEKANEWTONS_PER_SQUARE_METER:
						spec = UnitTypeId.DekanewtonsPerSquareMeter;
						break;
					case RevitDisplayUnitType.DUT_KILONEWTONS_PER_SQUARE_METER:
						spec = UnitTypeId.KilonewtonsPerSquareMeter;
						break;
					case RevitDisplayUnitType.DUT_MEGANEWTONS_PER_SQUARE_METER:
						spec = UnitTypeId.MeganewtonsPerSquareMeter;
						break;
					case RevitDisplayUnitType.DUT_KIPS_PER_SQUARE_FOOT:
						spec = UnitTypeId.KipsPerSquareFoot;
						break;
					case RevitDisplayUnitType.DUT_KILOGRAMS_FORCE_PER_SQUARE_METER:
						// DUT_KILOGRAMS_FORCE_PER_SQUARE_METER_HVAC further down maps to this same
						// unit id, so both codes convert identically.
						spec = UnitTypeId.KilogramsForcePerSquareMeter;
						break;
					case RevitDisplayUnitType.DUT_TONNES_FORCE_PER_SQUARE_METER:
						spec = UnitTypeId.TonnesForcePerSquareMeter;
						break;
					case RevitDisplayUnitType.DUT_POUNDS_FORCE_PER_SQUARE_FOOT:
						spec = UnitTypeId.PoundsForcePerSquareFoot;
						break;
					case RevitDisplayUnitType.DUT_NEWTON_METERS:
						spec = UnitTypeId.NewtonMeters;
						break;
					case RevitDisplayUnitType.DUT_DEKANEWTON_METERS:
						spec = UnitTypeId.DekanewtonMeters;
						break;
					case RevitDisplayUnitType.DUT_KILONEWTON_METERS:
						spec = UnitTypeId.KilonewtonMeters;
						break;
					case RevitDisplayUnitType.DUT_MEGANEWTON_METERS:
						spec = UnitTypeId.MeganewtonMeters;
						break;
					case RevitDisplayUnitType.DUT_KIP_FEET:
						spec = UnitTypeId.KipFeet;
						break;
					case RevitDisplayUnitType.DUT_KILOGRAM_FORCE_METERS:
						spec = UnitTypeId.KilogramForceMeters;
						break;
					case RevitDisplayUnitType.DUT_TONNE_FORCE_METERS:
						spec = UnitTypeId.TonneForceMeters;
						break;
					case RevitDisplayUnitType.DUT_POUND_FORCE_FEET:
						spec = UnitTypeId.PoundForceFeet;
						break;
					case RevitDisplayUnitType.DUT_METERS_PER_KILONEWTON:
						spec = UnitTypeId.MetersPerKilonewton;
						break;
					case RevitDisplayUnitType.DUT_FEET_PER_KIP:
						spec = UnitTypeId.FeetPerKip;
						break;
					case RevitDisplayUnitType.DUT_SQUARE_METERS_PER_KILONEWTON:
						spec = UnitTypeId.SquareMetersPerKilonewton;
						break;
					case RevitDisplayUnitType.DUT_SQUARE_FEET_PER_KIP:
						spec = UnitTypeId.SquareFeetPerKip;
						break;
					case RevitDisplayUnitType.DUT_CUBIC_METERS_PER_KILONEWTON:
						spec = UnitTypeId.CubicMetersPerKilonewton;
						break;
					case RevitDisplayUnitType.DUT_CUBIC_FEET_PER_KIP:
						spec = UnitTypeId.CubicFeetPerKip;
						break;
					case RevitDisplayUnitType.DUT_INVERSE_KILONEWTONS:
						spec = UnitTypeId.InverseKilonewtons;
						break;
					case RevitDisplayUnitType.DUT_INVERSE_KIPS:
						spec = UnitTypeId.InverseKips;
						break;
					case RevitDisplayUnitType.DUT_FEET_OF_WATER_39_2F_PER_100_FEET:
						spec = UnitTypeId.FeetOfWater39_2DegreesFahrenheitPer100Feet;
						break;
					case RevitDisplayUnitType.DUT_FEET_OF_WATER_39_2F:
						spec = UnitTypeId.FeetOfWater39_2DegreesFahrenheit;
						break;
					case RevitDisplayUnitType.DUT_PASCAL_SECONDS:
						spec = UnitTypeId.PascalSeconds;
						break;
					case RevitDisplayUnitType.DUT_POUNDS_MASS_PER_FOOT_SECOND:
						spec = UnitTypeId.PoundsMassPerFootSecond;
						break;
					case RevitDisplayUnitType.DUT_CENTIPOISES:
						spec = UnitTypeId.Centipoises;
						break;
					case RevitDisplayUnitType.DUT_FEET_PER_SECOND:
						spec = UnitTypeId.FeetPerSecond;
						break;
					case RevitDisplayUnitType.DUT_KIPS_PER_SQUARE_INCH:
						spec = UnitTypeId.KipsPerSquareInch;
						break;
					case RevitDisplayUnitType.DUT_KILONEWTONS_PER_CUBIC_METER:
						spec = UnitTypeId.KilonewtonsPerCubicMeter;
						break;
					case RevitDisplayUnitType.DUT_POUNDS_FORCE_PER_CUBIC_FOOT:
						spec = UnitTypeId.PoundsForcePerCubicFoot;
						break;
					case RevitDisplayUnitType.DUT_KIPS_PER_CUBIC_INCH:
						spec = UnitTypeId.KipsPerCubicInch;
						break;
					case RevitDisplayUnitType.DUT_INVERSE_DEGREES_FAHRENHEIT:
						spec = UnitTypeId.InverseDegreesFahrenheit;
						break;
					case RevitDisplayUnitType.DUT_INVERSE_DEGREES_CELSIUS:
						spec = UnitTypeId.InverseDegreesCelsius;
						break;
					case RevitDisplayUnitType.DUT_NEWTON_METERS_PER_METER:
						spec = UnitTypeId.NewtonMetersPerMeter;
						break;
					case RevitDisplayUnitType.DUT_DEKANEWTON_METERS_PER_METER:
						spec = UnitTypeId.DekanewtonMetersPerMeter;
						break;
					case RevitDisplayUnitType.DUT_KILONEWTON_METERS_PER_METER:
						spec = UnitTypeId.KilonewtonMetersPerMeter;
						break;
					case RevitDisplayUnitType.DUT_MEGANEWTON_METERS_PER_METER:
						spec = UnitTypeId.MeganewtonMetersPerMeter;
						break;
					case RevitDisplayUnitType.DUT_KIP_FEET_PER_FOOT:
						spec = UnitTypeId.KipFeetPerFoot;
						break;
					case RevitDisplayUnitType.DUT_KILOGRAM_FORCE_METERS_PER_METER:
						spec = UnitTypeId.KilogramForceMetersPerMeter;
						break;
					case RevitDisplayUnitType.DUT_TONNE_FORCE_METERS_PER_METER:
						spec = UnitTypeId.TonneForceMetersPerMeter;
						break;
					case RevitDisplayUnitType.DUT_POUND_FORCE_FEET_PER_FOOT:
						spec = UnitTypeId.PoundForceFeetPerFoot;
						break;
					case RevitDisplayUnitType.DUT_POUNDS_MASS_PER_FOOT_HOUR:
						spec = UnitTypeId.PoundsMassPerFootHour;
						break;
					case RevitDisplayUnitType.DUT_KIPS_PER_INCH:
						spec = UnitTypeId.KipsPerInch;
						break;
					case RevitDisplayUnitType.DUT_KIPS_PER_CUBIC_FOOT:
						spec = UnitTypeId.KipsPerCubicFoot;
						break;
					case RevitDisplayUnitType.DUT_KIP_FEET_PER_DEGREE:
						spec = UnitTypeId.KipFeetPerDegree;
						break;
					case RevitDisplayUnitType.DUT_KILONEWTON_METERS_PER_DEGREE:
						spec = UnitTypeId.KilonewtonMetersPerDegree;
						break;
					case RevitDisplayUnitType.DUT_KIP_FEET_PER_DEGREE_PER_FOOT:
						spec = UnitTypeId.KipFeetPerDegreePerFoot;
						break;
					case RevitDisplayUnitType.DUT_KILONEWTON_METERS_PER_DEGREE_PER_METER:
						spec = UnitTypeId.KilonewtonMetersPerDegreePerMeter;
						break;
					case RevitDisplayUnitType.DUT_WATTS_PER_SQUARE_METER_KELVIN:
						spec = UnitTypeId.WattsPerSquareMeterKelvin;
						break;
					case RevitDisplayUnitType.DUT_BRITISH_THERMAL_UNITS_PER_HOUR_SQUARE_FOOT_DEGREE_FAHRENHEIT:
						spec = UnitTypeId.BritishThermalUnitsPerHourSquareFootDegreeFahrenheit;
						break;
					case RevitDisplayUnitType.DUT_CUBIC_FEET_PER_MINUTE_SQUARE_FOOT:
						spec = UnitTypeId.CubicFeetPerMinuteSquareFoot;
						break;
					case RevitDisplayUnitType.DUT_LITERS_PER_SECOND_SQUARE_METER:
						spec = UnitTypeId.LitersPerSecondSquareMeter;
						break;
					case RevitDisplayUnitType.DUT_RATIO_TO_10:
						spec = UnitTypeId.RatioTo10;
						break;
					case RevitDisplayUnitType.DUT_RATIO_TO_12:
						spec = UnitTypeId.RatioTo12;
						break;
					case RevitDisplayUnitType.DUT_SLOPE_DEGREES:
						spec = UnitTypeId.SlopeDegrees;
						break;
					case RevitDisplayUnitType.DUT_RISE_DIVIDED_BY_12_INCHES:
						spec = UnitTypeId.RiseDividedBy12Inches;
						break;
					case RevitDisplayUnitType.DUT_RISE_DIVIDED_BY_1_FOOT:
						spec = UnitTypeId.RiseDividedBy1Foot;
						break;
					case RevitDisplayUnitType.DUT_RISE_DIVIDED_BY_1000_MILLIMETERS:
						spec = UnitTypeId.RiseDividedBy1000Millimeters;
						break;
					case RevitDisplayUnitType.DUT_WATTS_PER_CUBIC_FOOT:
						spec = UnitTypeId.WattsPerCubicFoot;
						break;
					case RevitDisplayUnitType.DUT_WATTS_PER_CUBIC_METER:
						spec = UnitTypeId.WattsPerCubicMeter;
						break;
					case RevitDisplayUnitType.DUT_BRITISH_THERMAL_UNITS_PER_HOUR_SQUARE_FOOT:
						spec = UnitTypeId.BritishThermalUnitsPerHourSquareFoot;
						break;
					case RevitDisplayUnitType.DUT_BRITISH_THERMAL_UNITS_PER_HOUR_CUBIC_FOOT:
						spec = UnitTypeId.BritishThermalUnitsPerHourCubicFoot;
						break;
					case RevitDisplayUnitType.DUT_TONS_OF_REFRIGERATION:
						spec = UnitTypeId.TonsOfRefrigeration;
						break;
					case RevitDisplayUnitType.DUT_CUBIC_FEET_PER_MINUTE_CUBIC_FOOT:
						spec = UnitTypeId.CubicFeetPerMinuteCubicFoot;
						break;
					case RevitDisplayUnitType.DUT_LITERS_PER_SECOND_CUBIC_METER:
						spec = UnitTypeId.LitersPerSecondCubicMeter;
						break;
					case RevitDisplayUnitType.DUT_CUBIC_FEET_PER_MINUTE_TON_OF_REFRIGERATION:
						spec = UnitTypeId.CubicFeetPerMinuteTonOfRefrigeration;
						break;
					case RevitDisplayUnitType.DUT_LITERS_PER_SECOND_KILOWATT:
						spec = UnitTypeId.LitersPerSecondKilowatt;
						break;
					case RevitDisplayUnitType.DUT_SQUARE_FEET_PER_TON_OF_REFRIGERATION:
						spec = UnitTypeId.SquareFeetPerTonOfRefrigeration;
						break;
					case RevitDisplayUnitType.DUT_SQUARE_METERS_PER_KILOWATT:
						spec = UnitTypeId.SquareMetersPerKilowatt;
						break;
					case RevitDisplayUnitType.DUT_CURRENCY:
						spec = UnitTypeId.Currency;
						break;
					case RevitDisplayUnitType.DUT_LUMENS_PER_WATT:
						spec = UnitTypeId.LumensPerWatt;
						break;
					case RevitDisplayUnitType.DUT_SQUARE_FEET_PER_1000_BTU_PER_HOUR:
						spec = UnitTypeId.SquareFeetPer1000BritishThermalUnitsPerHour;
						break;
					case RevitDisplayUnitType.DUT_KILONEWTONS_PER_SQUARE_CENTIMETER:
						spec = UnitTypeId.KilonewtonsPerSquareCentimeter;
						break;
					case RevitDisplayUnitType.DUT_NEWTONS_PER_SQUARE_MILLIMETER:
						spec = UnitTypeId.NewtonsPerSquareMillimeter;
						break;
					case RevitDisplayUnitType.DUT_KILONEWTONS_PER_SQUARE_MILLIMETER:
						spec = UnitTypeId.KilonewtonsPerSquareMillimeter;
						break;
					case RevitDisplayUnitType.DUT_RISE_DIVIDED_BY_120_INCHES:
						spec = UnitTypeId.RiseDividedBy120Inches;
						break;
					case RevitDisplayUnitType.DUT_ONE_TO_RATIO:
						spec = UnitTypeId.OneToRatio;
						break;
					case RevitDisplayUnitType.DUT_RISE_DIVIDED_BY_10_FEET:
						spec = UnitTypeId.RiseDividedBy10Feet;
						break;
					case RevitDisplayUnitType.DUT_HOUR_SQUARE_FEET_DEGREES_FAHRENHEIT_PER_BTU:
						spec = UnitTypeId.HourSquareFootDegreesFahrenheitPerBritishThermalUnit;
						break;
					case RevitDisplayUnitType.DUT_SQUARE_METER_KELVINS_PER_WATT:
						spec = UnitTypeId.SquareMeterKelvinsPerWatt;
						break;
					case RevitDisplayUnitType.DUT_BTUS_PER_DEGREE_FAHRENHEIT:
						spec = UnitTypeId.BritishThermalUnitsPerDegreeFahrenheit;
						break;
					case RevitDisplayUnitType.DUT_JOULES_PER_KELVIN:
						spec = UnitTypeId.JoulesPerKelvin;
						break;
					case RevitDisplayUnitType.DUT_KILOJOULES_PER_KELVIN:
						spec = UnitTypeId.KilojoulesPerKelvin;
						break;
					case RevitDisplayUnitType.DUT_ACCELERATION_KILOGRAMS_FORCE:
						spec = UnitTypeId.KilogramsForce;
						break;
					case RevitDisplayUnitType.DUT_ACCELERATION_US_TONNES_MASS:
						// DUT_US_TONNES_MASS further down maps to this same unit id, so either
						// code gives the same conversion.
						spec = UnitTypeId.UsTonnesMass;
						break;
					case RevitDisplayUnitType.DUT_ACCELERATION_POUNDS_MASS:
						spec = UnitTypeId.PoundsMass;
						break;
					case RevitDisplayUnitType.DUT_ACCELERATION_METERS_PER_SECOND_SQUARED:
						spec = UnitTypeId.MetersPerSecondSquared;
						break;
					case RevitDisplayUnitType.DUT_ACCELERATION_KILOMETERS_PER_SECOND_SQUARED:
						spec = UnitTypeId.KilometersPerSecondSquared;
						break;
					case RevitDisplayUnitType.DUT_ACCELERATION_INCHES_PER_SECOND_SQUARED:
						spec = UnitTypeId.InchesPerSecondSquared;
						break;
					case RevitDisplayUnitType.DUT_ACCELERATION_FEET_PER_SECOND_SQUARED:
						spec = UnitTypeId.FeetPerSecondSquared;
						break;
					case RevitDisplayUnitType.DUT_ACCELERATION_MILES_PER_SECOND_SQUARED:
						spec = UnitTypeId.MilesPerSecondSquared;
						break;
					case RevitDisplayUnitType.DUT_BY_FOURTH_POWER_FEET:
						spec = UnitTypeId.FeetToTheFourthPower;
						break;
					case RevitDisplayUnitType.DUT_BY_FOURTH_POWER_INCHES:
						spec = UnitTypeId.InchesToTheFourthPower;
						break;
					case RevitDisplayUnitType.DUT_BY_FOURTH_POWER_MILLIMETERS:
						spec = UnitTypeId.MillimetersToTheFourthPower;
						break;
					case RevitDisplayUnitType.DUT_BY_FOURTH_POWER_CENTIMETERS:
						spec = UnitTypeId.CentimetersToTheFourthPower;
						break;
					case RevitDisplayUnitType.DUT_BY_FOURTH_POWER_METERS:
						spec = UnitTypeId.MetersToTheFourthPower;
						break;
					case RevitDisplayUnitType.DUT_BY_SIXTH_POWER_FEET:
						spec = UnitTypeId.FeetToTheSixthPower;
						break;
					case RevitDisplayUnitType.DUT_BY_SIXTH_POWER_INCHES:
						spec = UnitTypeId.InchesToTheSixthPower;
						break;
					case RevitDisplayUnitType.DUT_BY_SIXTH_POWER_MILLIMETERS:
						spec = UnitTypeId.MillimetersToTheSixthPower;
						break;
					case RevitDisplayUnitType.DUT_BY_SIXTH_POWER_CENTIMETERS:
						spec = UnitTypeId.CentimetersToTheSixthPower;
						break;
					case RevitDisplayUnitType.DUT_BY_SIXTH_POWER_METERS:
						spec = UnitTypeId.MetersToTheSixthPower;
						break;
					case RevitDisplayUnitType.DUT_AREA_FORCE_PER_FOOT_FEET:
						spec = UnitTypeId.SquareFeetPerFoot;
						break;
					case RevitDisplayUnitType.DUT_AREA_FORCE_PER_FOOT_INCHES:
						spec = UnitTypeId.SquareInchesPerFoot;
						break;
					case RevitDisplayUnitType.DUT_AREA_FORCE_PER_METER_MILLIMETERS:
						spec = UnitTypeId.SquareMillimetersPerMeter;
						break;
					case RevitDisplayUnitType.DUT_AREA_FORCE_PER_METER_CENTIMETERS:
						spec = UnitTypeId.SquareCentimetersPerMeter;
						break;
					case RevitDisplayUnitType.DUT_AREA_FORCE_PER_METER_METERS:
						spec = UnitTypeId.SquareMetersPerMeter;
						break;
					case RevitDisplayUnitType.DUT_AREA_FORCE_PER_METER_KILOGRAMS_FORCE:
						spec = UnitTypeId.KilogramsForcePerMeter;
						break;
					case RevitDisplayUnitType.DUT_AREA_FORCE_PER_METER_US_POUNDS_MASS:
						spec = UnitTypeId.PoundsMassPerFoot;
						break;
					case RevitDisplayUnitType.DUT_ANGLE_DEGREES_AND_DECIMAL_DEGREES:
						spec = UnitTypeId.Radians;
						break;
					case RevitDisplayUnitType.DUT_ANGLE_GRADS:
						spec = UnitTypeId.Gradians;
						break;
					case RevitDisplayUnitType.DUT_ANGLE_RADIANS:
						spec = UnitTypeId.RadiansPerSecond;
						break;
					case RevitDisplayUnitType.DUT_ANGLE_DEGREES_AND_MINUTES:
						spec = UnitTypeId.Milliseconds;
						break;
					case RevitDisplayUnitType.DUT_TIME_SECONDS:
						spec = UnitTypeId.Seconds;
						break;
					case RevitDisplayUnitType.DUT_TIME_MINUTES:
						spec = UnitTypeId.Minutes;
						break;
					case RevitDisplayUnitType.DUT_TIME_HOURS:
						// Hours, minutes and seconds differ by factors of 60, so 1.5 with
						// DUT_TIME_HOURS is the same time as 90.0 with DUT_TIME_MINUTES and 5400.0
						// with DUT_TIME_SECONDS.
						spec = UnitTypeId.Hours;
						break;
					case RevitDisplayUnitType.DUT_TIME_KILOMETERS_PER_HOUR:
						spec = UnitTypeId.KilometersPerHour;
						break;
					case RevitDisplayUnitType.DUT_TIME_MILES_PER_HOUR:
						spec = UnitTypeId.MilesPerHour;
						break;
					case RevitDisplayUnitType.DUT_HVAC_KILOJOULES:
						spec = UnitTypeId.Kilojoules;
						break;
					case RevitDisplayUnitType.DUT_KILOGRAMS_FORCE_PER_SQUARE_METER_HVAC:
						spec = UnitTypeId.KilogramsForcePerSquareMeter;
						break;
					case RevitDisplayUnitType.DUT_POUNDS_MASS_PER_SQUARE_FOOT_HVAC:
						spec = UnitTypeId.PoundsMassPerSquareFoot;
						break;
					case RevitDisplayUnitType.DUT_WATTS_PER_METER_KELVIN:
						spec = UnitTypeId.WattsPerMeterKelvin;
						break;
					case RevitDisplayUnitType.DUT_JOULES_PER_GRAM_DEGREE_CELSIUS:
						spec = UnitTypeId.JoulesPerGramDegreeCelsius;
						break;
					case RevitDisplayUnitType.DUT_JOULES_PER_GRAM:
						spec = UnitTypeId.JoulesPerGram;
						break;
					case RevitDisplayUnitType.DUT_NANOGRAMS_PER_PA_SECOND_SQUARE_METER:
						spec = UnitTypeId.NanogramsPerPascalSecondSquareMeter;
						break;
					case RevitDisplayUnitType.DUT_OHM_METERS:
						spec = UnitTypeId.OhmMeters;
						break;
					case RevitDisplayUnitType.DUT_BTUS_PER_HOUR_SQUARE_FOOT_DEGREE_FAHRENHEIT:
						spec = UnitTypeId.BritishThermalUnitsPerHourFootDegreeFahrenheit;
						break;
					case RevitDisplayUnitType.DUT_BTUS_PER_POUND_DEGREE_FAHRENHEIT:
						spec = UnitTypeId.BritishThermalUnitsPerPoundDegreeFahrenheit;
						break;
					case RevitDisplayUnitType.DUT_BTUS_PER_POUND:
						spec = UnitTypeId.BritishThermalUnitsPerPound;
						break;
					case RevitDisplayUnitType.DUT_GRAINS_PER_HOUR_SQUARE_FOOT_INCH_MERCURY:
						spec = UnitTypeId.GrainsPerHourSquareFootInchMercury;
						break;
					case RevitDisplayUnitType.DUT_PERMILLE:
						spec = UnitTypeId.PerMille;
						break;
					case RevitDisplayUnitType.DUT_DECIMETERS:
						// One internal foot is 3.048 decimeters, so with DUT_DECIMETERS 10.0
						// stores as about 3.2808 feet.
						spec = UnitTypeId.Decimeters;
						break;
					case RevitDisplayUnitType.DUT_JOULES_PER_KILOGRAM_DEGREE_CELSIUS:
						spec = UnitTypeId.JoulesPerKilogramDegreeCelsius;
						break;
					case RevitDisplayUnitType.DUT_MICROMETERS_PER_METER_DEGREE_CELSIUS:
						spec = UnitTypeId.MicrometersPerMeterDegreeCelsius;
						break;
					case RevitDisplayUnitType.DUT_MICROINCHES_PER_INCH_DEGREE_FAHRENHEIT:
						spec = UnitTypeId.MicroinchesPerInchDegreeFahrenheit;
						break;
					case RevitDisplayUnitType.DUT_US_TONNES_MASS:
						spec = UnitTypeId.UsTonnesMass;
						break;
					case RevitDisplayUnitType.DUT_ACCELERATION_US_TONNES_FORCE:
						spec = UnitTypeId.UsTonnesForce;
						break;
					case RevitDisplayUnitType.DUT_VOLUME_FLOW_RATE_LITERS_PER_MINUTE:
						spec = UnitTypeId.LitersPerMinute;
						break;
					case RevitDisplayUnitType.DUT_FAHRENHEIT_INTERVAL:
						spec = UnitTypeId.FahrenheitInterval;
						break;
					case RevitDisplayUnitType.DUT_CELSIUS_INTERVAL:
						spec = UnitTypeId.CelsiusInterval;
						break;
					case RevitDisplayUnitType.DUT_KELVIN_INTERVAL:
						// Interval units convert temperature differences without an offset, so a
						// difference of 10 kelvin reads as 10.0 with DUT_CELSIUS_INTERVAL and 18.0
						// with DUT_FAHRENHEIT_INTERVAL.
						spec = UnitTypeId.KelvinInterval;
						break;
					case RevitDisplayUnitType.DUT_RANKINE_INTERVAL:
						spec = UnitTypeId.RankineInterval;
						break;
				}
				// Returns the id the switch chose, which is null only for DUT_UNDEFINED. Callers
				// such as GetEntityData pass it on without a null check.
				return spec;
			}

			/// <summary>
			/// False when the definition is not an InternalDefinition, because the null from the
			/// as-cast never equals an enum value. It is also false for a null definition.
			/// </summary>
			public static bool IsDefinitionOfBuiltInParameter(Definition definition, RevitBuiltInParameter builtInParameter)
			{
				// The add-in's built-in parameter code is cast by number, so its values must match
				// the host enum.
				return ((definition as InternalDefinition)?.BuiltInParameter == (Autodesk.Revit.DB.BuiltInParameter)builtInParameter);
			}
			/// <summary>
			/// Maps the add-in's unit type codes to the host's ForgeTypeId specs. UT_Undefined
			/// gives null, and any unlisted code throws.
			/// </summary>
			public static ForgeTypeId GetForgeTypeId(RevitUnitType revitUnitType)
			{
				// This initial value is overwritten by every case or replaced by the throw in
				// default, so it is never returned as a fallback.
				ForgeTypeId spec = SpecTypeId.Length;
				// This switch has a default label, unlike the display-unit switch. Every code
				// outside the listed cases ends in the throw and never gets a fallback value.
				switch (revitUnitType)
				{
					case RevitUnitType.UT_Acceleration:
						// The results are spec ids, such as SpecTypeId.Acceleration, that name a
						// kind of quantity. They go to FieldBuilder.SetSpec and never to the
						// UnitUtils conversions.
						spec = SpecTypeId.Acceleration;
						break;

					case RevitUnitType.UT_Angle:
						spec = SpecTypeId.Angle;
						break;

					case RevitUnitType.UT_Area:
						spec = SpecTypeId.Area;
						break;

					case RevitUnitType.UT_AreaForce:
						spec = SpecTypeId.AreaForce;
						break;

					case RevitUnitType.UT_AreaForceScale:
						spec = SpecTypeId.AreaForceScale;
						break;

					case RevitUnitType.UT_BarDiameter:
						spec = SpecTypeId.BarDiameter;
						break;

					case RevitUnitType.UT_ColorTemperature:
						spec = SpecTypeId.ColorTemperature;
						break;

					case RevitUnitType.UT_CrackWidth:
						spec = SpecTypeId.CrackWidth;
						break;

					case RevitUnitType.UT_Currency:
						spec = SpecTypeId.Currency;
						break;

					case RevitUnitType.UT_Custom:
						spec = SpecTypeId.Custom;
						break;

					case RevitUnitType.UT_DecimalSheetLength:
						spec = SpecTypeId.DecimalSheetLength;
						break;

					case RevitUnitType.UT_Displacement:
						spec = SpecTypeId.Displacement;
						break;

					case RevitUnitType.UT_ElectricalApparentPower:
						// Several electrical types map to specs with different names, such as
						// UT_ElectricalApparentPower to SpecTypeId.ApparentPower, so the two sets
						// of names cannot be matched by text.
						spec = SpecTypeId.ApparentPower;
						break;

					case RevitUnitType.UT_Electrical_CableTraySize:
						spec = SpecTypeId.CableTraySize;
						break;

					case RevitUnitType.UT_Electrical_ConduitSize:
						spec = SpecTypeId.ConduitSize;
						break;

					case RevitUnitType.UT_ElectricalCurrent:
						spec = SpecTypeId.Current;
						break;

					case RevitUnitType.UT_ElectricalDemandFactor:
						spec = SpecTypeId.DemandFactor;
						break;

					case RevitUnitType.UT_ElectricalEfficacy:
						spec = SpecTypeId.Efficacy;
						break;

					case RevitUnitType.UT_ElectricalFrequency:
						spec = SpecTypeId.ElectricalFrequency;
						break;

					case RevitUnitType.UT_ElectricalIlluminance:
						spec = SpecTypeId.Illuminance;
						break;

					case RevitUnitType.UT_ElectricalLuminance:
						spec = SpecTypeId.Luminance;
						break;

					case RevitUnitType.UT_ElectricalLuminousFlux:
						spec = SpecTypeId.LuminousFlux;
						break;

					case RevitUnitType.UT_ElectricalLuminousIntensity:
						spec = SpecTypeId.LuminousIntensity;
						break;

					case RevitUnitType.UT_ElectricalPotential:
						spec = SpecTypeId.ElectricalPotential;
						break;

					case RevitUnitType.UT_ElectricalPower:
						spec = SpecTypeId.ElectricalPower;
						break;

					case RevitUnitType.UT_ElectricalPowerDensity:
						spec = SpecTypeId.ElectricalPowerDensity;
						break;

					case RevitUnitType.UT_ElectricalResistivity:
						spec = SpecTypeId.ElectricalResistivity;
						break;

					case RevitUnitType.UT_ElectricalTemperature:
						spec = SpecTypeId.ElectricalTemperature;
						break;

					case RevitUnitType.UT_ElectricalTemperatureDifference:
						spec = SpecTypeId.ElectricalTemperatureDifference;
						break;

					case RevitUnitType.UT_ElectricalWattage:
						spec = SpecTypeId.Wattage;
						break;

					case RevitUnitType.UT_Energy:
						spec = SpecTypeId.Energy;
						break;

					case RevitUnitType.UT_Force:
						spec = SpecTypeId.Force;
						break;

					case RevitUnitType.UT_ForceScale:
						spec = SpecTypeId.ForceScale;
						break;

					case RevitUnitType.UT_HVAC_Airflow:
						spec = SpecTypeId.AirFlow;
						// HVAC types map to the HVAC specs, for example UT_HVAC_Airflow to
						// SpecTypeId.AirFlow, and the piping types further down map to their own
						// piping specs.
						break;

					case RevitUnitType.UT_HVAC_AirflowDensity:
						spec = SpecTypeId.AirFlowDensity;
						break;

					case RevitUnitType.UT_HVAC_AirflowDividedByCoolingLoad:
						spec = SpecTypeId.AirFlowDividedByCoolingLoad;
						break;

					case RevitUnitType.UT_HVAC_AirflowDividedByVolume:
						spec = SpecTypeId.AirFlowDividedByVolume;
						break;

					case RevitUnitType.UT_HVAC_AreaDividedByCoolingLoad:
						spec = SpecTypeId.AreaDividedByCoolingLoad;
						break;

					case RevitUnitType.UT_HVAC_AreaDividedByHeatingLoad:
						spec = SpecTypeId.AreaDividedByHeatingLoad;
						break;

					case RevitUnitType.UT_HVAC_CoefficientOfHeatTransfer:
						spec = SpecTypeId.HeatTransferCoefficient;
						break;

					case RevitUnitType.UT_HVAC_CoolingLoad:
						spec = SpecTypeId.CoolingLoad;
						break;

					case RevitUnitType.UT_HVAC_CoolingLoadDividedByArea:
						spec = SpecTypeId.CoolingLoadDividedByArea;
						break;

					case RevitUnitType.UT_HVAC_CoolingLoadDividedByVolume:
						spec = SpecTypeId.CoolingLoadDividedByVolume;
						break;

					case RevitUnitType.UT_HVAC_CrossSection:
						spec = SpecTypeId.CrossSection;
						break;

					case RevitUnitType.UT_HVAC_Density:
						spec = SpecTypeId.HvacDensity;
						break;

					case RevitUnitType.UT_HVAC_DuctInsulationThickness:
						spec = SpecTypeId.DuctInsulationThickness;
						break;

					case RevitUnitType.UT_HVAC_DuctLiningThickness:
						spec = SpecTypeId.DuctLiningThickness;
						break;

					case RevitUnitType.UT_HVAC_DuctSize:
						spec = SpecTypeId.DuctSize;
						break;

					case RevitUnitType.UT_HVAC_Energy:
						spec = SpecTypeId.HvacEnergy;
						break;

					case RevitUnitType.UT_HVAC_Factor:
						spec = SpecTypeId.Factor;
						break;

					case RevitUnitType.UT_HVAC_Friction:
						spec = SpecTypeId.HvacFriction;
						break;

					case RevitUnitType.UT_HVAC_HeatGain:
						spec = SpecTypeId.HeatGain;
						break;

					case RevitUnitType.UT_HVAC_HeatingLoad:
						spec = SpecTypeId.HeatingLoad;
						break;

					case RevitUnitType.UT_HVAC_HeatingLoadDividedByArea:
						spec = SpecTypeId.HeatingLoadDividedByArea;
						break;

					case RevitUnitType.UT_HVAC_HeatingLoadDividedByVolume:
						spec = SpecTypeId.HeatingLoadDividedByVolume;
						break;

					case RevitUnitType.UT_HVAC_Permeability:
						spec = SpecTypeId.Permeability;
						break;

					case RevitUnitType.UT_HVAC_Power:
						spec = SpecTypeId.HvacPower;
						break;

					case RevitUnitType.UT_HVAC_PowerDensity:
						spec = SpecTypeId.HvacPowerDensity;
						break;

					case RevitUnitType.UT_HVAC_Pressure:
						spec = SpecTypeId.HvacPressure;
						break;

					case RevitUnitType.UT_HVAC_Roughness:
						spec = SpecTypeId.HvacRoughness;
						break;

					case RevitUnitType.UT_HVAC_Slope:
						spec = SpecTypeId.HvacSlope;
						break;

					case RevitUnitType.UT_HVAC_SpecificHeat:
						spec = SpecTypeId.SpecificHeat;
						break;

					case RevitUnitType.UT_HVAC_SpecificHeatOfVaporization:
						spec = SpecTypeId.SpecificHeatOfVaporization;
						break;

					case RevitUnitType.UT_HVAC_Temperature:
						spec = SpecTypeId.HvacTemperature;
						break;

					case RevitUnitType.UT_HVAC_TemperatureDifference:
						spec = SpecTypeId.HvacTemperatureDifference;
						break;

					case RevitUnitType.UT_HVAC_ThermalConductivity:
						spec = SpecTypeId.ThermalConductivity;
						break;

					case RevitUnitType.UT_HVAC_ThermalMass:
						spec = SpecTypeId.ThermalMass;
						break;

					case RevitUnitType.UT_HVAC_ThermalResistance:
						spec = SpecTypeId.ThermalResistance;
						break;

					case RevitUnitType.UT_HVAC_Velocity:
						spec = SpecTypeId.HvacVelocity;
						break;

					case RevitUnitType.UT_HVAC_Viscosity:
						spec = SpecTypeId.HvacViscosity;
						break;

					case RevitUnitType.UT_Length:
						// UT_Length maps to the same id the local variable started with, so the
						// initial value and this case agree.
						spec = SpecTypeId.Length;
						break;

					case RevitUnitType.UT_LinearForce:
						spec = SpecTypeId.LinearForce;
						break;

					case RevitUnitType.UT_LinearForceScale:
						spec = SpecTypeId.LinearForceScale;
						break;

					case RevitUnitType.UT_LinearMoment:
						spec = SpecTypeId.LinearMoment;
						break;

					case RevitUnitType.UT_LinearMomentScale:
						spec = SpecTypeId.LinearMomentScale;
						break;

					case RevitUnitType.UT_Mass:
						spec = SpecTypeId.Mass;
						break;

					case RevitUnitType.UT_MassPerUnitLength:
						spec = SpecTypeId.MassPerUnitLength;
						break;

					case RevitUnitType.UT_MassDensity:
						spec = SpecTypeId.MassDensity;
						break;

					case RevitUnitType.UT_MassPerUnitArea:
						spec = SpecTypeId.MassPerUnitArea;
						break;

					case RevitUnitType.UT_Moment:
						spec = SpecTypeId.Moment;
						break;

					case RevitUnitType.UT_MomentOfInertia:
						spec = SpecTypeId.MomentOfInertia;
						break;

					case RevitUnitType.UT_MomentScale:
						spec = SpecTypeId.MomentScale;
						break;

					case RevitUnitType.UT_Number:
						// UT_Number gives the host's plain number spec, which suits a field that
						// holds a count or ratio.
						spec = SpecTypeId.Number;
						break;

					case RevitUnitType.UT_Period:
						spec = SpecTypeId.Period;
						break;

					case RevitUnitType.UT_PipeDimension:
						spec = SpecTypeId.PipeDimension;
						break;

					case RevitUnitType.UT_PipeInsulationThickness:
						spec = SpecTypeId.PipeInsulationThickness;
						break;

					case RevitUnitType.UT_PipingMass:
						spec = SpecTypeId.PipingMass;
						break;

					case RevitUnitType.UT_PipingMassPerUnitLength:
						spec = SpecTypeId.PipeMassPerUnitLength;
						break;

					case RevitUnitType.UT_PipingDensity:
						spec = SpecTypeId.PipeSize;
						break;

					case RevitUnitType.UT_PipingDensityUnits:
						spec = SpecTypeId.PipingDensity;
						break;

					case RevitUnitType.UT_PipingFlow:
						spec = SpecTypeId.Flow;
						break;

					case RevitUnitType.UT_PipingFriction:
						spec = SpecTypeId.PipingFriction;
						break;

					case RevitUnitType.UT_PipingPressure:
						spec = SpecTypeId.PipingPressure;
						break;

					case RevitUnitType.UT_PipingRoughness:
						spec = SpecTypeId.PipingRoughness;
						break;

					case RevitUnitType.UT_PipingSlope:
						spec = SpecTypeId.PipingSlope;
						break;

					case RevitUnitType.UT_PipingTemperature:
						spec = SpecTypeId.PipingTemperature;
						break;

					case RevitUnitType.UT_PipingTemperatureDifference:
						spec = SpecTypeId.PipingTemperatureDifference;
						break;

					case RevitUnitType.UT_PipingVelocity:
						spec = SpecTypeId.PipingVelocity;
						break;

					case RevitUnitType.UT_PipingViscosity:
						spec = SpecTypeId.PipingViscosity;
						break;

					case RevitUnitType.UT_PipingVolume:
						spec = SpecTypeId.PipingVolume;
						break;

					case RevitUnitType.UT_Pulsation:
						spec = SpecTypeId.Pulsation;
						break;

					case RevitUnitType.UT_ReinforcementArea:
						spec = SpecTypeId.ReinforcementArea;
						break;

					case RevitUnitType.UT_ReinforcementAreaPerUnitLength:
						spec = SpecTypeId.ReinforcementAreaPerUnitLength;
						break;

					case RevitUnitType.UT_ReinforcementCover:
						spec = SpecTypeId.ReinforcementCover;
						break;

					case RevitUnitType.UT_ReinforcementLength:
						spec = SpecTypeId.ReinforcementLength;
						break;

					case RevitUnitType.UT_ReinforcementSpacing:
						spec = SpecTypeId.ReinforcementSpacing;
						break;

					case RevitUnitType.UT_ReinforcementVolume:
						spec = SpecTypeId.ReinforcementVolume;
						break;

					case RevitUnitType.UT_Rotation:
						spec = SpecTypeId.Rotation;
						break;

					case RevitUnitType.UT_SectionArea:
						spec = SpecTypeId.SectionArea;
						break;

					case RevitUnitType.UT_SectionDimension:
						spec = SpecTypeId.SectionDimension;
						break;

					case RevitUnitType.UT_SectionModulus:
						spec = SpecTypeId.SectionModulus;
						break;

					case RevitUnitType.UT_SectionProperty:
						spec = SpecTypeId.SectionProperty;
						break;

					case RevitUnitType.UT_SheetLength:
						spec = SpecTypeId.SheetLength;
						break;

					case RevitUnitType.UT_SiteAngle:
						spec = SpecTypeId.SiteAngle;
						break;

					case RevitUnitType.UT_Slope:
						spec = SpecTypeId.Slope;
						break;

					case RevitUnitType.UT_Speed:
						spec = SpecTypeId.Speed;
						break;

					case RevitUnitType.UT_Stationing:
						spec = SpecTypeId.Stationing;
						break;

					case RevitUnitType.UT_Stress:
						spec = SpecTypeId.Stress;
						break;

					case RevitUnitType.UT_StructuralFrequency:
						spec = SpecTypeId.StructuralFrequency;
						break;

					case RevitUnitType.UT_StructuralVelocity:
						spec = SpecTypeId.StructuralVelocity;
						break;

					case RevitUnitType.UT_SurfaceAreaPerUnitLength:
						spec = SpecTypeId.SurfaceAreaPerUnitLength;
						break;

					case RevitUnitType.UT_ThermalExpansionCoefficient:
						spec = SpecTypeId.ThermalExpansionCoefficient;
						break;

					case RevitUnitType.UT_Time:
						// UT_Time gives the time spec, one of the few here whose host name matches
						// the add-in name once the UT_ prefix is removed.
						spec = SpecTypeId.Time;
						break;

					// Null is returned here. SetSchemaUnitType passes it straight to
					// FieldBuilder.SetSpec.
					case RevitUnitType.UT_Undefined:
						spec = null;
						break;

					case RevitUnitType.UT_UnitWeight:
						spec = SpecTypeId.UnitWeight;
						break;

					case RevitUnitType.UT_Volume:
						spec = SpecTypeId.Volume;
						break;

					case RevitUnitType.UT_WarpingConstant:
						spec = SpecTypeId.WarpingConstant;
						break;

					case RevitUnitType.UT_Weight:
						spec = SpecTypeId.Weight;
						break;

					case RevitUnitType.UT_WeightPerUnitLength:
						spec = SpecTypeId.WeightPerUnitLength;
						break;

					case RevitUnitType.UT_WireDiameter:
						spec = SpecTypeId.WireDiameter;
						break;

					// An unknown unit type throws a plain Exception naming the code instead of
					// guessing a spec. Callers must catch it or pass only listed values.
					default:
						// The code is formatted with its enum name, or with its number when it has
						// no name, for example "No SpecTypeId translation for Revit UnitType 999".
						string exMessage = String.Format("No SpecTypeId translation for Revit UnitType {0}",
							revitUnitType);
						// SetSchemaUnitType does not catch this, so the exception goes on to
						// whatever code is building the schema.
						throw new Exception(exMessage);
				}
				// Reached only after a case matched, so the result is a spec id, or null for
				// UT_Undefined.
				return spec;
			}

			/// <summary>
			/// Always returns a list, empty when the model reports no systems, so callers need not
			/// check for null.
			/// </summary>
			public static IList<ElectricalSystem> GetElectricalSystems(MEPModel mepModel)
			{
				// Starting with an empty list means the method returns a list even when the host
				// gives back null.
				IList<ElectricalSystem> electricalSystems = new List<ElectricalSystem>();
				// mepModel is used without a null check, so a null model throws a
				// NullReferenceException here.
				ISet<ElectricalSystem> electricals = mepModel.GetElectricalSystems();
				if (electricals != null)
				{
					// ToList copies the set into a new list, so callers can change the result
					// without touching the model's set. The order follows the set's enumeration.
					electricalSystems = electricals.ToList();
				}

				return electricalSystems;
			}
			/// <summary>
			/// A null element yields null instead of throwing. A missing parameter on the element
			/// also yields null.
			/// </summary>
			public static Autodesk.Revit.DB.Parameter GetParameter(Element element, RevitBuiltInParameter builtInParameter)
			{
				Autodesk.Revit.DB.Parameter parameter = null;
				// A null element returns before the host is called, so callers can chain lookups
				// without checking each element first.
				if (element == null)
				{
					return parameter;
				}

				// The add-in code is cast to the host enum by number. When the element has no such
				// parameter, the host's null is passed on to the caller.
				parameter = element.get_Parameter((Autodesk.Revit.DB.BuiltInParameter)builtInParameter);
				return parameter;
			}
			/// <summary>
			/// The add-in's parameter type and group enums are cast by number from the host enums,
			/// so both must keep the same numeric values.
			/// </summary>
			public static RevitParameterType GetParameterType(Definition definition)
			{
				// definition is dereferenced without a check, so a null definition throws. The
				// host's ParameterType is cast by number to the add-in enum.
				return (RevitParameterType)definition.ParameterType;
			}

			public static RevitBuiltInParameterGroup GetParameterGroup(Definition definition)
			{
				// Uses the same numeric cast for the group. A host value with no add-in name still
				// converts and keeps its number.
				return (RevitBuiltInParameterGroup)definition.ParameterGroup;
			}

			public static ExternalDefinitionCreationOptions CreateExternalDefinitionCreationOptions(string name, RevitParameterType parameterType)
			{
				// The add-in parameter type is cast back to the host's ParameterType. The options
				// carry only the name and type, and all other settings stay at the host's
				// defaults.
				return new ExternalDefinitionCreationOptions(name, (ParameterType)parameterType);
			}
			public static FamilyParameter AddFamilyManagerParameter(FamilyManager familyManager, ExternalDefinition externalDefinition, RevitBuiltInParameterGroup builtInParameterGroup, bool isInstance)
			{
				// The group is cast to the host enum by number. isInstance true adds an instance
				// parameter, and false adds a type parameter.
				return familyManager.AddParameter(externalDefinition, (BuiltInParameterGroup)builtInParameterGroup, isInstance);
			}
			public static Autodesk.Revit.DB.FamilyParameter AddFamilyManagerParameter(FamilyManager familyManager, string name, RevitBuiltInParameterGroup builtInParameterGroup, RevitParameterType parameterType, bool isInstance)
			{
				// Works like the overload above, but the parameter is defined by name and type
				// instead of by a shared external definition.
				return familyManager.AddParameter(name, (BuiltInParameterGroup)builtInParameterGroup, (ParameterType)parameterType, isInstance);
			}

			public static Autodesk.Revit.DB.FamilyParameter GetFamilyManagerParameter(Autodesk.Revit.DB.FamilyManager familyManager, RevitBuiltInParameter builtInParameter)
			{
				// Passes on the host's result, which can be null when the family lacks the
				// parameter. The ConvertToApi and ConvertFromApi overloads accept that null.
				return familyManager.get_Parameter((Autodesk.Revit.DB.BuiltInParameter)builtInParameter);
			}

			/// <summary>
			/// Returns the host's result, which is false when the binding is not inserted, for
			/// example when the definition is already bound.
			/// </summary>
			public static bool InsertParameterBinding(BindingMap bindingMap, Definition definition, Binding elementBinding, RevitBuiltInParameterGroup parameterGroup)
			{
				// The group code is cast by number to the host group, which decides where the
				// bound parameter is listed.
				return bindingMap.Insert(definition, elementBinding, (Autodesk.Revit.DB.BuiltInParameterGroup)parameterGroup);
			}

			/// <summary>
			/// Adds temperature/correction-factor pairs (key is the temperature, value is the
			/// factor) to the rating type. Existing factors are optionally removed first. The
			/// returned text lists the temperatures that were skipped because they already existed.
			/// </summary>
			public static string AddCorrectionFactorsToTemperatureRatingType(TemperatureRatingType temperatureRatingType,
			bool removeExistingValues, Dictionary<double, double> correctionFactors)
			{
				// Collects one line for each skipped temperature, and stays empty when nothing was
				// skipped.
				StringBuilder output = new StringBuilder();

				// Filled from the rating type below and searched once per new pair.
				List<double> existingTemperatureValues = new List<double>();

				// This runs before the existing temperatures are read. Otherwise the removed
				// factors would still count as existing, and every matching new key would be
				// wrongly skipped.
				if (removeExistingValues) //remove existing values
				{
					foreach (CorrectionFactor correctionFactor in temperatureRatingType.CorrectionFactors)
					{
						temperatureRatingType.RemoveCorrectionFactor(correctionFactor);
					}
				}

				// Collects the temperatures still on the rating type after any removal, so that a
				// new key already present is reported in the output and not added twice.
				foreach (CorrectionFactor correctionFactor in temperatureRatingType.CorrectionFactors)
				{
					//don't forget to check all existing values, if some of the new values already exists
					existingTemperatureValues.Add(correctionFactor.Temperature);
				}

				// Keys are unique within the dictionary, so duplicates can only come from factors
				// already on the rating type. An empty dictionary adds nothing and returns an
				// empty string.
				foreach (KeyValuePair<double, double> kvp in correctionFactors)
				{
					// Contains compares doubles exactly, so 20.0 and 20.0000001 count as different
					// temperatures, and the second is added as a new factor.
					if (!existingTemperatureValues.Contains(kvp.Key))
					{
						// Example: with existing temperatures {20, 30} and new pairs {20: 0.9, 40:
						// 0.8}, only 40 is added, and one line reports 20.
						temperatureRatingType.AddCorrectionFactor(kvp.Key, kvp.Value);
					}
					else
					{
						// Each skipped temperature adds one line to the returned text. An empty
						// result means every factor was added.
						output.AppendLine("The following CorrectionFactor wasn't added, because the CorrectionFactor temperature: '"
							+ kvp.Key + "' already exists!");
					}

				}

				// Every line in the string ends in a line break, so a caller can split it to count
				// the skipped temperatures.
				return output.ToString();
			}
			/// <summary>
			/// Wraps the host constructor so callers can build a string rule through this layer.
			/// The case flag is passed through unchanged.
			/// </summary>
			public static FilterStringRule GetFilterStringRule(FilterableValueProvider valueProvider, FilterStringRuleEvaluator evaluator, string ruleString, bool caseSensitive)
			{
				// The evaluator sets the comparison, such as equals or contains. It is applied to
				// the string the value provider reads from each element.
				return new FilterStringRule(valueProvider, evaluator, ruleString, caseSensitive);
			}
		}
}
