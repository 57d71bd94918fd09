/*
 * Builds the SqlQuery objects that the catalog source uses to read connection methods and to
 * insert or update parts, connectors, display parameters and radiators in the catalog tables. Each
 * builder creates a query for one table and then adds one Field per column, with the value turned
 * into text. If its guard fails, the builder returns the query with no fields. Child builders take
 * the id of an already stored parent row (part, connector or C064 component), so the parent has to
 * be written and its id known before its children. The select query for connection methods is
 * cached in m_contraMethodQuery and shared by every caller of ContraMethodStatement.
 */
using System;
using System.Data;
using System.Linq;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// This class connects to the database to load and save catalog elements.
    /// </summary>
    public partial class CatalogDatabaseSource
    {
        /// <summary>
        /// Returns one cached select on C007_AANSLUITINGSMETHODES with three columns. The same
        /// instance is handed to every caller, so conditions added by one caller are wiped on the
        /// next get.
        /// </summary>
        protected SqlQuery ContraMethodStatement
        {
            get
            {
                // On reuse the fixed field list is kept, but the Wheres and OrderByFields from an
                // earlier caller are cleared. Without this, conditions would pile up across calls
                // and narrow later results.
                if (m_contraMethodQuery != null)
                {
                    m_contraMethodQuery.Wheres.Clear();
                    m_contraMethodQuery.OrderByFields.Clear();
                    return m_contraMethodQuery;
                }

                // First access builds the query and stores it, so the three Fields below are added
                // only once.
                m_contraMethodQuery = new SqlQuery(QueryType.Select, "C007_AANSLUITINGSMETHODES");

                m_contraMethodQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_CODE"));
                m_contraMethodQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_OMSCHRIJVING"));
                m_contraMethodQuery.Fields.Add(new Field("C007_AANSLUITINGSMETHODES", "C007_PASTOPLEIDING"));

                return m_contraMethodQuery;
            }
        }

        /// <summary>
        /// Builds the field list for a C010_HULPSTUKKEN row from a Part. The four foreign ids are
        /// looked up through their controllers, and scalar properties are copied as text. A null
        /// part gives a query with no fields.
        /// </summary>
        private
            SqlQuery MakePartInsert_UpdateQuery(QueryType queryType, Part part)
        {
            SqlQuery result = new SqlQuery(queryType, "C010_HULPSTUKKEN");
            if (part == null)
                return result;

            // Each controller gets m_database only when _connectionSetExternal is true and null
            // otherwise. The lookups run one after another before any field is added.
            int nodeId = (new ComponentPartController(_connectionSetExternal? m_database : null).GetIdForComponent(part.SubType, part.NodeImplementation));
            int materialId = (new MaterialController(_connectionSetExternal ? m_database : null).GetIdForMaterial(part.Material));
            int manufacturerId = (new ManufacturerController(_connectionSetExternal ? m_database : null).GetIdForManufacturer(part.Manufacturer));
            int pressureId = (new PressureIncrementController(_connectionSetExternal ? m_database : null).GetIdForPressureIncrement(part.PressureIncrement));

            // A lookup result of 0 becomes the text "NULL" rather than "0". For example, a
            // material id of 0 puts "NULL" in C009_ID, while an id of 17 puts "17".
            var nodeid = nodeId.Equals(0) ? "NULL" : nodeId.ToString();
            var materialid = materialId.Equals(0) ? "NULL" : materialId.ToString();
            var manuid = manufacturerId.Equals(0) ? "NULL" : manufacturerId.ToString();
            var pressinceid = pressureId.Equals(0) ? "NULL" : pressureId.ToString();

            result.Fields.Add(new Field("C010_HULPSTUKKEN", "C005_ID", FieldType.Number, nodeid));
            result.Fields.Add(new Field("C010_HULPSTUKKEN", "C009_ID", FieldType.Number, materialid));
            result.Fields.Add(new Field("C010_HULPSTUKKEN", "C012_ID", FieldType.Number, manuid));
            result.Fields.Add(new Field("C010_HULPSTUKKEN", "C117_ID", FieldType.Number, pressinceid));

            result.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_OMSCHRIJVING", FieldType.String, part.Description));
            result.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_VERKORT", FieldType.String, part.ShortDescription));
            result.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_EANNUMMER", FieldType.String, part.EANNumber));
            result.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_HOEK", FieldType.Number, part.Angle.ToString()));
            result.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_HOEKSTR", FieldType.String, part.AngleDescription));
            result.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_ARTIKELNR", FieldType.String, part.ArticleNr));
            result.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_FORMULEARTNR", FieldType.String, part.FormulaArticleNr));
            // SizeDescription is converted with ToString while the other string columns take their
            // property values directly.
            result.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_OMSAFMETING", FieldType.String, part.SizeDescription.ToString()));
            result.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_GEWICHT", FieldType.Number, part.Weight.ToString()));
            // bool.ToString yields "True" or "False", and that text is the value handed to the
            // Bool field.
            result.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_IS_USERCONTENT", FieldType.Bool, part.IsUserItem.ToString()));

            return result;
        }

        /// <summary>
        /// Create a SqlQuery object for connector insert/update
        /// </summary>
        private SqlQuery MakeConnectorInsert_UpdateQuery(QueryType queryType, Connector connector, string part_id, int C008_ID)
        {
            // No fields are added for a null connector, an empty part_id or a C008_ID of 0, so the
            // caller must already have stored the part and resolved C008_ID.
            SqlQuery result = new SqlQuery(queryType, "C011_VERBINDINGEN");
            if (connector == null || String.IsNullOrEmpty(part_id) || C008_ID.Equals(0))
                return result;

            result.Fields.Add(new Field("C011_VERBINDINGEN", "C010_ID", FieldType.Number, part_id));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C008_ID", FieldType.Number, C008_ID.ToString()));
            // Shape.Value 0 fills the three diameter columns and writes "0" to height and width.
            // Any other shape does the reverse: for Shape.Value 1 with Height 40 and Width 60, the
            // diameters are "0", C011_HOOGTE is "40" and C011_BREEDTE is "60".
            if (connector.Shape.Value.Equals(0))
            {
                result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_DIAMETER", FieldType.Number, connector.Diameter.ToString()));
                result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_DIAMINW", FieldType.Number, connector.InnerDiameter.ToString()));
                result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_DIAMUITW", FieldType.Number, connector.OuterDiameter.ToString()));
                result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_HOOGTE", FieldType.Number, "0"));
                result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_BREEDTE", FieldType.Number, "0"));
            }
            else
            {
                result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_DIAMETER", FieldType.Number, "0"));
                result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_DIAMINW", FieldType.Number, "0"));
                result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_DIAMUITW", FieldType.Number, "0"));
                result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_HOOGTE", FieldType.Number, connector.Height.ToString()));
                result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_BREEDTE", FieldType.Number, connector.Width.ToString()));
            }
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_ZAAGMAAT", FieldType.Number, connector.ZaagMaat.ToString()));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_INSTEEKMAAT", FieldType.Number, connector.InsteekMaat.ToString()));
            // Position, Direction, WidthDirection and, further down, PivotPoint are read at
            // indexes 0 to 2, so each needs at least three elements. They map to the X, Y and Z
            // columns in that order.
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_X", FieldType.Number, connector.Position[0].ToString()));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_Y", FieldType.Number, connector.Position[1].ToString()));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_Z", FieldType.Number, connector.Position[2].ToString()));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_XAFTAKX", FieldType.Number, connector.Direction[0].ToString()));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_XAFTAKY", FieldType.Number, connector.Direction[1].ToString()));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_XAFTAKZ", FieldType.Number, connector.Direction[2].ToString()));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_YAFTAKX", FieldType.Number, connector.WidthDirection[0].ToString()));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_YAFTAKY", FieldType.Number, connector.WidthDirection[1].ToString()));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_YAFTAKZ", FieldType.Number, connector.WidthDirection[2].ToString()));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_FORMULE", FieldType.String, connector.Formula));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_FORMULEXYZ", FieldType.String, connector.FormulaXYZ));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_FORMULEXAFTAK", FieldType.String, connector.FormulaXAftak));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_FORMULEYAFTAK", FieldType.String, connector.FormulaYAftak));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_DRAAIBAAR", FieldType.Bool, connector.Pivotable.ToString()));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_XDRAAIPUNT", FieldType.Number, connector.PivotPoint[0].ToString()));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_YDRAAIPUNT", FieldType.Number, connector.PivotPoint[1].ToString()));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_ZDRAAIPUNT", FieldType.Number, connector.PivotPoint[2].ToString()));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_STAPGROOTTE", FieldType.Number, connector.StepSize.ToString()));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_MAXXVERLENGING", FieldType.Number, connector.MaxExtensionX.ToString()));
            result.Fields.Add(new Field("C011_VERBINDINGEN", "C011_MAXYVERLENGING", FieldType.Number, connector.MaxExtensionY.ToString()));

            return result;
        }

        /// <summary>
        /// Create a SqlQuery object for Part display parameter insert/update
        /// </summary>
        private SqlQuery MakePartDisplayParametersInsert_UpdateQuery(QueryType queryType, DisplayParameter displayParameter, string part_id)
        {
            // Builds a C017_HULPSTUKEIGENSCHAPPEN row linking a display parameter (C016_ID) to a
            // part (C010_ID). The part id is required, so the part row is written first.
            SqlQuery result = new SqlQuery(queryType, "C017_HULPSTUKEIGENSCHAPPEN");
            if (displayParameter == null || String.IsNullOrEmpty(part_id))
                return result;

            result.Fields.Add(new Field("C017_HULPSTUKEIGENSCHAPPEN", "C010_ID", FieldType.Number, part_id));
            result.Fields.Add(new Field("C017_HULPSTUKEIGENSCHAPPEN", "C016_ID", FieldType.Number, displayParameter.Id.ToString()));

            // The parameter type picks the value column. Text goes to C017_WAARDEALFA, while
            // Double and Boolean share C017_WAARDNUM, with Boolean stored as "1" or "0". Any other
            // type adds no value field.
            if (displayParameter.Type == ParameterType.Text)
                result.Fields.Add(new Field("C017_HULPSTUKEIGENSCHAPPEN", "C017_WAARDEALFA", FieldType.String, displayParameter.StringValue));
            else if (displayParameter.Type == ParameterType.Double)
                result.Fields.Add(new Field("C017_HULPSTUKEIGENSCHAPPEN", "C017_WAARDNUM", FieldType.Number, displayParameter.DoubleValue.ToString()));
            else if (displayParameter.Type == ParameterType.Boolean)
                result.Fields.Add(new Field("C017_HULPSTUKEIGENSCHAPPEN", "C017_WAARDNUM", FieldType.Number, displayParameter.BoolValue ? "1" : "0"));

            // An empty or null Formula adds no C017_FORMULE field, so the query does not set that
            // column.
            if (!String.IsNullOrEmpty(displayParameter.Formula))
                result.Fields.Add(new Field("C017_HULPSTUKEIGENSCHAPPEN", "C017_FORMULE", FieldType.String, displayParameter.Formula));

            return result;
        }

        /// <summary>
        /// Create a SqlQuery object for connector Display Parameter insert/update
        /// </summary>
        private SqlQuery MakeConnectorDisplayParametersInsert_UpdateQuery(QueryType queryType, DisplayParameter displayParameter, int connector_id)
        {
            // Builds a C019_VERBINDINGEIGENSCHAPWRD row for a connector's display parameter. A
            // null parameter or a connector_id of 0 returns a query with no fields.
            SqlQuery result = new SqlQuery(queryType, "C019_VERBINDINGEIGENSCHAPWRD");
            if (displayParameter == null || connector_id.Equals(0))
                return result;

            // Only an insert carries the key columns C011_ID and C018_ID. An update query holds
            // just the value and formula fields.
            if (queryType == QueryType.Insert)
            {
                result.Fields.Add(new Field("C019_VERBINDINGEIGENSCHAPWRD", "C011_ID", FieldType.Number, connector_id.ToString()));
                result.Fields.Add(new Field("C019_VERBINDINGEIGENSCHAPWRD", "C018_ID", FieldType.Number, displayParameter.Id.ToString()));
            }

            // Value columns are chosen the same way as for part parameters, but the numeric column
            // here is C019_WAARDENUM. Boolean is written as "1" or "0".
            if (displayParameter.Type == ParameterType.Text)
                result.Fields.Add(new Field("C019_VERBINDINGEIGENSCHAPWRD", "C019_WAARDEALFA", FieldType.String, displayParameter.StringValue));
            else if (displayParameter.Type == ParameterType.Double)
                result.Fields.Add(new Field("C019_VERBINDINGEIGENSCHAPWRD", "C019_WAARDENUM", FieldType.Number, displayParameter.DoubleValue.ToString()));
            else if (displayParameter.Type == ParameterType.Boolean)
                result.Fields.Add(new Field("C019_VERBINDINGEIGENSCHAPWRD", "C019_WAARDENUM", FieldType.Number, displayParameter.BoolValue ? "1" : "0"));
            // Formula is added only when non-empty, so an update with an empty formula does not
            // touch C019_FORMULE.
            if (!String.IsNullOrEmpty(displayParameter.Formula))
                result.Fields.Add(new Field("C019_VERBINDINGEIGENSCHAPWRD", "C019_FORMULE", FieldType.String, displayParameter.Formula));

            // Update queries join C019 to C018 on C018_ID and C018 to C015 on C015_ID. No Wheres
            // are added here, so any limit on which rows change has to be added to the returned
            // query.
            if (queryType == QueryType.Update)
            {
                result.Joins.Add(new Join(new Field("C018_AANSLUITEIGENSCHAPPEN", "C018_ID"), new Field("C019_VERBINDINGEIGENSCHAPWRD", "C018_ID")));
                result.Joins.Add(new Join(new Field("C015_EIGENSCHAPNAMEN", "C015_ID"), new Field("C018_AANSLUITEIGENSCHAPPEN", "C015_ID")));
            }
            return result;
        }

        /// <summary>
        /// Create a SqlQuery object for radiator component insert/update
        /// </summary>
        private SqlQuery MakeRadiatorComponentInsert_UpdateQuery(QueryType queryType, Radiator radiator, string part_id)
        {
            // Builds the C064_COMPONENTEN row for a radiator under a stored part. The C075 row
            // from MakeRadiatorInsert_UpdateQuery needs the id of this row, so this one is written
            // first.
            SqlQuery result = new SqlQuery(queryType, "C064_COMPONENTEN");
            if (radiator == null || String.IsNullOrEmpty(part_id))
                return result;

            result.Fields.Add(new Field("C064_COMPONENTEN", "C010_ID", FieldType.Number, part_id));
            // The code joins Type, Height and Length with underscores. For example, Type "T22",
            // Height 600 and Length 1000 give "T22_600_1000".
            result.Fields.Add(new Field("C064_COMPONENTEN", "C064_CODE", FieldType.String, string.Format("{0}_{1}_{2}", radiator.Type, radiator.Height, radiator.Length)));
            // Length is stored in C064_BREEDTE, Height in C064_HOOGTE and Width in C064_DIEPTE.
            result.Fields.Add(new Field("C064_COMPONENTEN", "C064_BREEDTE", FieldType.Number, radiator.Length.ToString()));
            result.Fields.Add(new Field("C064_COMPONENTEN", "C064_HOOGTE", FieldType.Number, radiator.Height.ToString()));
            result.Fields.Add(new Field("C064_COMPONENTEN", "C064_DIEPTE", FieldType.Number, radiator.Width.ToString()));

            return result;
        }

        /// <summary>
        /// Create a SqlQuery object for radiator insert/update
        /// </summary>
        private SqlQuery MakeRadiatorInsert_UpdateQuery(QueryType queryType, Radiator radiator, string c064_id)
        {
            // A null radiator or an empty c064_id, the id of the C064_COMPONENTEN row, gives a
            // query with no fields.
            SqlQuery result = new SqlQuery(queryType, "C075_RADIATOREN");
            if (radiator == null || String.IsNullOrEmpty(c064_id))
                return result;

            result.Fields.Add(new Field("C075_RADIATOREN", "C064_ID", FieldType.Number, c064_id));
            result.Fields.Add(new Field("C075_RADIATOREN", "C075_MODEL", FieldType.String, radiator.Model));
            result.Fields.Add(new Field("C075_RADIATOREN", "C075_TYPE", FieldType.String, radiator.RadType));
            // C075_AFGIFTE is always "0" and C075_NEXPONENT is always "1.3", whatever the radiator
            // holds. Capacity is written to C075_AFGIFTE442 and Volume to C075_INHOUD.
            result.Fields.Add(new Field("C075_RADIATOREN", "C075_AFGIFTE", FieldType.Number, "0"));
            result.Fields.Add(new Field("C075_RADIATOREN", "C075_AFGIFTE442", FieldType.Number, radiator.Capacity.ToString()));
            result.Fields.Add(new Field("C075_RADIATOREN", "C075_NEXPONENT", FieldType.Number, "1.3"));
            result.Fields.Add(new Field("C075_RADIATOREN", "C075_INHOUD", FieldType.Number, radiator.Volume.ToString()));

            return result;
        }
    }
}
