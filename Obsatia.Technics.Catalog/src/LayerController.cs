/*
 * Reads AutoCAD layer settings (name, color, line weight, line type, line file, plot flag) from
 * the database, either by application code and NLSFB code or by a layer table code, and falls back
 * to fixed defaults chosen by the application code. Each query object is built once and reused,
 * with its filters cleared on every access. Results are cached under "Layer:" plus the rendered
 * SQL, so a repeated filter does not hit the database again. ApplicationCode and NLSFBCode are
 * read when getLayerFromDB runs, so set them before the call; DefaultLayerProperties also depends
 * on ApplicationCode.
 */
using System;
using System.Data.Common;

using Obsatia.Technics.Data;

using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;

using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog {
	/// <summary>
	/// het ophalen van laageigenschappen uit de database.
	/// <para>is public</para>
	/// </summary>
	/// <example>
	/// <code>
	/// LayerController controller = new LayerController(); 
	/// </code>
	/// </example>
	public class LayerController :  Controller, ILayerController {
		/// <summary>
		/// Takes the default connection, its query builder and the Cache from the base Controller;
		/// all later reads and cache lookups go through these three.
		/// </summary>
		public LayerController() : base() {
			m_database = DatabaseConnections.DefaultConnection;
			m_queryBuilder = m_database.QueryBuilder;
			m_LayerCache = Cache;
		}
		private IDatabaseConnection m_database = null;
		private IQueryBuilder m_queryBuilder = null;
		private SqlQuery m_layerQuery = null;
		private SqlQuery m_layerQueryGeneral = null;
		/// <summary>
		/// The default "-" is not empty, so a new controller still filters on application code and
		/// never takes the early default path in getLayerFromDB.
		/// </summary>
		private string m_applicationCode = "-";
		/// <summary>
		/// Empty means no NLSFB filter is added.
		/// </summary>
		private string m_NLSFBCode = "";
		private Cache m_LayerCache = null;

		/// <summary>
		/// Toepassing. 
		/// </summary>
		public string ApplicationCode {
			get {
				return m_applicationCode;
			}
			set {
				m_applicationCode = value;
			}
		}
		/// <summary>
		/// NlSfb functie. 
		/// </summary>
		public string NLSFBCode {
			get {
				return m_NLSFBCode;
			}
			set {
				m_NLSFBCode = value;
			}
		}

		/// <summary>
		/// De query die de laageigenschappen ophaalt.
		/// </summary>
		protected SqlQuery LayerQuery {
			get {
				// The query object is shared between calls, so the previous caller's filters and
				// ordering are removed here before the instance is handed out again.
				if(m_layerQuery != null) {
					m_layerQuery.Wheres.Clear();
					m_layerQuery.OrderByFields.Clear();
					return m_layerQuery;
				}
				if(m_layerQuery == null) {
					// Built only on first access. The "_1L" columns feed the single-line variant
					// that getLayerFromDB builds.
					m_layerQuery = new SqlQuery(QueryType.Select, "qAutoCADLayers");
					m_layerQuery.Fields.Add(new Field("qAutoCADLayers", "C094_LINETYPE"));
					m_layerQuery.Fields.Add(new Field("qAutoCADLayers", "C094_LIN_BESTAND"));
					m_layerQuery.Fields.Add(new Field("qAutoCADLayers", "C109_KLEUR"));
					m_layerQuery.Fields.Add(new Field("qAutoCADLayers", "C109_LINEWEIGHT"));
					m_layerQuery.Fields.Add(new Field("qAutoCADLayers", "C095_LAAGNAAM"));
					m_layerQuery.Fields.Add(new Field("qAutoCADLayers", "C095_KLEUR"));					
					m_layerQuery.Fields.Add(new Field("qAutoCADLayers", "C095_LINEWEIGHT"));
					m_layerQuery.Fields.Add(new Field("qAutoCADLayers", "C095_PLOT"));
					m_layerQuery.Fields.Add(new Field("qAutoCADLayers", "C095_LINETYPE"));
					m_layerQuery.Fields.Add(new Field("qAutoCADLayers", "C095_LIN_BESTAND"));

					m_layerQuery.Fields.Add(new Field("qAutoCADLayers", "C109_ENKELLIJNKLEUR"));
					m_layerQuery.Fields.Add(new Field("qAutoCADLayers", "C094_LINETYPE_1L"));
					m_layerQuery.Fields.Add(new Field("qAutoCADLayers", "C094_LIN_BESTAND_1L"));
				}
				return m_layerQuery;
			}
		}
		/// <summary>
		/// De query die de eigenschappen van een C095_AUTOCADLAGEN ophaalt.
		/// </summary>
		protected SqlQuery LayerQueryGeneral {
			get {
				// Same reuse as LayerQuery: earlier filters are cleared before the shared instance
				// is returned.
				if(m_layerQueryGeneral != null) {
					m_layerQueryGeneral.Wheres.Clear();
					m_layerQueryGeneral.OrderByFields.Clear();					
					return m_layerQueryGeneral;
				}				
				if(m_layerQueryGeneral == null) {
					m_layerQueryGeneral = new SqlQuery(QueryType.Select, "C095_AUTOCADLAGEN");
					m_layerQueryGeneral.Fields.Add(new Field("C095_AUTOCADLAGEN", "C095_LAAGNAAM"));
					m_layerQueryGeneral.Fields.Add(new Field("C095_AUTOCADLAGEN", "C095_KLEUR"));
					m_layerQueryGeneral.Fields.Add(new Field("C095_AUTOCADLAGEN", "C095_LINEWEIGHT"));
					m_layerQueryGeneral.Fields.Add(new Field("C095_AUTOCADLAGEN", "C095_PLOT"));
					m_layerQueryGeneral.Fields.Add(new Field("C094_AUTOCADLINETYPES", "C094_LINETYPE"));
					m_layerQueryGeneral.Fields.Add(new Field("C094_AUTOCADLINETYPES", "C094_LIN_BESTAND"));
					// Line type and line file come from the linetype table through C094_ID, not
					// from the layer table itself.
					m_layerQueryGeneral.Joins.Add(new Join(new Field("C094_AUTOCADLINETYPES", "C094_ID"), new Field("C095_AUTOCADLAGEN", "C094_ID")));					
				}
				return m_layerQueryGeneral;
			}
		}
		/// <summary>
		/// Er wordt geen hele tabel ingelezen
		/// </summary>
		protected override bool ReadAll {
			// Always false; the setter below ignores any value.
			get {
				return false;
			}
			set {
				// Gebruikt hier geen code
			}
		}
		/// <summary>
		/// Haalt de eigenschappen op van de layer.
		/// <para>Wordt real-time opgehaald en is niet via ReadDictionary.</para>
		/// </summary>
		public Layer getLayerFromDB() {
			Layer layerProperties = null;
			try {
				// Getting LayerQuery clears its old filters, so only the two filters added below
				// apply.
				SqlQuery query = LayerQuery;
				Field field = null;
				// Both filters use Like. Only non-empty codes add a filter, so an empty code
				// matches every value in that column.
				if(!String.IsNullOrEmpty(m_applicationCode)) {
					field = new Field("qAutoCADLayers", "C107_CODE", FieldType.NonKey, m_applicationCode);
					query.Wheres.Add(new Where(field, Operator.Like, true));
				}
				if(!String.IsNullOrEmpty(m_NLSFBCode)) {
					field = new Field("qAutoCADLayers", "C024_NLSFB", FieldType.NonKey, m_NLSFBCode);
					query.Wheres.Add(new Where(field, Operator.Like, true));
				}
				// With no filter at all, defaults are returned directly. They are neither cached
				// nor passed through CloneValues.
				if(query.Wheres == null || query.Wheres.Count == 0) {
					return DefaultLayerProperties();
				}
				query.Distinct = true;
				string strRenderedSql = m_queryBuilder.RenderSql(query);
				// The key contains the full SQL, filter values included, so "X" and "Y" as
				// application codes are cached apart.
				if(m_LayerCache.Contains("Layer:" + strRenderedSql)) {
					layerProperties = m_LayerCache[("Layer:" + strRenderedSql)] as Layer;
				}
				if(layerProperties == null) {
					layerProperties = new Layer();
					DbCommand command = m_database.CreateCommand(strRenderedSql);
					DbDataReaderHelper readerHelper = m_database.ExecuteReader(command);
					command.Dispose();

					// als een laagcode gevonden wordt in DB, gebruik die. Anders ophalen via de Fallback methode (zie verder in deze functie)
					if(readerHelper.HasRows) {
						readerHelper.Read();

						layerProperties.Name = readerHelper.GetString("C095_LAAGNAAM");
						// An empty layer name means color, line weight, line type and line file
						// come from the C109/C094 columns instead, and Plot is not read.
						if(string.IsNullOrEmpty(layerProperties.Name)) {
							layerProperties.Color = readerHelper.GetInt("C109_KLEUR");
							layerProperties.LineWeight = readerHelper.GetDouble("C109_LINEWEIGHT");
							layerProperties.LineType = readerHelper.GetString("C094_LINETYPE");
							layerProperties.Lin_file = readerHelper.GetString("C094_LIN_BESTAND");
						} else {
							layerProperties.Color = readerHelper.GetInt("C095_KLEUR");
							layerProperties.LineWeight = readerHelper.GetDouble("C095_LINEWEIGHT");
							layerProperties.LineType = readerHelper.GetString("C095_LINETYPE");
							layerProperties.Lin_file = readerHelper.GetString("C095_LIN_BESTAND");
							layerProperties.Plot = readerHelper.GetBoolean("C095_PLOT");
						}

						Layer l1L = new Layer();
						if(!String.IsNullOrEmpty(layerProperties.Name)) {
							// For example, "PIPE" becomes "PIPE_1L". With no name, the 1L layer
							// gets no name either.
							l1L.Name = layerProperties.Name + "_1L";
						}

						// Each 1L value is taken from its own column when that column has a value,
						// and copied from the main layer when it is DBNull. Line weight is always
						// copied from the main layer.
						if(readerHelper.IsDBNull("C109_ENKELLIJNKLEUR")) {
							l1L.Color = layerProperties.Color;
						} else {
							l1L.Color = readerHelper.GetInt("C109_ENKELLIJNKLEUR");
						}

						l1L.LineWeight = layerProperties.LineWeight;

						if(readerHelper.IsDBNull("C094_LINETYPE_1L")) {
							l1L.LineType = layerProperties.LineType;
						} else {
							l1L.LineType = readerHelper.GetString("C094_LINETYPE_1L");
						}

						if(readerHelper.IsDBNull("C094_LIN_BESTAND_1L")) {
							l1L.Lin_file = layerProperties.Lin_file;
						} else {
							l1L.Lin_file = readerHelper.GetString("C094_LIN_BESTAND_1L");
						}

						layerProperties.Layer_1L = l1L;
					}
					else
					{
						// Als er geen laagobject gevonden wordt in DB; probeer de 'default' waarden te genereren.
						layerProperties = DefaultLayerProperties();
					}

					readerHelper.Close();

					if(layerProperties != null) {
						m_LayerCache.Set("Layer:" + strRenderedSql, layerProperties, CacheType.Console);
					}
				}
			} catch(Exception ex) {
				// Any failure, including the database's own exceptions, is rethrown as a
				// TechnicsException that carries the full text of the original exception.
				throw new TechnicsException(ex.ToString());
			}
			// The caller gets the result of CloneValues, not the instance held in the cache.
			return layerProperties.CloneValues();
		}

		/// <summary>
		/// Haalt de eigenschappen op van de layer in C095_AUTOCADLAGEN
		/// </summary>
		public Layer GetGeneralLayerFromDB(string layerTableCode) {
			Layer layerProperties = null;
			// Returns null for a null or empty code, without a query or cache lookup.
			if(string.IsNullOrEmpty(layerTableCode)) {
				return layerProperties;
			}

			try {
				SqlQuery query = LayerQueryGeneral;
				query.Distinct = true;
				// This filter replaces whatever the previous call added, because LayerQueryGeneral
				// cleared the Wheres.
				query.Wheres.Add(new Where(new Field("C095_AUTOCADLAGEN", "C095_CODE", FieldType.NonKey, layerTableCode), Operator.Like, true));

				string strRenderedSql = m_queryBuilder.RenderSql(query);
				// This uses the same cache and "Layer:" prefix as getLayerFromDB. The SQL differs,
				// so the keys do not collide.
				if(m_LayerCache.Contains("Layer:" + strRenderedSql)) {
					layerProperties = m_LayerCache["Layer:" + strRenderedSql] as Layer;
				}
				if(layerProperties == null) {
					layerProperties = new Layer();
					DbCommand command = m_database.CreateCommand(strRenderedSql);
					DbDataReaderHelper readerHelper = m_database.ExecuteReader(command);
					command.Dispose();
					if(readerHelper.HasRows) {
						readerHelper.Read();

						// Only the first row is read. Layer_1L is not filled in here.
						layerProperties.Name = readerHelper.GetString("C095_LAAGNAAM");
						layerProperties.Color = readerHelper.GetInt("C095_KLEUR");
						layerProperties.LineWeight = readerHelper.GetDouble("C095_LINEWEIGHT");
						layerProperties.LineType = readerHelper.GetString("C094_LINETYPE");
						layerProperties.Lin_file = readerHelper.GetString("C094_LIN_BESTAND");
						layerProperties.Plot = readerHelper.GetBoolean("C095_PLOT");
					} else {
						// Als er geen lageject gevonden wordt in DB; probeer de 'default' waarden te genereren
						layerProperties = DefaultLayerProperties();
					}
					readerHelper.Close();

					if(layerProperties != null) {
						m_LayerCache.Set("Layer:" + strRenderedSql, layerProperties, CacheType.Console);
					}
				}
			} catch(Exception e) {
				throw new TechnicsException(e.ToString());
			}

			// Unlike getLayerFromDB, this returns the cached instance itself, not a copy made with
			// CloneValues.
			return layerProperties;
		}
		/// <summary>
		/// Picks fixed colors and line types by comparing ApplicationCode with the Preferences
		/// codes in order; an unmatched code gives color 7 with CONTINUOUS. No layer name is set.
		/// Every branch uses line weight 0, ACADISO and Plot true.
		/// </summary>
		private Layer DefaultLayerProperties() {
			Layer layerProperties = new Layer();
			if(m_applicationCode.Equals(Preferences.ApplicationCode.Center.Code)) {
				layerProperties.Color = 7;
				layerProperties.LineWeight = 0;
				layerProperties.LineType = "CENTER2";
				layerProperties.Lin_file = "ACADISO";
				layerProperties.Plot = true;
			} else if(m_applicationCode.Equals(Preferences.ApplicationCode.Hidden.Code)) {
				layerProperties.Color = 8;
				layerProperties.LineWeight = 0;
				layerProperties.LineType = "HIDDEN";
				layerProperties.Lin_file = "ACADISO";
				layerProperties.Plot = true;
			} else if(m_applicationCode.Equals(Preferences.ApplicationCode.Support.Code)) {
				layerProperties.Color = 1;
				layerProperties.LineWeight = 0;
				layerProperties.LineType = "CONTINUOUS";
				layerProperties.Lin_file = "ACADISO";
				layerProperties.Plot = true;
			} else if(m_applicationCode.Equals(Preferences.ApplicationCode.Support2.Code)) {
				layerProperties.Color = 1;
				layerProperties.LineWeight = 0;
				layerProperties.LineType = "DASHED2";
				layerProperties.Lin_file = "ACADISO";
				layerProperties.Plot = true;
			} else if(m_applicationCode.Equals(Preferences.ApplicationCode.Symbolic.Code)) {
				layerProperties.Color = 2;
				layerProperties.LineWeight = 0;
				layerProperties.LineType = "CONTINUOUS";
				layerProperties.Lin_file = "ACADISO";
				layerProperties.Plot = true;
			} else if(m_applicationCode.Equals(Preferences.ApplicationCode.Mask.Code)) {
				layerProperties.Color = 2;
				layerProperties.LineWeight = 0;
				layerProperties.LineType = "CONTINUOUS";
				layerProperties.Lin_file = "ACADISO";
				layerProperties.Plot = true;
				// Mask differs from Symbolic only in this flag.
				layerProperties.IsOff = true;
			} else {
				layerProperties.Color = 7;
				layerProperties.LineWeight = 0;
				layerProperties.LineType = "CONTINUOUS";
				layerProperties.Lin_file = "ACADISO";
				layerProperties.Plot = true;
			}

			// When Layer_1L is null, the single-line layer becomes a CloneValues copy of the
			// default layer, so both carry the same settings.
			if(layerProperties.Layer_1L == null) {
				layerProperties.Layer_1L = new Layer();
				layerProperties.Layer_1L = layerProperties.CloneValues();
			}
			return layerProperties;
		}
	}
}
