// Stand-in for the Revit API (RevitAPI.dll): ForgeTypeId, unit conversion and parameter-id helpers.
// Internal units are the host's: feet for length, radians for angles, kelvin for temperature, kilograms
// and seconds; every derived unit follows from those (a unit with metre exponent n scales by (1/0.3048)^n).
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    /// <summary>An identifier of a unit, spec, group or parameter; equal when the identifier strings are equal.</summary>
    public partial class ForgeTypeId : IEquatable<ForgeTypeId>
    {
        public ForgeTypeId() : this(string.Empty) { }
        public ForgeTypeId(string typeId) { TypeId = typeId ?? string.Empty; }

        public string TypeId { get; }
        public bool Empty() => TypeId.Length == 0;
        /// <summary>
        /// Clear has an empty body in this stub, so TypeId keeps its value and Empty() stays false
        /// for a non-empty id. Revit's ForgeTypeId.Clear empties the identifier.
        /// </summary>
        public void Clear() { }

        public bool Equals(ForgeTypeId other) => !(other is null) && TypeId == other.TypeId;
        public override bool Equals(object obj) => Equals(obj as ForgeTypeId);
        public override int GetHashCode() => TypeId.GetHashCode();
        public override string ToString() => TypeId;

        public static bool operator ==(ForgeTypeId left, ForgeTypeId right) => left is null ? right is null : left.Equals(right);
        public static bool operator !=(ForgeTypeId left, ForgeTypeId right) => !(left == right);
    }

    public static partial class UnitUtils
    {
        private const double Foot = 0.3048;
        private const double Inch = 0.0254;
        private const double PoundMass = 0.45359237;
        private const double PoundForce = 4.4482216152605;
        private const double Kip = 1000 * PoundForce;
        private const double KilogramForce = 9.80665;
        private const double Btu = 1055.05585262;
        private const double Calorie = 4.1868;
        private const double Hour = 3600;
        private const double TonOfRefrigeration = 12000 * Btu / Hour;
        private const double UsGallon = 0.003785411784;
        private const double SquareFoot = Foot * Foot;
        private const double CubicFoot = Foot * Foot * Foot;
        private const double Degree = Math.PI / 180;
        private const double FahrenheitDegree = 5.0 / 9.0;

        private sealed class UnitDef
        {
            public double Factor;       // SI value per unit
            public int MetreExponent;   // power of metres in the SI dimension
            public double Offset;       // SI value at unit zero (temperatures)
            public Func<double, double> ToSi;
            public Func<double, double> FromSi;
        }

        private static readonly Dictionary<string, UnitDef> s_units = new Dictionary<string, UnitDef>();

        /// <summary>
        /// The key is "revit.unit:" plus the name, a form used only by this stub. Revit's unit
        /// identifiers are lowercase schema ids that carry a version part, so a TypeId string taken
        /// from Revit itself matches no entry here.
        /// </summary>
        private static void U(string name, double factor, int metreExponent, double offset = 0) =>
            s_units["revit.unit:" + name] = new UnitDef { Factor = factor, MetreExponent = metreExponent, Offset = offset };

        private static void Slope(string name, Func<double, double> toRatio, Func<double, double> fromRatio) =>
            s_units["revit.unit:" + name] = new UnitDef { ToSi = toRatio, FromSi = fromRatio };

        static UnitUtils()
        {
            // length
            U("Meters", 1, 1); U("MetersCentimeters", 1, 1); U("Decimeters", 0.1, 1); U("Centimeters", 0.01, 1); U("Millimeters", 0.001, 1);
            U("Feet", Foot, 1); U("FeetFractionalInches", Foot, 1); U("Inches", Inch, 1); U("FractionalInches", Inch, 1);
            // area and volume
            U("SquareMeters", 1, 2); U("SquareCentimeters", 1e-4, 2); U("SquareMillimeters", 1e-6, 2); U("SquareFeet", SquareFoot, 2);
            U("SquareInches", Inch * Inch, 2); U("Acres", 4046.8564224, 2); U("Hectares", 1e4, 2);
            U("CubicMeters", 1, 3); U("CubicCentimeters", 1e-6, 3); U("CubicMillimeters", 1e-9, 3); U("CubicFeet", CubicFoot, 3);
            U("CubicInches", Inch * Inch * Inch, 3); U("CubicYards", 27 * CubicFoot, 3); U("Liters", 0.001, 3); U("UsGallons", UsGallon, 3);
            // section properties
            U("MetersToTheFourthPower", 1, 4); U("CentimetersToTheFourthPower", 1e-8, 4); U("MillimetersToTheFourthPower", 1e-12, 4);
            U("FeetToTheFourthPower", Math.Pow(Foot, 4), 4); U("InchesToTheFourthPower", Math.Pow(Inch, 4), 4);
            U("MetersToTheSixthPower", 1, 6); U("CentimetersToTheSixthPower", 1e-12, 6); U("MillimetersToTheSixthPower", 1e-18, 6);
            U("FeetToTheSixthPower", Math.Pow(Foot, 6), 6); U("InchesToTheSixthPower", Math.Pow(Inch, 6), 6);
            U("SquareMetersPerMeter", 1, 1); U("SquareCentimetersPerMeter", 1e-4, 1); U("SquareMillimetersPerMeter", 1e-6, 1);
            U("SquareFeetPerFoot", Foot, 1); U("SquareInchesPerFoot", Inch * Inch / Foot, 1);
            // angle
            U("Radians", 1, 0); U("Degrees", Degree, 0); U("DegreesMinutes", Degree, 0); U("Gradians", Math.PI / 200, 0);
            // dimensionless
            U("General", 1, 0); U("Fixed", 1, 0); U("Custom", 1, 0); U("Currency", 1, 0); U("Percentage", 0.01, 0); U("PerMille", 0.001, 0);
            // slope, stored as rise over run
            U("RiseDividedBy1Foot", 1, 0); U("RiseDividedBy12Inches", 1.0 / 12, 0); U("RiseDividedBy10Feet", 0.1, 0);
            U("RiseDividedBy120Inches", 1.0 / 120, 0); U("RiseDividedBy1000Millimeters", 0.001, 0);
            U("RatioTo10", 0.1, 0); U("RatioTo12", 1.0 / 12, 0);
            Slope("SlopeDegrees", v => Math.Tan(v * Degree), r => Math.Atan(r) / Degree);
            Slope("OneToRatio", v => 1 / v, r => 1 / r);
            // time, frequency
            U("Seconds", 1, 0); U("Milliseconds", 0.001, 0); U("Minutes", 60, 0); U("Hours", Hour, 0);
            U("Hertz", 1, 0); U("CyclesPerSecond", 1, 0); U("RadiansPerSecond", 1, 0);
            // temperature
            U("Kelvin", 1, 0); U("Celsius", 1, 0, 273.15); U("Fahrenheit", FahrenheitDegree, 0, 459.67 * FahrenheitDegree); U("Rankine", FahrenheitDegree, 0);
            U("KelvinInterval", 1, 0); U("CelsiusInterval", 1, 0); U("FahrenheitInterval", FahrenheitDegree, 0); U("RankineInterval", FahrenheitDegree, 0);
            U("InverseDegreesCelsius", 1, 0); U("InverseDegreesFahrenheit", 1 / FahrenheitDegree, 0);
            U("MicrometersPerMeterDegreeCelsius", 1e-6, 0); U("MicroinchesPerInchDegreeFahrenheit", 1e-6 / FahrenheitDegree, 0);
            // velocity, acceleration
            U("MetersPerSecond", 1, 1); U("FeetPerSecond", Foot, 1); U("FeetPerMinute", Foot / 60, 1); U("CentimetersPerMinute", 0.01 / 60, 1);
            U("KilometersPerHour", 1000 / Hour, 1); U("MilesPerHour", 1609.344 / Hour, 1);
            U("MetersPerSecondSquared", 1, 1); U("KilometersPerSecondSquared", 1000, 1); U("FeetPerSecondSquared", Foot, 1);
            U("InchesPerSecondSquared", Inch, 1); U("MilesPerSecondSquared", 1609.344, 1);
            // flow
            U("CubicMetersPerSecond", 1, 3); U("CubicMetersPerHour", 1 / Hour, 3); U("LitersPerSecond", 0.001, 3); U("LitersPerMinute", 0.001 / 60, 3);
            U("CubicFeetPerMinute", CubicFoot / 60, 3); U("UsGallonsPerMinute", UsGallon / 60, 3); U("UsGallonsPerHour", UsGallon / Hour, 3);
            U("CubicFeetPerMinuteSquareFoot", Foot / 60, 1); U("LitersPerSecondSquareMeter", 0.001, 1);
            U("CubicFeetPerMinuteCubicFoot", 1.0 / 60, 0); U("LitersPerSecondCubicMeter", 0.001, 0);
            U("LitersPerSecondKilowatt", 1e-6, 1); U("CubicFeetPerMinuteTonOfRefrigeration", CubicFoot / 60 / TonOfRefrigeration, 1);
            // mass, density, viscosity
            U("PoundsMass", PoundMass, 0); U("UsTonnesMass", 2000 * PoundMass, 0);
            U("KilogramsPerCubicMeter", 1, -3); U("PoundsMassPerCubicFoot", PoundMass / CubicFoot, -3); U("PoundsMassPerCubicInch", PoundMass / Math.Pow(Inch, 3), -3);
            U("PoundsMassPerFoot", PoundMass / Foot, -1); U("PoundsMassPerSquareFoot", PoundMass / SquareFoot, -2);
            U("PascalSeconds", 1, -1); U("Centipoises", 0.001, -1); U("PoundsMassPerFootSecond", PoundMass / Foot, -1); U("PoundsMassPerFootHour", PoundMass / Foot / Hour, -1);
            // force
            U("Newtons", 1, 1); U("Dekanewtons", 10, 1); U("Kilonewtons", 1000, 1); U("Meganewtons", 1e6, 1); U("Kips", Kip, 1);
            U("KilogramsForce", KilogramForce, 1); U("TonnesForce", 1000 * KilogramForce, 1); U("UsTonnesForce", 2000 * PoundForce, 1); U("PoundsForce", PoundForce, 1);
            U("InverseKilonewtons", 1e-3, -1); U("InverseKips", 1 / Kip, -1);
            U("MetersPerKilonewton", 1e-3, 0); U("FeetPerKip", Foot / Kip, 0); U("SquareMetersPerKilonewton", 1e-3, 1); U("SquareFeetPerKip", SquareFoot / Kip, 1);
            U("CubicMetersPerKilonewton", 1e-3, 2); U("CubicFeetPerKip", CubicFoot / Kip, 2);
            // linear force, area force (pressure), unit weight
            U("NewtonsPerMeter", 1, 0); U("DekanewtonsPerMeter", 10, 0); U("KilonewtonsPerMeter", 1000, 0); U("MeganewtonsPerMeter", 1e6, 0);
            U("KipsPerFoot", Kip / Foot, 0); U("KipsPerInch", Kip / Inch, 0); U("KilogramsForcePerMeter", KilogramForce, 0);
            U("TonnesForcePerMeter", 1000 * KilogramForce, 0); U("PoundsForcePerFoot", PoundForce / Foot, 0);
            U("Pascals", 1, -1); U("Kilopascals", 1000, -1); U("Megapascals", 1e6, -1); U("Bars", 1e5, -1); U("Atmospheres", 101325, -1);
            U("PoundsForcePerSquareInch", PoundForce / (Inch * Inch), -1); U("PoundsForcePerSquareFoot", PoundForce / SquareFoot, -1);
            U("KipsPerSquareInch", Kip / (Inch * Inch), -1); U("KipsPerSquareFoot", Kip / SquareFoot, -1);
            U("InchesOfMercury32DegreesFahrenheit", 3386.389, -1); U("MillimetersOfMercury", 133.322387415, -1);
            U("InchesOfWater60DegreesFahrenheit", 248.84, -1); U("FeetOfWater39_2DegreesFahrenheit", 2988.98, -1);
            U("NewtonsPerSquareMeter", 1, -1); U("DekanewtonsPerSquareMeter", 10, -1); U("KilonewtonsPerSquareMeter", 1000, -1); U("MeganewtonsPerSquareMeter", 1e6, -1);
            U("KilogramsForcePerSquareMeter", KilogramForce, -1); U("TonnesForcePerSquareMeter", 1000 * KilogramForce, -1);
            U("KilonewtonsPerSquareCentimeter", 1e7, -1); U("NewtonsPerSquareMillimeter", 1e6, -1); U("KilonewtonsPerSquareMillimeter", 1e9, -1);
            U("PascalsPerMeter", 1, -2); U("InchesOfWater60DegreesFahrenheitPer100Feet", 248.84 / (100 * Foot), -2);
            U("FeetOfWater39_2DegreesFahrenheitPer100Feet", 2988.98 / (100 * Foot), -2);
            U("KilonewtonsPerCubicMeter", 1000, -2); U("PoundsForcePerCubicFoot", PoundForce / CubicFoot, -2);
            U("KipsPerCubicFoot", Kip / CubicFoot, -2); U("KipsPerCubicInch", Kip / Math.Pow(Inch, 3), -2);
            // moments
            U("NewtonMeters", 1, 2); U("DekanewtonMeters", 10, 2); U("KilonewtonMeters", 1000, 2); U("MeganewtonMeters", 1e6, 2);
            U("KipFeet", Kip * Foot, 2); U("KilogramForceMeters", KilogramForce, 2); U("TonneForceMeters", 1000 * KilogramForce, 2); U("PoundForceFeet", PoundForce * Foot, 2);
            U("NewtonMetersPerMeter", 1, 1); U("DekanewtonMetersPerMeter", 10, 1); U("KilonewtonMetersPerMeter", 1000, 1); U("MeganewtonMetersPerMeter", 1e6, 1);
            U("KipFeetPerFoot", Kip, 1); U("KilogramForceMetersPerMeter", KilogramForce, 1); U("TonneForceMetersPerMeter", 1000 * KilogramForce, 1); U("PoundForceFeetPerFoot", PoundForce, 1);
            U("KilonewtonMetersPerDegree", 1000 / Degree, 2); U("KipFeetPerDegree", Kip * Foot / Degree, 2);
            U("KilonewtonMetersPerDegreePerMeter", 1000 / Degree, 1); U("KipFeetPerDegreePerFoot", Kip / Degree, 1);
            // energy, power
            U("Joules", 1, 2); U("Kilojoules", 1000, 2); U("Calories", Calorie, 2); U("Kilocalories", 1000 * Calorie, 2); U("BritishThermalUnits", Btu, 2);
            U("KilowattHours", 3.6e6, 2); U("Therms", 1e5 * Btu, 2);
            U("Watts", 1, 2); U("Kilowatts", 1000, 2); U("BritishThermalUnitsPerSecond", Btu, 2); U("BritishThermalUnitsPerHour", Btu / Hour, 2);
            U("CaloriesPerSecond", Calorie, 2); U("KilocaloriesPerSecond", 1000 * Calorie, 2); U("Horsepower", 745.69987158227, 2);
            U("TonsOfRefrigeration", TonOfRefrigeration, 2); U("VoltAmperes", 1, 2); U("KilovoltAmperes", 1000, 2);
            U("WattsPerSquareMeter", 1, 0); U("WattsPerSquareFoot", 1 / SquareFoot, 0); U("BritishThermalUnitsPerHourSquareFoot", Btu / Hour / SquareFoot, 0);
            U("WattsPerCubicMeter", 1, -1); U("WattsPerCubicFoot", 1 / CubicFoot, -1); U("BritishThermalUnitsPerHourCubicFoot", Btu / Hour / CubicFoot, -1);
            U("SquareMetersPerKilowatt", 1e-3, 0); U("SquareFeetPerTonOfRefrigeration", SquareFoot / TonOfRefrigeration, 0);
            U("SquareFeetPer1000BritishThermalUnitsPerHour", SquareFoot / (1000 * Btu / Hour), 0);
            // heat transfer
            U("WattsPerSquareMeterKelvin", 1, 0); U("BritishThermalUnitsPerHourSquareFootDegreeFahrenheit", Btu / Hour / SquareFoot / FahrenheitDegree, 0);
            U("WattsPerMeterKelvin", 1, 1); U("BritishThermalUnitsPerHourFootDegreeFahrenheit", Btu / Hour / Foot / FahrenheitDegree, 1);
            U("SquareMeterKelvinsPerWatt", 1, 0); U("HourSquareFootDegreesFahrenheitPerBritishThermalUnit", Hour * SquareFoot * FahrenheitDegree / Btu, 0);
            U("JoulesPerKelvin", 1, 2); U("KilojoulesPerKelvin", 1000, 2); U("BritishThermalUnitsPerDegreeFahrenheit", Btu / FahrenheitDegree, 2);
            U("JoulesPerKilogramDegreeCelsius", 1, 2); U("JoulesPerGramDegreeCelsius", 1000, 2); U("BritishThermalUnitsPerPoundDegreeFahrenheit", Btu / PoundMass / FahrenheitDegree, 2);
            U("JoulesPerGram", 1000, 2); U("BritishThermalUnitsPerPound", Btu / PoundMass, 2);
            U("NanogramsPerPascalSecondSquareMeter", 1e-12, -1); U("GrainsPerHourSquareFootInchMercury", 6.479891e-5 / (Hour * SquareFoot * 3386.389), -1);
            // electrical
            U("Amperes", 1, 0); U("Kiloamperes", 1000, 0); U("Milliamperes", 0.001, 0);
            U("Volts", 1, 2); U("Kilovolts", 1000, 2); U("Millivolts", 0.001, 2); U("OhmMeters", 1, 3);
            // lighting
            U("Candelas", 1, 0); U("Lumens", 1, 0); U("Lux", 1, -2); U("Footcandles", 1 / SquareFoot, -2);
            U("CandelasPerSquareMeter", 1, -2); U("Footlamberts", 1 / Math.PI / SquareFoot, -2); U("LumensPerWatt", 1, -2);
        }

        /// <summary>
        /// A unit with no entry in this table throws ArgumentException here. That includes units
        /// Revit converts, such as kilograms, which this table does not list.
        /// </summary>
        private static UnitDef Find(ForgeTypeId unitTypeId)
        {
            if (unitTypeId is null || !s_units.TryGetValue(unitTypeId.TypeId, out UnitDef def))
                throw new ArgumentException("The unit is not a unit: " + unitTypeId, nameof(unitTypeId));
            return def;
        }

        public static bool IsUnit(ForgeTypeId unitTypeId) => !(unitTypeId is null) && s_units.ContainsKey(unitTypeId.TypeId);

        public static double ConvertToInternalUnits(double value, ForgeTypeId unitTypeId)
        {
            UnitDef def = Find(unitTypeId);
            if (def.ToSi != null) return def.ToSi(value);
            return (value * def.Factor + def.Offset) * Math.Pow(1 / Foot, def.MetreExponent);
        }

        public static double ConvertFromInternalUnits(double value, ForgeTypeId unitTypeId)
        {
            UnitDef def = Find(unitTypeId);
            if (def.FromSi != null) return def.FromSi(value);
            return (value / Math.Pow(1 / Foot, def.MetreExponent) - def.Offset) / def.Factor;
        }

        /// <summary>
        /// This stub does not check that the two units share a dimension, while Revit throws
        /// ArgumentException for units of different dimensions. Here 1 foot to degrees runs 1 ×
        /// 0.3048 × (1/0.3048)^1 = 1 internal, then 1 / (π/180) ≈ 57.3, and that number is
        /// returned.
        /// </summary>
        public static double Convert(double value, ForgeTypeId currentUnitTypeId, ForgeTypeId desiredUnitTypeId) =>
            ConvertFromInternalUnits(ConvertToInternalUnits(value, currentUnitTypeId), desiredUnitTypeId);

        /// <summary>
        /// The list holds only the units registered in the static constructor above, fewer than
        /// Revit's own set of units.
        /// </summary>
        public static IList<ForgeTypeId> GetAllUnits()
        {
            var list = new List<ForgeTypeId>();
            foreach (string id in s_units.Keys) list.Add(new ForgeTypeId(id));
            return list;
        }
    }

    /// <summary>Identifiers of built-in parameters and parameter groups.</summary>
    public static partial class ParameterUtils
    {
        /// <summary>
        /// "revit.parameter:" and the "revit.group:" prefix below are forms used only by this stub,
        /// and the name after them is the enum member name. Revit's parameter and group identifiers
        /// use a different scheme, so ids obtained from Revit are not recognised by
        /// IsBuiltInParameter or matched by GetParameterTypeId here.
        /// </summary>
        private const string ParameterPrefix = "revit.parameter:";

        public static ForgeTypeId GetParameterTypeId(BuiltInParameter builtInParameter)
        {
            if (!Enum.IsDefined(typeof(BuiltInParameter), builtInParameter) || builtInParameter == BuiltInParameter.INVALID)
                throw new ArgumentException("Not a built-in parameter: " + (int)builtInParameter, nameof(builtInParameter));
            return new ForgeTypeId(ParameterPrefix + builtInParameter);
        }

        public static bool IsBuiltInParameter(ForgeTypeId parameterTypeId) =>
            !(parameterTypeId is null) && parameterTypeId.TypeId.StartsWith(ParameterPrefix) &&
            Enum.IsDefined(typeof(BuiltInParameter), parameterTypeId.TypeId.Substring(ParameterPrefix.Length));

        public static BuiltInParameter GetBuiltInParameter(ForgeTypeId parameterTypeId) =>
            IsBuiltInParameter(parameterTypeId)
                ? (BuiltInParameter)Enum.Parse(typeof(BuiltInParameter), parameterTypeId.TypeId.Substring(ParameterPrefix.Length))
                : BuiltInParameter.INVALID;

        /// <summary>The group id of a legacy group value; the pairs are those the product maps back in its 2022 layer.</summary>
        public static ForgeTypeId GetParameterGroupTypeId(BuiltInParameterGroup builtInParameterGroup)
        {
            if (!s_groups.TryGetValue(builtInParameterGroup, out string name))
                throw new ArgumentException("No group id for " + builtInParameterGroup, nameof(builtInParameterGroup));
            return new ForgeTypeId("revit.group:" + name);
        }

        private static readonly Dictionary<BuiltInParameterGroup, string> s_groups = new Dictionary<BuiltInParameterGroup, string>
        {
            { BuiltInParameterGroup.Adsk_model_properties, "AdskModelProperties" },
            { BuiltInParameterGroup.PG_ALTERNATE_UNITS, "AlternateUnits" },
            { BuiltInParameterGroup.PG_ANALYSIS_RESULTS, "AnalysisResults" },
            { BuiltInParameterGroup.PG_STRUCTURAL_ANALYTICAL_ALIGNMENT, "AnalyticalAlignment" },
            { BuiltInParameterGroup.PG_STRUCTURAL_ANALYTICAL_MODEL, "AnalyticalModel" },
            { BuiltInParameterGroup.PG_STRUCTURAL_ANALYTICAL_PROPERTIES, "AnalyticalProperties" },
            { BuiltInParameterGroup.PG_AREA, "Area" },
            { BuiltInParameterGroup.Data, "ConceptualEnergyData" },
            { BuiltInParameterGroup.PG_ENERGY_DATAA_SPACE_BUILDINGSERVICES, "ConceptualEnergyDataBuildingServices" },
            { BuiltInParameterGroup.PG_CONSTRAINTS, "Constraints" },
            { BuiltInParameterGroup.PG_CONSTRUCTION, "Construction" },
            { BuiltInParameterGroup.PG_CONTINUOUSRAIL_BEGIN_BOTTOM_EXTENSION, "ContinuousrailBeginBottomExtension" },
            { BuiltInParameterGroup.PG_CONTINUOUSRAIL_END_TOP_EXTENSION, "ContinuousrailEndTopExtension" },
            { BuiltInParameterGroup.PG_REBAR_COUPLER, "CouplerArray" },
            { BuiltInParameterGroup.PG_CURTAIN_GRID, "CurtainGrid" },
            { BuiltInParameterGroup.PG_CURTAIN_GRID_HORIZ, "CurtainGridHoriz" },
            { BuiltInParameterGroup.PG_CURTAIN_GRID_N1, "CurtainGridn1" },
            { BuiltInParameterGroup.PG_CURTAIN_GRID_N2, "CurtainGridn2" },
            { BuiltInParameterGroup.PG_CURTAIN_GRIDU, "CurtainGridU" },
            { BuiltInParameterGroup.PG_CURTAIN_GRIDV, "CurtainGridV" },
            { BuiltInParameterGroup.PG_CURTAIN_GRID_VERT, "CurtainGridVert" },
            { BuiltInParameterGroup.PG_CURTAIN_MULLION_HORIZ, "CurtainMullionHoriz" },
            { BuiltInParameterGroup.PG_CURTAIN_MULLION_N1, "CurtainMullionn1" },
            { BuiltInParameterGroup.PG_CURTAIN_MULLION_N2, "CurtainMullionn2" },
            { BuiltInParameterGroup.PG_CURTAIN_MULLION_VERT, "CurtainMullionVert" },
            { BuiltInParameterGroup.PG_DATA, "Data" },
            { BuiltInParameterGroup.PG_DISPLAY, "Display" },
            { BuiltInParameterGroup.PG_DIVISION_GEOMETRY, "DivisionGeometry" },
            { BuiltInParameterGroup.Electrical, "Electrical" },
            { BuiltInParameterGroup.PG_ELECTRICAL_ANALYSIS, "ElectricalAnalysis" },
            { BuiltInParameterGroup.PG_ELECTRICAL_CIRCUITNG, "ElectricalCircuiting" },
            { BuiltInParameterGroup.PG_ELECTRICAL_ENGINEERING, "ElectricalEngineering" },
            { BuiltInParameterGroup.PG_ELECTRICAL_LIGHTING, "ElectricalLighting" },
            { BuiltInParameterGroup.PG_ELECTRICAL_LOADS, "ElectricalLoads" },
            { BuiltInParameterGroup.PG_GREEN_BULDING, "EnergyAnalysis" },
            { BuiltInParameterGroup.PG_ENERGY_ANALYSIS_ADVANCED, "EnergyAnalysisAdvanced" },
            { BuiltInParameterGroup.PG_ENERGY_ANALYSIS_BLDG_CONSTRUCTION_MTL_THERMAL_PROPS, "EnergyAnalysisBldgConsMtlThermalProps" },
            { BuiltInParameterGroup.PG_ENERGY_ANALYSIS_BUILDING_DATA, "EnergyAnalysisBuildingData" },
            { BuiltInParameterGroup.PG_ENERGY_CONCEPTUAL_ANALYSIS, "EnergyAnalysisConceptualModel" },
            { BuiltInParameterGroup.PG_ENERGY_ANALYSIS, "EnergyAnalysisDetailedAndConceptualModels" },
            { BuiltInParameterGroup.PG_ENERGY_DETAILED_ANALYSIS, "EnergyAnalysisDetailedModel" },
            { BuiltInParameterGroup.PG_ENERGY_ANALYSIS_ROOM_SPACE_DATA, "EnergyAnalysisRoomSpaceData" },
            { BuiltInParameterGroup.PG_FABRICATION_PART, "FabricationProductData" },
            { BuiltInParameterGroup.PG_FIRE_PROTECTION, "FireProtection" },
            { BuiltInParameterGroup.PG_FITTING, "Fitting" },
            { BuiltInParameterGroup.PG_FLEXIBLE, "Flexible" },
            { BuiltInParameterGroup.PG_FORCES, "Forces" },
            { BuiltInParameterGroup.PG_GENERAL, "General" },
            { BuiltInParameterGroup.PG_GEO_LOCATION, "GeoLocation" },
            { BuiltInParameterGroup.PG_GEOMETRY, "Geometry" },
            { BuiltInParameterGroup.Geometry, "GeometryPositioning" },
            { BuiltInParameterGroup.PG_GRAPHICS, "Graphics" },
            { BuiltInParameterGroup.Green_Building, "GreenBuilding" },
            { BuiltInParameterGroup.PG_IDENTITY_DATA, "IdentityData" },
            { BuiltInParameterGroup.PG_IFC, "Ifc" },
            { BuiltInParameterGroup.PG_INSULATION, "Insulation" },
            { BuiltInParameterGroup.PG_Length, "Length" },
            { BuiltInParameterGroup.PG_Photometrics, "LightPhotometrics" },
            { BuiltInParameterGroup.PG_LINING, "Lining" },
            { BuiltInParameterGroup.PG_MATERIALS, "Materials" },
            { BuiltInParameterGroup.PG_MECHANICAL, "Mechanical" },
            { BuiltInParameterGroup.PG_MECHANICAL_AIRFLOW, "MechanicalAirflow" },
            { BuiltInParameterGroup.PG_MECHANICAL_LOADS, "MechanicalLoads" },
            { BuiltInParameterGroup.PG_MOMENTS, "Moments" },
            { BuiltInParameterGroup.PG_NODES, "Nodes" },
            { BuiltInParameterGroup.PG_OVERALL_LEGEND, "OverallLegend" },
            { BuiltInParameterGroup.PG_PATTERN, "Pattern" },
            { BuiltInParameterGroup.PG_PATTERN_APPLICATION, "PatternApplication" },
            { BuiltInParameterGroup.Phasing, "Phasing" },
            { BuiltInParameterGroup.PG_PLUMBING, "Plumbing" },
            { BuiltInParameterGroup.PG_PRIMARY_END, "PrimaryEnd" },
            { BuiltInParameterGroup.PG_PRIMARY_UNITS, "PrimaryUnits" },
            { BuiltInParameterGroup.PG_PROFILE, "Profile" },
            { BuiltInParameterGroup.PG_PROFILE_N1, "Profilen1" },
            { BuiltInParameterGroup.PG_PROFILE_N2, "Profilen2" },
            { BuiltInParameterGroup.PG_RAILING_SYSTEM_FAMILY_HANDRAILS, "RailingSystemFamilyHandrails" },
            { BuiltInParameterGroup.PG_RAILING_SYSTEM_FAMILY_SEGMENT_PATTERN, "RailingSystemFamilySegmentPattern" },
            { BuiltInParameterGroup.PG_RAILING_SYSTEM_FAMILY_TOP_RAIL, "RailingSystemFamilyTopRail" },
            { BuiltInParameterGroup.PG_RAILING_SYSTEM_SECONDARY_FAMILY_HANDRAILS, "RailingSystemSecondaryFamilyHandrails" },
            { BuiltInParameterGroup.PG_RAILING_SYSTEM_SEGMENT_PATTERN_REMAINDER, "RailingSystemSegmentPatternRemainder" },
            { BuiltInParameterGroup.PG_RAILING_SYSTEM_SEGMENT_PATTERN_REPEAT, "RailingSystemSegmentPatternRepeat" },
            { BuiltInParameterGroup.PG_RAILING_SYSTEM_SEGMENT_POSTS, "RailingSystemSegmentPosts" },
            { BuiltInParameterGroup.PG_RAILING_SYSTEM_SEGMENT_U_GRID, "RailingSystemSegmentUGrid" },
            { BuiltInParameterGroup.PG_RAILING_SYSTEM_SEGMENT_V_GRID, "RailingSystemSegmentVGrid" },
            { BuiltInParameterGroup.PG_REBAR_ARRAY, "RebarArray" },
            { BuiltInParameterGroup.PG_REBAR_SYSTEM_LAYERS, "RebarSystemLayers" },
            { BuiltInParameterGroup.PG_REFERENCE, "Reference" },
            { BuiltInParameterGroup.PG_RELEASE_MEMBER_FORCES, "ReleasesMemberForces" },
            { BuiltInParameterGroup.PG_ROTATIONABOUT, "RotationAbout" },
            { BuiltInParameterGroup.PG_ROUTE_ANALYSIS, "RouteAnalysis" },
            { BuiltInParameterGroup.PG_SECONDARY_END, "SecondaryEnd" },
            { BuiltInParameterGroup.PG_SEGMENTS_FITTINGS, "SegmentsFittings" },
            { BuiltInParameterGroup.PG_SLAB_SHAPE_EDIT, "SlabShapeEdit" },
            { BuiltInParameterGroup.PG_SPLIT_PROFILE_DIMENSIONS, "SplitProfileDimensions" },
            { BuiltInParameterGroup.PG_STAIR_RISERS, "StairRisers" },
            { BuiltInParameterGroup.PG_STAIRS_CALCULATORRULES, "StairsCalculatorRules" },
            { BuiltInParameterGroup.PG_STAIRS_OPEN_END_CONNECTION, "StairsOpenEndConnection" },
            { BuiltInParameterGroup.PG_STAIRS_SUPPORTS, "StairsSupports" },
            { BuiltInParameterGroup.PG_STAIRS_TREADS_RISERS, "StairsTreadsRisers" },
            { BuiltInParameterGroup.PG_STAIR_STRINGERS, "StairStringers" },
            { BuiltInParameterGroup.PG_STAIRS_WINDERS, "StairsWinders" },
            { BuiltInParameterGroup.PG_STAIR_TREADS, "StairTreads" },
            { BuiltInParameterGroup.PG_STRUCTURAL, "Structural" },
            { BuiltInParameterGroup.PG_STRUCTURAL_ANALYSIS, "StructuralAnalysis" },
            { BuiltInParameterGroup.PG_SECTION_GEOMETRY, "StructuralSectionGeometry" },
            { BuiltInParameterGroup.PG_SUPPORT, "Support" },
            { BuiltInParameterGroup.PG_SYSTEMTYPE_RISEDROP, "SystemtypeRisedrop" },
            { BuiltInParameterGroup.PG_TERMINATION, "Termination" },
            { BuiltInParameterGroup.PG_TEXT, "Text" },
            { BuiltInParameterGroup.PG_TITILE, "Title" },
            { BuiltInParameterGroup.PG_TRANSLATE_IN, "TranslationIn" },
            { BuiltInParameterGroup.PG_TRUSS_FAMILY_BOTTOM_CHORD, "TrussFamilyBottomChord" },
            { BuiltInParameterGroup.PG_TRUSS_FAMILY_DIAG_WEB, "TrussFamilyDiagWeb" },
            { BuiltInParameterGroup.PG_TRUSS_FAMILY_TOP_CHORD, "TrussFamilyTopChord" },
            { BuiltInParameterGroup.PG_TRUSS_FAMILY_VERT_WEB, "TrussFamilyVertWeb" },
            { BuiltInParameterGroup.PG_UNDERLAY, "Underlay" },
            { BuiltInParameterGroup.PG_VIEW_CAMERA, "ViewCamera" },
            { BuiltInParameterGroup.PG_VIEW_EXTENTS, "ViewExtents" },
            { BuiltInParameterGroup.PG_VISIBILITY, "Visibility" },
        };
    }
}
