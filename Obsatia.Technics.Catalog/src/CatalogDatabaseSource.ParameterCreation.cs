/*
 * Turns the current row of a DbDataReaderHelper into catalog model objects, and writes a part's
 * display parameter values back to the catalog database. The model objects include display
 * parameters, attribute definitions, choose lists, blocks, port descriptions, flange data and
 * Revit records. Each Create method reads named columns from the row the reader is already
 * positioned on, so the caller's query must supply those columns. CreateChooseList is the one that
 * also advances the reader, consuming the remaining rows itself. Several factories build nested
 * objects from the same row or resolve linked records by id through controller classes.
 * StorePartDisplayParameters compares a part's parameter values with the stored ones and calls
 * StorePartDisplayParameter for each changed value; both run inside a transaction obtained from
 * StartTransaction. GetUniqueArticleNumber probes GetPart with numbered '#' suffixes until no part
 * matches.
 */
using Galritra.GARDENIA.Formula;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Definitions;
using System;
using System.Data;
using System.Data.Common;

namespace Obsatia.Technics.Catalog
{
    public partial class CatalogDatabaseSource
    {
        #region Private methods

        /// <summary>
        /// Builds a DisplayParameter from one row. The definition data (code, description, type,
        /// display code) comes from the C015 columns, and the Id and the Input and Demanded flags
        /// come from C018. The value and the formula come from the C019 columns. The two sibling
        /// methods below follow the same pattern but differ in which table supplies the value and
        /// formula, and in how the formula is attached.
        /// </summary>
        protected DisplayParameter CreateConnectorDisplayParameter(DbDataReaderHelper reader)
        {
            string codeDef = reader.GetString("C015_CODE");
            // Checked before anything else is read, so a row whose C015_CODE is null yields null
            // rather than a partly filled object; callers must expect null.
            if (codeDef == null)
            {
                return null;
            }
            string description = reader.GetString("C015_OMSCHRIJVING");
            string paramenterType = reader.GetString("C015_TYPE");

            string formula = reader.GetString("C019_FORMULE");

            DisplayParameter disp = new DisplayParameter();

            disp.Id = reader.GetInt("C018_ID");
            disp.Code = codeDef;
            disp.DisplayCode = reader.GetString("C015_MAATSCHETSCODE");
            disp.Description = description;

            // Type and default value
            if (paramenterType == "N")
            {
                // C015_TYPE "N" gives a numeric parameter and "L" a boolean one; any other value,
                // including null, gives a text parameter. The sibling factories and
                // CreatePropertyName use the same three-way rule.
                disp.Type = ParameterType.Numerical;
                double doubV = reader.GetDouble("C019_WAARDENUM");
                disp.DoubleValue = doubV;
            }
            else if (paramenterType == "L")
            {
                disp.Type = ParameterType.Boolean;
                double doubV = reader.GetDouble("C019_WAARDENUM");
                // The boolean is stored as a number: any nonzero value, e.g. 1 or -1, becomes
                // true, and 0 becomes false.
                disp.BoolValue = !doubV.Equals(0);
            }
            else
            {
                // Text parameters take their value from the alpha column instead of the numeric
                // one, so C019_WAARDENUM is not read for them.
                disp.Type = ParameterType.Text;
                disp.StringValue = reader.GetString("C019_WAARDEALFA");
            }

            // The formula is attached, and FromFormula set, only when the column is non-empty. A
            // null or empty formula leaves both properties as the new object has them.
            if (!string.IsNullOrEmpty(formula))
            {
                disp.Formula = formula;
                disp.FromFormula = true;
            }

            disp.Input = reader.GetBoolean("C018_INVOER");
            disp.Demanded = reader.GetBoolean("C018_VERPLICHT");
            disp.IsOverschuif = reader.GetBoolean("C015_ISOVERSCHUIF");
            disp.IsInsteek = reader.GetBoolean("C015_ISINSTEEK");

            return disp;
        }

        /// <summary>
        /// Same shape as CreateConnectorDisplayParameter, but the value and formula come from the
        /// C123 columns. The formula is copied even when null or empty, and FromFormula is never
        /// set. Input and Demanded are not read, so they keep whatever a new DisplayParameter
        /// starts with.
        /// </summary>
        protected DisplayParameter CreateConnectorDefaultDisplayParameter(DbDataReaderHelper reader)
        {
            string codeDef = reader.GetString("C015_CODE");
            if (codeDef == null)
            {
                return null;
            }
            string description = reader.GetString("C015_OMSCHRIJVING");
            string paramenterType = reader.GetString("C015_TYPE");

            string formula = reader.GetString("C123_FORMULE");

            DisplayParameter disp = new DisplayParameter();

            disp.Id = reader.GetInt("C018_ID");
            disp.Code = codeDef;
            disp.DisplayCode = reader.GetString("C015_MAATSCHETSCODE");
            disp.Description = description;

            // Type and default value
            if (paramenterType == "N")
            {
                disp.Type = ParameterType.Numerical;
                double doubV = reader.GetDouble("C123_WAARDENUM");
                disp.DoubleValue = doubV;
            }
            else if (paramenterType == "L")
            {
                disp.Type = ParameterType.Boolean;
                double doubV = reader.GetDouble("C123_WAARDENUM");
                disp.BoolValue = !doubV.Equals(0);
            }
            else
            {
                disp.Type = ParameterType.Text;
                disp.StringValue = reader.GetString("C123_WAARDEALFA");
            }

            // Assigned unconditionally, so a null C123_FORMULE gives a null Formula rather than
            // leaving an earlier value.
            disp.Formula = formula;
            disp.IsOverschuif = reader.GetBoolean("C015_ISOVERSCHUIF");
            disp.IsInsteek = reader.GetBoolean("C015_ISINSTEEK");

            return disp;
        }

