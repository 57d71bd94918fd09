/*
 * Loads parametric family definitions for catalogue parts from the R188 family tables and builds
 * ComponentPartFamily objects with their parameter links and nested families.
 * GetFamilyForComponentPart is the main path. It selects candidate families by the part's subtype
 * and node implementation codes, or by a given family id. It then may swap a candidate for an
 * override family that matches a display parameter, adds default connector parameter links, and
 * attaches nested families and nested fitting families. Five SELECT queries are built once and
 * cached in fields, and their getters clear the old filters and sort fields, so each caller adds
 * its own and renders the query before the same getter is used again. Parameter link lists are
 * cached under a key built from their rendered SQL.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;
using System.Linq;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Controller for katalog, parametrische class families
    /// </summary>
    public class ComponentPartFamilyController : Controller
    {
        /// <summary>
        /// Connection used to create and execute every command in this controller; taken from the
        /// default connection in the constructor.
        /// </summary>
        private IDatabaseConnection m_database = null;
        private Cache m_cache = null;
        /// <summary>
        /// Renders the cached SqlQuery objects to SQL text before each command is created.
        /// </summary>
        private IQueryBuilder m_queryBuilder = null;
        /// <summary>
        /// Lazily built query templates; each getter below creates its query once and then hands
        /// back the same object with its Wheres and OrderByFields emptied, so filters from one call
        /// never carry into the next.
        /// </summary>
        private SqlQuery m_componentFamilyQuery;
        private SqlQuery m_parameterMappingQuery;
        private SqlQuery m_nestedFamilyQuery;
        private SqlQuery m_overrideFamilyQuery;
        private SqlQuery m_nestedFittingFamilyQuery;

        /// <summary>
        /// Constructor
        /// </summary>
        public ComponentPartFamilyController()
        {
            // The query builder and cache are read once here, so a controller keeps using the
            // connection that was the default when it was created.
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;
            m_cache = base.Cache;
        }

        /// <summary>
        /// Read all families
        /// </summary>
        protected override bool ReadAll
        {
            // Reports false whatever is assigned, because the setter ignores its value.
            get { return false; }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Query for properties of component part families
        /// </summary>
        protected SqlQuery ComponentFamilyQuery
        {
            get
            {
                // Only the filter and sort lists are reset on reuse; the selected fields and joins
                // stay, and Distinct keeps whatever the last caller set.
                if (m_componentFamilyQuery != null)
                {
                    m_componentFamilyQuery.Wheres.Clear();
                    m_componentFamilyQuery.OrderByFields.Clear();
                    return m_componentFamilyQuery;
                }

                // build the query to populate the component object (SELECT)
                m_componentFamilyQuery = new SqlQuery(QueryType.SELECT, "R188_PARAMETRICFAMILIES");
                // The family columns come from R188_PARAMETRICFAMILIES, the table this query
                // selects from.
                AddR188_Fields(m_componentFamilyQuery);
                // These three joins link families to C005_ONDERDELEN rows and through them to the
                // C004 and C022 code tables, so callers can filter on subtype and node
                // implementation codes; several C005 rows can point at one family, which is why
                // callers set Distinct.
                m_componentFamilyQuery.Joins.Add(new Join(
                    new Field("C005_ONDERDELEN", "R188_ID"),
                    new Field("R188_PARAMETRICFAMILIES", "R188_ID")));
                m_componentFamilyQuery.Joins.Add(new Join(
                    new Field("C004_KNOOPUITVOERINGEN", "C004_ID"),
                    new Field("C005_ONDERDELEN", "C004_ID")));
                m_componentFamilyQuery.Joins.Add(new Join(
                    new Field("C022_SUBTYPE", "C022_ID"),
                    new Field("C005_ONDERDELEN", "C022_ID")));

                return m_componentFamilyQuery;
            }
        }

        /// <summary>
        /// Adds the eight R188_PARAMETRICFAMILIES columns that CreateComponentPartFamily,
        /// CreateNestedFamily and CreateNestedFittingFamily read by name, so any query fed to those
        /// methods must include them.
        /// </summary>
        private void AddR188_Fields(SqlQuery sqlQuery)
        {
            // A null query is ignored instead of throwing.
            if(sqlQuery == null)
            {
                return;
            }
            sqlQuery.Fields.Add(new Field("R188_PARAMETRICFAMILIES", "R188_ID"));
            sqlQuery.Fields.Add(new Field("R188_PARAMETRICFAMILIES", "R188_CODE"));
            sqlQuery.Fields.Add(new Field("R188_PARAMETRICFAMILIES", "R188_FAMILYNAME"));
            sqlQuery.Fields.Add(new Field("R188_PARAMETRICFAMILIES", "R188_PATH"));
            sqlQuery.Fields.Add(new Field("R188_PARAMETRICFAMILIES", "R188_ROTATEXYZ"));
            sqlQuery.Fields.Add(new Field("R188_PARAMETRICFAMILIES", "R188_FILTER_DPCODE"));
            sqlQuery.Fields.Add(new Field("R188_PARAMETRICFAMILIES", "R188_FILTER_DPVALUE"));
            sqlQuery.Fields.Add(new Field("R188_PARAMETRICFAMILIES", "R188_TYPESYNTAX"));
        }

        /// <summary>
        /// Query for properties of parameter links of component part families
        /// </summary>
        protected SqlQuery ParameterMappingQuery
        {
            get
            {
                if (m_parameterMappingQuery != null)
                {
                    m_parameterMappingQuery.Wheres.Clear();
                    m_parameterMappingQuery.OrderByFields.Clear();
                    return m_parameterMappingQuery;
                }

                // build the query to populate the component object (SELECT)
                m_parameterMappingQuery = new SqlQuery(QueryType.SELECT, "R189_FAMILYPARAMETERS");
                // Selects the five R189 columns that CreateParameterLink reads by name.
                m_parameterMappingQuery.Fields.Add(new Field("R189_FAMILYPARAMETERS", "R189_CODE"));
                m_parameterMappingQuery.Fields.Add(new Field("R189_FAMILYPARAMETERS", "R189_NAAM"));
                m_parameterMappingQuery.Fields.Add(new Field("R189_FAMILYPARAMETERS", "R189_PARAMETERTYPE"));
                m_parameterMappingQuery.Fields.Add(new Field("R189_FAMILYPARAMETERS", "R189_FORMULA"));
                m_parameterMappingQuery.Fields.Add(new Field("R189_FAMILYPARAMETERS", "R189_WAARDENUM"));
                // Joins R189 through the R191 mapping table to R188, so GetParameterLinksForFamily
                // can filter either on R191's family id or on R188's family code.
                m_parameterMappingQuery.Joins.Add(new Join(
                    new Field("R191_PARAMETERMAPPING", "R189_ID"),
                    new Field("R189_FAMILYPARAMETERS", "R189_ID")));
                m_parameterMappingQuery.Joins.Add(new Join(
                    new Field("R188_PARAMETRICFAMILIES", "R188_ID"),
                    new Field("R191_PARAMETERMAPPING", "R188_ID")));
                return m_parameterMappingQuery;
            }
        }

        /// <summary>
        /// Query for properties of nested components of this component part family
        /// </summary>
        protected SqlQuery NestedFamilyQuery
        {
            get
            {
                if (m_nestedFamilyQuery != null)
                {
                    m_nestedFamilyQuery.Wheres.Clear();
                    m_nestedFamilyQuery.OrderByFields.Clear();
                    return m_nestedFamilyQuery;
                }

                // build the query to populate the component object (SELECT)
                m_nestedFamilyQuery = new SqlQuery(QueryType.SELECT, "R196_NESTEDFAMILIES");
                // R188_ID_MAIN is the parent family that GetNestedFamilies filters on; the filter
                // code and value columns decide whether a row applies to a given part.
                m_nestedFamilyQuery.Fields.Add(new Field("R196_NESTEDFAMILIES", "R188_ID_MAIN"));
                m_nestedFamilyQuery.Fields.Add(new Field("R196_NESTEDFAMILIES", "R196_POSNR"));
                m_nestedFamilyQuery.Fields.Add(new Field("R196_NESTEDFAMILIES", "R196_FILTER_DPCODE"));
                m_nestedFamilyQuery.Fields.Add(new Field("R196_NESTEDFAMILIES", "R196_FILTER_DPVALUE"));
                AddR188_Fields(m_nestedFamilyQuery);
                // The join is on R188_ID_NESTED, so the R188 columns added above describe the
                // nested family, not the parent named in R188_ID_MAIN.
                m_nestedFamilyQuery.Joins.Add(new Join(
                    new Field("R188_PARAMETRICFAMILIES", "R188_ID"),
                    new Field("R196_NESTEDFAMILIES", "R188_ID_NESTED")));
                return m_nestedFamilyQuery;
            }
        }

        /// <summary>
        /// Query for properties of nested fitting in components
        /// </summary>
        protected SqlQuery NestedFittingFamilyQuery
        {
            get
            {
                if (m_nestedFittingFamilyQuery != null)
                {
                    m_nestedFittingFamilyQuery.Wheres.Clear();
                    m_nestedFittingFamilyQuery.OrderByFields.Clear();
                    return m_nestedFittingFamilyQuery;
                }

                // build the query to populate the component object (SELECT)
                m_nestedFittingFamilyQuery = new SqlQuery(QueryType.SELECT, "R210_GENESTEHULPSTUKKEN");
                // C005_ID is the parent component part that GetNestedFittingFamilies filters on,
                // and C005_ID_NESTED is the component part that GetFamilyForComponentPart later
                // loads for the nested fitting.
                m_nestedFittingFamilyQuery.Fields.Add(new Field("R210_GENESTEHULPSTUKKEN", "C005_ID"));
                m_nestedFittingFamilyQuery.Fields.Add(new Field("R210_GENESTEHULPSTUKKEN", "R210_POSNR"));
                m_nestedFittingFamilyQuery.Fields.Add(new Field("R210_GENESTEHULPSTUKKEN", "C005_ID_NESTED"));
                m_nestedFittingFamilyQuery.Fields.Add(new Field("R210_GENESTEHULPSTUKKEN", "R188_ID_NESTED"));
                AddR188_Fields(m_nestedFittingFamilyQuery);
                // Joined on R188_ID_NESTED, so the R188 columns describe the nested fitting's
                // family.
                m_nestedFittingFamilyQuery.Joins.Add(new Join(
                    new Field("R188_PARAMETRICFAMILIES", "R188_ID"),
                    new Field("R210_GENESTEHULPSTUKKEN", "R188_ID_NESTED")));
                return m_nestedFittingFamilyQuery;
            }
        }

        /// <summary>
        /// Query for properties of overriden family in components
        /// </summary>
        protected SqlQuery OverrideFamilyQuery
        {
            get
            {
                if (m_overrideFamilyQuery != null)
                {
                    m_overrideFamilyQuery.Wheres.Clear();
                    m_overrideFamilyQuery.OrderByFields.Clear();
                    return m_overrideFamilyQuery;
                }

                // build the query to populate the component object (SELECT)
                m_overrideFamilyQuery = new SqlQuery(QueryType.SELECT, "R197_FAMILYOVERRIDE");
                // The two R197 id columns are aliased so that R188_ID in the result means the
                // override family, and the original family id is kept as R188_ID_ORG.
                m_overrideFamilyQuery.Fields.Add(new Field("R197_FAMILYOVERRIDE", "R188_ID", "R188_ID_ORG"));
                m_overrideFamilyQuery.Fields.Add(new Field("R197_FAMILYOVERRIDE", "R188_OVERRIDE_ID", "R188_ID"));
                m_overrideFamilyQuery.Fields.Add(new Field("R197_FAMILYOVERRIDE", "R197_GROUPNR"));
                m_overrideFamilyQuery.Fields.Add(new Field("R197_FAMILYOVERRIDE", "R197_DPCODE"));
                m_overrideFamilyQuery.Fields.Add(new Field("R197_FAMILYOVERRIDE", "R197_DPVALUE"));
                // AddR188_Fields also selects R188_PARAMETRICFAMILIES.R188_ID; because of the join
                // below it has the same value as the aliased R188_OVERRIDE_ID, so reading
                // "R188_ID" gives the override family's id either way.
                AddR188_Fields(m_overrideFamilyQuery);
                // Joining on R188_OVERRIDE_ID makes the R188 columns describe the replacement
                // family, while the caller's filter on R197's R188_ID picks the family being
                // replaced.
                m_overrideFamilyQuery.Joins.Add(new Join(
                    new Field("R188_PARAMETRICFAMILIES", "R188_ID"),
                    new Field("R197_FAMILYOVERRIDE", "R188_OVERRIDE_ID")));
                return m_overrideFamilyQuery;
            }
        }

        /// <summary>
        /// Get the component part family for a component part
        /// </summary>
        /// <param name="part">The component part</param>
        /// <returns>Component part family</returns>
        public ComponentPartFamily GetFamilyForComponentPart(Part part)
        {
            // Passing 0 selects families by the part's subtype and node implementation codes, and
            // lets nested fitting families be added as well.
            return GetFamilyForComponentPart(part, 0);
        }

        /// <summary>
        /// Get the component part family for a component part
        /// </summary>
        /// <param name="part">The component part</param>
        /// <param name="r188_ID">family id</param>
        /// <returns>Component part family</returns>
        public ComponentPartFamily GetFamilyForComponentPart(Part part, int r188_ID)
        {
            // Stays null, and is returned as null, when the part lacks a subtype or node
            // implementation, or when the query finds no rows.
            ComponentPartFamily componentPartFamily = null;
            if (part == null || part.SubType == null || part.NodeImplementation == null)
            {
                return componentPartFamily; // no parent, no family
            }

            try
            {
                // These codes are the filter values when no family id is given.
                string subType = part.SubType.Code;
                string nodeImplementation = part.NodeImplementation.Code;

                // get the display parameters for the configuration properties
                DisplayParameterCollection displayParameters = part.GetDisplayParameters();

                part.GetConnectors();

                // select the component part families accoring to the part
                SqlQuery partFamilyQuery = ComponentFamilyQuery;
                // With an id of 0 both code filters are applied together; with a non-zero id only
                // the id filter is used and the part's codes are ignored.
                if (r188_ID.Equals(0))
                {
                    partFamilyQuery.Wheres.Add(new Where(
                        new Field("C022_SUBTYPE", "C022_CODE", FieldType.VALUE, subType),
                        Operator.EQUAL,
                        true));
                    partFamilyQuery.Wheres.Add(new Where(
                        new Field("C004_KNOOPUITVOERINGEN", "C004_CODE", FieldType.VALUE, nodeImplementation),
                        Operator.EQUAL,
                        true));
                }
                else
                {
                    // when an r188_ID is given, just get that
                    partFamilyQuery.Wheres.Add(new Where(
                        new Field("R188_PARAMETRICFAMILIES", "R188_ID", FieldType.PARAMETER, r188_ID.ToString()),
                        Operator.EQUAL,
                        true));
                }

                // The family rows are sorted on R188_FILTER_DPCODE, and since the loop below may
                // stop at the first accepted row, this order decides which candidate is tried
                // first.
                partFamilyQuery.OrderByFields.Add(new OrderByField(
                    false,
                    0,
                    new Field("R188_PARAMETRICFAMILIES", "R188_FILTER_DPCODE")));
                // Distinct removes repeat family rows produced by the C005 join when several
                // component parts share one family.
                partFamilyQuery.Distinct = true;

                // Rendered right away, because the nested-family and parameter-link calls in the
                // loop reuse other cached query objects.
                String cpfQueryString = m_queryBuilder.RenderSql(partFamilyQuery);

                if (componentPartFamily == null)
                {
                    // The command is disposed as soon as the reader is opened; the reader is read
                    // and closed later.
                    DbCommand cpfCommand = m_database.CreateCommand(cpfQueryString);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(cpfCommand);
                    cpfCommand.Dispose();

                    if (dataReader.HasRows)
                    {
                        // Becomes true only when an override matches or when a family has no
                        // override rows; while it is false the loop moves on to the next candidate
                        // row.
                        bool isFamilyFound = false;
                        while (dataReader.Read() && !isFamilyFound)
                        {
                            // CreateComponentPartFamily returns a new object or throws, so the
                            // family is non-null here and its parameter links are already loaded
                            // from the database.
                            componentPartFamily = CreateComponentPartFamily(dataReader);
                            // Without display parameters there is nothing to compare overrides
                            // against, so isFamilyFound is never set and every candidate row is
                            // processed, with the last row's family being the one returned.
                            if (componentPartFamily != null &&
                                displayParameters != null && displayParameters.Count > 0)
                            {
                                // check if the family can be overridden
                                SqlQuery overrideFamilyQuery = OverrideFamilyQuery;
                                // Filters R197 on the original family id; for example candidate
                                // family 12 brings back every override row whose R188_ID is 12.
                                overrideFamilyQuery.Wheres.Add(new Where(
                                    new Field("R197_FAMILYOVERRIDE", "R188_ID", FieldType.PARAMETER, componentPartFamily.Id.ToString()),
                                    Operator.EQUAL,
                                    true));

                                overrideFamilyQuery.Distinct = true;

                                String overrideFamilyQueryString = m_queryBuilder.RenderSql(overrideFamilyQuery);

                                DbCommand overrideFamilyCommand = m_database.CreateCommand(overrideFamilyQueryString);
                                DbDataReaderHelper overrideFamilydataReader =
                                    m_database.ExecuteReader(overrideFamilyCommand);
                                overrideFamilyCommand.Dispose();
                                // When override rows exist but none match, isFamilyFound stays
                                // false and the outer loop goes on with the next candidate, and
                                // the candidate family itself is kept in componentPartFamily.
                                if (overrideFamilydataReader.HasRows)
                                {
                                    while (overrideFamilydataReader.Read() && !isFamilyFound)
                                    {
                                        ComponentPartFamily overrideFamily =
                                            CreateComponentPartFamily(overrideFamilydataReader);
                                        // An override row applies only when its R197_DPCODE is
                                        // non-empty and names a display parameter that the part
                                        // has.
                                        string filterDpCode = overrideFamilydataReader.GetString("R197_DPCODE");
                                        if (!string.IsNullOrEmpty(filterDpCode) && displayParameters.Contains(filterDpCode))
                                        {
                                            string filterDpValue = overrideFamilydataReader.GetString("R197_DPVALUE");
                                            // Compares the display parameter value as text; for
                                            // example a DPCODE row with DPVALUE "2" matches only
                                            // when that parameter's value formats to exactly "2".
                                            if (displayParameters[filterDpCode].GetValue().ToString().Equals(filterDpValue))
                                            {
                                                componentPartFamily = overrideFamily;
                                                isFamilyFound = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A family with no override rows is accepted as is.
                                    isFamilyFound = true;
                                }
                                // Closed before the nested queries below open new readers.
                                overrideFamilydataReader.Close();
                            }

                            // add a parameter link for something special like a bend
                            AddDefaultConnectorParamLinks(componentPartFamily, part);

                            // get the nested families
                            componentPartFamily.NestedFamilyPartCollection = GetNestedFamilies(part, componentPartFamily);

                            // Nested fitting families are only added when searching by part codes;
                            // a call with an explicit family id skips them.
                            if (r188_ID.Equals(0))
                            {
                                // GetNestedFittingFamilies looks up R210 rows by the part's
                                // ComponentPart_Id, so these depend on the part, not on the chosen
                                // family.
                                NestedFamilyPartCollection nestedFamilies =
                                    GetNestedFittingFamilies(part, componentPartFamily);
                                // look nested family by default catalog
                                if (nestedFamilies != null && nestedFamilies.Count > 0)
                                {
                                    // A single controller pair serves every nested fitting in this
                                    // loop.
                                    ComponentPartController controller = new ComponentPartController();
                                    PartController partController = new PartController();
                                    // read the component part for this nested family
                                    foreach (NestedFamilyPart nestedFamilyPart in nestedFamilies)
                                    {
                                        // A ComponentPartID of 0 means no nested component part to
                                        // look up, and such an entry gets no PartSample but is
                                        // still merged into the family below.
                                        if (nestedFamilyPart.ComponentPartID != 0)
                                        {
                                            ComponentPart nComponentPart =
                                                controller.GetComponentPart(nestedFamilyPart.ComponentPartID);
                                            if (nComponentPart != null)
                                            {
                                                // get the dimensions from the parent part, which width = diameter
                                                ShapeDimension dimension = part.GetConnector(part.GetFirstUsedPort()).Dimension;

                                                // The nested part search is limited to the node
                                                // implementation of the nested component part.
                                                NodeImplementationCollection nodeImpls = new NodeImplementationCollection();
                                                nodeImpls.Add(nComponentPart.NodeImplementation);

                                                double dWAngle = 0;// begintarwaarde
                                                // When the subtype's parent code is "B" the angle 45
                                                // is passed to the search, otherwise 0.
                                                if (nComponentPart.SubType.Parent.Code.Equals("B"))
                                                {
                                                    dWAngle = 45;
                                                }

                                                // get the nested part
                                                PartCollection nestedparts = partController.GetParts(
                                                    1, // a component part always has only 1 port
                                                    dimension.Diameter,
                                                    dimension.Width,
                                                    dimension.Height,
                                                    null,
                                                    dimension.GetShape(),
                                                    dWAngle,
                                                    nComponentPart.SubType.Parent,
                                                    null,
                                                    nComponentPart.NodeImplementation.PartFamily,
                                                    false,
                                                    part.Manufacturer,
                                                    nodeImpls,
                                                    nComponentPart.SubType,
                                                    part.PressureIncrement);
                                                // Only the first part found is used as the sample,
                                                // and a nested fitting with no matching parts keeps
                                                // a null PartSample.
                                                if (nestedparts != null && nestedparts.Count > 0)
                                                {
                                                    // add the first as sample and fill it with computable values
                                                    nestedFamilyPart.PartSample =
                                                        nestedparts.First().CloneValues();
                                                    partController.AddDisplayParameters(nestedFamilyPart.PartSample);
                                                    // The sample is given display parameters and the
                                                    // family of this nested entry before its connection
                                                    // method families are computed from it.
                                                    partController.AddComponentPartFamily(nestedFamilyPart.PartSample,nestedFamilyPart.Id);
                                                    nestedFamilyPart.ConnectionMethodFamilies =
                                                        nestedFamilyPart.GetConnectionMethodFamilies(nestedFamilyPart.PartSample);
                                                }
                                            }
                                        }
                                    }
                                    // add the lookup family nested parts to the default catalogue
                                    if (componentPartFamily.NestedFamilyPartCollection == null)
                                    {
                                        // there was no nested family collection, just add them all
                                        componentPartFamily.NestedFamilyPartCollection = nestedFamilies;
                                    }
                                    else
                                    {
                                        // just add the new ones
                                        foreach (NestedFamilyPart item in nestedFamilies)
                                        {
                                            // Appended without a duplicate check, so a family
                                            // already in the nested collection can appear twice.
                                            componentPartFamily.NestedFamilyPartCollection.Add(item);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The main reader is closed only after all rows and nested lookups have been
                    // handled.
                    dataReader.Close();
                }
            }
            catch (Exception exc)
            {
                // Any failure, including one already wrapped by a helper, is rethrown as a
                // TechnicsException whose message carries the full text of the caught exception.
                throw new TechnicsException(exc.ToString());
            }

            // Returns the accepted family, or, when no row was accepted, the family built from the
            // last row read.
            return componentPartFamily;
        }

        /// <summary>
        /// Get the component part family for r188_ID
        /// </summary>
        /// <param name="r188_ID">family id</param>
        /// <returns>Component part family</returns>
        public ComponentPartFamily GetFamilyForFamilyID(int r188_ID)
        {
            ComponentPartFamily componentPartFamily = null;
            // Id 0 is treated as "no family" and returns null without a query.
            if (r188_ID == 0)
            {
                return componentPartFamily; 
            }

            try
            {
                // select the component part families accoring to the id
                SqlQuery partFamilyQuery = ComponentFamilyQuery;
                // Looks up one family by id, without the part filters, overrides, default
                // connector links or nested families that GetFamilyForComponentPart adds.
                partFamilyQuery.Wheres.Add(new Where(
                    new Field("R188_PARAMETRICFAMILIES", "R188_ID", FieldType.PARAMETER, r188_ID.ToString()),
                    Operator.EQUAL,
                    true));

                partFamilyQuery.OrderByFields.Add(new OrderByField(
                    false,
                    0,
                    new Field("R188_PARAMETRICFAMILIES", "R188_FILTER_DPCODE")));
                partFamilyQuery.Distinct = true;

                String cpfQueryString = m_queryBuilder.RenderSql(partFamilyQuery);

                if (componentPartFamily == null)
                {
                    DbCommand cpfCommand = m_database.CreateCommand(cpfQueryString);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(cpfCommand);
                    cpfCommand.Dispose();

                    if (dataReader.HasRows)
                    {
                        bool isFamilyFound = false;
                        while (dataReader.Read() && !isFamilyFound)
                        {
                            componentPartFamily = CreateComponentPartFamily(dataReader);
                            // CreateComponentPartFamily does not return null, so the first row
                            // ends the loop and the first family in R188_FILTER_DPCODE order is
                            // returned.
                            if (componentPartFamily != null)
                            {
                                isFamilyFound = true;
                            }
                        }
                    }
                    dataReader.Close();
                }
            }
            catch (Exception exc)
            {
                throw new TechnicsException(exc.ToString());
            }

            return componentPartFamily;
        }

        /// <summary>
        /// Add some default links that are needed 
        /// with connectors for computations
        /// </summary>
        /// <param name="componentPartFamily"></param>
        /// <param name="part"></param>
        private void AddDefaultConnectorParamLinks(ComponentPartFamily componentPartFamily, Part part)
        {
            // Nothing is added when either argument is null.
            if (componentPartFamily == null || part == null)
            {
                return;
            }

            // Ensures a collection exists so the links below can be added even when the database
            // gave the family none.
            if (componentPartFamily.ParameterLinkCollection == null)
            {
                componentPartFamily.ParameterLinkCollection = new ParameterLinkCollection();
            }

            // is this an angular part (e.g. bend, wye or tee)?
            if (part.Domain != null && part.Domain.Code.Equals(Domain.Hulpstuk.Code) &&
                part.Angle > 0)
            {
                // The "HOEK" link is added only for parts whose domain code equals
                // Domain.Hulpstuk's code and whose angle is greater than zero.
                AddParameterLink(componentPartFamily.ParameterLinkCollection,
                    "HOEK", "hoek", "HK",
                    RvtParameterType.doubleValue);
            }

            // is this an bend with radius?
            if (part.Type.Code.Equals("B"))
            {
                // This check reads part.Type.Code directly, so it expects the part to have a Type.
                AddParameterLink(componentPartFamily.ParameterLinkCollection,
                    "ELBOW_RADIUS", "hulpstuk pipe_radius", "ELBOW_RADIUS",
                    RvtParameterType.doubleValue);
            }

            // we don't start radiators with connectors
            if (part is Radiator || part.Type.Code == PartType.Radiator.Code)
            {
                // Radiators keep the HOEK and ELBOW_RADIUS links from above but get no
                // per-connector links.
                return;
            }

            // add some default default connector params
            ConnectorCollection connectors = part.GetConnectors();
            // Each connector adds up to nine links whose names carry a port number;
            // AddParameterLink skips names already present, so links loaded from R189 win over
            // these defaults and repeat calls add nothing new.
            foreach (Connector connector in connectors)
            {
                // paramPort picks the number used in the formulas and connPort the number used in
                // the link names; they differ only in the TEE and AIRVENT cases below.
                int paramPort = connector.Port;
                int connPort = connector.Port;
                // For a TEE on port 2 the names start "con 2_" but the formulas use port 3, e.g.
                // "HALF_D3"; for an AIRVENT whose connector is on port 2 and whose first used port
                // is at least 2, names use "con 1_" while formulas still use port 2.
                if (part.Type != null && part.Type.Code.Equals("T"))
                {
                    // for TEE's we switch port 2 and 3
                    if (paramPort.Equals(2))
                    {
                        paramPort = 3;
                    }
                    else if (paramPort.Equals(3))
                    {
                        paramPort = 2;
                    }
                }
                else if (part.Type != null &&
                    part.Type.Code.Equals(PartType.AirVent.Code) &&
                    connPort.Equals(2) &&
                    part.GetFirstUsedPort() >= connPort)
                {
                    // for AIRVENT's  port 2 is connection of airventpipe
                    connPort = 1;
                }

                // Connectors whose connection method has a code and is marked dummy, control or
                // supporting get no links.
                if (connector.ConnectionMethod != null && !string.IsNullOrEmpty(connector.ConnectionMethod.Code) &&
                    (connector.ConnectionMethod.Dummy ||
                     connector.ConnectionMethod.IsControl ||
                     connector.ConnectionMethod.Supporting))
                {
                    continue;
                }
                // Connectors with an actuator other than None or Unknown get no links.
                if (connector.Actuator != ActuatorType.None && connector.Actuator != ActuatorType.Unknown)
                {
                    continue;
                }
                // For port 1 this gives "con 1_", which prefixes every link code and name below.
                string keyData = String.Format("con {0}_", connPort);

                // ducts and cable trays get their own connector parameters
                bool isDuct = componentPartFamily.Path.Contains("Duct") ||
                    componentPartFamily.Path.Contains("Cable Tray") ||
                    componentPartFamily.Name.StartsWith("57_", StringComparison.InvariantCultureIgnoreCase) ||
                    componentPartFamily.Name.StartsWith("NLRS_57_", StringComparison.CurrentCultureIgnoreCase) ||
                    componentPartFamily.Name.StartsWith("NLRS_61_", StringComparison.CurrentCultureIgnoreCase) ||
                    componentPartFamily.Code.IndexOf("LUKA", StringComparison.InvariantCultureIgnoreCase) > -1 ||
                    componentPartFamily.Name.IndexOf("LUKA", StringComparison.InvariantCultureIgnoreCase) > -1;
                // Every condition that makes a family a cable tray also makes it a duct, so cable
                // trays take the duct branches below as well.
                bool isCableTray = componentPartFamily.Path.Contains("Cable Tray") ||
                    componentPartFamily.Name.StartsWith("NLRS_61_", StringComparison.CurrentCultureIgnoreCase);
                // Plain pipe-like families get radius, nominal, outer and inner diameter links,
                // e.g. port 2 gives "con 2_DN" with formula "D2".
                if (!isDuct && !isCableTray)
                {
                    AddParameterLink(componentPartFamily.ParameterLinkCollection,
                        keyData + "RN", keyData + "RN", string.Format("HALF_D{0}", paramPort),
                        RvtParameterType.doubleValue);
                    AddParameterLink(componentPartFamily.ParameterLinkCollection,
                        keyData + "DN", keyData + "DN", string.Format("D{0}", paramPort),
                        RvtParameterType.doubleValue);
                    AddParameterLink(componentPartFamily.ParameterLinkCollection,
                        keyData + "DO", keyData + "DO", string.Format("DU{0}", paramPort),
                        RvtParameterType.doubleValue);
                    AddParameterLink(componentPartFamily.ParameterLinkCollection,
                        keyData + "DI", keyData + "DI", string.Format("DI{0}", paramPort),
                        RvtParameterType.doubleValue);
                }
                else if(connector.Shape.Value == Shape.RoundValue)
                {
                    // Round duct connectors link only radius and diameter, with names ending in
                    // "_Duct" while the codes end in "_DUCT".
                    AddParameterLink(componentPartFamily.ParameterLinkCollection,
                        keyData + "RN_DUCT", keyData + "RN_Duct", string.Format("HALF_D{0}", paramPort), /* in the famiy keyData + "RN_Duct" */
                        RvtParameterType.doubleValue);
                    AddParameterLink(componentPartFamily.ParameterLinkCollection,
                        keyData + "DN_DUCT", keyData + "DN_Duct", string.Format("D{0}", paramPort), /* in the famiy keyData + "DN_Duct" */
                        RvtParameterType.doubleValue);
                }
                else
                {
                    // Any connector that is not round is linked by width and height, using the "B"
                    // and "H" formulas.
                    AddParameterLink(componentPartFamily.ParameterLinkCollection,
                        keyData + "WN_DUCT", keyData + "WN_Duct", string.Format("B{0}", paramPort), /* in the famiy keyData + "WN_Duct" */
                        RvtParameterType.doubleValue);
                    AddParameterLink(componentPartFamily.ParameterLinkCollection,
                        keyData + "HN_DUCT", keyData + "HN_Duct", string.Format("H{0}", paramPort), /* in the famiy keyData + "HN_Duct" */
                        RvtParameterType.doubleValue);
                    if (isCableTray)
                    {
                        // Cable trays also get width and height links under "_Cable Tray" names,
                        // using the same formulas as the duct ones.
                        AddParameterLink(componentPartFamily.ParameterLinkCollection,
                            keyData + "WN_CABLETRAY", keyData + "WN_Cable Tray", string.Format("B{0}", paramPort), /* in the famiy keyData + "WN_Cable Tray" */
                            RvtParameterType.doubleValue);
                        AddParameterLink(componentPartFamily.ParameterLinkCollection,
                            keyData + "HN_CABLETRAY", keyData + "HN_Cable Tray", string.Format("H{0}", paramPort), /* in the family keyData + "HN_Cable Tray" */
                            RvtParameterType.doubleValue);
                    }
                }
                // These four links are added for every connector that was not skipped above,
                // whatever its shape or family kind.
                AddParameterLink(componentPartFamily.ParameterLinkCollection,
                    keyData + "L", keyData + "L", string.Format("ZM{0}", paramPort),
                    RvtParameterType.doubleValue);
                AddParameterLink(componentPartFamily.ParameterLinkCollection,
                    keyData + "LI", keyData + "Li", string.Format("ZM{0}_PLUS_SL{0}", paramPort),
                    RvtParameterType.doubleValue);
                // This link alone has the elementId type, and its formula has the port number
                // between percent signs, e.g. "%CONNECTION%%1%" for port 1.
                AddParameterLink(componentPartFamily.ParameterLinkCollection,
                    keyData + "MECH", keyData + "mechanical", string.Format("%CONNECTION%%{0}%", paramPort),
                    RvtParameterType.elementId);
                AddParameterLink(componentPartFamily.ParameterLinkCollection,
                    keyData + "IM", keyData + "im", string.Format("IM{0}", paramPort),
                    RvtParameterType.doubleValue);
            }
        } // AddDefaultConnectorParamLinks

        /// <summary>
        /// Get the nested fittings families for the component part family
        /// </summary>
        /// <param name="part"></param>
        /// <param name="componentPartFamily"></param>
        /// <returns></returns>
        public NestedFamilyPartCollection GetNestedFittingFamilies(Part part, ComponentPartFamily componentPartFamily)
        {
            NestedFamilyPartCollection nestedFamilyCollection = null;
            // Returns null for a null part or family, and also when no R210 rows exist.
            if (part == null || componentPartFamily == null)
            {
                return nestedFamilyCollection; // no part, no family
            }

            try
            {
                // select the component part families accoring to the part
                SqlQuery nestedFittingFamilyQuery = NestedFittingFamilyQuery;
                // Filters on the part's component part id; the family argument is only checked for
                // null.
                nestedFittingFamilyQuery.Wheres.Add(new Where(
                    new Field("R210_GENESTEHULPSTUKKEN", "C005_ID", FieldType.PARAMETER, part.ComponentPart_Id.ToString()),
                    Operator.EQUAL,
                    true));

                // Rows come sorted on C005_ID_NESTED.
                nestedFittingFamilyQuery.OrderByFields.Add(new OrderByField(
                    false,
                    0,
                    new Field("R210_GENESTEHULPSTUKKEN", "C005_ID_NESTED")));
                nestedFittingFamilyQuery.Distinct = true;

                String nestedFamilyQueryString = m_queryBuilder.RenderSql(nestedFittingFamilyQuery);

                DbCommand nestedFamilyCommand = m_database.CreateCommand(nestedFamilyQueryString);
                DbDataReaderHelper nestedFamilyDataReader = m_database.ExecuteReader(nestedFamilyCommand);
                nestedFamilyCommand.Dispose();

                // The collection is created only when rows exist, so callers see null, never an
                // empty collection, from this method.
                if (nestedFamilyDataReader.HasRows)
                {
                    nestedFamilyCollection = new NestedFamilyPartCollection();
                    while (nestedFamilyDataReader.Read())
                    {
                        NestedFamilyPart nestedFamilyPart = CreateNestedFittingFamily(nestedFamilyDataReader);
                        // Contains is used to skip an entry already in the collection.
                        if(!nestedFamilyCollection.Contains(nestedFamilyPart))
                        {
                            nestedFamilyCollection.Add(nestedFamilyPart);
                        }
                    }
                }
                nestedFamilyDataReader.Close();
            }
            catch (Exception exc)
            {
                throw new TechnicsException(exc.ToString());
            }

            return nestedFamilyCollection;
        }
        /// <summary>
        /// Get the nested families for the component part family
        /// </summary>
        /// <param name="part"></param>
        /// <param name="componentPartFamily"></param>
        /// <returns></returns>
        public NestedFamilyPartCollection GetNestedFamilies(Part part, ComponentPartFamily componentPartFamily)
        {
            NestedFamilyPartCollection nestedFamilyCollection = null;
            // Returns null for a null part or family and when the family has no R196 rows.
            if (part == null || componentPartFamily == null)
            {
                return nestedFamilyCollection; // no part, no family
            }

            try
            {
                // The part's display parameters decide which filtered rows apply.
                DisplayParameterCollection displayParameters = part.GetDisplayParameters();

                // select the component part families accoring to the part
                SqlQuery nestedFamilyQuery = NestedFamilyQuery;
                // Selects the rows whose parent is this family; the R188 columns then describe
                // each nested family.
                nestedFamilyQuery.Wheres.Add(new Where(
                    new Field("R196_NESTEDFAMILIES", "R188_ID_MAIN", FieldType.PARAMETER, componentPartFamily.Id.ToString()),
                    Operator.EQUAL,
                    true));

                // Sorted first on position number and then on the filter code, and since only one
                // entry is kept per position, this order decides which row for a position is tried
                // first.
                nestedFamilyQuery.OrderByFields.Add(new OrderByField(
                    false,
                    0,
                    new Field("R196_NESTEDFAMILIES", "R196_POSNR")));
                nestedFamilyQuery.OrderByFields.Add(new OrderByField(
                    true,
                    1,
                    new Field("R196_NESTEDFAMILIES", "R196_FILTER_DPCODE")
                ));
                // Distinct drops exact repeat rows.
                nestedFamilyQuery.Distinct = true;

                String nestedFamilyQueryString = m_queryBuilder.RenderSql(nestedFamilyQuery);

                DbCommand nestedFamilyCommand = m_database.CreateCommand(nestedFamilyQueryString);
                DbDataReaderHelper nestedFamilyDataReader = m_database.ExecuteReader(nestedFamilyCommand);
                nestedFamilyCommand.Dispose();

                if (nestedFamilyDataReader.HasRows)
                {
                    nestedFamilyCollection = new NestedFamilyPartCollection();
                    while (nestedFamilyDataReader.Read())
                    {
                        // I can't use out parameters in anonymous functions,so a help variable is used
                        string filterDPCode = string.Empty;
                        string filterDPValue = string.Empty;
                        NestedFamilyPart nestedFamilyPart = CreateNestedFamily(nestedFamilyDataReader,out filterDPCode,out filterDPValue);
                        // Only the first accepted row for each position number is kept; a rejected
                        // row adds nothing, so a later row for the same position can still be
                        // accepted.
                        if (nestedFamilyCollection.Where(item => item.PosNr.Equals(nestedFamilyPart.PosNr)).FirstOrDefault() == null)
                        {
                            // A row with no filter code applies to every part.
                            if (string.IsNullOrEmpty(filterDPCode) && 
                                !nestedFamilyCollection.Contains(nestedFamilyPart))
                            {
                                nestedFamilyCollection.Add(nestedFamilyPart);
                            }
                            else if (displayParameters != null && displayParameters.Contains(filterDPCode) &&
                                displayParameters[filterDPCode].GetValue().ToString().Equals(filterDPValue) &&
                                !nestedFamilyCollection.Contains(nestedFamilyPart))
                            {
                                // A filtered row applies only when the part has that display
                                // parameter and its value, formatted as text, equals the row's
                                // filter value, e.g. filter value "1" against a parameter value of
                                // 1.
                                nestedFamilyCollection.Add(nestedFamilyPart);
                            }
                        }
                    }
                }
                nestedFamilyDataReader.Close();
            }
            catch (Exception exc)
            {
                throw new TechnicsException(exc.ToString());
            }

            return nestedFamilyCollection;
        }

        /// <summary>
        /// Adds a link unless one with the same name already exists, so the first link with a given
        /// name wins.
        /// </summary>
        private void AddParameterLink(ParameterLinkCollection linkCollection,
            String code, String name, String formula, RvtParameterType parameterType)
        {
            // Matching is on the name, not the code; for example "con 1_RN_Duct" and "con 1_RN"
            // are separate names.
            if (linkCollection.Contains(name))
            {
                return;
            }
            ParameterLink paramLink = new ParameterLink(code, name, formula, parameterType);
            linkCollection.Add(paramLink);
        }

        /// <summary>
        /// Create a component part family from the database reader
        /// </summary>
        /// <param name="dataReader">The dataReader</param>
        /// <returns>ComponentPartFamily</returns>
        private ComponentPartFamily CreateComponentPartFamily(DbDataReaderHelper dataReader)
        {
            // Reads the row by column name, so the reader must come from a query that includes the
            // AddR188_Fields columns.
            ComponentPartFamily result = new ComponentPartFamily();
            try
            {
                result.Id = dataReader.GetInt("R188_ID");
                result.Code = dataReader.GetString("R188_CODE");
                // Name and path are trimmed, and the duct and cable tray checks in
                // AddDefaultConnectorParamLinks match against these trimmed values.
                result.Name = dataReader.GetString("R188_FAMILYNAME").Trim();
                result.Path = dataReader.GetString("R188_PATH").Trim();
                result.RotationXYZ = dataReader.GetString("R188_ROTATEXYZ");
                result.TypeSyntax = dataReader.GetString("R188_TYPESYNTAX");
                // get parameter links for this family
                result.ParameterLinkCollection = GetParameterLinksForFamily(result.Id, string.Empty);
            }
            catch (Exception ex)
            {
                // Any failure, including a missing column, is rethrown as a TechnicsException.
                throw new TechnicsException(ex.ToString(), ex.InnerException);
            }
            return result;
        } // CreateComponentPartFamily

        /// <summary>
        /// Create a nested part family from the database reader
        /// </summary>
        /// <param name="dataReader">The dataReader</param>
        /// <returns>NestedFamilyPart</returns>
        private NestedFamilyPart CreateNestedFamily(DbDataReaderHelper dataReader, out string filterDPCode, out string filterDPValue)
        {
            NestedFamilyPart result = new NestedFamilyPart();
            // The out values are set to null first so they have a value even when a read fails and
            // the exception is thrown.
            filterDPCode = null;
            filterDPValue = null;
            try
            {
                result.Id = dataReader.GetInt("R188_ID");
                result.PosNr = dataReader.GetInt("R196_POSNR");
                result.Code = dataReader.GetString("R188_CODE");
                result.Name = dataReader.GetString("R188_FAMILYNAME").Trim();
                // Unlike CreateComponentPartFamily, the path is not trimmed here.
                result.Path = dataReader.GetString("R188_PATH");
                result.RotationXYZ = dataReader.GetString("R188_ROTATEXYZ");
                result.TypeSyntax = dataReader.GetString("R188_TYPESYNTAX");
                // These two values are passed back to GetNestedFamilies for its filter check, and
                // are not stored on the returned object.
                filterDPCode = dataReader.GetString("R196_FILTER_DPCODE");
                filterDPValue = dataReader.GetString("R196_FILTER_DPVALUE");
                // get parameter links for this family
                result.ParameterLinkCollection = GetParameterLinksForFamily(result.Id, string.Empty);
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString(), ex.InnerException);
            }
            return result;
        } // CreateNestedFamily

        /// <summary>
        /// Create a nested fitting family from the database reader
        /// </summary>
        /// <param name="dataReader">The dataReader</param>
        /// <returns>NestedFamilyPart</returns>
        private NestedFamilyPart CreateNestedFittingFamily(DbDataReaderHelper dataReader)
        {
            // Reads the R210 and R188 columns selected by NestedFittingFamilyQuery.
            NestedFamilyPart result = new NestedFamilyPart();
            try
            {
                result.Id = dataReader.GetInt("R188_ID");
                result.PosNr = dataReader.GetInt("R210_POSNR");
                result.Code = dataReader.GetString("R188_CODE");
                result.Name = dataReader.GetString("R188_FAMILYNAME").Trim();
                result.Path = dataReader.GetString("R188_PATH");
                result.RotationXYZ = dataReader.GetString("R188_ROTATEXYZ");
                result.TypeSyntax = dataReader.GetString("R188_TYPESYNTAX");
                // The nested component part id that GetFamilyForComponentPart uses to load the
                // nested fitting; 0 there means no lookup.
                result.ComponentPartID = dataReader.GetInt("C005_ID_NESTED");

                // get parameter links for this family
                result.ParameterLinkCollection = GetParameterLinksForFamily(result.Id, string.Empty);
            }
            catch (Exception ex)
            {
                throw new TechnicsException(ex.ToString(), ex.InnerException);
            }
            return result;
        } // CreateNestedFittingFamily

        /// <summary>
        /// Get the parameter links for a component part family
        /// </summary>
        /// <param name="id">The parent id</param>
        /// <param name="code">The parent code</param>
        /// <returns>List of component part mapping parameters</returns>
        public ParameterLinkCollection GetParameterLinksForFamily(int id, string code)
        {
            ParameterLinkCollection parameterLinkCollection = null;
            // With neither an id nor a code there is no filter to apply, so null is returned.
            if (id.Equals(0) && string.IsNullOrEmpty(code)) { return parameterLinkCollection; }

            try
            {
                SqlQuery parameterQuery = ParameterMappingQuery;
                // A non-zero id takes precedence, and the code is used only when the id is 0.
                if (!id.Equals(0))
                {
                    parameterQuery.Wheres.Add(new Where(
                        new Field("R191_PARAMETERMAPPING", "R188_ID", FieldType.PARAMETER, id.ToString()),
                        Operator.EQUAL,
                        true));
                }
                else if (!string.IsNullOrEmpty(code))
                {
                    parameterQuery.Wheres.Add(new Where(
                        new Field("R188_PARAMETRICFAMILIES", "R188_CODE", FieldType.VALUE, code),
                        Operator.EQUAL,
                        true));
                }

                parameterQuery.Distinct = true;

                // The rendered SQL includes the filter, so it also serves as the cache key, e.g. a
                // different family id gives a different key.
                String queryString = m_queryBuilder.RenderSql(parameterQuery);

                // A cached list is returned as the stored object and the database is not queried.
                if(m_cache.Contains("ComponentFamilyCollection:" + queryString))
                {
                    parameterLinkCollection = (ParameterLinkCollection)m_cache["ComponentFamilyCollection:" + queryString];
                }

                // Only reached on a cache miss.
                if (parameterLinkCollection == null)
                {
                    DbCommand command = m_database.CreateCommand(queryString);
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();

                    // Created even when no rows come back, so a call with an id or code never
                    // returns null.
                    parameterLinkCollection = new ParameterLinkCollection();
                    if (dataReader.HasRows)
                    {
                        while (dataReader.Read())
                        {
                            ParameterLink parameterLink = CreateParameterLink(dataReader);
                            // Several mapping rows with the same parameter name keep only the
                            // first one read.
                            if (!parameterLinkCollection.Contains(parameterLink.ParameterNaam))
                            {
                                parameterLinkCollection.Add(parameterLink);
                            }
                        }
                    }
                    dataReader.Close();
                    if(parameterLinkCollection.Count > 0)
                    {
                        // Empty results are not cached, so families without links are queried
                        // again on each call.
                        m_cache.Set("ComponentFamilyCollection:" + queryString, parameterLinkCollection, CacheType.Security);
                    }
                }
            }
            catch (Exception exc)
            {
                throw new TechnicsException(exc.ToString());
            }

            return parameterLinkCollection;
        }

        /// <summary>
        /// Create a mapping parameter from the database reader
        /// </summary>
        /// <param name="dataReader">The dataReader</param>
        /// <returns>ParameterLink</returns>
        private ParameterLink CreateParameterLink(DbDataReaderHelper dataReader)
        {
            // The reader must come from ParameterMappingQuery, which selects these R189 columns.
            ParameterLink mapParameter = new ParameterLink()
            {
                Code = dataReader.GetString("R189_CODE"),
                ParameterNaam = dataReader.GetString("R189_NAAM"),
                Formula = dataReader.GetString("R189_FORMULA"),
            };

            // The stored integer is cast directly, so the numbers in R189_PARAMETERTYPE must match
            // the values of RvtParameterType.
            int paramType = dataReader.GetInt("R189_PARAMETERTYPE");
            mapParameter.ParameterType = (RvtParameterType)paramType;
            // The numeric value is read as a double from R189_WAARDENUM.
            mapParameter.NumValue = dataReader.GetDouble("R189_WAARDENUM");

            return mapParameter;
        }
    }
}
