/*
 * Builds the column and join lists for catalogue SELECT queries against the fitting tables. One
 * static helper appends node-implementation and family columns to a query the caller supplies.
 * Three properties each build one query the first time they are read, keep it in a field and
 * return that same object on later reads. Before a cached query is handed out again, its where and
 * order-by lists are cleared, but its columns and joins stay. A caller therefore adds its filters
 * after reading the property, and a later read clears any filters an earlier caller added to the
 * same object.
 */
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Data.Database;
using System.Xml.Serialization;

namespace Obsatia.Technics.Catalog
{
	public partial class CatalogDatabaseSource
	{
		/// <summary>
		/// Appends sixteen C004 columns and two C042 columns to the caller's query. It adds no
		/// joins or filters, so any link from the caller's tables to C004 and C042 has to come from
		/// the query that is passed in.
		/// </summary>
		public static void AddNodeImplementationFields(SqlQuery query)
		{	
			// External node
			query.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_ID"));
			query.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_CODE"));
			query.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_OMSCHRIJVING"));
			query.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_DOORGAAND_JANEE"));
			query.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_KOPPELING_JANEE"));
			query.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_BUIGEN"));
			query.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_SYMBOOL"));
			query.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_FYSIEKHULPSTUK"));
			query.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_INSLIJPEN"));
			query.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_PIJPSTUK"));
			query.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_VERBINDINGHS"));
			query.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_FLOW"));
			query.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_ALGEMEEN"));
			query.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_INKORTENBOCHT"));
			query.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_RHVERLOOPINHS"));
			query.Fields.Add(new Field("C004_KNOOPUITVOERINGEN", "C004_REVITUITVNR"));
			// External familie
			query.Fields.Add(new Field("C042_HULPSTUKFAMILIES", "C042_CODE"));
			// Only the code and description of the family are read; no C042 key column is added
			// here.
			query.Fields.Add(new Field("C042_HULPSTUKFAMILIES", "C042_OMSCHRIJVING"));
		}

		#region AttributeStatement

		/// <summary>
		/// Main table C017, joined through C016 and C015 out to C080. The chain of joins runs C010
		/// to C017 to C016 to C015 to C080.
		/// </summary>
		protected SqlQuery DisplayParameterStatement
		{
			get
			{
				// A reused query is cleared of its where and order-by lists, so filters from a
				// previous read do not carry over. Fields and joins are built once and are not
				// cleared.
				if (m_displayParameterQuery != null)
				{
					m_displayParameterQuery.Wheres.Clear();
					m_displayParameterQuery.OrderByFields.Clear();
					return m_displayParameterQuery;
				}

				// Create query object
				m_displayParameterQuery = new SqlQuery(QueryType.Select, "C017_HULPSTUKEIGENSCHAPPEN");

				// Definitions Are us
				m_displayParameterQuery.Fields.Add(new Field("C017_HULPSTUKEIGENSCHAPPEN", "C017_WAARDNUM"));
				// The value of a row can come from the numeric, the alphanumeric or the formula
				// column. Which one is used is left to the code that reads the result.
				m_displayParameterQuery.Fields.Add(new Field("C017_HULPSTUKEIGENSCHAPPEN", "C017_WAARDEALFA"));
				m_displayParameterQuery.Fields.Add(new Field("C017_HULPSTUKEIGENSCHAPPEN", "C017_FORMULE"));
				m_displayParameterQuery.Fields.Add(new Field("C016_WEERGAVEEIGENSCHAPPEN", "C016_ID"));
				m_displayParameterQuery.Fields.Add(new Field("C016_WEERGAVEEIGENSCHAPPEN", "C016_INVOER"));
				m_displayParameterQuery.Fields.Add(new Field("C016_WEERGAVEEIGENSCHAPPEN", "C016_VERPLICHT"));
				m_displayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_CODE"));
				m_displayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_MAATSCHETSCODE"));
				m_displayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_TYPE"));
				m_displayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_OMSCHRIJVING"));
				m_displayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_ISOVERSCHUIF"));
				m_displayParameterQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_ISINSTEEK"));
				// C080_ID is the only column taken from the list table. The C015 join that follows
				// links it through C015_ID.
				m_displayParameterQuery.Fields.Add(new Field("C080_KEUZELIJSTEN", "C080_ID"));

				// Join
				m_displayParameterQuery.Joins.Add(
					new Join(
					new Field("C010_HULPSTUKKEN", "C010_ID"),
					new Field("C017_HULPSTUKEIGENSCHAPPEN", "C010_ID"))
					);

				// Each C017 row points to its C016 row through C016_ID.
				m_displayParameterQuery.Joins.Add(
					new Join(
					new Field("C016_WEERGAVEEIGENSCHAPPEN", "C016_ID"),
					new Field("C017_HULPSTUKEIGENSCHAPPEN", "C016_ID"))
					);

				// C016 points to C015 through C015_ID, the same key the next join uses for C080.
				m_displayParameterQuery.Joins.Add(
					new Join(
					new Field("C015_EIGENSCHAPNAMEN", "C015_ID"),
					new Field("C016_WEERGAVEEIGENSCHAPPEN", "C015_ID"))
					);

				// C080 is linked on C015_ID, not on C080_ID.
				m_displayParameterQuery.Joins.Add(
					new Join(
					new Field("C080_KEUZELIJSTEN", "C015_ID"),
					new Field("C015_EIGENSCHAPNAMEN", "C015_ID"))
					);

				// Returned with no filter, so a caller adds its where clauses after this get.
				return m_displayParameterQuery;
			}
		}