        /// <summary>
        /// Variant whose value and formula come from C018 itself, the same table that supplies the
        /// Id and the Input and Demanded flags. Like the default variant, it copies the formula
        /// unconditionally and does not set FromFormula.
        /// </summary>
        protected DisplayParameter CreateConnectionMethodDisplayParameter(DbDataReaderHelper reader)
        {
            string codeDef = reader.GetString("C015_CODE");
            if (codeDef == null)
            {
                return null;
            }
            string description = reader.GetString("C015_OMSCHRIJVING");
            string paramenterType = reader.GetString("C015_TYPE");

            string formula = reader.GetString("C018_FORMULE");

            DisplayParameter disp = new DisplayParameter();

            disp.Id = reader.GetInt("C018_ID");
            disp.Code = codeDef;
            disp.DisplayCode = reader.GetString("C015_MAATSCHETSCODE");
            disp.Description = description;

            // Type and default value
            if (paramenterType == "N")
            {
                disp.Type = ParameterType.Numerical;
                double doubV = reader.GetDouble("C018_WAARDENUM");
                disp.DoubleValue = doubV;
            }
            else if (paramenterType == "L")
            {
                disp.Type = ParameterType.Boolean;
                double doubV = reader.GetDouble("C018_WAARDENUM");
                disp.BoolValue = !doubV.Equals(0);
            }
            else
            {
                disp.Type = ParameterType.Text;
                disp.StringValue = reader.GetString("C018_WAARDEALFA");
            }

            // Unlike CreateConnectorDisplayParameter, an empty formula string is kept as it is
            // here.
            disp.Formula = formula;
            disp.Input = reader.GetBoolean("C018_INVOER");
            disp.Demanded = reader.GetBoolean("C018_VERPLICHT");
            disp.IsOverschuif = reader.GetBoolean("C015_ISOVERSCHUIF");
            disp.IsInsteek = reader.GetBoolean("C015_ISINSTEEK");

            return disp;
        }

        /// <summary>
        /// Reads one attribute definition from the C178 columns and its placement from the C179
        /// columns. The C179 columns hold a separate position, rotation, justification and
        /// visibility set for each of the 1L, 2D and 3D views. Positions become three-element
        /// arrays in X, Y, Z order.
        /// </summary>
        protected AttributeDef CreateAttributeDef(DbDataReaderHelper reader)
        {
            AttributeDef aDef = new AttributeDef();
            aDef.Tag = reader.GetString("C178_TAGNAME");
            aDef.Prompt = reader.GetString("C178_PROMPT");
            aDef.TextFormatstring = reader.GetString("C178_FORMATSTRING");
            aDef.Justification = reader.GetInt("C178_JUSTIFICATION");
            aDef.TextColor = reader.GetInt("C178_KLEUR");
            aDef.TextHeight = reader.GetInt("C178_TEKSTHOOGTE");
            aDef.IsVisible = reader.GetBoolean("C178_VISIBLE");
            aDef.Readable = reader.GetBoolean("C178_LEESBAAR");
            aDef.DefaultValue = reader.GetString("C178_DEFAULTWAARDE");
            aDef.RevitParamName = reader.GetString("C178_REVITPARAMNAME");
            aDef.RevitParamGroup = reader.GetString("C178_REVITPARAMGROUP");

            double posX = reader.GetDouble("C179_X_1L");
            double posY = reader.GetDouble("C179_Y_1L");
            double posZ = reader.GetDouble("C179_Z_1L");
            aDef.Position_1L = new double[3] { posX, posY, posZ };
            aDef.Rotation_1L = reader.GetDouble("C179_ROTATIE_1L");
            int justifi_1L = reader.GetInt("C179_JUSTIFOVERRULE_1L");
            bool vis_1L = false;
            // The visibility override is applied only when the column holds a value. A database
            // null leaves IsVisible_1L at its default instead of forcing it to false.
            if (!reader.IsDBNull("C179_VISIBLEOVERRULE_1L"))
            {
                vis_1L = reader.GetBoolean("C179_VISIBLEOVERRULE_1L");
                aDef.IsVisible_1L = vis_1L;
            }

            posX = reader.GetDouble("C179_X_2D");
            posY = reader.GetDouble("C179_Y_2D");
            posZ = reader.GetDouble("C179_Z_2D");
            aDef.Position_2D = new double[3] { posX, posY, posZ };
            aDef.Rotation_2D = reader.GetDouble("C179_ROTATIE_2D");
            int justifi_2D = reader.GetInt("C179_JUSTIFOVERRULE_2D");
            // Same null rule as for the 1L view, applied to IsVisible_2D.
            if (!reader.IsDBNull("C179_VISIBLEOVERRULE_2D"))
            {
                vis_1L = reader.GetBoolean("C179_VISIBLEOVERRULE_2D");
                aDef.IsVisible_2D = vis_1L;
            }

            posX = reader.GetDouble("C179_X_3D");
            posY = reader.GetDouble("C179_Y_3D");
            posZ = reader.GetDouble("C179_Z_3D");
            aDef.Position_3D = new double[3] { posX, posY, posZ };
            aDef.Rotation_3D = reader.GetDouble("C179_ROTATIE_3D");
            int justifi_3D = reader.GetInt("C179_JUSTIFOVERRULE_3D");
            // Same null rule again, applied to IsVisible_3D.
            if (!reader.IsDBNull("C179_VISIBLEOVERRULE_3D"))
            {
                vis_1L = reader.GetBoolean("C179_VISIBLEOVERRULE_3D");
                aDef.IsVisible_3D = vis_1L;
            }

            aDef.SortOrder = reader.GetInt("C179_VOLGORDE");

            return aDef;
        }

