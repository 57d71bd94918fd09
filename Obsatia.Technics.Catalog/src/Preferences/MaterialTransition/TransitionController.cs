/*
 * Reads the corresponding diameter pairs for one source material and one target material from
 * C049_OVEREENKOMSTIGEDIAMETERS. For each diameter it looks up the inner and outer size in
 * C035_DIAMETERSPERMATERIAAL to build a ShapeDimension. Both SqlQuery objects are built the first
 * time they are needed and kept in fields. Later calls only clear and refill their Where clauses,
 * so one instance must not be used for overlapping calls. GetDimension is called once for each row
 * while the transition reader is still being read.
 */
using System.Data.Common;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Catalog.Preferences.MaterialTransition
{
	///<summary></summary>
	public class TransitionController : Controller, ITransitionController
	{
		private IDatabaseConnection m_database;
		private IQueryBuilder m_queryBuilder;
		private SqlQuery m_transitionQuery = null;
		private SqlQuery m_dimensionQuery = null;

		/// <summary></summary>
		public TransitionController()
			: base()
		{
			m_database = DatabaseConnections.DefaultConnection;
			m_queryBuilder = m_database.QueryBuilder;
		}

		/// <summary></summary>
		protected override bool ReadAll
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		/// <summary></summary>
		public TransitionCollection GetTransitions(Material pipeMaterialFrom, Material pipeMaterialTo)
		{
			TransitionCollection result = new TransitionCollection();

			if (m_transitionQuery == null)
			{
				m_transitionQuery = new SqlQuery(QueryType.Select, "C049_OVEREENKOMSTIGEDIAMETERS");
				m_transitionQuery.Fields.Add(new Field("C049_OVEREENKOMSTIGEDIAMETERS", "C049_DIAVAN"));
				m_transitionQuery.Fields.Add(new Field("C049_OVEREENKOMSTIGEDIAMETERS", "C049_DIANAAR"));
				m_transitionQuery.Joins.Add(new Join(new Field("C048_OVERGANGSMATERIALEN", "C048_ID"), new Field("C049_OVEREENKOMSTIGEDIAMETERS", "C048_ID")));
				// C034_LEIDINGMATERIALEN is joined twice under the aliases _VAN and _NAAR, which
				// lets the two Where clauses below filter the source and target material codes
				// independently.
				m_transitionQuery.Joins.Add(new Join(new Field("C034_LEIDINGMATERIALEN", "C034_ID"), new Field("C048_OVERGANGSMATERIALEN", "C034_A_ID"), "C034_LEIDINGMATERIALEN_VAN"));
				m_transitionQuery.Joins.Add(new Join(new Field("C034_LEIDINGMATERIALEN", "C034_ID"), new Field("C048_OVERGANGSMATERIALEN", "C034_B_ID"), "C034_LEIDINGMATERIALEN_NAAR"));
			}
			else
			{
				// Only the Wheres depend on the arguments. Fields and joins are kept from the
				// first call, so clearing the Wheres is enough to reuse the query.
				m_transitionQuery.Wheres.Clear();
			}
			m_transitionQuery.Wheres.Add(new Where(new Field("C034_LEIDINGMATERIALEN_VAN", "C034_CODE", "C034_CODE_VAN", FieldType.Text, pipeMaterialFrom.Code, true), Operator.Equal, true));
			m_transitionQuery.Wheres.Add(new Where(new Field("C034_LEIDINGMATERIALEN_NAAR", "C034_CODE", "C034_CODE_NAAR", FieldType.Text, pipeMaterialTo.Code, true), Operator.Equal, true));
			
			string sqlCommand = m_queryBuilder.RenderSql(m_transitionQuery);
            DbCommand dbCommand = m_database.CreateCommand(sqlCommand);
			DbDataReaderHelper reader = m_database.ExecuteReader(dbCommand);

            dbCommand.Dispose();

			// Each row produces one Transition. When no rows match, an empty collection is
			// returned, never null.
			while(reader.Read())
			{
				Transition diameter = CreateTransition(reader, pipeMaterialFrom, pipeMaterialTo);
				result.Add(diameter);
			}
            reader.Close();

			return result;
		}

		private Transition CreateTransition(DbDataReaderHelper dataReader, Material pipeMaterialFrom, Material pipeMaterialTo)
		{
			// From and To each take two extra queries, one for each side's material.
			return new Transition
			{
				From = GetDimension(pipeMaterialFrom, dataReader.GetDouble("C049_DIAVAN")),
				To = GetDimension(pipeMaterialTo, dataReader.GetDouble("C049_DIANAAR")),
				PipeMaterialFrom = pipeMaterialFrom,
				PipeMaterialTo = pipeMaterialTo
			};
		}

		/// <summary>
		/// Finds the inner and outer size of the given material at this nominal diameter. The
		/// nominal value is kept as it was passed in, and the three remaining dimensions are zero.
		/// </summary>
		private ShapeDimension GetDimension(Material pipeMaterial, double diameter)
		{
			if (m_dimensionQuery == null)
			{
				m_dimensionQuery = new SqlQuery(QueryType.Select, "C035_DIAMETERSPERMATERIAAL");
				m_dimensionQuery.Fields.Add(new Field("C035_DIAMETERSPERMATERIAAL", "C035_DIAM_INW"));
				m_dimensionQuery.Fields.Add(new Field("C035_DIAMETERSPERMATERIAAL", "C035_DIAM_UITW"));
				m_dimensionQuery.Joins.Add(new Join(new Field("C034_LEIDINGMATERIALEN", "C034_ID"), new Field("C035_DIAMETERSPERMATERIAAL", "C034_ID")));
			}
			else
			{
				m_dimensionQuery.Wheres.Clear();
			}
			m_dimensionQuery.Wheres.Add(new Where(new Field("C035_DIAMETERSPERMATERIAAL", "C035_DIAMETER", FieldType.Number, diameter.ToString()), Operator.Equal, true));
			m_dimensionQuery.Wheres.Add(new Where(new Field("C034_LEIDINGMATERIALEN", "C034_CODE", FieldType.Text, pipeMaterial.Code), Operator.Equal, true));

			string sqlCommand = m_queryBuilder.RenderSql(m_dimensionQuery);
            DbCommand dbCommand = m_database.CreateCommand(sqlCommand);
			DbDataReaderHelper reader = m_database.ExecuteReader(dbCommand);

            dbCommand.Dispose();

			// With no matching row, ShapeDimension.Null is returned.
			ShapeDimension result = ShapeDimension.Null;
			if (reader.Read())
			{
				result= new ShapeDimension(
					diameter, 
					reader.GetDouble("C035_DIAM_INW"), 
					reader.GetDouble("C035_DIAM_UITW"), 
					0, 
					0, 
					0);
			}
            reader.Close();

			return result;
		}
	}
}