		/// <summary>
		/// Main table C179. C178 and C177 are joined directly to it, and C177 leads on through C180
		/// to C022, C109 and C024.
		/// </summary>
		protected SqlQuery AttributeDefStatement
		{
			get
			{
				// Same reuse rule as the display query: the earlier where and order-by entries are
				// removed, while columns and joins stay.
				if (m_attributeDefQuery != null)
				{
					m_attributeDefQuery.Wheres.Clear();
					m_attributeDefQuery.OrderByFields.Clear();
					return m_attributeDefQuery;
				}

				// Create query object
				m_attributeDefQuery = new SqlQuery(QueryType.Select, "C179_ATTRIBUTENPERGROEP");

				// Definitions Are us
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_VOLGORDE"));

				// The same six columns are read three times, once for each of the suffixes 1L, 2D
				// and 3D. A change to one block usually has to be repeated in the other two.
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_X_1L"));
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_Y_1L"));
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_Z_1L"));
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_ROTATIE_1L"));
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_VISIBLEOVERRULE_1L"));
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_JUSTIFOVERRULE_1L"));

				// This is the 2D copy of the six columns above.
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_X_2D"));
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_Y_2D"));
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_Z_2D"));
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_ROTATIE_2D"));
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_VISIBLEOVERRULE_2D"));
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_JUSTIFOVERRULE_2D"));

				// This is the 3D copy of the same six columns.
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_X_3D"));
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_Y_3D"));
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_Z_3D"));
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_ROTATIE_3D"));
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_VISIBLEOVERRULE_3D"));
				m_attributeDefQuery.Fields.Add(new Field("C179_ATTRIBUTENPERGROEP", "C179_JUSTIFOVERRULE_3D"));

				// These columns describe the attribute itself, while the C179 columns above
				// describe where it is placed within its group.
				m_attributeDefQuery.Fields.Add(new Field("C178_ATTRIBUTEN", "C178_TAGNAME"));
				m_attributeDefQuery.Fields.Add(new Field("C178_ATTRIBUTEN", "C178_PROMPT"));
				m_attributeDefQuery.Fields.Add(new Field("C178_ATTRIBUTEN", "C178_VISIBLE"));
				m_attributeDefQuery.Fields.Add(new Field("C178_ATTRIBUTEN", "C178_FORMATSTRING"));
				m_attributeDefQuery.Fields.Add(new Field("C178_ATTRIBUTEN", "C178_JUSTIFICATION"));
				m_attributeDefQuery.Fields.Add(new Field("C178_ATTRIBUTEN", "C178_KLEUR"));
				m_attributeDefQuery.Fields.Add(new Field("C178_ATTRIBUTEN", "C178_TEKSTHOOGTE"));
				m_attributeDefQuery.Fields.Add(new Field("C178_ATTRIBUTEN", "C178_LEESBAAR"));
				m_attributeDefQuery.Fields.Add(new Field("C178_ATTRIBUTEN", "C178_DEFAULTWAARDE"));

				m_attributeDefQuery.Fields.Add(new Field("C178_ATTRIBUTEN", "C178_REVITPARAMNAME"));
				m_attributeDefQuery.Fields.Add(new Field("C178_ATTRIBUTEN", "C178_REVITPARAMGROUP"));

				// C177 supplies the code and description of the group. Its key comes from
				// C179_ATTRIBUTENPERGROEP.C177_ID through the join below.
				m_attributeDefQuery.Fields.Add(new Field("C177_ATTRIBUUTGROEPEN", "C177_CODE"));
				m_attributeDefQuery.Fields.Add(new Field("C177_ATTRIBUUTGROEPEN", "C177_OMSCHRIJVING"));



				// Join
				m_attributeDefQuery.Joins.Add(
					new Join(
					new Field("C178_ATTRIBUTEN", "C178_ID"),
					new Field("C179_ATTRIBUTENPERGROEP", "C178_ID"))
					);

				// This join connects each attribute-per-group row to its group.
				m_attributeDefQuery.Joins.Add(
					new Join(
					new Field("C177_ATTRIBUUTGROEPEN", "C177_ID"),
					new Field("C179_ATTRIBUTENPERGROEP", "C177_ID"))
					);

				// C180 also joins on C177_ID, so each group can reach its subtype and application
				// code rows.
				m_attributeDefQuery.Joins.Add(
					new Join(
					new Field("C180_TOEPASSINGSUBTYPE", "C177_ID"),
					new Field("C177_ATTRIBUUTGROEPEN", "C177_ID"))
					);

				// No column of C022, C109 or C024 is selected. These three joins add nothing to
				// the output; they only allow where clauses on those tables.
				m_attributeDefQuery.Joins.Add(
					new Join(
					new Field("C022_SUBTYPE", "C022_ID"),
					new Field("C180_TOEPASSINGSUBTYPE", "C022_ID"))
					);

				// C109 is reached through C180.C109_ID.
				m_attributeDefQuery.Joins.Add(
					new Join(
					new Field("C109_APPLICATIECODESPERNLSFB", "C109_ID"),
					new Field("C180_TOEPASSINGSUBTYPE", "C109_ID"))
					);

				// This join completes the chain C180 to C109 to C024.
				m_attributeDefQuery.Joins.Add(
					new Join(
					new Field("C024_NLSFBCODES", "C024_ID"),
					new Field("C109_APPLICATIECODESPERNLSFB", "C024_ID"))
					);

				return m_attributeDefQuery;
			}
		}