        /// <summary>
        /// Builds a ChooseList from a result set in which every row is one entry of the same list.
        /// The list header (C080) and the value type (via CreatePropertyName) come from the current
        /// row; entries are then read from that row and every following one. The reader must
        /// already sit on the first row. On return it has been read until Read() returned false, so
        /// the caller cannot use it for further rows.
        /// </summary>
        protected ChooseList CreateChooseList(DbDataReaderHelper reader)
        {
            string list_code = reader.GetString("C080_CODE");
            string description = reader.GetString("C080_OMSCHRIJVING");
            bool demanded = reader.GetBoolean("C080_VERPLICHT");

            ChooseList cList = new ChooseList();
            cList.Code = list_code;
            cList.Description = description;
            cList.Demanded = demanded;

            cList.PropertyName = CreatePropertyName(reader);
            NameValueCollection nvCol = new NameValueCollection();
            // Only a Numerical property type produces a numeric list. Boolean and Text types both
            // fall into the text list branch below.
            if (cList.PropertyName.Type == ParameterType.Numerical)
            {
                cList.Type = ParameterType.NumericalList;
                // A do-while loop, so the row the reader already sits on is consumed before Read()
                // is called for the next one.
                do
                {
                    description = reader.GetString("C081_OMSCHRIJVING");
                    double doubV = reader.GetDouble("C081_WAARDENUM");
                    // An entry without a description is named after its value, formatted by
                    // double.ToString in the current culture. For example, 2.5 with an empty
                    // description becomes "2.5", or "2,5" under a culture that uses a decimal
                    // comma.
                    if (string.IsNullOrEmpty(description))
                    {
                        description = doubV.ToString();
                    }
                    NameValue nVal = new NameValue(description, doubV);
                    // Entries are keyed by name. When two rows share a description only the first
                    // is kept, and later values with that name are dropped without notice.
                    if (!nvCol.Contains(description))
                    {
                        nvCol.Add(nVal);
                    }
                } while (reader.Read());
                cList.NameValueList = nvCol;
            }
            else
            {
                cList.Type = ParameterType.TextList;

                do
                {
                    description = reader.GetString("C081_OMSCHRIJVING");
                    string alphaV = reader.GetString("C081_WAARDEALFA");
                    // A text entry without a description uses its value as its name; a row with
                    // value "A" and no description appears as "A".
                    if (string.IsNullOrEmpty(description))
                    {
                        description = alphaV;
                    }
                    NameValue nVal = new NameValue(description, alphaV);
                    if (!nvCol.Contains(description))
                    {
                        nvCol.Add(nVal);
                    }
                } while (reader.Read());
                cList.NameValueList = nvCol;
            }
            return cList;
        }

        /// <summary>
        /// Extracts only code, description and type from the C015 columns, with no value.
        /// CreateChooseList relies on the resulting Type to choose between a numeric and a text
        /// list.
        /// </summary>
        protected PropertyName CreatePropertyName(DbDataReaderHelper reader)
        {
            string codeDef = reader.GetString("C015_CODE");
            string description = reader.GetString("C015_OMSCHRIJVING");
            string paramenterType = reader.GetString("C015_TYPE");

            PropertyName proName = new PropertyName();

            proName.Code = codeDef;
            proName.Description = description;

            // Type and default value
            if (paramenterType == "N")
            {
                proName.Type = ParameterType.Numerical;
            }
            else if (paramenterType == "L")
            {
                proName.Type = ParameterType.Boolean;
            }
            else
            {
                proName.Type = ParameterType.Text;
            }
            return proName;
        }

