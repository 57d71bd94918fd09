/*
 * Builds SQL commands for catalog lookups and maps database rows into catalog objects such as
 * parts, materials, types, connectors, connection methods and display parameters. The Get…Command
 * methods take a statement query from a property, append Where filters and sort orders for the
 * arguments given, render the query with m_queryBuilder and wrap the SQL in a command from
 * m_database. The Create… factories read columns from a DbDataReaderHelper positioned on a row, so
 * the query behind that reader has to select every column they read. Many factories return null
 * when their code column is null. SetConnectorAsymmetryPerPortForPart runs its own query and only
 * updates connectors the part already holds.
 */
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Obsatia.Technics.Catalog
{
	
	public partial class CatalogDatabaseSource
	{
		/// <summary>
		/// Filters the SymbolConnectorStatement query on C055_ID equal to the given symbol id and
		/// returns an unexecuted command for the caller to run. The integer is passed to the Field
		/// as text with FieldType.Int.
		/// </summary>
		protected DbCommand GetSymbolConnectorCommand(int autocadSymbolId)
		{
			SqlQuery query = this.SymbolConnectorStatement;
			Where item = new Where(new Field("C187_SYMBOOLCONNECTOREN", "C055_ID", FieldType.Int, autocadSymbolId.ToString()), Operator.Equals, true);
			query.Wheres.Add(item);

			string theSql = m_queryBuilder.RenderSql(query);
			return m_database.CreateCommand(theSql);
		}

		/// <summary>
		/// Narrows the node implementation query by pipe system code and by part family code. Each
		/// filter is added only when its argument is non-null and its code is not the empty string,
		/// so passing null for both gives an unfiltered query. The result is sorted on C004_CODE
		/// either way.
		/// </summary>
		protected DbCommand GetNodeImplementationCommand(PipeSystem pipeSystem, PartFamily partFamily)
		{
			SqlQuery query = this.NodeImplementationStatement;
			if (pipeSystem != null && pipeSystem.Code != "")
			{
				Field field = new Field("C026_LEIDINGSYSTEMEN", "C026_CODE", FieldType.Text, pipeSystem.Code);
				Where item = new Where(field, Operator.Equals, true);
				query.Wheres.Add(item);
			}
			if (partFamily != null && partFamily.Code != "")
			{
				Field field = new Field("C042_HULPSTUKFAMILIES", "C042_CODE", FieldType.Text, partFamily.Code);
				Where item = new Where(field, Operator.Equals, true);
				query.Wheres.Add(item);
			}
			
			// The sort is added after the optional filters and applies whichever filters were
			// added.
			query.OrderByFields.Add(new OrderByField(true, 0, new Field("C004_KNOOPUITVOERINGEN", "C004_CODE")));
			string theSql = m_queryBuilder.RenderSql(query);
			return m_database.CreateCommand(theSql);
		}

		/// <summary>
		/// Only a null code skips the filter. An empty string is still applied as an equality
		/// filter, unlike the empty-code check in GetNodeImplementationCommand.
		/// </summary>
		protected DbCommand GetDisplayImageCommand(string displayImageCode)
		{
			SqlQuery query = this.DisplayImageStatement;
			if (displayImageCode != null)
			{
				Field field = new Field("C104_BITMAPS", "C104_CODE", FieldType.Text, displayImageCode);
				Where item = new Where(field, Operator.Equals, true);
				query.Wheres.Add(item);
			}
			string theSql = m_queryBuilder.RenderSql(query);
			return m_database.CreateCommand(theSql);
		}

		/// <summary>
		/// Builds the bending dimension lookup. A null node implementation skips the code filter,
		/// and a diameter of exactly 0.0 skips the diameter filter, so zero means "any diameter".
		/// Rows are sorted on C044_BUIGHOEK.
		/// </summary>
		protected DbCommand GetBendingDimensionCommand(NodeImplementation nodeImplementation, double diameter)
		{
			SqlQuery query = this.BendingDimensionStatement;
			if (nodeImplementation != null)
			{
				Field field = new Field("C004_KNOOPUITVOERINGEN", "C004_CODE", FieldType.Text, nodeImplementation.Code);
				Where item = new Where(field, Operator.Equals, true);
				query.Wheres.Add(item);
			}
			if (diameter != 0.0)
			{
				// The diameter is converted to text with ToString, so 110.0 is passed as "110"
				// under the Int field type.
				Field field = new Field("C044_BUIGBLOKMATEN", "C044_DIAMETER", FieldType.Int, diameter.ToString());
				Where item = new Where(field, Operator.Equals, true);
				query.Wheres.Add(item);
			}
			query.OrderByFields.Add(new OrderByField(true, 0, new Field("C044_BUIGBLOKMATEN", "C044_BUIGHOEK")));
			string theSql = m_queryBuilder.RenderSql(query);
			return m_database.CreateCommand(theSql);
		}

		/// <summary>
		/// Unlike the other lookups, this one always filters, matching C007_ID to the given id.
		/// </summary>
		protected DbCommand GetContraMethodCommand(int id)
		{
			SqlQuery query = this.ContraMethodStatement;
			Field field = new Field("C007_AANSLUITINGSMETHODES", "C007_ID", FieldType.Int, id.ToString());
			query.Wheres.Add(new Where(field, Operator.Equals, true));
			string theSql = m_queryBuilder.RenderSql(query);
			return m_database.CreateCommand(theSql);
		}

		/// <summary>
		/// Looks up C010_ID in partsToUpdate and reuses the Part stored there, or creates a new
		/// one. UpdatePart then overwrites its fields from the current row. When the part is
		/// reused, it is updated in place, so any code holding that Part sees the new values.
		/// </summary>
		protected Part CreatePart(DbDataReaderHelper reader, SortedList<int, Part> partsToUpdate)
		{
			Part part = CreateEmptyPart(reader.GetInt("C010_ID"), partsToUpdate);
			UpdatePart(reader, part);
			return part;
		}

		/// <summary>
		/// Copies the part's own C010 columns, the C005 component id and the display columns onto
		/// the part, then builds its nested objects through the static factories below. All of
		/// these read the same current row, so the query that feeds this method has to join every
		/// table whose columns are read here.
		/// </summary>
		protected void UpdatePart(DbDataReaderHelper reader, Part part)
		{
			part.PartId = reader.GetInt("C010_ID").ToString();
			part.ArticleNr = reader.GetString("C010_ARTIKELNR");
			part.ShortDescription = reader.GetString("C010_VERKORT");
			part.EANNumber = reader.GetString("C010_EANNUMMER");
			// This check comes after ArticleNr is assigned, so the fallback can use it. For
			// example, ArticleNr "A-1" with a null or empty C010_VERKORT gives ShortDescription
			// "A-1".
			if (string.IsNullOrEmpty(part.ShortDescription))
			{
				part.ShortDescription = part.ArticleNr;
			}
			part.SizeDescription = reader.GetString("C010_OMSAFMETING");
			part.Description = reader.GetString("C010_OMSCHRIJVING");
			part.FormulaArticleNr = reader.GetString("C010_FORMULEARTNR");
			part.Angle = reader.GetDouble("C010_HOEK");
			part.AngleDescription = reader.GetString("C010_HOEKSTR");
			// CreateDisplay always returns an object, so its three strings can be copied without a
			// null check.
			Display display = CreateDisplay(reader);
			part.DisplayModule = display.DisplayModule;
			part.DisplayApplication = display.DisplayApplication;
			part.DisplayImage = display.DisplayImage;
			part.ComponentPart_Id = reader.GetInt("C005_ID");
			part.Weight = reader.GetInt("C010_GEWICHT");
			part.IsUserItem = reader.GetBoolean("C010_IS_USERCONTENT");

			// Marks the part as filled from the database rather than built elsewhere.
			part.IsDBPart = true;
			// Each of these five factories returns null when its code column is null, so SubType,
			// Type, Interpretation, Domain and NodeImplementation can be null on a part whose
			// joined row is absent.
			part.SubType = CreateSubType(reader);
			part.Type = CreateType(reader);
			part.Interpretation = CreateInterpretation(reader);
			part.Domain = CreateDomain(reader);
			part.NodeImplementation = CreateNodeImplementation(reader);


			// CreateFittingMaterial has no null check and always returns a Material, even when the
			// C009 columns are null. CreateManufacturer returns null when C012_CODE is null.
			part.Material = CreateFittingMaterial(reader);
			part.Manufacturer = CreateManufacturer(reader);
			part.PressureIncrement = CreatePressureIncrement(reader);
			
		}
		/// <summary>
		/// Returns the instance already stored under this id in partsToUpdate. A null list or an
		/// unknown id yields a fresh Part.
		/// </summary>
		private static Part CreateEmptyPart(int id, SortedList<int, Part> partsToUpdate)
		{
			Part value;
			
			if (partsToUpdate != null && partsToUpdate.TryGetValue(id, out value))
			{
				return value;
			}
			
			return new Part();
		}

		/// <summary>
		/// Walks the field list of PartStatement and adds a value-carrying copy to query.Fields
		/// only for the article number and angle columns. Each copy keeps the table, name and type
		/// of the original field. Fields with a null name, and every other column, add nothing. For
		/// example, a part with Angle 45.0 contributes C010_HOEK with the value "45".
		/// </summary>
		protected void AddPartFields(SqlQuery query, Part part)
		{
			foreach (Field field in this.PartStatement.Fields)
			{
				string name = field.Name;
				if (name != null)
				{
					switch (name)
					{

						case "C010_ARTIKELNR":
							query.Fields.Add(new Field(field.TableName, field.Name, field.Type, part.ArticleNr));
							continue;
						default:
							// The angle column is matched in the default branch. Any other name
							// reaches the final continue without adding a field.
							if (name == "C010_HOEK")
							{
								query.Fields.Add(new Field(field.TableName, field.Name, field.Type, part.Angle.ToString()));
								continue;
							}
							continue;
					}
				}
			}
		}

		/// <summary>
		/// Reads only the C009 code and description and always returns a non-null Material.
		/// </summary>
		public static Material CreateFittingMaterial(DbDataReaderHelper reader)
		{
			string code = reader.GetString("C009_CODE");
			string description = reader.GetString("C009_OMSCHRIJVING");
			
			return new Material
			{
				Code = code,
				Description = description,
			};
		}

		/// <summary>
		/// Reads the C034_FLEX_ columns, so a row can carry these alongside the unprefixed C034
		/// columns read by CreatePipeMaterial without the names clashing. Unlike the fitting
		/// variant, it also fills Ribbels and Flexible.
		/// </summary>
		public static Material CreateFlexibleMaterial(DbDataReaderHelper reader)
		{
			string code = reader.GetString("C034_FLEX_CODE");
			string description = reader.GetString("C034_FLEX_OMSCHRIJVING");
			bool ribbels = reader.GetBoolean("C034_FLEX_RIBBELS");
			bool flexible = reader.GetBoolean("C034_FLEX_FLEXIBEL");
			
			return new Material
			{
				Code = code,
				Description = description,
				Ribbels = ribbels,
				Flexible = flexible,
			};
		}

		/// <summary>
		/// The flexible counterpart of CreateFittingMaterial, reading the C009_FLEX_ columns. It
		/// always returns a Material.
		/// </summary>
		public static Material CreateFlexibleFittingMaterial(DbDataReaderHelper reader)
		{
			string code = reader.GetString("C009_FLEX_CODE");
			string description = reader.GetString("C009_FLEX_OMSCHRIJVING");
			
			return new Material
			{
				Code = code,
				Description = description,
			};
		}

		/// <summary>
		/// The fullest material mapping: it fills the id, material name, flags and wall roughness
		/// from C034_WANDRUWHEID. It has no null check.
		/// </summary>
		public static Material CreatePipeMaterial(DbDataReaderHelper reader)
		{
			int id = reader.GetInt("C034_ID");
			string code = reader.GetString("C034_CODE");
			string description = reader.GetString("C034_OMSCHRIJVING");
			string materialName = reader.GetString("C034_MATERIAAL");
			bool ribbels = reader.GetBoolean("C034_RIBBELS");
			bool flexible = reader.GetBoolean("C034_FLEXIBEL");
			double roughness = reader.GetDouble("C034_WANDRUWHEID");
			
			return new Material
			{
				Id = id,
				Code = code,
				MaterialName = materialName,
				Description = description,
				Ribbels = ribbels,
				Flexible = flexible,
				Roughness = roughness,
			};
		}

		/// <summary>
		/// Fills the id, code and description from the C009 columns. MaterialName is read from
		/// C009_OMSCHRIJVING, the same column as Description.
		/// </summary>
		public static Material CreateHSMaterial(DbDataReaderHelper reader)
		{
			int id = reader.GetInt("C009_ID");
			string code = reader.GetString("C009_CODE");
			string description = reader.GetString("C009_OMSCHRIJVING");
			string materialName = reader.GetString("C009_OMSCHRIJVING");
			
			return new Material
			{
				Id = id,
				Code = code,
				MaterialName = materialName,
				Description = description,
			};
		}

		/// <summary>
		/// Maps a C135 row to a CADMaterial. The colour values are kept as the strings stored in
		/// C135_RGBKLEUR and C135_RGB_AMBIENT, not parsed. It always returns an object.
		/// </summary>
		public static CADMaterial CreateCADMaterial(DbDataReaderHelper reader)
		{
			int id = reader.GetInt("C135_ID");
			string code = reader.GetString("C135_CODE");
			string description = reader.GetString("C135_OMSCHRIJVING");
			string cadMaterialName = reader.GetString("C135_ACADMATNAME");
			string textureName = reader.GetString("C135_TEXTURE");
			double opacity = reader.GetDouble("C135_OPACITY");
			double reflectivity = reader.GetDouble("C135_REFLECTIVITY");
			string rgbColor = reader.GetString("C135_RGBKLEUR");
			string rgbAmbientColor = reader.GetString("C135_RGB_AMBIENT");
			
			return new CADMaterial
			{
				Id = id,
				Code = code,
				Description = description,
				CadMaterialName = cadMaterialName,
				TextureName = textureName,
				Opacity = opacity,
				Reflectivity = reflectivity,
				RGBColor = rgbColor,
				RGBAmbientColor = rgbAmbientColor,
			};
		}

		/// <summary>
		/// Returns null only when C001_CODE is null. An empty code still produces a Domain with an
		/// empty Code.
		/// </summary>
		public static Domain CreateDomain(DbDataReaderHelper reader)
		{
			string code = reader.GetString("C001_CODE");
			
			if (code == null)
			{
				return null;
			}
			
			string description = reader.GetString("C001_OMSCHRIJVING");
			
			return new Domain
			{
				Code = code,
				Description = description,
			};
		}
		
		/// <summary>
		/// Applies the same rule as CreateDomain to the C002 columns: null only for a null code.
		/// </summary>
		public static Interpretation CreateInterpretation(DbDataReaderHelper reader)
		{
			string code = reader.GetString("C002_CODE");
			
			if (code == null)
			{
				return null;
			}
			
			string description = reader.GetString("C002_OMSCHRIJVING");
			
			return new Interpretation
			{
				Code = code,
				Description = description,
			};
		}

		/// <summary>
		/// Returns null only for a null C003_CODE and fills just the code and description. Compare
		/// CreatePartType, which is stricter.
		/// </summary>
		public static PartType CreateType(DbDataReaderHelper reader)
		{
			string code = reader.GetString("C003_CODE");
			
			if (code == null)
			{
				return null;
			}
			
			string description = reader.GetString("C003_OMSCHRIJVING");
			
			return new PartType
			{
				Code = code,
				Description = description,
			};
		}
		
		/// <summary>
		/// Also returns null for an empty code. It adds the id, puts the row's domain into Parent
		/// and adds its interpretation. Both of these come from the same row and may themselves be
		/// null.
		/// </summary>
		public static PartType CreatePartType(DbDataReaderHelper dataReader)
		{
			int id = dataReader.GetInt("C003_ID");
			string code = dataReader.GetString("C003_CODE");
			
			if (string.IsNullOrEmpty(code))
			{
				return null;
			}
			
			string description = dataReader.GetString("C003_OMSCHRIJVING");
			Domain domain = CreateDomain(dataReader);
			Interpretation interpretation = CreateInterpretation(dataReader);
			
			return new PartType
			{
				Id = id,
				Code = code,
				Description = description,
				Parent = domain,
				Interpretation = interpretation,
			};
		}

		/// <summary>
		/// The id and C025_TABEL are read before the null check but are discarded when C022_CODE is
		/// null. The nested interpretation and AutoCAD symbol come from the same row, so either can
		/// be null inside a non-null SubType.
		/// </summary>
		public static SubType CreateSubType(DbDataReaderHelper reader)
		{
			int id = reader.GetInt("C022_ID");
			string table = reader.GetString("C025_TABEL");
			string code = reader.GetString("C022_CODE");
			
			if (code == null)
			{
				return null;
			}
			
			string description = reader.GetString("C022_OMSCHRIJVING");
			bool appendageCoupling = reader.GetBoolean("C022_APPENDAGEKOPPELING");
			
			return new SubType
			{
				Id = id,
				Code = code,
				Description = description,
				Table = table,
				Interpretation = CreateInterpretation(reader),
				AutocadSymbol = CreateAutocadSymbol(reader),
				AppendageCoupling = appendageCoupling,
			};
		}

		/// <summary>
		/// Returns null when C055_DEFAULTSYM is a database null. Otherwise it appends the ".dwg"
		/// extension to the stored name, so "VALVE" becomes "VALVE.dwg".
		/// </summary>
		public static AutocadSymbol CreateAutocadSymbol(DbDataReaderHelper reader)
		{
			AutocadSymbol result = null;
			
			if (reader.IsDBNull("C055_DEFAULTSYM"))
			{
				return result;
			}
			
			result = new AutocadSymbol
			{
				Id = reader.GetInt("C055_ID"), 
				Symbol = reader.GetString("C055_DEFAULTSYM") + ".dwg", 
				Description = reader.GetString("C055_OMSCHRIJVING"), 
			};
			
			return result;
		}

		/// <summary>
		/// Always returns a Display holding the module, the application and the C104 image code.
		/// Any of these strings can be null.
		/// </summary>
		public static Display CreateDisplay(DbDataReaderHelper reader)
		{
			return new Display
			{
				DisplayModule = reader.GetString("C006_MODULE"), 
				DisplayApplication = reader.GetString("C006_APPLICATIE"), 
				DisplayImage = reader.GetString("C104_CODE")
			};
		}

		/// <summary>
		/// Returns null when C012_CODE is null. Otherwise it also reads the temporary, appendages
		/// and user-content flags and the GLN string.
		/// </summary>
		public static Manufacturer CreateManufacturer(DbDataReaderHelper reader)
		{
			string code = reader.GetString("C012_CODE");
			
			if (code == null)
			{
				return null;
			}
			
			string description = reader.GetString("C012_OMSCHRIJVING");
			bool temporary = reader.GetBoolean("C012_TIJDELIJK");
			
			return new Manufacturer
			{
				Code = code,
				Description = description,
				Temporary = temporary,
				Appendages = reader.GetBoolean("C012_APPENDAGES"),
				IsUserItem = reader.GetBoolean("C012_IS_USERCONTENT"),
				GLN = reader.GetString("C012_GLN"),
			};
		}

		/// <summary>
		/// Returns null when C004_CODE is null. Otherwise it maps the C004 flag columns and the
		/// Revit implementation number, and nests a PartFamily read from the same row, which is
		/// null when C042_CODE is null.
		/// </summary>
		public static NodeImplementation CreateNodeImplementation(DbDataReaderHelper reader)
		{
			string code = reader.GetString("C004_CODE");
			
			if (code == null)
			{
				return null;
			}
			
			
			int id = reader.GetInt("C004_ID");
			string description = reader.GetString("C004_OMSCHRIJVING");
			bool throughGoing = reader.GetBoolean("C004_DOORGAAND_JANEE");
			bool coupling = reader.GetBoolean("C004_KOPPELING_JANEE");
			bool bent = reader.GetBoolean("C004_BUIGEN");
			string symbol = reader.GetString("C004_SYMBOOL");
			bool fysicalPart = reader.GetBoolean("C004_FYSIEKHULPSTUK");
			bool milled = reader.GetBoolean("C004_INSLIJPEN");
			bool pipePart = reader.GetBoolean("C004_PIJPSTUK");
			bool connectionPart = reader.GetBoolean("C004_VERBINDINGHS");
			bool flow = reader.GetBoolean("C004_FLOW");
			bool general = reader.GetBoolean("C004_ALGEMEEN");
			bool trimBend = reader.GetBoolean("C004_INKORTENBOCHT");
			bool reductionPart = reader.GetBoolean("C004_RHVERLOOPINHS");
			int revitImplementationNumber = reader.GetInt("C004_REVITUITVNR");
			
			return new NodeImplementation
			{
				Id = id,
				Code = code,
				Description = description,
				PartFamily = CreatePartFamily(reader),
				General = general,
				Bent = bent,
				ConnectionPart = connectionPart,
				Coupling = coupling,
				Flow = flow,
				FysicalPart = fysicalPart,
				Milled = milled,
				PipePart = pipePart,
				ReductionPart = reductionPart,
				Symbol = symbol,
				ThroughGoing = throughGoing,
				TrimBend = trimBend,
				RevitImplementationNumber = revitImplementationNumber,
			};
		}

		/// <summary>
		/// Returns null for a null code. A null description falls back to the code, so code "T"
		/// with a null C042_OMSCHRIJVING gives Description "T". An empty description is kept as it
		/// is.
		/// </summary>
		private static PartFamily CreatePartFamily(DbDataReaderHelper reader)
		{
			string code = reader.GetString("C042_CODE");
			
			if (code == null)
			{
				return null;
			}
			
			string description = reader.GetString("C042_OMSCHRIJVING");
			PartFamily partFamily = new PartFamily();
					
			partFamily.Code = code;
			
			if (description == null)
			{
				partFamily.Description = code;
			}
			else
			{
				partFamily.Description = description;
			}
			
			return partFamily;
		}

		/// <summary>
		/// Does nothing for a null part or a ComponentPart_Id of zero or less. Otherwise it selects
		/// the component's port rows from C008, joined to C015 for the display parameter code, and
		/// overwrites the asymmetry data on matching connectors. Part.Connectors must already be
		/// filled, because ports without a connector are skipped.
		/// </summary>
		public void SetConnectorAsymmetryPerPortForPart(Part part)
		{
			if (part != null && part.ComponentPart_Id > 0)
			{
				SqlQuery query = new SqlQuery(QueryType.Select, "C008_AANSLUITINGENPERONDERDELEN");
				query.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_ID"));
				query.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_POORTNR"));
				query.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_XDIRCONNECTOR"));
				query.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_YDIRCONNECTOR"));
				query.Fields.Add(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_ZDIRCONNECTOR"));
				query.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_ID"));
				query.Fields.Add(new Field("C015_EIGENSCHAPNAMEN", "C015_CODE"));
				Where item = new Where(new Field("C008_AANSLUITINGENPERONDERDELEN", "C005_ID", FieldType.Int, part.ComponentPart_Id.ToString()), Operator.Equals, true);
				query.Wheres.Add(item);
				query.Joins.Add(new Join(new Field("C015_EIGENSCHAPNAMEN", "C015_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C015_ID")));
				string theSql = m_queryBuilder.RenderSql(query);
				DbCommand dbCmd = m_database.CreateCommand(theSql);
				DbDataReaderHelper dbDataReaderHelper = m_database.ExecuteReader(dbCmd);
				// The command is disposed as soon as the reader is obtained. Rows are then read
				// from the reader, which stays open until the Close call at the end.
				dbCmd.Dispose();
				if (dbDataReaderHelper.HasRows)
				{
					while (dbDataReaderHelper.Read())
					{
						int port = dbDataReaderHelper.GetInt("C008_POORTNR");
						string displayParamCode = dbDataReaderHelper.GetString("C015_CODE");
						// A row is used only if it has a non-empty C015_CODE and its port number
						// is present in part.Connectors. If several rows share a port, the last
						// one read wins.
						if (!string.IsNullOrEmpty(displayParamCode) && part.Connectors.Contains(port))
						{
							Connector connector = part.Connectors[port];
							double[] asymDirection = new double[3];
							// On each of the three passes, 88 + i produces the characters X, Y and
							// Z, which build the C008_XDIRCONNECTOR, C008_YDIRCONNECTOR and
							// C008_ZDIRCONNECTOR column names. "+" maps to 1.0, "-" to -1.0, and
							// null or any other text to 0.0. For example, "+", null and "-" give
							// {1, 0, -1}.
							for (int i = 0; i <= 2; i++)
							{
								string sign = dbDataReaderHelper.GetString("C008_" + char.ConvertFromUtf32(88 + i).ToString() + "DIRCONNECTOR");
								if (sign != null)
								{
									if (sign == "+")
									{
										asymDirection[i] = 1.0;
										continue;
									}
									if (sign == "-")
									{
										asymDirection[i] = -1.0;
										continue;
									}
								}
								asymDirection[i] = 0.0;
							}
							// A new array is allocated for each row, so connectors never share the
							// same direction array.
							connector.AsymDirection = asymDirection;
							connector.AsymDisplayParamCode = displayParamCode;
						}
					}
				}
				dbDataReaderHelper.Close();
			}
		}

		/// <summary>
		/// Maps one connector row, covering its position, its direction vectors, the insertion and
		/// saw measures, the formulas, the extension limits and the pivot data. The asymmetry
		/// direction uses the same sign mapping as SetConnectorAsymmetryPerPortForPart. The shape
		/// decides whether diameter columns or height and width columns are read.
		/// </summary>
		protected Connector CreateConnector(DbDataReaderHelper reader)
		{
			int id = reader.GetInt("C011_ID");
			int port = reader.GetInt("C008_POORTNR");
			int portCode = reader.GetInt("C008_POORTCODE");
			string asymDisplayParamCode = reader.GetString("C015_CODE");
			double[] asymDirection = new double[3];
			// Builds the X, Y and Z column names and maps "+" to 1.0, "-" to -1.0 and anything
			// else to 0.0.
			for (int i = 0; i <= 2; i++)
			{
				string sign = reader.GetString("C008_" + char.ConvertFromUtf32(88 + i).ToString() + "DIRCONNECTOR");
				if (sign != null)
				{
					if (sign == "+")
					{
						asymDirection[i] = 1.0;
						continue;
					}
					if (sign == "-")
					{
						asymDirection[i] = -1.0;
						continue;
					}
				}
				asymDirection[i] = 0.0;
			}
			string description = reader.GetString("C023_OMSCHRIJVING");
			double[] position = new double[3];
			position[0] = reader.GetDouble("C011_X");
			position[1] = reader.GetDouble("C011_Y");
			position[2] = reader.GetDouble("C011_Z");
			double[] direction = new double[3];
			direction[0] = reader.GetDouble("C011_XAFTAKX");
			direction[1] = reader.GetDouble("C011_XAFTAKY");
			direction[2] = reader.GetDouble("C011_XAFTAKZ");
			double[] widthDirection = new double[3];
			widthDirection[0] = reader.GetDouble("C011_YAFTAKX");
			widthDirection[1] = reader.GetDouble("C011_YAFTAKY");
			widthDirection[2] = reader.GetDouble("C011_YAFTAKZ");
			double zaagMaat = reader.GetDouble("C011_ZAAGMAAT");
			double insteekMaat = reader.GetDouble("C011_INSTEEKMAAT");
			double overschuifMaat = reader.GetDouble("C011_OVERSCHUIFMAAT");
			string formulaHeight = reader.GetString("C008_FORMULEHOOGTE");
			string formulaWidth = reader.GetString("C008_FORMULEBREEDTE");
			bool gasket = reader.GetBoolean("C008_PAKKING");
			string formula = reader.GetString("C011_FORMULE");
			string formulaXYZ = reader.GetString("C011_FORMULEXYZ");
			string formulaXAftak = reader.GetString("C011_FORMULEXAFTAK");
			string formulaYAftak = reader.GetString("C011_FORMULEYAFTAK");
			int maxExtensionX = reader.GetInt("C011_MAXXVERLENGING");
			int maxExtensionY = reader.GetInt("C011_MAXYVERLENGING");
			bool pivotable = reader.GetBoolean("C011_DRAAIBAAR");
			double[] pivotPoint = new double[3];
			pivotPoint[0] = reader.GetDouble("C011_XDRAAIPUNT");
			pivotPoint[1] = reader.GetDouble("C011_YDRAAIPUNT");
			pivotPoint[2] = reader.GetDouble("C011_ZDRAAIPUNT");
			int stepSize = reader.GetInt("C011_STAPGROOTTE");
			int symmetryAngle = reader.GetInt("C011_SYMMETRIEHOEK");
			
			Connector result = new Connector();
			result.Id = id;
			result.Port = port;
			result.PortCode = portCode;
			result.Description = description;
			// Shape, connection method and NlSfb are built from the same row. Shape is
			// dereferenced in the comparison below, so CreateShape must return an object here.
			result.Shape = CreateShape(reader);
			result.ConnectionMethod = CreateConnectionMethod(reader);
			result.NlSfb = CreateNlSfb(reader);
			
			// A round connector takes its three diameter columns and uses C008_FORMULEHOOGTE as
			// its diameter formula. Any other shape takes height and width with their two
			// formulas. Only one of these two sets is assigned.
			if (result.Shape.Value == Shape.Round.Value)
			{
				result.Diameter = reader.GetDouble("C011_DIAMETER");
				result.InnerDiameter = reader.GetDouble("C011_DIAMINW");
				result.OuterDiameter = reader.GetDouble("C011_DIAMUITW");
				result.FormulaDiameter = formulaHeight;
			}
			else
			{
				result.Height = reader.GetDouble("C011_HOOGTE");
				result.Width = reader.GetDouble("C011_BREEDTE");
				result.FormulaHeight = formulaHeight;
				result.FormulaWidth = formulaWidth;
			}
			result.Position = position;
			result.Direction = direction;
			result.WidthDirection = widthDirection;
			result.ZaagMaat = zaagMaat;
			result.InsteekMaat = insteekMaat;
			result.OverschuifMaat = overschuifMaat;
			result.Formula = formula;
			result.FormulaXYZ = formulaXYZ;
			result.FormulaXAftak = formulaXAftak;
			result.FormulaYAftak = formulaYAftak;
			result.MaxExtensionX = maxExtensionX;
			result.MaxExtensionY = maxExtensionY;
			result.Pivotable = pivotable;
			result.PivotPoint = pivotPoint;
			result.StepSize = stepSize;
			result.SymmetryAngle = symmetryAngle;
			result.Gasket = gasket;
			result.AsymDirection = asymDirection;
			result.AsymDisplayParamCode = asymDisplayParamCode;
			
			return result;
		}
		
		/// <summary>
		/// Returns null when C007_CODE is null. When C007_IDCONTRA is not a database null,
		/// ContraMethod gets a new ConnectionMethod with only its Id set, and none of the contra
		/// method's other columns are read from this row.
		/// </summary>
		private ConnectionMethod CreateConnectionMethod(DbDataReaderHelper reader)
		{
			string code = reader.GetString("C007_CODE");
			
			if (code == null)
			{
				return null;
			}
			
			string description = reader.GetString("C007_OMSCHRIJVING");
			ConnectionMethod connectionMethod = new ConnectionMethod();
			
			connectionMethod.Id = reader.GetInt("C007_ID");
			connectionMethod.Code = code;
			connectionMethod.Description = description;
			connectionMethod.ConnectorDisplay = CreateConnectorDisplay(reader);
			connectionMethod.FlangeType = CreateFlangeType(reader);
			
			if (!reader.IsDBNull("C007_IDCONTRA"))
			{
				connectionMethod.ContraMethod = new ConnectionMethod();
				connectionMethod.ContraMethod.Id = reader.GetInt("C007_IDCONTRA");
			}
			
			connectionMethod.FitsOnSegment = reader.GetBoolean("C007_PASTOPLEIDING");
			connectionMethod.Number = reader.GetInt("C007_AANTAL");
			connectionMethod.Drilled = reader.GetBoolean("C007_BOREN");
			connectionMethod.TakenOut = reader.GetBoolean("C007_UITHALEN");
			connectionMethod.CutOut = reader.GetBoolean("C007_UITSNIJDEN");
			connectionMethod.Supporting = reader.GetBoolean("C007_STEUNPUNT");
			connectionMethod.IsControl = reader.GetBoolean("C007_ISBEDIENING");
			connectionMethod.PassOnSegment = reader.GetBoolean("C007_OVERNEMENOPLEIDING");
			connectionMethod.FitsOnSelf = reader.GetBoolean("C007_PASTOPZICHZELF");
			connectionMethod.CouplingIsStandard = reader.GetBoolean("C007_KOPPELISSTANDAARD");
			connectionMethod.CanBePrefabCoupling = reader.GetString("C007_KANPREFKOPZIJN");
			connectionMethod.WeldSpace = reader.GetBoolean("C007_VOORLASOPENING");
			connectionMethod.Extendable = reader.GetBoolean("C007_SPIEVERLENGBAAR");
			connectionMethod.Heatseal = reader.GetBoolean("C007_SMELTLAS");
			return connectionMethod;
		}
		
		/// <summary>
		/// Fills only the code, description and FitsOnSegment from the C007 columns, with no null
		/// check.
		/// </summary>
		private ConnectionMethod CreateContraMethod(DbDataReaderHelper reader)
		{
			return new ConnectionMethod
			{
				Code = reader.GetString("C007_CODE"),
				Description = reader.GetString("C007_OMSCHRIJVING"),
				FitsOnSegment = reader.GetBoolean("C007_PASTOPLEIDING"),
			};
		}

		/// <summary>
		/// Always returns a ConnectorDisplay built from the C100 code, description and module
		/// columns.
		/// </summary>
		protected ConnectorDisplay CreateConnectorDisplay(DbDataReaderHelper reader)
		{
			return new ConnectorDisplay
			{
				Code = reader.GetString("C100_CODE"),
				Description = reader.GetString("C100_OMSCHRIJVING"),
				DisplayModule = reader.GetString("C100_MODULE")
			};
		}

		/// <summary>
		/// Builds a parameter from the C015 definition, the C016 settings and the C017 value
		/// columns. Formula and FromFormula are set only when C017_FORMULE is non-empty. Type "N"
		/// reads C017_WAARDNUM as a number. Type "L" turns that number into a boolean, so 1.0 gives
		/// true and 0.0 gives false. Any other type, including null, is read as text from
		/// C017_WAARDEALFA.
		/// </summary>
		protected DisplayParameter CreateDisplayParameter(DbDataReaderHelper reader)
		{
			string code = reader.GetString("C015_CODE");
			string description = reader.GetString("C015_OMSCHRIJVING");
			string type = reader.GetString("C015_TYPE");
			string formula = reader.GetString("C017_FORMULE");
			bool isOverschuif = reader.GetBoolean("C015_ISOVERSCHUIF");
			bool input = reader.GetBoolean("C016_INVOER");
			bool demanded = reader.GetBoolean("C016_VERPLICHT");
			DisplayParameter displayParameter = new DisplayParameter();
			displayParameter.Id = reader.GetInt("C016_ID");
			displayParameter.Code = code;
			displayParameter.DisplayCode = reader.GetString("C015_MAATSCHETSCODE");
			displayParameter.Description = description;
			if (!string.IsNullOrEmpty(formula))
			{
				displayParameter.Formula = formula;
				displayParameter.FromFormula = true;
			}
			displayParameter.Input = input;
			displayParameter.Demanded = demanded;
			displayParameter.IsOverschuif = isOverschuif;
			displayParameter.IsInsteek = reader.GetBoolean("C015_ISINSTEEK");

			displayParameter.ChooseListId = reader.GetInt("C080_ID");
			if (type == "N")
			{
				displayParameter.Type = ParameterType.Numerical;
				displayParameter.DoubleValue = reader.GetDouble("C017_WAARDNUM");
				return displayParameter;
			}
			if (type == "L")
			{
				displayParameter.Type = ParameterType.Boolean;
				double numericValue = reader.GetDouble("C017_WAARDNUM");
				displayParameter.BoolValue = !numericValue.Equals(0.0);
				return displayParameter;
			}
			displayParameter.Type = ParameterType.Text;
			displayParameter.StringValue = reader.GetString("C017_WAARDEALFA");
			return displayParameter;
		}

		/// <summary>
		/// Mirrors CreateDisplayParameter but takes the formula and the values from the C016
		/// columns C016_FORMULE, C016_WAARDENUM and C016_WAARDEALFA. Formula is copied even when
		/// null or empty, and FromFormula is never set here. The type rules are the same: "N" is
		/// numeric, "L" is nonzero-is-true, and anything else is text.
		/// </summary>
		public static DisplayParameter CreateDefaultDisplayParameter(DbDataReaderHelper reader)
		{
			string code = reader.GetString("C015_CODE");
			string description = reader.GetString("C015_OMSCHRIJVING");
			string type = reader.GetString("C015_TYPE");
			string formula = reader.GetString("C016_FORMULE");
			bool isOverschuif = reader.GetBoolean("C015_ISOVERSCHUIF");
			bool input = reader.GetBoolean("C016_INVOER");
			bool demanded = reader.GetBoolean("C016_VERPLICHT");
			DisplayParameter displayParameter = new DisplayParameter();
			displayParameter.Id = reader.GetInt("C016_ID");
			displayParameter.Code = code;
			displayParameter.DisplayCode = reader.GetString("C015_MAATSCHETSCODE");
			displayParameter.Description = description;
			displayParameter.Formula = formula;
			displayParameter.Input = input;
			displayParameter.Demanded = demanded;
			displayParameter.ChooseListId = reader.GetInt("C080_ID");
			displayParameter.IsOverschuif = isOverschuif;
			displayParameter.IsInsteek = reader.GetBoolean("C015_ISINSTEEK");
			if (type == "N")
			{
				displayParameter.Type = ParameterType.Numerical;
				displayParameter.DoubleValue = reader.GetDouble("C016_WAARDENUM");
				return displayParameter;
			}
			if (type == "L")
			{
				displayParameter.Type = ParameterType.Boolean;
				double numericValue = reader.GetDouble("C016_WAARDENUM");
				displayParameter.BoolValue = !numericValue.Equals(0.0);
				return displayParameter;
			}
			displayParameter.Type = ParameterType.Text;
			displayParameter.StringValue = reader.GetString("C016_WAARDEALFA");
			return displayParameter;
		}

	}
}