		/// <summary>
		/// Main table C080, with C081 values and C015 property names joined to it.
		/// </summary>
		protected SqlQuery ChooseListStatement
		{
			get
			{
				// A cached list query is reset in the same way, and filters from the previous read
				// are dropped.
				if (m_chooseListQuery != null)
				{
					m_chooseListQuery.Wheres.Clear();
					m_chooseListQuery.OrderByFields.Clear();
					return m_chooseListQuery;
				}

				// Create query object
				m_chooseListQuery = new SqlQuery(QueryType.Select, "C080_KEUZELIJSTEN");

				// Definitions Are us
				m_chooseListQuery.Fields.Add(new Field("C080_KEUZELIJSTEN", "C080_ID"));
				// C080_VERPLICHT is read next to C016_VERPLICHT in the display query; each table
				// keeps its own copy.
				m_chooseListQuery.Fields.Add(new Field("C080_KEUZELIJSTEN", "C080_CODE"));
				m_chooseListQuery.Fields.Add(new Field("C080_KEUZELIJSTEN", "C080_OMSCHRIJVING"));
				m_chooseListQuery.Fields.Add(new Field("C080_KEUZELIJSTEN", "C080_VERPLICHT"));

				// If several C081 rows share one C080_ID, the C080 and C015 columns are repeated
				// on each of those rows.
				m_chooseListQuery.Fields.Add(new Field("C081_KEUZELIJSTWAARDES", "C081_OMSCHRIJVING"));
				m_chooseListQuery.Fields.Add(new Field("C081_KEUZELIJSTWAARDES", "C081_WAARDENUM"));
				m_chooseListQuery.Fields.Add(new Field("C081_KEUZELIJSTWAARDES", "C081_WAARDEALFA"));

				// The C015 columns match those selected by the display query, so the rows of both
				// queries can be matched on the property code.
				m_chooseListQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_CODE"));
				m_chooseListQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_MAATSCHETSCODE"));
				m_chooseListQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_TYPE"));
				m_chooseListQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_ISOVERSCHUIF"));
				m_chooseListQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_ISINSTEEK"));
				m_chooseListQuery.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_OMSCHRIJVING"));

				// C081 holds the foreign key C080_ID that links each value to its list.
				m_chooseListQuery.Joins.Add(
					new Join(
					new Field("C081_KEUZELIJSTWAARDES", "C080_ID"),
					new Field("C080_KEUZELIJSTEN", "C080_ID"))
					);

				// C080 points to C015 through C015_ID.
				m_chooseListQuery.Joins.Add(
					new Join(
					new Field("C015_EIGENSCHAPNAMEN", "C015_ID"),
					new Field("C080_KEUZELIJSTEN", "C015_ID"))
					);

				return m_chooseListQuery;
			}
		}

		#endregion

	}
}