        /// <summary>
        /// Maps a C020 row to a Block, deriving ViewDirection from the C101_CODE column read on the
        /// same row.
        /// </summary>
        protected Block CreateBlock(DbDataReaderHelper reader)
        {
            string blockCode = reader.GetString("C020_CODE");
            string description = reader.GetString("C020_OMSCHRIJVING");
            string dwgName = reader.GetString("C020_DWGNAAM");
            string dwgPath = reader.GetString("C020_PAD");
            bool display1D = reader.GetBoolean("C020_1L");
            bool display2D = reader.GetBoolean("C020_2D");
            bool display3D = reader.GetBoolean("C020_3D");
            string VZRichting = reader.GetString("C101_CODE");
            bool schematic = reader.GetBoolean("C020_SCHEMATISCH");

            Block newBlock = new Block();
            newBlock.Code = blockCode;
            newBlock.DwgName = dwgName;
            newBlock.DwgPath = dwgPath;
            newBlock.Description = description;
            newBlock.Display1D = display1D;
            newBlock.Display2D = display2D;
            newBlock.Display3D = display3D;
            newBlock.Schematic = schematic;

            // Top is the fallback both for a null code and for any code outside "1" to "6"; for
            // example, "0" or "7" also yields Top.
            newBlock.ViewDirection = ViewDirection.Top;
            if (VZRichting != null)
            {
                switch (VZRichting)
                {
                    case "1":
                        newBlock.ViewDirection = ViewDirection.Bottom;
                        break;
                    case "2":
                        newBlock.ViewDirection = ViewDirection.Left;
                        break;
                    case "3":
                        newBlock.ViewDirection = ViewDirection.Right;
                        break;
                    case "4":
                        newBlock.ViewDirection = ViewDirection.Front;
                        break;
                    case "5":
                        newBlock.ViewDirection = ViewDirection.Back;
                        break;
                    case "6":
                        newBlock.ViewDirection = ViewDirection.Model;
                        break;
                    default:
                        newBlock.ViewDirection = ViewDirection.Top;
                        break;
                }
            }

            return newBlock;
        }

        /// <summary>
        /// Takes the port number and the X, Y, Z coordinates of one symbol connector from the C187
        /// columns.
        /// </summary>
        protected SymbolConnector CreateSymbolConnector(DbDataReaderHelper reader)
        {
            return new SymbolConnector()
            {
                Port = reader.GetInt("C187_POORTNR"),
                X = reader.GetDouble("C187_X"),
                Y = reader.GetDouble("C187_Y"),
                Z = reader.GetDouble("C187_Z")
            };
        }

        /// <summary>
        /// Wraps the integer C008_VORM value in a Shape without interpreting it.
        /// </summary>
        protected Shape CreateShape(DbDataReaderHelper reader)
        {
            int vorm = reader.GetInt("C008_VORM");
            return new Shape() { Value = vorm };
        }

        protected NlSfb CreateNlSfb(DbDataReaderHelper reader)
        {
            // Rows where C024_CODE is null yield null instead of an object, so callers must handle
            // null.
            string codeDef = reader.GetString("C024_CODE");
            if (codeDef == null)
            {
                return null;
            }
            string description = reader.GetString("C024_OMSCHRIJVING");
            string nlSfbCode = reader.GetString("C024_NLSFB");

            return new NlSfb() { NlSfbCode = nlSfbCode, Code = codeDef, Description = description };
        }

        /// <summary>
        /// Builds a port description whose two direction vectors are read from per-axis sign
        /// columns. Returns null when C023_CODE is null.
        /// </summary>
        protected PortDescription CreatePortDescription(DbDataReaderHelper reader)
        {
            string codeDef = reader.GetString("C023_CODE");
            if (codeDef == null)
            {
                return null;
            }
            string description = reader.GetString("C023_OMSCHRIJVING");
            int port = reader.GetInt("C023_POORTNR");
            PortDescription portDescription = new PortDescription();
            portDescription.Port = port;
            portDescription.Code = codeDef;
            portDescription.Description = description;
            portDescription.FormulaXYZ = reader.GetString("C023_FORMULEXYZ");

            // Two passes over the same three axes. Pass 0 reads the C023_XDIRCONNECTOR,
            // C023_YDIRCONNECTOR and C023_ZDIRCONNECTOR columns into Direction. Pass 1 reads the
            // same names with HKS appended into WidthDirection.
            for (int i = 0; i <= 1; i++)//is direction i = 0  xyz direction i = 1
            {
                // A new array on each pass, so the two vectors never share storage; its elements
                // start at 0.
                double[] PXYZ = new double[3];
                string dirconectorX = i == 0 ? "" : "HKS";
                string dirconectorY = i == 0 ? "" : "HKS";
                string dirconectorZ = i == 0 ? "" : "HKS";
                string[] direction = {reader.GetString("C023_XDIRCONNECTOR" + dirconectorX),
                                 reader.GetString("C023_YDIRCONNECTOR" + dirconectorY),
                                 reader.GetString("C023_ZDIRCONNECTOR" + dirconectorZ)};

                // "+" gives 1, "-" gives -1, and any other text gives 0. A null column is skipped
                // and keeps the 0 from the new array; for example, "+", null, "-" gives {1, 0,
                // -1}.
                for (int n = 0; n <= 2; n++)//i is dir en n is axis
                    if (direction[n] != null)
                    {
                        switch (direction[n])
                        {
                            case "+":
                                PXYZ[n] = 1;
                                break;
                            case "-":
                                PXYZ[n] = -1;
                                break;
                            default:
                                PXYZ[n] = 0;
                                break;
                        }
                    }

                if (i == 0)
                {
                    portDescription.Direction = PXYZ;
                }
                else
                {
                    portDescription.WidthDirection = PXYZ;
                }
            }

            return portDescription;
        }

        /// <summary>
        /// Code and description come straight from C104. The image is loaded from the file named in
        /// C104_PAD, inside the images subfolder of AppSettings.AppFolder.
        /// </summary>
        protected DisplayImage CreateDisplayImage(DbDataReaderHelper reader)
        {
            DisplayImage di = new DisplayImage()
            {
                Code = reader.GetString("C104_CODE"),
                Description = reader.GetString("C104_OMSCHRIJVING"),
            };

            string path = reader.GetString("C104_PAD");
            // What happens when the file is missing is left to CatalogIOHelper.ImageFromFileName;
            // no check is made here.
            di.Image = CatalogIOHelper.ImageFromFileName(AppSettings.AppFolder + "\\images", path);

            return di;
        }

