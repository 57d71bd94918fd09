/*
 * Builds empty ADO.NET DataSet schemas for baseline data: tables with typed columns and primary
 * keys, but no rows, relations or foreign-key constraints. Each public builder creates a new
 * DataSet, adds ProjectInformation and BaselineInformation first, then its own tables. Each table
 * follows the same steps: set the locale, add columns through DataHelper.newDataColumn, set the
 * primary key by column name, then attach the table. CreateBaselineDataset also copies three link
 * tables from the private CreateBaselineInfoDataset. No state is kept between calls, so every call
 * returns new objects that the caller then fills.
 */
using System;
using System.Data;
using System.Globalization;

namespace RalneFen.Definitions
{
    /// <summary>
    /// Contains helper methods to clone and to create empty Baseline Datasets.
    /// </summary>
    public static class BaselineHelper
    {
        /// <summary>
        /// Create an empty Baseline Dataset.
        /// </summary>
        /// <returns>New empty Baseline Dataset containing the same structure (tables, columns) as a normal Baseline Dataset.</returns>
        public static DataSet CreateCompactBaselineDataset()
        {
            // Produces ProjectInformation, BaselineInformation, Baseline_Element and
            // Baseline_Parameter, in that order. These are the same four tables, with the same
            // columns and keys, that CreateBaselineDataset(true) adds first. The definitions are
            // separate code, though, so a column change made here does not reach that method.
            using (DataSet dsBaseline = new DataSet())
            {
                // Locale sets the culture for string comparisons inside the set, such as
                // primary-key lookups, Select filters and sorting. With CurrentCulture, results
                // can differ from machine to machine when key strings hold culture-sensitive
                // characters.
                dsBaseline.Locale = CultureInfo.CurrentCulture;

                //ProjectInformation
                using (DataTable dt = new DataTable("ProjectInformation"))
                {
                    // The table's own locale is set explicitly to match the DataSet. A copied or
                    // moved table then compares strings the same way.
                    dt.Locale = CultureInfo.CurrentCulture;

                    // The call always passes a column name, a CLR type, a number and a flag. In
                    // this file the number is 0 for every non-string column and a positive value
                    // for every string column.
                    dt.Columns.Add(DataHelper.newDataColumn("ProjectId", typeof(Decimal), 0, false));
                    // The key columns are looked up by name, so they must already have been added.
                    // Setting PrimaryKey makes the column non-null and adds a unique constraint. A
                    // second row with ProjectId 5 then throws ConstraintException, and
                    // Rows.Find(5) can locate the row.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["ProjectId"] };

                    // Table names must be unique within a DataSet. Adding a second table named
                    // ProjectInformation would throw DuplicateNameException.
                    dsBaseline.Tables.Add(dt);
                }

                //Baseline_Internal
                using (DataTable dt = new DataTable("BaselineInformation"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // The string BaselineId is the key. ProjectId is passed the true flag and no
                    // DataRelation links it to ProjectInformation, so nothing checks that the
                    // project exists.
                    dt.Columns.Add(DataHelper.newDataColumn("BaselineId", typeof(String), 100, false));
                    dt.Columns.Add(DataHelper.newDataColumn("ProjectId", typeof(Decimal), 0, true));

                    // DataTable string comparison is case-insensitive by default. Baseline ids
                    // "b1" and "B1" therefore count as the same key, and the second insert throws.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["BaselineId"] };

                    dsBaseline.Tables.Add(dt);
                }

                //Baseline_Element
                using (DataTable dt = new DataTable("Baseline_Element"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // The first three columns form the composite key. Every other column of this
                    // table is passed the true flag.
                    dt.Columns.Add(DataHelper.newDataColumn("UserName",  typeof(String), 50, false));
					dt.Columns.Add(DataHelper.newDataColumn("BaselineId",  typeof(String), 100, false));
					dt.Columns.Add(DataHelper.newDataColumn("ElementId",  typeof(String), 100, false));
					dt.Columns.Add(DataHelper.newDataColumn("FamilyName",  typeof(String), 255, true));
					dt.Columns.Add(DataHelper.newDataColumn("CategoryName",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("SubCategories",  typeof(String), 2000, true));
					dt.Columns.Add(DataHelper.newDataColumn("TypeName",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("AssemblyCode",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("TypeComments",  typeof(String), 255, true));
					dt.Columns.Add(DataHelper.newDataColumn("TypeMark",  typeof(String), 50, true));
					// Cost is a Double. In these builders, measurements and costs use Double,
					// while numeric ids use Decimal.
					dt.Columns.Add(DataHelper.newDataColumn("Cost",  typeof(Double), 0, true));
					dt.Columns.Add(DataHelper.newDataColumn("Description",  typeof(String), 100, true));
					dt.Columns.Add(DataHelper.newDataColumn("Keynote",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("Manufacturer",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("Model",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("URL",  typeof(String), 255, true));
					dt.Columns.Add(DataHelper.newDataColumn("PhaseCreated",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("PhaseDemolished",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("Mark",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("Comments",  typeof(String), 255, true));
					dt.Columns.Add(DataHelper.newDataColumn("DesignOption",  typeof(String), 50, true));
					// LevelId is a Decimal here but a String in the _Asset and _Space tables of
					// CreateCompactBaselineToDataset. Values copied between those tables need a
					// type conversion.
					dt.Columns.Add(DataHelper.newDataColumn("LevelId",  typeof(Decimal), 0, true));

                    // The key has three parts, so ("u1","B1","E1") and ("u2","B1","E1") can both
                    // be stored. Inserting ("u1","B1","E1") twice throws ConstraintException.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["UserName"], dt.Columns["BaselineId"], dt.Columns["ElementId"] };

                    dsBaseline.Tables.Add(dt);
                }

                //Baseline_Parameter
                using (DataTable dt = new DataTable("Baseline_Parameter"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // Baseline_Parameter repeats the three key columns of Baseline_Element and
                    // adds ParameterId, giving one row per user, baseline, element and parameter.
                    dt.Columns.Add(DataHelper.newDataColumn("UserName",  typeof(String), 50, false));
					dt.Columns.Add(DataHelper.newDataColumn("BaselineId",  typeof(String), 100, false));
					dt.Columns.Add(DataHelper.newDataColumn("ElementId",  typeof(String), 100, false));
					dt.Columns.Add(DataHelper.newDataColumn("ParameterId",  typeof(String), 100, false));
					dt.Columns.Add(DataHelper.newDataColumn("ParameterName",  typeof(String), 100, true));
					dt.Columns.Add(DataHelper.newDataColumn("DisplayUnitType",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("ParameterGroup",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("ParameterDataType",  typeof(String), 50, true));
					// The three Boolean flags are passed true, so each one can hold DBNull as well
					// as true or false.
					dt.Columns.Add(DataHelper.newDataColumn("IsShared",  typeof(Boolean), 0, true));
					dt.Columns.Add(DataHelper.newDataColumn("IsEditable",  typeof(Boolean), 0, true));
					dt.Columns.Add(DataHelper.newDataColumn("Builtin",  typeof(Boolean), 0, true));
					dt.Columns.Add(DataHelper.newDataColumn("ParameterValue",  typeof(String), 255, true));
                    
                    // The key has four parts: the same element can carry many parameters, but each
                    // parameter only once per user and baseline.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["UserName"], dt.Columns["BaselineId"], dt.Columns["ElementId"], dt.Columns["ParameterId"] };

                    dsBaseline.Tables.Add(dt);
                }

                // The returned tables are empty. Callers add rows and must respect the keys
                // defined above.
                return dsBaseline;
            }
        }

        /// <summary>
        /// Create an empty Compact Baseline Dataset.
        /// </summary>
        /// <returns>New empty Compact Baseline Dataset containing the same structure (tables, columns) as a normal Compact Baseline Dataset.</returns>
        public static DataSet CreateCompactBaselineToDataset(string baselineId)
        {
            // baselineId is used only to build table names; it never becomes a column value. The
            // result has eleven tables: the two shared ones, then nine per-baseline tables with no
            // UserName or BaselineId column. In those nine, the table name itself carries the
            // baseline.
            using (DataSet dsBaseline = new DataSet())
            {
                dsBaseline.Locale = CultureInfo.CurrentCulture;

                //ProjectInformation
                using (DataTable dt = new DataTable("ProjectInformation"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // This is the same single-column Decimal key as in the other builders, so code
                    // that reads ProjectInformation works on every set built here.
                    dt.Columns.Add(DataHelper.newDataColumn("ProjectId", typeof(Decimal), 0, false));
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["ProjectId"] };

                    dsBaseline.Tables.Add(dt);
                }


                //Baseline_Internal
                using (DataTable dt = new DataTable("BaselineInformation"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // Identical to BaselineInformation in the other builders: a string key plus a
                    // ProjectId that may be null.
                    dt.Columns.Add(DataHelper.newDataColumn("BaselineId", typeof(String), 100, false));
                    dt.Columns.Add(DataHelper.newDataColumn("ProjectId", typeof(Decimal), 0, true));

                    dt.PrimaryKey = new DataColumn[] { dt.Columns["BaselineId"] };

                    dsBaseline.Tables.Add(dt);
                }

                //[BaselineId]_GroupInfo
                using (DataTable dt = new DataTable(baselineId + "_GroupInfo"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // GroupName and ElementId are both non-null key parts. One element can appear
                    // in several groups, and one group can hold many elements.
                    dt.Columns.Add(DataHelper.newDataColumn("GroupName", typeof(String), 100, false));
                    dt.Columns.Add(DataHelper.newDataColumn("ElementId", typeof(String), 100, false));
                    // PrimaryElement is a nullable bool, so a row can leave it unset.
                    dt.Columns.Add(DataHelper.newDataColumn("PrimaryElement", typeof(bool), 0, true));

                    // The composite key rejects only the exact same (group, element) pair twice,
                    // for example ("G1","E1") added twice.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["GroupName"], dt.Columns["ElementId"] };

                    dsBaseline.Tables.Add(dt);
                }

                //[BaselineId]_Asset
                using (DataTable dt = new DataTable(baselineId + "_Asset"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // _Asset holds one row per element. It repeats most descriptive columns of
                    // Baseline_Element but has no UserName or BaselineId.
                    dt.Columns.Add(DataHelper.newDataColumn("ElementId", typeof(String), 100, false));
					dt.Columns.Add(DataHelper.newDataColumn("FamilyName",  typeof(String), 255, true));
					dt.Columns.Add(DataHelper.newDataColumn("CategoryName",  typeof(String), 50, true));
					// SubCategories is created with 6000 here, against 2000 in Baseline_Element
					// and 500 in FamilyInformation.
					dt.Columns.Add(DataHelper.newDataColumn("SubCategories",  typeof(String), 6000, true));
					dt.Columns.Add(DataHelper.newDataColumn("TypeName",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("AssemblyCode",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("TypeComments",  typeof(String), 255, true));
					dt.Columns.Add(DataHelper.newDataColumn("TypeMark",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("Cost",  typeof(Double), 0, true));
					dt.Columns.Add(DataHelper.newDataColumn("Description",  typeof(String), 100, true));
					dt.Columns.Add(DataHelper.newDataColumn("Keynote",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("Manufacturer",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("Model",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("URL",  typeof(String), 255, true));
					dt.Columns.Add(DataHelper.newDataColumn("PhaseCreated",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("PhaseDemolished",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("Mark",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("Comments",  typeof(String), 255, true));
					dt.Columns.Add(DataHelper.newDataColumn("DesignOption",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("LevelId",  typeof(String), 50, true));
                    // UserModified and DateModified appear only in this table among all the
                    // builders. DateModified is the only DateTime column in the file.
                    dt.Columns.Add(DataHelper.newDataColumn("UserModified", typeof(String), 100, true));
                    dt.Columns.Add(DataHelper.newDataColumn("DateModified", typeof(DateTime), 0, true));

                    // ElementId alone is the key, so the same element id added twice to one
                    // baseline's _Asset table throws ConstraintException.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["ElementId"] };

                    dsBaseline.Tables.Add(dt);
                }

                //[BaselineId]_AssetParameter
                using (DataTable dt = new DataTable(baselineId + "_AssetParameter"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // _AssetParameter pairs an element with a parameter. It has the same
                    // descriptive parameter columns as Baseline_Parameter but without UserName and
                    // BaselineId.
                    dt.Columns.Add(DataHelper.newDataColumn("ElementId", typeof(String), 100, false));
					dt.Columns.Add(DataHelper.newDataColumn("ParameterId",  typeof(String), 100, false));
					dt.Columns.Add(DataHelper.newDataColumn("ParameterName",  typeof(String), 100, true));
					dt.Columns.Add(DataHelper.newDataColumn("DisplayUnitType",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("ParameterGroup",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("ParameterDataType",  typeof(String), 50, true));
					dt.Columns.Add(DataHelper.newDataColumn("IsShared",  typeof(Boolean), 0, true));
					dt.Columns.Add(DataHelper.newDataColumn("IsEditable",  typeof(Boolean), 0, true));
					dt.Columns.Add(DataHelper.newDataColumn("Builtin",  typeof(Boolean), 0, true));
					dt.Columns.Add(DataHelper.newDataColumn("ParameterValue",  typeof(String), 255, true));
                    // ParameterMappingName exists only in this table and may be null.
                    dt.Columns.Add(DataHelper.newDataColumn("ParameterMappingName", typeof(String), 100, true));

                    // The key is ElementId plus ParameterId. The pair ("E1","P1") can appear once,
                    // while ("E1","P2") is a separate row.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["ElementId"], dt.Columns["ParameterId"] };

                    dsBaseline.Tables.Add(dt);
                }

                //[BaselineId]_Floor
                using (DataTable dt = new DataTable(baselineId + "_Floor"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // _Floor is keyed by the string FloorId. Its remaining columns match
                    // LevelInformation's TypeId-like, DesignOption and elevation columns, with
                    // TypeId in place of IdType.
                    dt.Columns.Add(DataHelper.newDataColumn("FloorId", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("TypeId", typeof(Decimal), 0, true)); ;
                    dt.Columns.Add(DataHelper.newDataColumn("DesignOption", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Elevation", typeof(Double), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("ElevationName", typeof(String), 50, true));

                    dt.PrimaryKey = new DataColumn[] { dt.Columns["FloorId"] };

                    dsBaseline.Tables.Add(dt);
                }

                //[BaselineId]_Space
                using (DataTable dt = new DataTable(baselineId + "_Space"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // _Space has the same descriptive columns as RoomInformation. It has a string
                    // SpaceId key instead of Id, no numeric RoomId, and a String LevelId instead
                    // of a Decimal.
                    dt.Columns.Add(DataHelper.newDataColumn("SpaceId", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("SpaceNumber", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("SpaceName", typeof(String), 100, true));
                    dt.Columns.Add(DataHelper.newDataColumn("DesignOption", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Comments", typeof(String), 255, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Occupancy", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Department", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("BaseFinish", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("CeilingFinish", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("WallFinish", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("FloorFinish", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Occupant", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Phase", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("LevelId", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("UpperLimit", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("LimitOffset", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("BaseOffset", typeof(String), 50, true));

                    dt.PrimaryKey = new DataColumn[] { dt.Columns["SpaceId"] };

                    dsBaseline.Tables.Add(dt);
                }

                //[BaselineId]_SpaceAssignment
                using (DataTable dt = new DataTable(baselineId + "_SpaceAssignment"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // SpaceAssignment is a pure link table with no descriptive columns. Here
                    // ElementId is created with 150, against 100 in _Asset.
                    dt.Columns.Add(DataHelper.newDataColumn("SpaceId", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("ElementId", typeof(String), 150, false));

                    // Both columns form the key, so an element can be assigned to several spaces,
                    // but to each space only once.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["SpaceId"], dt.Columns["ElementId"] };

                    dsBaseline.Tables.Add(dt);
                }

                //[BaselineId]_Material
                using (DataTable dt = new DataTable(baselineId + "_Material"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // MaterialId is created with 50 here, while _MaterialAssignment creates its
                    // MaterialId with 100.
                    dt.Columns.Add(DataHelper.newDataColumn("MaterialId", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("MaterialName", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Description", typeof(String), 100, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Comments", typeof(String), 255, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Manufacturer", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Model", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Cost", typeof(Double), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("URL", typeof(String), 255, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Keynote", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Mark", typeof(String), 50, true));

                    dt.PrimaryKey = new DataColumn[] { dt.Columns["MaterialId"] };

                    dsBaseline.Tables.Add(dt);
                }

                //[BaselineId]_MaterialAssignment
                using (DataTable dt = new DataTable(baselineId + "_MaterialAssignment"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // Each row of _MaterialAssignment links one element to one material and holds
                    // the three measures for that pair.
                    dt.Columns.Add(DataHelper.newDataColumn("ElementId", typeof(String), 100, false));
                    dt.Columns.Add(DataHelper.newDataColumn("MaterialId", typeof(String), 100, false));
                    // Area, volume and width are nullable Doubles, so a row can record some
                    // measures and leave the others empty.
                    dt.Columns.Add(DataHelper.newDataColumn("MaterialArea", typeof(Double), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("MaterialVolume", typeof(Double), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("MaterialWidth", typeof(Double), 0, true));

                    // The composite key allows many materials per element and many elements per
                    // material, but only one row per pair.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["ElementId"], dt.Columns["MaterialId"] };

                    dsBaseline.Tables.Add(dt);
                }

                //[BaselineId]_RebarShape
                using (DataTable dt = new DataTable(baselineId + "_RebarShape"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // ShapeId is a string key here, but a Decimal in the RebarShape table of
                    // CreateBaselineDataset.
                    dt.Columns.Add(DataHelper.newDataColumn("ShapeId", typeof(String), 100, false));
                    dt.Columns.Add(DataHelper.newDataColumn("ShapeName", typeof(String), 50, false));
                    // ShapeName and PreviewImage are passed the false flag even though they are
                    // not key columns. PreviewImage stores raw bytes as a byte[] column.
                    dt.Columns.Add(DataHelper.newDataColumn("PreviewImage", typeof(byte[]), 0, false));
                    dt.Columns.Add(DataHelper.newDataColumn("Dimensions", typeof(String), 1000, true));
                    dt.Columns.Add(DataHelper.newDataColumn("DimensionString", typeof(String), 1000, true));

                    // ShapeId alone is the key, so each shape id appears once per baseline set.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["ShapeId"] };

                    dsBaseline.Tables.Add(dt);
                }

                // All eleven tables are returned empty, and the prefixed names stay fixed for the
                // life of the set.
                return dsBaseline;
            }
        }

        /// <summary>
        /// Create an empty Baseline Dataset.
        /// </summary>
        /// <returns>New empty Baseline Dataset containing the same structure (tables, columns) as a normal Baseline Dataset.</returns>
        public static DataSet CreateBaselineDataset(bool compact = false)
        {
            // The table list depends on the flag. With compact false the set holds sixteen tables;
            // with compact true, Baseline_Element and Baseline_Parameter go in third and fourth,
            // making eighteen. Because that shifts later table positions by two, only lookup by
            // table name gives the same table in both cases.
            using (DataSet dsBaseline = new DataSet())
            {
                dsBaseline.Locale = CultureInfo.CurrentCulture;

                //ProjectInformation
                using (DataTable dt = new DataTable("ProjectInformation"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // This is the same ProjectInformation definition as in the other two builders.
                    dt.Columns.Add(DataHelper.newDataColumn("ProjectId", typeof(Decimal), 0, false));
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["ProjectId"] };

                    dsBaseline.Tables.Add(dt);
                }


                //Baseline_Internal
                using (DataTable dt = new DataTable("BaselineInformation"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // This is the same BaselineInformation definition as in the other two
                    // builders.
                    dt.Columns.Add(DataHelper.newDataColumn("BaselineId", typeof(String), 100, false));
                    dt.Columns.Add(DataHelper.newDataColumn("ProjectId", typeof(Decimal), 0, true));

                    dt.PrimaryKey = new DataColumn[] { dt.Columns["BaselineId"] };

                    dsBaseline.Tables.Add(dt);
                }

                // The flag controls only whether these two tables are added. Every table defined
                // after this block is added either way.
                if (compact)
                {
                    //Baseline_Element
                    using (DataTable dt = new DataTable("Baseline_Element"))
                    {
                        dt.Locale = CultureInfo.CurrentCulture;

                        // Same columns, types and flags as Baseline_Element in
                        // CreateCompactBaselineDataset.
                        dt.Columns.Add(DataHelper.newDataColumn("UserName", typeof(String), 50, false));
                        dt.Columns.Add(DataHelper.newDataColumn("BaselineId", typeof(String), 100, false));
                        dt.Columns.Add(DataHelper.newDataColumn("ElementId", typeof(String), 100, false));
                        dt.Columns.Add(DataHelper.newDataColumn("FamilyName", typeof(String), 255, true));
                        dt.Columns.Add(DataHelper.newDataColumn("CategoryName", typeof(String), 50, true));
                        dt.Columns.Add(DataHelper.newDataColumn("SubCategories", typeof(String), 2000, true));
                        dt.Columns.Add(DataHelper.newDataColumn("TypeName", typeof(String), 50, true));
                        dt.Columns.Add(DataHelper.newDataColumn("AssemblyCode", typeof(String), 50, true));
                        dt.Columns.Add(DataHelper.newDataColumn("TypeComments", typeof(String), 255, true));
                        dt.Columns.Add(DataHelper.newDataColumn("TypeMark", typeof(String), 50, true));
                        dt.Columns.Add(DataHelper.newDataColumn("Cost", typeof(Double), 0, true));
                        dt.Columns.Add(DataHelper.newDataColumn("Description", typeof(String), 100, true));
                        dt.Columns.Add(DataHelper.newDataColumn("Keynote", typeof(String), 50, true));
                        dt.Columns.Add(DataHelper.newDataColumn("Manufacturer", typeof(String), 50, true));
                        dt.Columns.Add(DataHelper.newDataColumn("Model", typeof(String), 50, true));
                        dt.Columns.Add(DataHelper.newDataColumn("URL", typeof(String), 255, true));
                        dt.Columns.Add(DataHelper.newDataColumn("PhaseCreated", typeof(String), 50, true));
                        dt.Columns.Add(DataHelper.newDataColumn("PhaseDemolished", typeof(String), 50, true));
                        dt.Columns.Add(DataHelper.newDataColumn("Mark", typeof(String), 50, true));
                        dt.Columns.Add(DataHelper.newDataColumn("Comments", typeof(String), 255, true));
                        dt.Columns.Add(DataHelper.newDataColumn("DesignOption", typeof(String), 50, true));
                        dt.Columns.Add(DataHelper.newDataColumn("LevelId", typeof(Decimal), 0, true));

                        // The key matches Baseline_Element's three-part key in
                        // CreateCompactBaselineDataset.
                        dt.PrimaryKey = new DataColumn[] { dt.Columns["UserName"], dt.Columns["BaselineId"], dt.Columns["ElementId"] };

                        dsBaseline.Tables.Add(dt);
                    }

                    //Baseline_Parameter
                    using (DataTable dt = new DataTable("Baseline_Parameter"))
                    {
                        dt.Locale = CultureInfo.CurrentCulture;

                        // Same columns as Baseline_Parameter in CreateCompactBaselineDataset.
                        dt.Columns.Add(DataHelper.newDataColumn("UserName", typeof(String), 50, false));
                        dt.Columns.Add(DataHelper.newDataColumn("BaselineId", typeof(String), 100, false));
                        dt.Columns.Add(DataHelper.newDataColumn("ElementId", typeof(String), 100, false));
                        dt.Columns.Add(DataHelper.newDataColumn("ParameterId", typeof(String), 100, false));
                        dt.Columns.Add(DataHelper.newDataColumn("ParameterName", typeof(String), 100, true));
                        dt.Columns.Add(DataHelper.newDataColumn("DisplayUnitType", typeof(String), 50, true));
                        dt.Columns.Add(DataHelper.newDataColumn("ParameterGroup", typeof(String), 50, true));
                        dt.Columns.Add(DataHelper.newDataColumn("ParameterDataType", typeof(String), 50, true));
                        dt.Columns.Add(DataHelper.newDataColumn("IsShared", typeof(Boolean), 0, true));
                        dt.Columns.Add(DataHelper.newDataColumn("IsEditable", typeof(Boolean), 0, true));
                        dt.Columns.Add(DataHelper.newDataColumn("Builtin", typeof(Boolean), 0, true));
                        dt.Columns.Add(DataHelper.newDataColumn("ParameterValue", typeof(String), 255, true));

                        // The key matches Baseline_Parameter's four-part key in
                        // CreateCompactBaselineDataset.
                        dt.PrimaryKey = new DataColumn[] { dt.Columns["UserName"], dt.Columns["BaselineId"], dt.Columns["ElementId"], dt.Columns["ParameterId"] };

                        dsBaseline.Tables.Add(dt);
                    }
                }

                //Baseline_RebarShape
                using (DataTable dt = new DataTable("RebarShape"))
                {
                    // The table is named "RebarShape", and code looks it up by that name. Unlike
                    // the per-baseline version, rows also carry UserName and BaselineId.
                    dt.Locale = CultureInfo.CurrentCulture;

                    dt.Columns.Add(DataHelper.newDataColumn("UserName", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("BaselineId", typeof(String), 100, false));
                    // ShapeId is passed the true flag, but because it is part of the primary key
                    // set below, ADO.NET still makes it non-null.
                    dt.Columns.Add(DataHelper.newDataColumn("ShapeId", typeof(Decimal), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("ShapeName", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("PreviewImage", typeof(byte[]), 0, false));
                    dt.Columns.Add(DataHelper.newDataColumn("Dimensions", typeof(String), 1000, true));
                    dt.Columns.Add(DataHelper.newDataColumn("DimensionString", typeof(String), 1000, true));

                    // The three-part key lets different users and baselines reuse the same
                    // ShapeId, for example ("u1","B1",3) and ("u1","B2",3).
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["UserName"], dt.Columns["BaselineId"], dt.Columns["ShapeId"] };

                    dsBaseline.Tables.Add(dt);
                }

                //LevelInformation
                using (DataTable dt = new DataTable("LevelInformation"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // LevelInformation has no BaselineId column. A level row is unique per user
                    // and LevelId across all baselines, and Baseline_Level holds which baselines
                    // use it.
                    dt.Columns.Add(DataHelper.newDataColumn("UserName", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("LevelId", typeof(String), 100, false));
                    // IdInstance and IdType are nullable Decimals that sit beside the string
                    // LevelId key.
                    dt.Columns.Add(DataHelper.newDataColumn("IdInstance", typeof(Decimal), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("IdType", typeof(Decimal), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("DesignOption", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Elevation", typeof(Double), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("ElevationName", typeof(String), 50, true));

                    dt.PrimaryKey = new DataColumn[] { dt.Columns["UserName"], dt.Columns["LevelId"] };

                    dsBaseline.Tables.Add(dt);
                }

                //FamilyInstance
                using (DataTable dt = new DataTable("FamilyInstance"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // FamilyInstance rows are keyed by UserName plus a string Id. InstanceId is a
                    // separate nullable Decimal outside the key.
                    dt.Columns.Add(DataHelper.newDataColumn("UserName", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("Id", typeof(String), 100, false));
                    // FamilyTypeId has the same type and number as FamilyType.Id, but no relation
                    // ties the two columns together.
                    dt.Columns.Add(DataHelper.newDataColumn("FamilyTypeId", typeof(String), 100, true));
                    dt.Columns.Add(DataHelper.newDataColumn("InstanceId", typeof(Decimal), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("PhaseCreated", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("PhaseDemolished", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Mark", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Comments", typeof(String), 255, true));
                    dt.Columns.Add(DataHelper.newDataColumn("DesignOption", typeof(String), 50, true));
                    // LevelId is Decimal here, while LevelInformation's LevelId key is a String.
                    dt.Columns.Add(DataHelper.newDataColumn("LevelId", typeof(Decimal), 0, true));

                    dt.PrimaryKey = new DataColumn[] { dt.Columns["UserName"], dt.Columns["Id"] };

                    dsBaseline.Tables.Add(dt);
                }

                //ParameterInformation
                using (DataTable dt = new DataTable("ParameterInformation"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // ParameterInformation holds parameter definitions without values. Values live
                    // in Component_Parameter, keyed by the same ParameterId.
                    dt.Columns.Add(DataHelper.newDataColumn("UserName", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("ParameterId", typeof(String), 100, false));
                    dt.Columns.Add(DataHelper.newDataColumn("ParameterName", typeof(String), 100, true));
                    dt.Columns.Add(DataHelper.newDataColumn("DisplayUnitType", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("ParameterGroup", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("ParameterDataType", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("IsShared", typeof(Boolean), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("IsEditable", typeof(Boolean), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Builtin", typeof(Boolean), 0, true));

                    // The key is UserName plus ParameterId, so each user can hold each parameter
                    // definition once.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["UserName"], dt.Columns["ParameterId"] };

                    dsBaseline.Tables.Add(dt);
                }

                //FamilyType
                using (DataTable dt = new DataTable("FamilyType"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // FamilyType is keyed by UserName plus a string Id. TypeId is an extra
                    // nullable Decimal, and FamilyId is created with 50, against 100 in
                    // FamilyInformation.
                    dt.Columns.Add(DataHelper.newDataColumn("UserName", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("Id", typeof(String), 100, false));
                    dt.Columns.Add(DataHelper.newDataColumn("FamilyId", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("TypeId", typeof(Decimal), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("TypeName", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("AssemblyCode", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("TypeComments", typeof(String), 255, true));
                    dt.Columns.Add(DataHelper.newDataColumn("TypeMark", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Cost", typeof(Double), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Description", typeof(String), 100, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Keynote", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Manufacturer", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Model", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("URL", typeof(String), 255, true));

                    // Two-part key: the same type Id may exist once per user.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["UserName"], dt.Columns["Id"] };

                    dsBaseline.Tables.Add(dt);
                }

                //BaselinePartInformation
                using (DataTable dt = new DataTable("BaselinePartInformation"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // BaselinePartInformation holds only an Id and a Description per user.
                    dt.Columns.Add(DataHelper.newDataColumn("UserName", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("Id", typeof(String), 100, false));
                    dt.Columns.Add(DataHelper.newDataColumn("Description", typeof(String), 100, true));

                    dt.PrimaryKey = new DataColumn[] { dt.Columns["UserName"], dt.Columns["Id"] };

                    dsBaseline.Tables.Add(dt);
                }

                //RoomInformation
                using (DataTable dt = new DataTable("RoomInformation"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // RoomInformation is keyed by UserName plus a string Id. RoomId is a separate
                    // nullable Decimal, and the remaining columns mirror _Space.
                    dt.Columns.Add(DataHelper.newDataColumn("UserName", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("Id", typeof(String), 100, false));
                    dt.Columns.Add(DataHelper.newDataColumn("RoomId", typeof(Decimal), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("RoomNumber", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("RoomName", typeof(String), 100, true));
                    dt.Columns.Add(DataHelper.newDataColumn("DesignOption", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Comments", typeof(String), 255, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Occupancy", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Department", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("BaseFinish", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("CeilingFinish", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("WallFinish", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("FloorFinish", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Occupant", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Phase", typeof(String), 50, true));
                    // LevelId is a Decimal here, against a String in _Space.
                    dt.Columns.Add(DataHelper.newDataColumn("LevelId", typeof(Decimal), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("UpperLimit", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("LimitOffset", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("BaseOffset", typeof(String), 50, true));

                    // The two-part key permits one row per room Id per user.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["UserName"], dt.Columns["Id"] };

                    dsBaseline.Tables.Add(dt);
                }

                //ComponentParameter
                using (DataTable dt = new DataTable("Component_Parameter"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // Component_Parameter stores only the value and IsShared for each
                    // component/parameter pair. The other descriptive parameter fields are in
                    // ParameterInformation.
                    dt.Columns.Add(DataHelper.newDataColumn("UserName", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("BaselineId", typeof(String), 100, false));
                    dt.Columns.Add(DataHelper.newDataColumn("ComponentId", typeof(String), 100, false));
                    dt.Columns.Add(DataHelper.newDataColumn("ParameterId", typeof(String), 100, false));
                    dt.Columns.Add(DataHelper.newDataColumn("ParameterValue", typeof(String), 255, true));
                    dt.Columns.Add(DataHelper.newDataColumn("IsShared", typeof(Boolean), 0, true));

                    // The four-part key allows one value per user, baseline, component and
                    // parameter. A repeat of the same four values throws ConstraintException.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["UserName"], dt.Columns["BaselineId"], dt.Columns["ComponentId"], dt.Columns["ParameterId"] };

                    dsBaseline.Tables.Add(dt);
                }

                //Material
                using (DataTable dt = new DataTable("MaterialInformation"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // MaterialInformation is keyed by UserName plus a string Id. MaterialId here
                    // is a nullable Decimal outside the key, unlike the string MaterialId of the
                    // per-baseline _Material table.
                    dt.Columns.Add(DataHelper.newDataColumn("UserName", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("Id", typeof(String), 100, false));
                    dt.Columns.Add(DataHelper.newDataColumn("MaterialId", typeof(Decimal), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("MaterialName", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Description", typeof(String), 100, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Comments", typeof(String), 255, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Manufacturer", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Model", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Cost", typeof(Double), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("URL", typeof(String), 255, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Keynote", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("Mark", typeof(String), 50, true));

                    // The key is two-part, so a material Id is unique per user but not per
                    // baseline.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["UserName"], dt.Columns["Id"] };

                    dsBaseline.Tables.Add(dt);
                }

                //FamilyInstance_Material
                using (DataTable dt = new DataTable("FamilyInstance_Material"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // FamilyInstance_Material links a family instance to a material within one
                    // baseline and carries the area, volume and width for that pair.
                    dt.Columns.Add(DataHelper.newDataColumn("UserName", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("BaselineId", typeof(String), 100, false));
                    dt.Columns.Add(DataHelper.newDataColumn("FamilyInstanceId", typeof(String), 100, false));
                    dt.Columns.Add(DataHelper.newDataColumn("MaterialId", typeof(String), 100, false));
                    // IdMaterial is a nullable Decimal beside the string MaterialId key column.
                    dt.Columns.Add(DataHelper.newDataColumn("IdMaterial", typeof(Decimal), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("MaterialArea", typeof(Double), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("MaterialVolume", typeof(Double), 0, true));
                    dt.Columns.Add(DataHelper.newDataColumn("MaterialWidth", typeof(Double), 0, true));

                    // The four-part key allows one measure row per user, baseline, instance and
                    // material.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["UserName"], dt.Columns["BaselineId"], dt.Columns["FamilyInstanceId"], dt.Columns["MaterialId"] };

                    dsBaseline.Tables.Add(dt);
                }

                //FamilyInformation
                using (DataTable dt = new DataTable("FamilyInformation"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // FamilyInformation is keyed by UserName plus FamilyId and holds the family
                    // name, category and subcategories.
                    dt.Columns.Add(DataHelper.newDataColumn("UserName", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("FamilyId", typeof(String), 100, false));
                    dt.Columns.Add(DataHelper.newDataColumn("FamilyName", typeof(String), 255, true));
                    dt.Columns.Add(DataHelper.newDataColumn("CategoryName", typeof(String), 50, true));
                    dt.Columns.Add(DataHelper.newDataColumn("SubCategories", typeof(String), 500, true));

                    dt.PrimaryKey = new DataColumn[] { dt.Columns["UserName"], dt.Columns["FamilyId"] };

                    dsBaseline.Tables.Add(dt);
                }

                //Baseline_Level, Baseline_Material, Baseline_RoomBoundary
                using (DataSet ds = CreateBaselineInfoDataset())
                {
                    // The temporary set gets the same locale as dsBaseline, so both use
                    // CurrentCulture for string comparison.
                    ds.Locale = CultureInfo.CurrentCulture;

                    // Copy is needed because a DataTable can belong to only one DataSet; adding
                    // the original would throw ArgumentException. The copy keeps columns, primary
                    // key and rows, which are none here. If the helper renamed a table, the
                    // indexer would return null and Copy would throw NullReferenceException.
                    dsBaseline.Tables.Add(ds.Tables["Baseline_Level"].Copy());
                    dsBaseline.Tables.Add(ds.Tables["Baseline_Material"].Copy());
                    // In dsBaseline the three tables come out in the order Level, Material,
                    // RoomBoundary, which differs from their order inside the helper.
                    dsBaseline.Tables.Add(ds.Tables["Baseline_RoomBoundary"].Copy());

                    // dsBaseline is returned from inside the inner block once all tables have been
                    // added.
                    return dsBaseline;
                }
            }
        }

        /// <summary>
        /// This is the only caller-facing source of the three per-baseline link tables used by
        /// CreateBaselineDataset, and that method is its only caller. Each table holds only key
        /// columns: UserName, BaselineId and one id, all passed the false flag.
        /// </summary>
        private static DataSet CreateBaselineInfoDataset()
        {
            using (DataSet dsBaselineInfor = new DataSet())
            {
                dsBaselineInfor.Locale = CultureInfo.CurrentCulture;

                using (DataTable dt = new DataTable("Baseline_RoomBoundary"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    // Each room-boundary row links a room to one element within one user's
                    // baseline. RoomId and ElementId are created with 50 here.
                    dt.Columns.Add(DataHelper.newDataColumn("UserName", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("BaselineId", typeof(String), 100, false));
                    dt.Columns.Add(DataHelper.newDataColumn("RoomId", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("ElementId", typeof(String), 50, false));

                    // The four-part key lets a room have many boundary elements and an element
                    // bound many rooms, but each combination only once.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["UserName"], dt.Columns["BaselineId"], dt.Columns["RoomId"], dt.Columns["ElementId"] };

                    dsBaselineInfor.Tables.Add(dt);
                }

                using (DataTable dt = new DataTable("Baseline_Level"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    dt.Columns.Add(DataHelper.newDataColumn("UserName", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("BaselineId", typeof(String), 100, false));
                    // Baseline_Level records which levels belong to each baseline. LevelId is a
                    // String, like LevelInformation's key.
                    dt.Columns.Add(DataHelper.newDataColumn("LevelId", typeof(String), 100, false));

                    // A level can appear in many baselines, but only once in each for a given
                    // user.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["UserName"], dt.Columns["BaselineId"], dt.Columns["LevelId"] };

                    dsBaselineInfor.Tables.Add(dt);
                }

                using (DataTable dt = new DataTable("Baseline_Material"))
                {
                    dt.Locale = CultureInfo.CurrentCulture;

                    dt.Columns.Add(DataHelper.newDataColumn("UserName", typeof(String), 50, false));
                    dt.Columns.Add(DataHelper.newDataColumn("BaselineId", typeof(String), 100, false));
                    // Baseline_Material records which materials each baseline uses. MaterialId is
                    // a String, unlike MaterialInformation's Decimal MaterialId column.
                    dt.Columns.Add(DataHelper.newDataColumn("MaterialId", typeof(String), 100, false));

                    // The key allows each material once per user and baseline.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["UserName"], dt.Columns["BaselineId"], dt.Columns["MaterialId"] };

                    dsBaselineInfor.Tables.Add(dt);
                }

                // The set is returned with three empty tables. Its caller only copies them by
                // name.
                return dsBaselineInfor;
            }
        }
    }
}
