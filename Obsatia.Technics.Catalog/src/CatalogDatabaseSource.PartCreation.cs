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
		protected DbCommand GetSymbolConnectorCommand(int autocadSymbolId)
		{
			// The statement property is used as the query base and a filter on the symbol id is
			// added to it, then rendered into a command.
			SqlQuery query = this.SymbolConnectorStatement;
			Where item = new Where(new Field("C187_SYMBOOLCONNECTOREN", "C055_ID", FieldType.Int, autocadSymbolId.ToString()), Operator.Equals, true);
			query.Wheres.Add(item);

			string theSql = m_queryBuilder.RenderSql(query);
			return m_database.CreateCommand(theSql);
		}

		protected DbCommand GetNodeImplementationCommand(PipeSystem pipeSystem, PartFamily partFamily)
		{
			SqlQuery query = this.NodeImplementationStatement;
			// A null pipe system or one with an empty code adds no filter, so all pipe systems are
			// returned.
			if (pipeSystem != null && pipeSystem.Code != "")
			{
				Field field = new Field("C026_LEIDINGSYSTEMEN", "C026_CODE", FieldType.Text, pipeSystem.Code);
				Where item = new Where(field, Operator.Equals, true);
				query.Wheres.Add(item);
			}
			// Same for the part family: null or empty code leaves the family unfiltered.
			if (partFamily != null && partFamily.Code != "")
			{
				Field field = new Field("C042_HULPSTUKFAMILIES", "C042_CODE", FieldType.Text, partFamily.Code);
				Where item = new Where(field, Operator.Equals, true);
				query.Wheres.Add(item);
			}
			
			// Results are ordered by node implementation code.
			query.OrderByFields.Add(new OrderByField(true, 0, new Field("C004_KNOOPUITVOERINGEN", "C004_CODE")));
			string theSql = m_queryBuilder.RenderSql(query);
			return m_database.CreateCommand(theSql);
		}

		protected DbCommand GetDisplayImageCommand(string displayImageCode)
		{
			SqlQuery query = this.DisplayImageStatement;
			// A null code returns every display image; an empty string still adds a filter.
			if (displayImageCode != null)
			{
				Field field = new Field("C104_BITMAPS", "C104_CODE", FieldType.Text, displayImageCode);
				Where item = new Where(field, Operator.Equals, true);
				query.Wheres.Add(item);
			}
			string theSql = m_queryBuilder.RenderSql(query);
			return m_database.CreateCommand(theSql);
		}

		protected DbCommand GetBendingDimensionCommand(NodeImplementation nodeImplementation, double diameter)
		{
			SqlQuery query = this.BendingDimensionStatement;
			if (nodeImplementation != null)
			{
				Field field = new Field("C004_KNOOPUITVOERINGEN", "C004_CODE", FieldType.Text, nodeImplementation.Code);
				Where item = new Where(field, Operator.Equals, true);
				query.Wheres.Add(item);
			}
			// A diameter of exactly 0.0 means no diameter filter. The value is passed as text with
			// an Int field type, so a fractional diameter is rendered with its decimals and the
			// current culture's separator.
			if (diameter != 0.0)
			{
				Field field = new Field("C044_BUIGBLOKMATEN", "C044_DIAMETER", FieldType.Int, diameter.ToString());
				Where item = new Where(field, Operator.Equals, true);
				query.Wheres.Add(item);
			}
			// Bending sizes come back ordered by bending angle.
			query.OrderByFields.Add(new OrderByField(true, 0, new Field("C044_BUIGBLOKMATEN", "C044_BUIGHOEK")));
			string theSql = m_queryBuilder.RenderSql(query);
			return m_database.CreateCommand(theSql);
		}

		protected DbCommand GetContraMethodCommand(int id)
		{
			SqlQuery query = this.ContraMethodStatement;
			Field field = new Field("C007_AANSLUITINGSMETHODES", "C007_ID", FieldType.Int, id.ToString());
			query.Wheres.Add(new Where(field, Operator.Equals, true));
			string theSql = m_queryBuilder.RenderSql(query);
			return m_database.CreateCommand(theSql);
		}

		protected Part CreatePart(DbDataReaderHelper reader, SortedList<int, Part> partsToUpdate)
		{
			// When the id is already in partsToUpdate, that instance is filled in place instead of
			// a new one, so callers holding it see the new values.
			Part part = CreateEmptyPart(reader.GetInt("C010_ID"), partsToUpdate);
			UpdatePart(reader, part);
			return part;
		}

		protected void UpdatePart(DbDataReaderHelper reader, Part part)
		{
			part.PartId = reader.GetInt("C010_ID").ToString();
			part.ArticleNr = reader.GetString("C010_ARTIKELNR");
			part.ShortDescription = reader.GetString("C010_VERKORT");
			part.EANNumber = reader.GetString("C010_EANNUMMER");
			// An empty or null short description falls back to the article number, so this must
			// run after ArticleNr is set.
			if (string.IsNullOrEmpty(part.ShortDescription))
			{
				part.ShortDescription = part.ArticleNr;
			}
			part.SizeDescription = reader.GetString("C010_OMSAFMETING");
			part.Description = reader.GetString("C010_OMSCHRIJVING");
			part.FormulaArticleNr = reader.GetString("C010_FORMULEARTNR");
			part.Angle = reader.GetDouble("C010_HOEK");
			part.AngleDescription = reader.GetString("C010_HOEKSTR");
			Display display = CreateDisplay(reader);
			part.DisplayModule = display.DisplayModule;
			part.DisplayApplication = display.DisplayApplication;
			part.DisplayImage = display.DisplayImage;
			part.ComponentPart_Id = reader.GetInt("C005_ID");
			part.Weight = reader.GetInt("C010_GEWICHT");
			part.IsUserItem = reader.GetBoolean("C010_IS_USERCONTENT");

			part.IsDBPart = true;
			part.SubType = CreateSubType(reader);
			part.Type = CreateType(reader);
			part.Interpretation = CreateInterpretation(reader);
			part.Domain = CreateDomain(reader);
			part.NodeImplementation = CreateNodeImplementation(reader);


			part.Material = CreateFittingMaterial(reader);
			part.Manufacturer = CreateManufacturer(reader);
			part.PressureIncrement = CreatePressureIncrement(reader);
			
		}
		/// <summary>
		/// Returns the existing part for the id if one is queued for update, otherwise a fresh
		/// part; a null list always yields a fresh part.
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
		/// Copies only the article number and angle of the part into the query, using the table,
		/// name and type of the matching fields in PartStatement; all other fields of that
		/// statement are ignored.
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

		public static Material CreateFittingMaterial(DbDataReaderHelper reader)
		{
			Material result = null;
			string @string = reader.GetString("C009_CODE");
			string string2 = reader.GetString("C009_OMSCHRIJVING");
			
			result = new Material
			{
				Code = @string,
				Description = string2,
			};
			
			return result;
		}

		public static Material CreateFlexibleMaterial(DbDataReaderHelper reader)
		{
			Material result = null;
			string @string = reader.GetString("C034_FLEX_CODE");
			string string2 = reader.GetString("C034_FLEX_OMSCHRIJVING");
			bool @boolean = reader.GetBoolean("C034_FLEX_RIBBELS");
			bool boolean2 = reader.GetBoolean("C034_FLEX_FLEXIBEL");
			
			result = new Material
			{
				Code = @string,
				Description = string2,
				Ribbels = @boolean,
				Flexible = boolean2,
			};
			
			return result;
		}

		public static Material CreateFlexibleFittingMaterial(DbDataReaderHelper reader)
		{
			Material result = null;
			string @string = reader.GetString("C009_FLEX_CODE");
			string string2 = reader.GetString("C009_FLEX_OMSCHRIJVING");
			
			result = new Material
			{
				Code = @string,
				Description = string2,
			};
			
			return result;
		}

		public static Material CreatePipeMaterial(DbDataReaderHelper reader)
		{
			Material result = null;
			int @int = reader.GetInt("C034_ID");
			string @string = reader.GetString("C034_CODE");
			string string2 = reader.GetString("C034_OMSCHRIJVING");
			string string3 = reader.GetString("C034_MATERIAAL");
			bool @boolean = reader.GetBoolean("C034_RIBBELS");
			bool boolean2 = reader.GetBoolean("C034_FLEXIBEL");
			double @double = reader.GetDouble("C034_WANDRUWHEID");
			
			result = new Material
			{
				Id = @int,
				Code = @string,
				MaterialName = string3,
				Description = string2,
				Ribbels = @boolean,
				Flexible = boolean2,
				Roughness = @double,
			};
			
			return result;
		}

		public static Material CreateHSMaterial(DbDataReaderHelper reader)
		{
			Material result = null;
			int @int = reader.GetInt("C009_ID");
			string @string = reader.GetString("C009_CODE");
			string string2 = reader.GetString("C009_OMSCHRIJVING");
			string string3 = reader.GetString("C009_OMSCHRIJVING");
			
			result = new Material
			{
				Id = @int,
				Code = @string,
				MaterialName = string3,
				Description = string2,
			};
			
			return result;
		}

		public static CADMaterial CreateCADMaterial(DbDataReaderHelper reader)
		{
			CADMaterial result = null;
			int @int = reader.GetInt("C135_ID");
			string @string = reader.GetString("C135_CODE");
			string string2 = reader.GetString("C135_OMSCHRIJVING");
			string string3 = reader.GetString("C135_ACADMATNAME");
			string string4 = reader.GetString("C135_TEXTURE");
			double @double = reader.GetDouble("C135_OPACITY");
			double double2 = reader.GetDouble("C135_REFLECTIVITY");
			string string5 = reader.GetString("C135_RGBKLEUR");
			string string6 = reader.GetString("C135_RGB_AMBIENT");
			
			result = new CADMaterial
			{
				Id = @int,
				Code = @string,
				Description = string2,
				CadMaterialName = string3,
				TextureName = string4,
				Opacity = @double,
				Reflectivity = double2,
				RGBColor = string5,
				RGBAmbientColor = string6,
			};
			
			return result;
		}

		/// <summary>
		/// A null code means there is no domain on the row, and null is returned; an empty code
		/// still creates one.
		/// </summary>
		public static Domain CreateDomain(DbDataReaderHelper reader)
		{
			string @string = reader.GetString("C001_CODE");
			
			if (@string == null)
			{
				return null;
			}
			
			string string2 = reader.GetString("C001_OMSCHRIJVING");
			Domain result = null;
			
			result = new Domain
			{
				Code = @string,
				Description = string2,
			};
			return result;
		}
		
		public static Interpretation CreateInterpretation(DbDataReaderHelper reader)
		{
			string @string = reader.GetString("C002_CODE");
			
			if (@string == null)
			{
				return null;
			}
			
			string string2 = reader.GetString("C002_OMSCHRIJVING");
			Interpretation result = null;
			
			result = new Interpretation
			{
				Code = @string,
				Description = string2,
			};
			
			return result;
		}

		public static PartType CreateType(DbDataReaderHelper reader)
		{
			string @string = reader.GetString("C003_CODE");
			
			if (@string == null)
			{
				return null;
			}
			
			string string2 = reader.GetString("C003_OMSCHRIJVING");
			PartType result = null;
			
			result = new PartType
			{
				Code = @string,
				Description = string2,
			};
			return result;
		}
		
		/// <summary>
		/// Unlike CreateType, an empty code also yields null here, and the domain and
		/// interpretation of the same row are attached.
		/// </summary>
		public static PartType CreatePartType(DbDataReaderHelper dataReader)
		{
			int @int = dataReader.GetInt("C003_ID");
			string @string = dataReader.GetString("C003_CODE");
			
			if (string.IsNullOrEmpty(@string))
			{
				return null;
			}
			
			string string2 = dataReader.GetString("C003_OMSCHRIJVING");
			Domain domain = CreateDomain(dataReader);
			Interpretation interpretation = CreateInterpretation(dataReader);
			PartType result = null;
			
			result = new PartType
			{
				Id = @int,
				Code = @string,
				Description = string2,
				Parent = domain,
				Interpretation = interpretation,
			};
			return result;
		}

		/// <summary>
		/// The id and table are read before the null check, but only returned when the code is not
		/// null.
		/// </summary>
		public static SubType CreateSubType(DbDataReaderHelper reader)
		{
			int @int = reader.GetInt("C022_ID");
			string @string = reader.GetString("C025_TABEL");
			string string2 = reader.GetString("C022_CODE");
			
			if (string2 == null)
			{
				return null;
			}
			
			string string3 = reader.GetString("C022_OMSCHRIJVING");
			bool @boolean = reader.GetBoolean("C022_APPENDAGEKOPPELING");
			SubType result = null;
			
			result = new SubType
			{
				Id = @int,
				Code = string2,
				Description = string3,
				Table = @string,
				Interpretation = CreateInterpretation(reader),
				AutocadSymbol = CreateAutocadSymbol(reader),
				AppendageCoupling = @boolean,
			};
			
			return result;
		}

		public static AutocadSymbol CreateAutocadSymbol(DbDataReaderHelper reader)
		{
			AutocadSymbol result = null;
			
			// A null default symbol means no AutoCAD symbol; otherwise the file name gets the
			// ".dwg" extension appended.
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

		public static Display CreateDisplay(DbDataReaderHelper reader)
		{
			return new Display
			{
				DisplayModule = reader.GetString("C006_MODULE"), 
				DisplayApplication = reader.GetString("C006_APPLICATIE"), 
				DisplayImage = reader.GetString("C104_CODE")
			};
		}

		public static Manufacturer CreateManufacturer(DbDataReaderHelper reader)
		{
			string @string = reader.GetString("C012_CODE");
			
			if (@string == null)
			{
				return null;
			}
			
			string string2 = reader.GetString("C012_OMSCHRIJVING");
			bool @boolean = reader.GetBoolean("C012_TIJDELIJK");
			
			Manufacturer manufacturer = new Manufacturer
			{
				Code = @string,
				Description = string2,
				Temporary = @boolean,
				Appendages = reader.GetBoolean("C012_APPENDAGES"),
				IsUserItem = reader.GetBoolean("C012_IS_USERCONTENT"),
				GLN = reader.GetString("C012_GLN"),
			};
			
			return manufacturer;
		}

		public static NodeImplementation CreateNodeImplementation(DbDataReaderHelper reader)
		{
			string @string = reader.GetString("C004_CODE");
			
			if (@string == null)
			{
				return null;
			}
			
			
			int @int = reader.GetInt("C004_ID");
			string string2 = reader.GetString("C004_OMSCHRIJVING");
			bool boolean = reader.GetBoolean("C004_DOORGAAND_JANEE");
			bool boolean2 = reader.GetBoolean("C004_KOPPELING_JANEE");
			bool boolean3 = reader.GetBoolean("C004_BUIGEN");
			string string3 = reader.GetString("C004_SYMBOOL");
			bool boolean4 = reader.GetBoolean("C004_FYSIEKHULPSTUK");
			bool boolean5 = reader.GetBoolean("C004_INSLIJPEN");
			bool boolean6 = reader.GetBoolean("C004_PIJPSTUK");
			bool boolean7 = reader.GetBoolean("C004_VERBINDINGHS");
			bool boolean8 = reader.GetBoolean("C004_FLOW");
			bool boolean9 = reader.GetBoolean("C004_ALGEMEEN");
			bool boolean10 = reader.GetBoolean("C004_INKORTENBOCHT");
			bool boolean11 = reader.GetBoolean("C004_RHVERLOOPINHS");
			int int2 = reader.GetInt("C004_REVITUITVNR");
			
			NodeImplementation result = new NodeImplementation
			{
				Id = @int,
				Code = @string,
				Description = string2,
				PartFamily = CreatePartFamily(reader),
				General = boolean9,
				Bent = boolean3,
				ConnectionPart = boolean7,
				Coupling = boolean2,
				Flow = boolean8,
				FysicalPart = boolean4,
				Milled = boolean5,
				PipePart = boolean6,
				ReductionPart = boolean11,
				Symbol = string3,
				ThroughGoing = boolean,
				TrimBend = boolean10,
				RevitImplementationNumber = int2,
			};
			return result;
		}

		private static PartFamily CreatePartFamily(DbDataReaderHelper reader)
		{
			string @string = reader.GetString("C042_CODE");
			
			if (@string == null)
			{
				return null;
			}
			
			string string2 = reader.GetString("C042_OMSCHRIJVING");
			PartFamily partFamily = new PartFamily();
					
			partFamily.Code = @string;
			
			// A family without a description uses its code as description.
			if (string2 == null)
			{
				partFamily.Description = @string;
			}
			else
			{
				partFamily.Description = string2;
			}
			
			return partFamily;
		}

		/// <summary>
		/// Overwrites the asymmetry direction and display parameter code of the part's existing
		/// connectors with the per-port values stored for its component.
		/// </summary>
		public void SetConnectorAsymmetryPerPortForPart(Part part)
		{
			// Parts without a positive component id are left untouched and no query is issued.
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
				// The command is disposed as soon as the reader is obtained; the reader is still
				// read afterwards and closed below.
				dbCmd.Dispose();
				// The reader is closed whether or not rows were returned.
				if (dbDataReaderHelper.HasRows)
				{
					while (dbDataReaderHelper.Read())
					{
						int @int = dbDataReaderHelper.GetInt("C008_POORTNR");
						string @string = dbDataReaderHelper.GetString("C015_CODE");
						// Only ports already present on the part are updated, and only when the
						// row names a display parameter code; rows for unknown ports are skipped
						// without error, so Connectors must be filled before this runs.
						if (!string.IsNullOrEmpty(@string) && part.Connectors.Contains(@int))
						{
							Connector connector = part.Connectors[@int];
							double[] array = new double[3];
							for (int i = 0; i <= 2; i++)
							{
								// The column name is built from the axis index: code point 88 + i
								// gives 'X', 'Y', 'Z', so i = 1 reads C008_YDIRCONNECTOR.
								// Reordering the loop or changing its bounds breaks this mapping.
								string string2 = dbDataReaderHelper.GetString("C008_" + char.ConvertFromUtf32(88 + i).ToString() + "DIRCONNECTOR");
								if (string2 != null)
								{
									// Each axis maps "+" to 1.0 and "-" to -1.0; null or any other
									// text falls through to 0.0, so a row with "+", null, "-"
									// yields {1, 0, -1}.
									if (string2 == "+")
									{
										array[i] = 1.0;
										continue;
									}
									if (string2 == "-")
									{
										array[i] = -1.0;
										continue;
									}
								}
								array[i] = 0.0;
							}
							connector.AsymDirection = array;
							connector.AsymDisplayParamCode = @string;
						}
					}
				}
				dbDataReaderHelper.Close();
			}
		}

		protected Connector CreateConnector(DbDataReaderHelper reader)
		{
			int @int = reader.GetInt("C011_ID");
			int int2 = reader.GetInt("C008_POORTNR");
			int int3 = reader.GetInt("C008_POORTCODE");
			string @string = reader.GetString("C015_CODE");
			double[] array = new double[3];
			for (int i = 0; i <= 2; i++)
			{
				// Same axis decoding as in SetConnectorAsymmetryPerPortForPart: 'X', 'Y', 'Z' from
				// 88 + i, "+" to 1, "-" to -1, anything else 0.
				string string2 = reader.GetString("C008_" + char.ConvertFromUtf32(88 + i).ToString() + "DIRCONNECTOR");
				if (string2 != null)
				{
					if (string2 == "+")
					{
						array[i] = 1.0;
						continue;
					}
					if (string2 == "-")
					{
						array[i] = -1.0;
						continue;
					}
				}
				array[i] = 0.0;
			}
			string string3 = reader.GetString("C023_OMSCHRIJVING");
			double[] array2 = new double[3];
			array2[0] = reader.GetDouble("C011_X");
			array2[1] = reader.GetDouble("C011_Y");
			array2[2] = reader.GetDouble("C011_Z");
			double[] array3 = new double[3];
			array3[0] = reader.GetDouble("C011_XAFTAKX");
			array3[1] = reader.GetDouble("C011_XAFTAKY");
			array3[2] = reader.GetDouble("C011_XAFTAKZ");
			double[] array4 = new double[3];
			array4[0] = reader.GetDouble("C011_YAFTAKX");
			array4[1] = reader.GetDouble("C011_YAFTAKY");
			array4[2] = reader.GetDouble("C011_YAFTAKZ");
			double @double = reader.GetDouble("C011_ZAAGMAAT");
			double double2 = reader.GetDouble("C011_INSTEEKMAAT");
			double double3 = reader.GetDouble("C011_OVERSCHUIFMAAT");
			string string4 = reader.GetString("C008_FORMULEHOOGTE");
			string string5 = reader.GetString("C008_FORMULEBREEDTE");
			bool boolean = reader.GetBoolean("C008_PAKKING");
			string string6 = reader.GetString("C011_FORMULE");
			string string7 = reader.GetString("C011_FORMULEXYZ");
			string string8 = reader.GetString("C011_FORMULEXAFTAK");
			string string9 = reader.GetString("C011_FORMULEYAFTAK");
			int int4 = reader.GetInt("C011_MAXXVERLENGING");
			int int5 = reader.GetInt("C011_MAXYVERLENGING");
			bool boolean2 = reader.GetBoolean("C011_DRAAIBAAR");
			double[] array5 = new double[3];
			array5[0] = reader.GetDouble("C011_XDRAAIPUNT");
			array5[1] = reader.GetDouble("C011_YDRAAIPUNT");
			array5[2] = reader.GetDouble("C011_ZDRAAIPUNT");
			int int6 = reader.GetInt("C011_STAPGROOTTE");
			int int7 = reader.GetInt("C011_SYMMETRIEHOEK");
			
			Connector result = new Connector();
			result.Id = @int;
			result.Port = int2;
			result.PortCode = int3;
			result.Description = string3;
			// CreateShape must not return null here, because Shape.Value is read right after.
			result.Shape = CreateShape(reader);
			result.ConnectionMethod = CreateConnectionMethod(reader);
			result.NlSfb = CreateNlSfb(reader);
			
			// Round connectors take diameters and the height formula as their diameter formula;
			// every other shape takes height and width instead, so the unused pair stays at its
			// default.
			if (result.Shape.Value == Shape.Round.Value)
			{
				double double4 = reader.GetDouble("C011_DIAMETER");
				result.Diameter = double4;
				double double5 = reader.GetDouble("C011_DIAMINW");
				result.InnerDiameter = double5;
				double double6 = reader.GetDouble("C011_DIAMUITW");
				result.OuterDiameter = double6;
				result.FormulaDiameter = string4;
			}
			else
			{
				double double7 = reader.GetDouble("C011_HOOGTE");
				double double8 = reader.GetDouble("C011_BREEDTE");
				result.Height = double7;
				result.Width = double8;
				result.FormulaHeight = string4;
				result.FormulaWidth = string5;
			}
			result.Position = array2;
			result.Direction = array3;
			result.WidthDirection = array4;
			result.ZaagMaat = @double;
			result.InsteekMaat = double2;
			result.OverschuifMaat = double3;
			result.Formula = string6;
			result.FormulaXYZ = string7;
			result.FormulaXAftak = string8;
			result.FormulaYAftak = string9;
			result.MaxExtensionX = int4;
			result.MaxExtensionY = int5;
			result.Pivotable = boolean2;
			result.PivotPoint = array5;
			result.StepSize = int6;
			result.SymmetryAngle = int7;
			result.Gasket = boolean;
			result.AsymDirection = array;
			result.AsymDisplayParamCode = @string;
			
			return result;
		}
		
		private ConnectionMethod CreateConnectionMethod(DbDataReaderHelper reader)
		{
			string @string = reader.GetString("C007_CODE");
			
			if (@string == null)
			{
				return null;
			}
			
			string string2 = reader.GetString("C007_OMSCHRIJVING");
			ConnectionMethod connectionMethod = new ConnectionMethod();
			
			connectionMethod.Id = reader.GetInt("C007_ID");
			connectionMethod.Code = @string;
			connectionMethod.Description = string2;
			connectionMethod.ConnectorDisplay = CreateConnectorDisplay(reader);
			connectionMethod.FlangeType = CreateFlangeType(reader);
			
			// Only the id of the contra method is known from this row; its other fields stay at
			// defaults until loaded separately, for example through GetContraMethodCommand.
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
		
		private ConnectionMethod CreateContraMethod(DbDataReaderHelper reader)
		{
			return new ConnectionMethod
			{
				Code = reader.GetString("C007_CODE"),
				Description = reader.GetString("C007_OMSCHRIJVING"),
				FitsOnSegment = reader.GetBoolean("C007_PASTOPLEIDING"),
			};
		}

		protected ConnectorDisplay CreateConnectorDisplay(DbDataReaderHelper reader)
		{
			return new ConnectorDisplay
			{
				Code = reader.GetString("C100_CODE"),
				Description = reader.GetString("C100_OMSCHRIJVING"),
				DisplayModule = reader.GetString("C100_MODULE")
			};
		}

		protected DisplayParameter CreateDisplayParameter(DbDataReaderHelper reader)
		{
			string @string = reader.GetString("C015_CODE");
			string string2 = reader.GetString("C015_OMSCHRIJVING");
			string string3 = reader.GetString("C015_MAATSCHETSCODE");
			string string4 = reader.GetString("C015_TYPE");
			string string5 = reader.GetString("C017_FORMULE");
			bool boolean = reader.GetBoolean("C015_ISOVERSCHUIF");
			bool boolean2 = reader.GetBoolean("C016_INVOER");
			bool boolean3 = reader.GetBoolean("C016_VERPLICHT");
			DisplayParameter displayParameter = new DisplayParameter();
			displayParameter.Id = reader.GetInt("C016_ID");
			displayParameter.Code = @string;
			displayParameter.DisplayCode = reader.GetString("C015_MAATSCHETSCODE");
			displayParameter.Description = string2;
			// A non-empty formula marks the parameter as formula-driven; otherwise Formula and
			// FromFormula keep their defaults.
			if (!string.IsNullOrEmpty(string5))
			{
				displayParameter.Formula = string5;
				displayParameter.FromFormula = true;
			}
			displayParameter.Input = boolean2;
			displayParameter.Demanded = boolean3;
			displayParameter.IsOverschuif = boolean;
			displayParameter.IsInsteek = reader.GetBoolean("C015_ISINSTEEK");

			displayParameter.ChooseListId = reader.GetInt("C080_ID");
			// Type "N" is numeric, "L" is boolean from the numeric column where any non-zero value
			// is true (for example 2.0 gives true), and any other type, including null, is read as
			// text.
			if (string4 == "N")
			{
				displayParameter.Type = ParameterType.Numerical;
				double double2 = (displayParameter.DoubleValue = reader.GetDouble("C017_WAARDNUM"));
				return displayParameter;
			}
			if (string4 == "L")
			{
				displayParameter.Type = ParameterType.Boolean;
				double double3 = reader.GetDouble("C017_WAARDNUM");
				displayParameter.BoolValue = !double3.Equals(0.0);
				return displayParameter;
			}
			displayParameter.Type = ParameterType.Text;
			string string6 = reader.GetString("C017_WAARDEALFA");
			displayParameter.StringValue = string6;
			return displayParameter;
		}

		/// <summary>
		/// Reads defaults from the C016 columns where CreateDisplayParameter reads values from
		/// C017; the formula is always copied, even when empty.
		/// </summary>
		public static DisplayParameter CreateDefaultDisplayParameter(DbDataReaderHelper reader)
		{
			string @string = reader.GetString("C015_CODE");
			string string2 = reader.GetString("C015_OMSCHRIJVING");
			string string3 = reader.GetString("C015_TYPE");
			string string4 = reader.GetString("C016_FORMULE");
			bool boolean = reader.GetBoolean("C015_ISOVERSCHUIF");
			bool boolean2 = reader.GetBoolean("C016_INVOER");
			bool boolean3 = reader.GetBoolean("C016_VERPLICHT");
			DisplayParameter displayParameter = new DisplayParameter();
			displayParameter.Id = reader.GetInt("C016_ID");
			displayParameter.Code = @string;
			displayParameter.DisplayCode = reader.GetString("C015_MAATSCHETSCODE");
			displayParameter.Description = string2;
			displayParameter.Formula = string4;
			displayParameter.Input = boolean2;
			displayParameter.Demanded = boolean3;
			displayParameter.ChooseListId = reader.GetInt("C080_ID");
			displayParameter.IsOverschuif = boolean;
			displayParameter.IsInsteek = reader.GetBoolean("C015_ISINSTEEK");
			// Same type rule as CreateDisplayParameter: "N" numeric, "L" boolean from non-zero,
			// anything else text.
			if (string3 == "N")
			{
				displayParameter.Type = ParameterType.Numerical;
				double double2 = (displayParameter.DoubleValue = reader.GetDouble("C016_WAARDENUM"));
				return displayParameter;
			}
			if (string3 == "L")
			{
				displayParameter.Type = ParameterType.Boolean;
				double double3 = reader.GetDouble("C016_WAARDENUM");
				displayParameter.BoolValue = !double3.Equals(0.0);
				return displayParameter;
			}
			displayParameter.Type = ParameterType.Text;
			string string5 = reader.GetString("C016_WAARDEALFA");
			displayParameter.StringValue = string5;
			return displayParameter;
		}

	}
}