        /// <summary>
        /// Combines the bending data from C044 with the codes of the related C043 and C004 records,
        /// so the row must carry all three sets of columns. MinimalLength is read as an integer,
        /// while radius, angle and diameter are doubles.
        /// </summary>
        protected BendingDimension CreateBendingDimension(DbDataReaderHelper reader)
        {
            return new BendingDimension()
                {
                    Radius = reader.GetDouble("C044_BUIGSTRAAL"),
                    MinimalLength = reader.GetInt("C044_BUIGMAAT"),
                    Angle = reader.GetDouble("C044_BUIGHOEK"),
                    Diameter = reader.GetDouble("C044_DIAMETER"),
                    MachineCode = reader.GetString("C043_CODE"),
                    NodeImplementationCode = reader.GetString("C004_CODE"),
                };
        }

        /// <summary>
        /// Exposes one flange row as a collection of twelve DisplayParameters. A text Code from
        /// C120_CODE comes first, followed by eleven numeric dimensions from C118 in the order b,
        /// D, d1, d2, d4, d5, f, h1, k, n, s. Each parameter's Code and Description equal its
        /// column suffix, so lookups must use that exact spelling.
        /// </summary>
        protected DisplayParameterCollection CreateFlangeParameters(DbDataReaderHelper reader)
        {
            DisplayParameterCollection collection = new DisplayParameterCollection();

            DisplayParameter code = new DisplayParameter();
            code.Description = "Code";
            code.Code = "Code";
            code.Type = ParameterType.Text;
            code.StringValue = reader.GetString("C120_CODE");
            collection.Add(code);

            DisplayParameter b = new DisplayParameter();
            b.Description = "b";
            b.Code = "b";
            b.Type = ParameterType.Numerical;
            b.DoubleValue = reader.GetDouble("C118_b");
            collection.Add(b);

            DisplayParameter D = new DisplayParameter();
            D.Description = "D";
            D.Code = "D";
            D.Type = ParameterType.Numerical;
            D.DoubleValue = reader.GetDouble("C118_D");
            collection.Add(D);

            DisplayParameter d1 = new DisplayParameter();
            d1.Description = "d1";
            d1.Code = "d1";
            d1.Type = ParameterType.Numerical;
            d1.DoubleValue = reader.GetDouble("C118_d1");
            collection.Add(d1);

            DisplayParameter d2 = new DisplayParameter();
            d2.Description = "d2";
            d2.Code = "d2";
            d2.Type = ParameterType.Numerical;
            d2.DoubleValue = reader.GetDouble("C118_d2");
            collection.Add(d2);

            DisplayParameter d4 = new DisplayParameter();
            d4.Description = "d4";
            d4.Code = "d4";
            d4.Type = ParameterType.Numerical;
            d4.DoubleValue = reader.GetDouble("C118_d4");
            collection.Add(d4);

            DisplayParameter d5 = new DisplayParameter();
            d5.Description = "d5";
            d5.Code = "d5";
            d5.Type = ParameterType.Numerical;
            d5.DoubleValue = reader.GetDouble("C118_d5");
            collection.Add(d5);

            DisplayParameter f = new DisplayParameter();
            f.Description = "f";
            f.Code = "f";
            f.Type = ParameterType.Numerical;
            f.DoubleValue = reader.GetDouble("C118_f");
            collection.Add(f);

            DisplayParameter h1 = new DisplayParameter();
            h1.Description = "h1";
            h1.Code = "h1";
            h1.Type = ParameterType.Numerical;
            h1.DoubleValue = reader.GetDouble("C118_h1");
            collection.Add(h1);

            DisplayParameter k = new DisplayParameter();
            k.Description = "k";
            k.Code = "k";
            k.Type = ParameterType.Numerical;
            k.DoubleValue = reader.GetDouble("C118_k");
            collection.Add(k);

            DisplayParameter n = new DisplayParameter();
            n.Description = "n";
            n.Code = "n";
            n.Type = ParameterType.Numerical;
            // n is read through GetInt rather than GetDouble and is then stored as a double value.
            n.DoubleValue = reader.GetInt("C118_n"); ;
            collection.Add(n);

            DisplayParameter s = new DisplayParameter();
            s.Description = "s";
            s.Code = "s";
            s.Type = ParameterType.Numerical;
            s.DoubleValue = reader.GetDouble("C118_s");
            collection.Add(s);

            return collection;
        }

        /// <summary>
        /// Identifies a flange type by its C120 id, code and description only.
        /// </summary>
        protected FlangeType CreateFlangeType(DbDataReaderHelper reader)
        {
            return new FlangeType()
                {
                    Id = reader.GetInt("C120_ID"),
                    Code = reader.GetString("C120_CODE"),
                    Description = reader.GetString("C120_OMSCHRIJVING"),
                };
        }

        /// <summary>
        /// Increment, Maximum and Sequence are all read as integers from the C117 columns.
        /// </summary>
        protected PressureIncrement CreatePressureIncrement(DbDataReaderHelper reader)
        {
            return new PressureIncrement()
            {
                Id = reader.GetInt("C117_ID"),
                Code = reader.GetString("C117_CODE"),
                Description = reader.GetString("C117_OMSCHRIJVING"),
                Increment = reader.GetInt("C117_DRUKTRAP"),
                Maximum = reader.GetInt("C117_MAXDRUK"),
                Sequence = reader.GetInt("C117_VOLGNUMMER")
            };
        }

        /// <summary>
        /// Static like the other Revit factories below, so CreateFamily can call it on the same row
        /// to fill its Category.
        /// </summary>
        public static RvtCategory CreateCategory(DbDataReaderHelper reader)
        {
            int Id = reader.GetInt("R144_ID");
            string code = reader.GetString("R144_CODE");
            string description = reader.GetString("R144_OMSCHRIJVING");
            string categoryName = reader.GetString("R144_CATEGORYNAME");
            return new RvtCategory()
            {
                Id = Id,
                Code = code,
                Description = description,
                CategoryName = categoryName
            };
        }

        /// <summary>
        /// Reads the R157 columns; CreateFamily calls this on the family row to fill HostType.
        /// </summary>
        public static RvtHostType CreateHostType(DbDataReaderHelper reader)
        {
            int Id = reader.GetInt("R157_ID");
            string code = reader.GetString("R157_CODE");
            string description = reader.GetString("R157_OMSCHRIJVING");
            string PDF = reader.GetString("R157_PDF");
            return new RvtHostType()
            {
                Id = Id,
                Code = code,
                Description = description,
                PDF = PDF
            };
        }

        /// <summary>
        /// Builds a family from the R140 columns and, from the same row, its Manufacturer, HostType
        /// and Category through the other factories. The query must therefore return the R140,
        /// R157, R144 and manufacturer columns together. SubType is looked up from C022_ID through
        /// a new SubTypeController. The four C-prefixed ids are copied as raw ids without being
        /// resolved.
        /// </summary>
        public static RvtFamily CreateFamily(DbDataReaderHelper reader)
        {
            return new RvtFamily()
            {
                Id = reader.GetInt("R140_ID"),
                Code = reader.GetString("R140_CODE"),
                Description = reader.GetString("R140_OMSCHRIJVING"),
                FamilyName = reader.GetString("R140_FAMILYNAME"),
                Version = reader.GetString("R140_VERSIE"),
                PDF = reader.GetString("R140_PDF"),
                Path = reader.GetString("R140_PAD"),
                Image = reader.GetString("R140_IMAGE"),
                Symbol = reader.GetBoolean("R140_SYMBOOL"),
                SearchKey = reader.GetString("R140_KEYNAME"),
                TxtFile = reader.GetString("R140_TXTBESTAND"),
                IsUserContent = reader.GetBoolean("R140_IS_USERCONTENT"),
                Manufacturer = CreateManufacturer(reader),
                HostType = CreateHostType(reader),
                Category = CreateCategory(reader),
                SubType = new SubTypeController().getSubType(reader.GetInt("C022_ID"), ""),

                C106_ID = reader.GetInt("C106_ID"),
                C105_ID = reader.GetInt("C105_ID"),
                C004_ID = reader.GetInt("C004_ID"),
                C024_ID = reader.GetInt("C024_ID")
            };
        }

        public static RvtViewSoort CreateViewSoort(DbDataReaderHelper reader)
        {
            int Id = reader.GetInt("R141_ID");
            string code = reader.GetString("R141_CODE");
            string description = reader.GetString("R141_OMSCHRIJVING");
            return new RvtViewSoort()
            {
                Id = Id,
                Code = code,
                Description = description
            };
        }

        public static RvtViewType CreateViewType(DbDataReaderHelper reader)
        {
            int Id = reader.GetInt("R149_ID");
            string code = reader.GetString("R149_CODE");
            string description = reader.GetString("R149_OMSCHRIJVING");
            return new RvtViewType()
            {
                Id = Id,
                Code = code,
                Description = description
            };
        }

        /// <summary>
        /// Only R139_ID is taken as a value from the row. Discipline, ViewSoort, ViewType and
        /// ViewTemplate are fetched by their ids through four controllers created on each call,
        /// each given an empty string as the second argument.
        /// </summary>
        public static RvtDisciplineTemplate CreateDisciplineTemplate(DbDataReaderHelper reader)
        {
            DisciplineController disciplineController = new DisciplineController();
            RvtViewSoortController viewSoortController = new RvtViewSoortController();
            RvtViewTemplateController viewTemplateController = new RvtViewTemplateController();
            RvtViewTypeController viewTypeController = new RvtViewTypeController();
            return new RvtDisciplineTemplate()
            {
                Id = reader.GetInt("R139_ID"),
                Discipline = disciplineController.getDiscipline(reader.GetInt("C105_ID"), ""),
                ViewSoort = viewSoortController.getViewSoort(reader.GetInt("R141_ID"), ""),
                ViewType = viewTypeController.getViewType(reader.GetInt("R149_ID"), ""),
                ViewTemplate = viewTemplateController.getViewTemplate(reader.GetInt("R142_ID"), "")
            };
        }

        public static RvtViewTemplate CreateViewTemplate(DbDataReaderHelper reader)
        {
            int Id = reader.GetInt("R142_ID");
            string code = reader.GetString("R142_CODE");
            string description = reader.GetString("R142_OMSCHRIJVING");
            return new RvtViewTemplate()
            {
                Id = Id,
                Code = code,
                Description = description
            };
        }

        /// <summary>
        /// After the style's own R138 columns are read, the material is fetched from R137_ID
        /// through a new RvtMaterialController instead of being built from the row.
        /// </summary>
        public static RvtObjectStyle CreateRvtObjectStyle(DbDataReaderHelper reader)
        {
            int Id = reader.GetInt("R138_ID");
            string code = reader.GetString("R138_CODE");
            string description = reader.GetString("R138_OMSCHRIJVING");
            RvtObjectStyle rvtObjectStyle = new RvtObjectStyle()
            {
                Id = Id,
                Code = code,
                Description = description,
                LineWeight = reader.GetString("R138_LINEWEIGHT"),
                RGBColor = reader.GetString("R138_KLEUR"),
                Pattern = reader.GetString("R138_PATTERN")
            };
            int materialId = reader.GetInt("R137_ID");
            RvtMaterialController rvtMaterialController = new RvtMaterialController();
            rvtObjectStyle.RvtMaterial = rvtMaterialController.getMaterial(materialId, "");
            return rvtObjectStyle;
        }

        /// <summary>
        /// Colors are kept as strings exactly as stored. Shininess, Smoothness and Transparency are
        /// integers, and Glow is a boolean.
        /// </summary>
        public static RvtMaterial CreateRvtMaterial(DbDataReaderHelper reader)
        {
            int Id = reader.GetInt("R137_ID");
            string code = reader.GetString("R137_CODE");
            string description = reader.GetString("R137_OMSCHRIJVING");
            return new RvtMaterial()
            {
                Id = Id,
                Code = code,
                Description = description,
                RGBColor = reader.GetString("R137_RGB"),
                CutPatternColor = reader.GetString("R137_CUTPATTERN_RGB"),
                SurfaceColor = reader.GetString("R137_SURFACE_RGB"),
                Shininess = reader.GetInt("R137_SHININESS"),
                Smoothness = reader.GetInt("R137_SMOOTHNESS"),
                Transparency = reader.GetInt("R137_TRANSPARANTIE"),
                Glow = reader.GetBoolean("R137_GLOW")
            };
        }
        
        /// <summary>
        /// Writes those display parameter values of a part that differ from the stored ones.
        /// Returns 0 for a null part, and -1 when the part has no display parameters or nothing
        /// needed writing. Otherwise it returns the result of the last StorePartDisplayParameter
        /// call, and the loop stops at the first call returning 0. Parameter ids come from the
        /// first component part found for the part's SubType and NodeImplementation; if none is
        /// found, nothing is written and -1 results.
        /// </summary>
        protected int StorePartDisplayParameters(Part part)
        {
            int result = 0;
            if (part == null)
            {
                return result;
            }
            /*If a part has no disp params, we do not need to do anything here*/
            if (part.GetDisplayParameters().Count == 0)
            {
                return -1; //Return a negative code to indicate that the part did not store anything
            }
            // When StartTransaction returns true, this method commits or rolls back and then
            // disposes the transaction itself. When it returns false, the method leaves all of
            // that alone.
            bool justCheck = StartTransaction();
            bool nothingStored = true;
            try
            {
                ComponentPartController referee = new ComponentPartController();

                ComponentPartCollection parts = referee.getComponentPartCollection(part.SubType, part.NodeImplementation);
                if (parts != null && parts.Count > 0)
                {
                    // The stored values, fetched once, decide per code whether to insert, update
                    // or skip.
                    DisplayParameterCollection dPars = GetDisplayParameters(part);

                    // Only the first component part supplies ids. A code not found there keeps the
                    // Id the part's parameter already had.
                    ComponentPart compPart = parts.getFirst();
                    foreach (DisplayParameter cdp in part.GetDisplayParameters())
                    {
                        DisplayParameter dp = compPart.GetDisplayParameter(cdp.Code);
                        if (dp != null)
                        {
                            cdp.Id = dp.Id;
                        }
                        bool toWrite = true;
                        bool needNew = true;
                        // A code missing from the stored values means an insert. A stored value
                        // equal to the new one, compared with Equals on GetValue, is skipped;
                        // anything else becomes an update. For example, stored 100.0 against new
                        // 100.0 is skipped, while new 120.0 is updated.
                        if (dPars != null && dPars.Contains(cdp.Code))
                        {
                            needNew = false;
                            if (dPars[cdp.Code].GetValue().Equals(cdp.GetValue()))
                            {
                                toWrite = false;
                            }
                        }
                        if (toWrite)//and it isss different tehn the old or its new
                        {
                            // StorePartDisplayParameter calls StartTransaction again for each
                            // value. A result of 0 marks a failure and ends the loop.
                            result = StorePartDisplayParameter(cdp, part.PartId, needNew);
                            nothingStored = false;
                            if (result.Equals(0))
                            {
                                break;
                            }
                        }
                    }
                }
                // When no write was attempted, -1 replaces the result, so a part without changes
                // is reported like a part without parameters.
                if (nothingStored)
                {
                    result = -1;//Return a negative code to indicate that the part did not store anything
                }
                // A 0 result rolls back the whole batch, including writes made earlier in the
                // loop. Both -1 and nonzero results are committed.
                if (result.Equals(0) & justCheck)
                {
                    RollBackTransaction();
                }
                else
                {
                    if (!(result.Equals(0)) & justCheck)
                    {
                        CommitTransaction();
                    }
                }    
            }
            finally
            {
                // Disposal runs even when a write throws, but only when StartTransaction returned
                // true.
                if (justCheck)
                {
                    DisposeTransaction();
                }
            }
            return result;
        }

        /// <summary>
        /// (Re)Store a part display parameter value in de database. In case of a new display parameter use part_id TArtikelen.C010_ID=0
        /// </summary>
        /// <param name="displayParameter">the display parameter</param>
        /// <param name="part_id">the part to write the value to (after (D)StorePart) TArtikelen.C010_ID value</param>
        /// <param name="doCreateNew">if the part has no display parameter of that type use true for this parameter</param>
        /// <returns>0 upon failure</returns>
        protected int StorePartDisplayParameter(DisplayParameter displayParameter, string part_id, bool doCreateNew)
        {
            int result = 0;
            // A null parameter or an Id of 0 returns 0 before any transaction is started, so
            // nothing reaches the database.
            if (displayParameter == null || (displayParameter.Id.Equals(0) || part_id.Equals(0)))
            {
                return result;
            }
            SqlQuery query;
            // Started before the query is built. As in StorePartDisplayParameters, the commit and
            // dispose below happen only when this flag is true.
            bool justCheck = StartTransaction();
            if (doCreateNew)//Attempt to create a new one
            {
                query = MakePartDisplayParametersInsert_UpdateQuery(QueryType.Insert, displayParameter, part_id);
            }
            else// Attempt to update an existing one
            {
                query = MakePartDisplayParametersInsert_UpdateQuery(QueryType.Update, displayParameter, part_id);
                // The two conditions on C010_ID (the part) and C016_ID (the parameter) narrow the
                // update in C017_HULPSTUKEIGENSCHAPPEN to this one part's one parameter.
                Field field = new Field("C017_HULPSTUKEIGENSCHAPPEN", "C010_ID", FieldType.Number, part_id.ToString());
                query.Wheres.Add(new Where(field, Operator.Equal, true));
                field = new Field("C017_HULPSTUKEIGENSCHAPPEN", "C016_ID", FieldType.Number, displayParameter.Id.ToString());
                query.Wheres.Add(new Where(field, Operator.Equal, true));
            }
            try
            {
                string SqlString = m_queryBuilder.RenderSql(query);
                DbCommand cmd = m_database.CreateCommand(SqlString);
                // Assigning m_dbta enlists the command in the current transaction, so a rollback
                // of that transaction also undoes this write.
                cmd.Transaction = m_dbta;
                // Inserts take their result from ExecuteInsert and updates from ExecuteNonQuery;
                // in either case 0 is treated as failure.
                if (doCreateNew)
                {
                    result = m_database.ExecuteInsert(cmd);
                }
                else
                {
                    result = m_database.ExecuteNonQuery(cmd);
                }
                cmd.Dispose();

                // Only a nonzero result is committed. On 0 nothing is committed here, and the
                // finally block just disposes the transaction.
                if (!(result.Equals(0)) & justCheck)
                {
                    CommitTransaction();
                }
            }
            finally
            {
                if (justCheck)
                {
                    DisposeTransaction();
                }
            }

            return result;
        }
        #endregion //Private methods

        #region Public methods

        /// <summary>
        /// This function should be called to write unique article numbers to the catalog.  It will try to
        /// store a part.ArticleNr and when not unique it will try the next.  The first unique is returned.
        /// </summary>
        /// <param name="part">the part to write to the catalog</param>
        /// <returns>the unique article number</returns>
        public string GetUniqueArticleNumber(Part part)
        {
            // part.ArticleNr and part.Manufacturer are dereferenced without checks, so both must
            // be non-null.
            string returnValue = part.ArticleNr;
            bool foundUnique = false;

            // Numbering restarts from the suffix after the first '#'. "AB#3" becomes the base
            // "AB#" with first candidate "AB#4". A number without '#' gets one appended and starts
            // at "AB#1".
            string originalArticleNumber = part.ArticleNr;
            int increment = 1;

            // Split off the part after the first '#'
            if (originalArticleNumber.Contains("#"))
            {
                string firstArticlePart = originalArticleNumber.Substring(0, originalArticleNumber.IndexOf("#") + 1);
                // If the text after the first '#' is not an integer, TryParse sets increment to 0,
                // and the increment below makes it 1. So "AB#x" starts at "AB#1", and "AB#1#2",
                // split at its first '#', also restarts at "AB#1".
                int.TryParse(originalArticleNumber.Substring(originalArticleNumber.IndexOf("#") + 1, originalArticleNumber.Length - originalArticleNumber.IndexOf("#") - 1), out increment);
                originalArticleNumber = firstArticlePart;
                increment++;
            }
            else
            {
                originalArticleNumber += "#";
            }

            // Each pass asks GetPart for a part with the manufacturer code and the candidate
            // number, and stops at the first candidate for which GetPart returns null. The part
            // itself is not changed, and nothing is written here.
            while (!foundUnique)
            {
                var articleToFind = new ManufacturerArticle()
                {
                    ArticleNumber = originalArticleNumber + increment,
                    ManufacturerCode = part.Manufacturer.Code
                };
                foundUnique = GetPart(articleToFind) == null;
                returnValue = originalArticleNumber + increment;
                ++increment;
            }
            return returnValue.Trim();
        }

        #endregion // Public methods
    }
}
