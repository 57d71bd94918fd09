/*
 * Looks up the pipe sizes offered for a material: diameters from C035_DIAMETERSPERMATERIAAL, and
 * preferred widths and heights from C036_VOORKEURMATENRH, each joined to C034_LEIDINGMATERIALEN.
 * The getMaterialSizesCollection overloads turn an id, a code, a recipe or a pipe system into
 * parallel arrays of material ids and diameter ranges. They all pass these to one private
 * overload, which fills a single MaterialSizes entry. Two SqlQuery objects are kept and have their
 * filters reset on every access, so each lookup adds its filters and renders the SQL before asking
 * for a query again. Results are cached under a prefix plus the rendered SQL. In the lookups,
 * errors are caught and shown in a message box rather than thrown. MaterialSizesCollection2Combo
 * then binds one of the size lists to a ComboBox.
 */
using Obsatia.Technics.Exceptions;
using System;
using Obsatia.Technics.Utility;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing.Design;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using System.Collections.Generic;

// Deze klasse wordt gebruikt voor de maat-keuze controlls voor leidingen en leidingvormstukken.

namespace Obsatia.Technics.Catalog.Preferences
{
    public class MaterialSizesController : Controller, IMaterialSizesController
    {
        #region private fields

        /// <summary>
        /// Taken from DatabaseConnections.DefaultConnection in the constructor. It creates and runs
        /// every command, and the catch blocks read its connection string to decide whether to show
        /// an error box.
        /// </summary>
        private IDatabaseConnection m_database;
        /// <summary>
        /// Renders SqlQuery objects to SQL text, and that text is both what is executed and part of
        /// the cache key.
        /// </summary>
        private IQueryBuilder m_queryBuilder;

        private SqlQuery m_diameterQuery;
        private SqlQuery m_widthQuery;

        // Cache instellingen
        Cache materialSizesCache;

        #endregion

        #region constructor

        /// <summary>
        /// Stores the default connection, its query builder and the Cache inherited from
        /// Controller, so that every lookup below can use them.
        /// </summary>
        public MaterialSizesController():base()
        {
            // Standaard connection en Querybuilder instellen.
            m_database = DatabaseConnections.DefaultConnection;
            m_queryBuilder = m_database.QueryBuilder;

            materialSizesCache = Cache;
        }
        #endregion

        #region queries

        /// <summary>
        /// Returns the one kept diameter query with its Wheres and OrderByFields emptied, while the
        /// fields, the join and Distinct stay as first built. Because every access clears the
        /// filters, a caller must add all its conditions and render the SQL before it reads this
        /// property again, and every lookup here follows that order.
        /// </summary>
        protected SqlQuery DiameterQuery
        {
            get
            {
                if (m_diameterQuery != null)
                {
                    m_diameterQuery.Wheres.Clear();
                    m_diameterQuery.OrderByFields.Clear();

                    return m_diameterQuery;
                }

                // Only reached on the very first access, because a non-null query has already been
                // returned above.
                if (m_diameterQuery == null)
                {
                    // Selects the C035 size columns plus the C034 material columns, joined on
                    // C034_ID.
                    m_diameterQuery = new SqlQuery(QueryType.Select, "C035_DIAMETERSPERMATERIAAL");

                    m_diameterQuery.Fields.Add(new Field("C035_DIAMETERSPERMATERIAAL", "C035_DIAMETER"));
                    m_diameterQuery.Fields.Add(new Field("C035_DIAMETERSPERMATERIAAL", "C035_DIAM_UITW"));
                    m_diameterQuery.Fields.Add(new Field("C035_DIAMETERSPERMATERIAAL", "C035_DIAM_INW"));
                    m_diameterQuery.Fields.Add(new Field("C035_DIAMETERSPERMATERIAAL", "C035_SMELTMAAT"));
                    m_diameterQuery.Fields.Add(new Field("C035_DIAMETERSPERMATERIAAL", "C035_VOORLASDIKTE"));

                    m_diameterQuery.Joins.Add(new Join(new Field("C034_LEIDINGMATERIALEN", "C034_ID"), new Field("C035_DIAMETERSPERMATERIAAL", "C034_ID")));

                    // The material columns are selected so that each row handed to CreateDiameter
                    // also carries the material's own columns.
                    AddMaterialFields(m_diameterQuery);

                    // Distinct only removes rows that match in every selected column.
                    m_diameterQuery.Distinct = true;
                }

                return m_diameterQuery;
            }
        }

        /// <summary>
        /// Appends the seven C034 columns describing the pipe material and is called only while
        /// DiameterQuery is first built.
        /// </summary>
        private void AddMaterialFields(SqlQuery query)
        {
            query.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_ID"));
            query.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_CODE"));
            query.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_OMSCHRIJVING"));
            query.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_MATERIAAL"));
            query.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_RIBBELS"));
            query.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_FLEXIBEL"));
            query.Fields.Add(new Field("C034_LEIDINGMATERIALEN", "C034_WANDRUWHEID"));
        }

        /// <summary>
        /// Follows the same reset-on-access rule as DiameterQuery. The width and height lookups
        /// share this one object and differ only in the C036_TYPE filter they add.
        /// </summary>
        protected SqlQuery WidthQuery
        {
            get
            {
                if (m_widthQuery != null)
                {
                    // Haal de oude wheres weg.
                    m_widthQuery.Wheres.Clear();

                    // Ook de orderbyfields...
                    m_widthQuery.OrderByFields.Clear();

                    return m_widthQuery;
                }

                // SELECT DISTINCT C036_VOORKEURMATENRH.C036_MAAT, C034_LEIDINGMATERIALEN.C034_CODE FROM C036_VOORKEURMATENRH INNER JOIN C034_LEIDINGMATERIALEN ON C036_VOORKEURMATENRH.C034_ID = C034_LEIDINGMATERIALEN.C034_ID

                if (m_widthQuery == null)
                {
                    // Only C036_MAAT is selected, and the join to C034 is there so that material
                    // filters can apply to these rows.
                    m_widthQuery = new SqlQuery(QueryType.Select, "C036_VOORKEURMATENRH");

                    m_widthQuery.Fields.Add(new Field("C036_VOORKEURMATENRH", "C036_MAAT"));

                    m_widthQuery.Joins.Add(new Join(new Field("C034_LEIDINGMATERIALEN", "C034_ID"), new Field("C036_VOORKEURMATENRH", "C034_ID")));

                    // De mogelijke breedten horend bij het geselecteerde materiaal. Geen duplikaten.
                    m_widthQuery.Distinct = true;
                }

                return m_widthQuery;
            }
        }
        #endregion

        /// <summary>
        /// Always false, and any value assigned is discarded.
        /// </summary>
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

        /// <summary>
        /// Diameters per leidingmaterial vullen in de combobox.
        /// </summary>
        /// <param name="cmbBox">ComboBox</param>
        /// <param name="materialSizesCollection">materialSizesCollection</param>
        public void MaterialSizesCollection2Combo(ComboBox cmbBox,
            MaterialSizesCollection materialSizesCollection, string cSelected, MaterialSizeType sizeType)
        {
            // Only the first MaterialSizes of the collection is used, and sizeType picks which of
            // its three lists is bound.
            try
            {
                // reset
                cmbBox.DataSource = null;
                // DataSource is cleared first, because WinForms will not let Items be changed
                // while a data source is bound.
                cmbBox.Items.Clear();
                MaterialSizes msize = materialSizesCollection[0];
                // Both members point at the Value property of the size objects, so the list shows
                // the numeric size and returns it as its value.
                cmbBox.ValueMember = "Value";
                cmbBox.DisplayMember = "Value";

                // A null or empty cSelected leaves val at 0, and 0 is then treated as the wanted
                // size.
                double val = 0;
                if (cSelected != null && cSelected.Length > 0)
                {
                    val = Double.Parse(cSelected);
                }

                switch (sizeType)
                {
                    case MaterialSizeType.Diameter:
                        cmbBox.DataSource = msize.DiameterCollection;

                        // The size collections are looked up by value, and IndexOf finds that
                        // bound item so it becomes the selection. For example, cSelected "50" with
                        // 50 among the diameters selects that entry.
                        if (msize.DiameterCollection.Contains(val))
                        {
                            cmbBox.SelectedIndex = cmbBox.Items.IndexOf(msize.DiameterCollection[val]);
                        }
                        break;
                    case MaterialSizeType.Width:
                        cmbBox.DataSource = msize.WidthCollection;

                        if (msize.WidthCollection.Contains(val))
                        {
                            cmbBox.SelectedIndex = cmbBox.Items.IndexOf(msize.WidthCollection[val]);
                        }
                        break;
                    case MaterialSizeType.Height:
                        cmbBox.DataSource = msize.HeightCollection;
                        if (msize.HeightCollection.Contains(val))
                        {
                            cmbBox.SelectedIndex = cmbBox.Items.IndexOf(msize.HeightCollection[val]);
                        }
                        break;
                }

                // In an editable DropDown box, a value that is not in the list still appears as
                // typed text. For example, cSelected "47" with no 47 entry clears the selection
                // and sets Text to "47". An empty cSelected makes this write "0".
                if (cmbBox.Text != val.ToString()  && cmbBox.DropDownStyle == ComboBoxStyle.DropDown)
                {
                    cmbBox.SelectedIndex = -1;
                    cmbBox.Text = val.ToString();
                }

                //combobox alleen enablen als er vullingen in staan
                cmbBox.Enabled = cmbBox.Items.Count > 0;
            }
            catch (Exception error)
            {
                // Any failure, such as a cSelected that Double.Parse rejects under the current
                // culture, is rethrown as a TechnicsException that carries the full exception
                // text.
                throw new TechnicsException(error.ToString());
            }
        }

        /// <summary>
        /// Haal de diameters op voor het meegegeven materiaal of een lijst materialen.
        /// </summary>
        /// <param name="materialRecipe">Materiaalrecept</param>
        /// <returns>de DiameterCollection</returns>
        /// <remarks>materialRecipe wordt geparsed tot een materiaalId en een diameter van..tot array en via de 2e overload aangeroepen</remarks>
        public MaterialSizesCollection getMaterialSizesCollection(MaterialRecipe materialRecipe)
        {
            // A null or empty recipe gives null, whereas the other overloads give an empty
            // collection when there is nothing to look up.
            if (materialRecipe == null || materialRecipe.Count == 0)
            {
                return null;
            }

            // The three lists stay parallel, so entry i of each belongs to the same recipe item,
            // and GetDiameterCriterium depends on that.
            List<int> materiaalIds = new List<int>();
            List<double> vanDiams = new List<double>();
            List<double> totDiams = new List<double>();

            foreach (MaterialRecipeItem item in materialRecipe.GetItems())
            {
                materiaalIds.Add(item.Material.Id);
                vanDiams.Add(item.DiameterFrom);
                totDiams.Add(item.DiameterUntil);
            }

            return getMaterialSizesCollection(materiaalIds.ToArray(), null, vanDiams.ToArray(), totDiams.ToArray());
        }

        /// <summary>
        /// Haal de diameters op voor het materiaal met het gegeven ID.
        /// </summary>
        /// <param name="materiaalId">Materiaal id.</param>
        /// <returns>de DiameterCollection</returns>
        public MaterialSizesCollection getMaterialSizesCollection(int materiaalId)
        {
            int[] materiaalIdArray = null;
            // An id of 0 means no material, so the id array stays null and the result is an empty
            // collection.
            if (materiaalId != 0)
            {
                materiaalIdArray = new int[] { materiaalId };
            }
            return getMaterialSizesCollection(materiaalIdArray, null, null, null);
        }

        /// <summary>
        /// Haal de diameters op voor het materiaal met de gegeven code.
        /// </summary>
        /// <param name="materiaalCode">Materiaal code</param>
        /// <returns>de DiameterCollection</returns>
        public MaterialSizesCollection getMaterialSizesCollection(string materiaalCode)
        {
            // A null or empty code gives an empty collection without any query being run.
            return getMaterialSizesCollection(null, materiaalCode, null, null);
        }

        /// <summary>
        /// Haal de diameters op voor het materiaal met het gegeven ID en code.
        /// </summary>
        /// <param name="materiaalId">Materiaal id</param>
        /// <param name="materiaalCode">Materiaal code</param>
        /// <returns>de DiameterCollection</returns>
        public MaterialSizesCollection getMaterialSizesCollection(int materiaalId, string materiaalCode)
        {
            // A nonzero id takes priority over the code, because the private overload only looks
            // at the code when the id array is null.
            int[] materiaalIdArray = null;
            if (materiaalId != 0)
            {
                materiaalIdArray = new int[] { materiaalId };
            }
            return getMaterialSizesCollection(materiaalIdArray, materiaalCode, null, null);
        }

        /// <summary>
        /// Haal de materiaalmaten op voor het leidingsysteem.
        /// </summary>
        /// <param name="pipeSystemCode">"A262"</param>
        /// <param name="nlsfbCode">"32.36.48"</param>
        /// <param name="applicationCode">"DR011"</param>
        public MaterialSizesCollection getMaterialSizesCollection(string pipeSystemCode, string nlsfbCode, string applicationCode, double diameter)
        {
            //data ophalen
            MaterialRecipeController mrc = new MaterialRecipeController();

            // A diameter of 0 means every recipe item of the pipe system is used. Any other value
            // uses only the single item that GetRecipeItem returns for it.
            if (diameter == 0)
            {
                MaterialRecipeItem[] mrir = mrc.GetAllRecipeItems(pipeSystemCode, nlsfbCode, applicationCode);
                int count = mrir.Length;
                int[] materiaalIds = new int[count];
                double[] diamFroms = new double[count];
                double[] diamUntils = new double[count];
                int index = 0;
                // max holds the previous item's DiameterUntil, not the largest value seen so far,
                // and starts at 0.
                double max = 0;

                //vertalen
                foreach (MaterialRecipeItem mri in mrir)
                {
                    materiaalIds[index] = mri.Material.Id;

                    // A range that starts below the previous item's end is trimmed to start there.
                    // For example, items 0–50 and then 40–110 give froms 0 and 50 and untils 50
                    // and 110.
                    if (max > mri.DiameterFrom)
                    {
                        diamFroms[index] = max;
                    }
                    else
                    {
                        diamFroms[index] = mri.DiameterFrom;
                    }

                    diamUntils[index] = mri.DiameterUntil;
                    max = mri.DiameterUntil;
                    index++;
                }

                // With no recipe items the arrays are empty and the result is an empty collection.
                // With one item, only its material is used as a filter.
                return getMaterialSizesCollection(materiaalIds, null, diamFroms, diamUntils);
            }
            else
            {
                //gene in RalneFen kan niet werken met een recipe uit itempres.dll zonder diameters, daarom ophalen van
                //de juiste recipeitem op basis van de geklikte leiding en doorgeven aan deze functie.
                //Echter kon niet uitgezocht worden wat het verschil is tussen nu het resultaat is en voor 
                //de introductie van de diameters in de materiaalrecepten, het lijkt fucntioneel hetzelfde te zijn gebleven.

                MaterialRecipeItem mri = mrc.GetRecipeItem(diameter, pipeSystemCode, nlsfbCode, applicationCode);

                if (mri != null)
                {
                    int[] materiaalIds = new int[] { mri.Material.Id };
                    double[] diamFroms = new double[] { mri.DiameterFrom };
                    double[] diamUntils = new double[] { mri.DiameterUntil };

                    return getMaterialSizesCollection(materiaalIds, null, diamFroms, diamUntils);
                }
                else
                {
                    // When there is no recipe item for this diameter, an empty collection is
                    // returned, and GetFromFitting then returns null.
                    return new MaterialSizesCollection();
                }
            }
        }

        /// <summary>
        /// Haal de diameters op voor het meegegeven materiaal.
        /// </summary>
        /// <param name="aMateriaalId">Materiaal Id</param>
        /// <param name="materiaalCode">Materiaal code</param>
        /// <param name="aVanDiameter">diameter van</param>
        /// <param name="aTotDiameter">diameter tot</param>
        /// <returns>de MaterialSizesCollection</returns>
        private MaterialSizesCollection getMaterialSizesCollection(int[] aMateriaalId, string materiaalCode,
                                                double[] aVanDiameter, double[] aTotDiameter)
        {
            // Builds the diameter, width and height lists for the given materials and wraps them
            // in one MaterialSizes, which becomes the only entry of the returned collection.
            // aVanDiameter and aTotDiameter are read only when there are two or more ids, and they
            // must then be at least as long as aMateriaalId. If anything throws before the final
            // Add, the collection comes back empty.
            MaterialSizesCollection materialSizesCollection = new MaterialSizesCollection();

            // With no id and no code there is nothing to filter on, so the empty collection is
            // returned without a query.
            if ((aMateriaalId == null || aMateriaalId.GetLength(0) == 0)
                 && string.IsNullOrEmpty(materiaalCode))
            {
                return materialSizesCollection;
            }

            try
            {
                MaterialSizes materialSizes = new MaterialSizes();

                // Haal de diameters van leidingen op.
                SqlQuery diameterQuery = DiameterQuery;

                // materialFilterField is set for a single id or for a code, and materialsFilter is
                // set for several ids. Together they carry the material filter over to the width
                // and height queries.
                Field materialFilterField = null;
                Where materialsFilter = null;

                // Filter op basis van materiaal, diameterFrom en diameterUntil
                if (aMateriaalId != null)
                {
                    // A single id filters on material alone, so its diameter range goes unused.
                    // Two or more ids filter each material by its own range, and the widths and
                    // heights below on any of these materials.
                    if (aMateriaalId.GetLength(0) == 1)
                    {
                        materialFilterField = new Field("C034_LEIDINGMATERIALEN", "C034_ID", FieldType.Numeric, aMateriaalId[0].ToString());
                        diameterQuery.Wheres.Add(new Where(materialFilterField, Operator.Equal, true));
                    }
                    else
                    {
                        Where aFilter1;
                        aFilter1 = GetDiameterCriterium(aMateriaalId, aVanDiameter, aTotDiameter);
                        diameterQuery.Wheres.Add(aFilter1);

                        foreach (int materiaalId in aMateriaalId)
                        {
                            // Each id gets its own Where; the first becomes the root and the later
                            // ones are nested in its Wheres, the same chaining that
                            // GetDiameterCriterium uses.
                            Where materialFilter = new Where(new Field("C034_LEIDINGMATERIALEN", "C034_ID", FieldType.Numeric, materiaalId.ToString()), Operator.Equal, false);
                            if (materialsFilter == null) materialsFilter = materialFilter;
                            else materialsFilter.Wheres.Add(materialFilter);
                        }
                    }
                }
                else if (materiaalCode != null)
                {
                    // Filter op basis van materiaalcode
                    materialFilterField = new Field("C034_LEIDINGMATERIALEN",
                                   "C034_CODE", FieldType.Text, materiaalCode);

                    diameterQuery.Wheres.Add(new Where(materialFilterField, Operator.Equal, true));
                }

                // Op diameter sorteren
                diameterQuery.OrderByFields.Add(new OrderByField(true, 0,
                    new Field("C035_DIAMETERSPERMATERIAAL", "C035_DIAMETER")));

                // Render m
                string sql = m_queryBuilder.RenderSql(diameterQuery);

                DiameterCollection diameterCollection = null;

                // The list kind plus the rendered SQL forms the cache key, so each distinct set of
                // filters has its own entry. A cached value of another type reads as null here and
                // falls through to the database.
                if (materialSizesCache.Contains("DiameterCollection:" + sql))
                {
                    diameterCollection = materialSizesCache["DiameterCollection:" + sql] as DiameterCollection;
                }

                if (diameterCollection == null)
                {
                    // Lege collection aanmaken
                    diameterCollection = new DiameterCollection();

                    // Eerst lees uuit de db.
                    System.Data.Common.DbCommand command = m_database.CreateCommand(sql);

                    // The command is disposed right after ExecuteReader, and only the reader is
                    // used after that.
                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();

                    while (dataReader.Read())
                    {
                        // Rows that differ only in their material columns can repeat a diameter,
                        // so only the first row for each value is kept.
                        Diameter diameter = CreateDiameter(dataReader);

                        // Alleen de unieke waardes...
                        if (!diameterCollection.Contains(diameter.Value))
                        {
                            diameterCollection.Add(diameter);
                        }
                    }

                    dataReader.Close();

                    // Dan cachen
                    if ((diameterCollection != null) && (diameterCollection.Count > 0))
                    {
                        // Only non-empty lists are cached, so an empty result is queried again on
                        // the next call. The cache gets the CloneValues result, while this call
                        // keeps the list it built.
                        materialSizesCache.Set("DiameterCollection:" + sql, diameterCollection.CloneValues(), CacheType.File);
                    }
                }

                materialSizes.DiameterCollection = diameterCollection;

                // Haal de breedtes van leidingen op.
                SqlQuery widthQuery = WidthQuery;

                // The width query reuses the material filter from the diameter lookup. With a
                // recipe of several materials it takes any of those materials instead.
                if (materialFilterField != null)
                {
                    widthQuery.Wheres.Add(new Where(materialFilterField, Operator.Equal, true));
                }
                else if (materialsFilter != null)
                {
                    widthQuery.Wheres.Add(materialsFilter);
                }

                // The width lookup uses type "B", and the height lookup below uses "H" on the same
                // table.
                widthQuery.Wheres.Add(new Where(new Field("C036_VOORKEURMATENRH", "C036_TYPE", FieldType.Text, "B"), Operator.Equal, true));

                widthQuery.OrderByFields.Add(new OrderByField(true, 0,
                    new Field("C036_VOORKEURMATENRH", "C036_MAAT")));

                sql = m_queryBuilder.RenderSql(widthQuery);
                WidthCollection widthCollection = null;

                if (materialSizesCache.Contains("WidthCollection:" + sql))
                {
                    widthCollection = materialSizesCache["WidthCollection:" + sql] as WidthCollection;
                }

                if (widthCollection == null)
                {
                    // Lees deze uit de db
                    widthCollection = new WidthCollection();

                    // Eerst lees uuit de db.
                    System.Data.Common.DbCommand command = m_database.CreateCommand(sql);

                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);

                    command.Dispose();

                    while (dataReader.Read())
                    {
                        // Maak het item. Breedtes worden zonder omschrijving opgeslagen.
                        Width width = new Width();

                        // Each row becomes a Width with only Value set. No duplicate check is
                        // needed, because the query is Distinct and selects only C036_MAAT.
                        width.Value = dataReader.GetDouble("C036_MAAT");
                        widthCollection.Add(width);
                    }

                    dataReader.Close();

                    // dan cachen
                    if ((widthCollection != null) && (widthCollection.Count > 0))
                    {
                        materialSizesCache.Set("WidthCollection:" + sql, widthCollection.CloneValues(), CacheType.File);
                    }
                }

                materialSizes.WidthCollection = widthCollection;

                // en heights
                SqlQuery heightQuery = WidthQuery;

                // heightQuery is the same object as widthQuery, and reading WidthQuery again has
                // cleared the width filters. This works because the width SQL was already rendered
                // and run above.
                if (materialFilterField != null)
                {
                    // materialsFilter is the same Where instance that was added to the width
                    // query; it is reused, not copied.
                    heightQuery.Wheres.Add(new Where(materialFilterField, Operator.Equal, true));
                }
                else if (materialsFilter != null)
                {
                    heightQuery.Wheres.Add(materialsFilter);
                }

                heightQuery.Wheres.Add(new Where(new Field("C036_VOORKEURMATENRH", "C036_TYPE", FieldType.Text, "H"), Operator.Equal, true));

                heightQuery.OrderByFields.Add(new OrderByField(true, 0,
                    new Field("C036_VOORKEURMATENRH", "C036_MAAT")));

                sql = m_queryBuilder.RenderSql(heightQuery);
                HeightCollection heightCollection = null;

                if (materialSizesCache.Contains("HeightCollection:" + sql))
                {
                    heightCollection = materialSizesCache["HeightCollection:" + sql] as HeightCollection;
                }

                if (heightCollection == null)
                {
                    // Lees deze uit de db
                    heightCollection = new HeightCollection();

                    // Eerst lees uuit de db.
                    System.Data.Common.DbCommand command = m_database.CreateCommand(sql);

                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();

                    while (dataReader.Read())
                    {
                        // Maak het item. Hoogtes worden zonder omschrijving opgeslagen.
                        Height height = new Height();

                        // As with widths, only Value is set, and values are unique because the
                        // query is Distinct on its single selected column.
                        height.Value = dataReader.GetDouble("C036_MAAT");
                        heightCollection.Add(height);
                    }

                    dataReader.Close();


                    // dan cachen
                    if ((heightCollection != null) && (heightCollection.Count > 0))
                    {
                        materialSizesCache.Set("HeightCollection:" + sql, heightCollection.CloneValues(), CacheType.File);
                    }
                }

                materialSizes.HeightCollection = heightCollection;


                materialSizesCollection.Add(materialSizes);
            }
            catch (Exception error)
            {
                // Errors are swallowed. Nothing is shown when the connection string contains
                // "=tcp:"; otherwise the full exception text appears in a message box.
                if (!m_database.DatabaseConnection.ConnectionString.Contains("=tcp:"))
                {
                    MessageBox.Show(error.ToString());
                }
            }

            return materialSizesCollection;
        }

        /// <summary>
        /// Builds one Where per material: the id must equal that material's id, and C035_DIAMETER
        /// must lie between its from and until values, both ends included. The first Where becomes
        /// the root and the others are nested into its Wheres. For example, ids {3, 7}, froms {0,
        /// 50} and untils {50, 110} give a root for id 3 within 0–50, with the condition for id 7
        /// within 50–110 nested under it. An empty id array gives null.
        /// </summary>
        private static Where GetDiameterCriterium(int[] aMateriaalId, double[] aVanDiameter, double[] aTmDiameter)
        {
            int index;
            Where aFilter1 = null;

            for (index = 0; index < aMateriaalId.GetLength(0); index++)
            {
                Where aFilter2;

                aFilter2 = new Where(new Field("C034_LEIDINGMATERIALEN", "C034_ID", FieldType.Numeric, aMateriaalId[index].ToString()), Operator.Equal, false);
                // The bounds are put into the field as double.ToString() text under the current
                // culture.
                Field aField1 = new Field("C035_DIAMETERSPERMATERIAAL", "C035_DIAMETER", FieldType.Numeric, aVanDiameter[index].ToString());
                aFilter2.Wheres.Add(new Where(aField1, Operator.BiggerOrEqual, true));
                Field aField2 = new Field("C035_DIAMETERSPERMATERIAAL", "C035_DIAMETER", FieldType.Numeric, aTmDiameter[index].ToString());
                aFilter2.Wheres.Add(new Where(aField2, Operator.SmallerOrEqual, true));

                if (index == 0)
                {
                    aFilter1 = aFilter2;
                }
                else
                {
                    aFilter1.Wheres.Add(aFilter2);
                }
            }
            return aFilter1;
        }

        /// <summary>
        /// specifieke diameter uit de database halen
        /// </summary>
        /// <returns>diameter</returns>
        public Diameter GetDiameter(int materiaalId, string materiaalCode, double diameterValue)
        {
            // Finds the row for exactly diameterValue. It filters on the id when that is nonzero,
            // otherwise on the code when one is given, and otherwise on the diameter alone, so an
            // id of 0 with no code can match any material. The first row read is returned, or null
            // when there is none or a lookup fails.
            Diameter diameter = null;

            try
            {
                SqlQuery diameterQuery = DiameterQuery;

                diameterQuery.Wheres.Add(new Where(new Field("C035_DIAMETERSPERMATERIAAL", "C035_DIAMETER", FieldType.Numeric,
                diameterValue.ToString()), Operator.Equal, true));

                if (materiaalId != 0)
                {
                    diameterQuery.Wheres.Add(new Where(new Field("C035_DIAMETERSPERMATERIAAL", "C034_ID", FieldType.Numeric,
                    materiaalId.ToString()), Operator.Equal, true));
                }
                else if (!string.IsNullOrEmpty(materiaalCode))
                {
                    diameterQuery.Wheres.Add(new Where(new Field("C034_LEIDINGMATERIALEN", "C034_CODE", FieldType.Text,
                        materiaalCode), Operator.Equal, true));
                }

                // Op diameter sorteren
                diameterQuery.OrderByFields.Add(new OrderByField(true, 0,
                    new Field("C035_DIAMETERSPERMATERIAAL", "C035_DIAMETER")));

                diameterQuery.Distinct = true;

                string sql = m_queryBuilder.RenderSql(diameterQuery);

                // The key is "Diameter:" plus the SQL; the exact and closest lookups share this
                // prefix but render different SQL, so their entries stay apart.
                if (materialSizesCache.Contains("Diameter:" + sql))
                {
                    diameter = materialSizesCache["Diameter:" + sql] as Diameter;
                }

                if (diameter == null)
                {

                    System.Data.Common.DbCommand command = m_database.CreateCommand(sql);

                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();

                    // 1. Maak de diameter aan.
                    // 2. Voeg toe aan cache

                    if (dataReader.HasRows)
                    {
                        // HasRows guards the single Read. When no row matches, diameter stays
                        // null, nothing is cached, and the next call queries the database again.
                        dataReader.Read();
                        diameter = CreateDiameter(dataReader);
                    }
                    dataReader.Close();

                    // 2. Voeg toe aan cache, voor opvolgend gebruik.
                    if ((diameter != null) && (diameter != null))
                    {
                        materialSizesCache.Set("Diameter:" + sql, diameter, CacheType.File);
                    }
                }
            }
            catch (Exception error)
            {
                if (!m_database.DatabaseConnection.ConnectionString.Contains("=tcp:"))
                {
                    MessageBox.Show(error.ToString());
                }
            }

            return diameter;
        }

        /// <summary>
        /// specifieke diameter uit de database halen
        /// </summary>
        /// <returns>diameter</returns>
        public Diameter GetDiameter(string materiaalOmschr, double diameterValue)
        {
            // Works like the id and code lookup, but matches the material on C034_OMSCHRIJVING. An
            // empty description or a zero diameter returns null without using the database.
            Diameter diameter = null;

            if (string.IsNullOrEmpty(materiaalOmschr) || diameterValue.Equals(0))
            {
                return diameter;
            }

            try
            {
                SqlQuery diameterQuery = DiameterQuery;

                diameterQuery.Wheres.Add(new Where(new Field("C035_DIAMETERSPERMATERIAAL", "C035_DIAMETER", FieldType.Numeric,
                diameterValue.ToString()), Operator.Equal, true));

                if (!string.IsNullOrEmpty(materiaalOmschr))
                {
                    diameterQuery.Wheres.Add(new Where(new Field("C034_LEIDINGMATERIALEN", "C034_OMSCHRIJVING", FieldType.Text,
                        materiaalOmschr), Operator.Equal, true));
                }

                // Op diameter sorteren
                diameterQuery.OrderByFields.Add(new OrderByField(true, 0,
                    new Field("C035_DIAMETERSPERMATERIAAL", "C035_DIAMETER")));

                diameterQuery.Distinct = true;

                string sql = m_queryBuilder.RenderSql(diameterQuery);

                if (materialSizesCache.Contains("Diameter:" + sql))
                {
                    diameter = materialSizesCache["Diameter:" + sql] as Diameter;
                }

                if (diameter == null)
                {

                    System.Data.Common.DbCommand command = m_database.CreateCommand(sql);

                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();

                    // 1. Maak de diameter aan.
                    // 2. Voeg toe aan cache

                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        diameter = CreateDiameter(dataReader);
                    }
                    dataReader.Close();

                    // 2. Voeg toe aan cache, voor opvolgend gebruik.
                    if ((diameter != null) && (diameter != null))
                    {
                        materialSizesCache.Set("Diameter:" + sql, diameter, CacheType.File);
                    }
                }
            }
            catch (Exception error)
            {
                if (!m_database.DatabaseConnection.ConnectionString.Contains("=tcp:"))
                {
                    MessageBox.Show(error.ToString());
                }
            }

            return diameter;
        }

        /// <summary>
        /// dichtsbijzijnde equalsmaller diameter uit de database halen
        /// </summary>
        /// <returns>diameter</returns>
        public Diameter GetClosestSmallerOrEqualDiameter(int materiaalId, string materiaalCode, double diameterValue)
        {
            // Looks for sizes at or below diameterValue for the material, with the opposite sort
            // flag to the other lookups, and starts from the first row read. For values up to 45
            // it may move on to the next row, as traced below. A result is cached under
            // "Diameter:" plus this SQL.
            Diameter diameter = null;

            try
            {
                SqlQuery diameterQuery = DiameterQuery;

                diameterQuery.Wheres.Add(new Where(new Field("C035_DIAMETERSPERMATERIAAL", "C035_DIAMETER", FieldType.Numeric,
                diameterValue.ToString()), Operator.SmallerOrEqual, true));

                if (materiaalId != 0)
                {
                    diameterQuery.Wheres.Add(new Where(new Field("C035_DIAMETERSPERMATERIAAL", "C034_ID", FieldType.Numeric,
                    materiaalId.ToString()), Operator.Equal, true));
                }
                else if (!string.IsNullOrEmpty(materiaalCode))
                {
                    diameterQuery.Wheres.Add(new Where(new Field("C034_LEIDINGMATERIALEN", "C034_CODE", FieldType.Text,
                        materiaalCode), Operator.Equal, true));
                }

                // Op diameter sorteren
                diameterQuery.OrderByFields.Add(new OrderByField(false, 0,
                    new Field("C035_DIAMETERSPERMATERIAAL", "C035_DIAMETER")));
                string sql = m_queryBuilder.RenderSql(diameterQuery);

                // Zelfde diameter kan meer dan 1 keer voorkomen
                if (materialSizesCache.Contains("Diameter:" + sql))
                {
                    diameter = materialSizesCache["Diameter:" + sql] as Diameter;
                }

                if (diameter == null)
                {

                    System.Data.Common.DbCommand command = m_database.CreateCommand(sql);

                    DbDataReaderHelper dataReader = m_database.ExecuteReader(command);
                    command.Dispose();

                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        Diameter diameterRead = CreateDiameter(dataReader);

                        // Als diameterValue > 45, dan moeten we gewoon de eerste hebben.
                        if (diameterValue > 45)
                        {
                            // Above 45, the first row is used as it is.
                            diameter = diameterRead;
                        }
                        else
                        {
                            // Up to 45, the first row is replaced by the next one when its Value
                            // is more than 1 away from diameterValue and its ValueOuter is also
                            // more than 20% of diameterValue away. For diameterValue 20, a row
                            // with Value 18 and ValueOuter 16 gives 2 > 1 but not 4 > 4, so it is
                            // kept. A row with Value 15 and ValueOuter 15 gives 5 > 1 and 5 > 4,
                            // so the next row is read.
                            diameter = diameterRead;
                            // Als diameter deze en invoerwaarde verschillen met meer als 1mm/20% waarde...dan de volgende
                            if ((Math.Abs(diameterRead.Value - diameterValue) > 1)
                                && (Math.Abs(diameterRead.ValueOuter - diameterValue) > (.2 * diameterValue)))
                            {
                                dataReader.Read();
                                diameter = CreateDiameter(dataReader);
                            }
                        }
                    }

                    dataReader.Close();

                    // 2. Voeg toe aan cache, voor opvolgend gebruik.
                    if ((diameter != null) && (diameter != null))
                    {
                        materialSizesCache.Set("Diameter:" + sql, diameter, CacheType.File);
                    }
                }
            }
            catch (Exception error)
            {
                if (!m_database.DatabaseConnection.ConnectionString.Contains("=tcp:"))
                {
                    MessageBox.Show(error.ToString());
                }
            }

            return diameter;
        }

        private Diameter CreateDiameter(DbDataReaderHelper dataReader)
        {
            // Rounds every measure to two decimals, so 40.456 becomes 40.46, with Math.Round's
            // default round-to-even rule at exact midpoints. The material is built from the same
            // reader row, and the result is the CloneValues copy of the new Diameter.
            return new Diameter()
            {
                Value = Math.Round(dataReader.GetDouble("C035_DIAMETER"), 2),
                ValueOuter = Math.Round(dataReader.GetDouble("C035_DIAM_UITW"), 2),
                ValueInner = Math.Round(dataReader.GetDouble("C035_DIAM_INW"), 2),
                PipeMaterial = CatalogDatabaseSource.CreatePipeMaterial(dataReader),
                WeldSpaceThickness = Math.Round(dataReader.GetDouble("C035_VOORLASDIKTE"), 2),
                HeatSealShortening = Math.Round(dataReader.GetDouble("C035_SMELTMAAT"), 2)
            }.CloneValues();
        }

        /// <summary>
        /// Haalt de te gebruiken MaterialSize op vanuit een PipeSystem
        /// </summary>
        /// <param name="pipeSystem"></param>
        public MaterialSizes GetFromFitting(PipeSystem pipeSystem, double diameter)
        {
            // A missing pipe system or an empty code gives null straight away.
            if ((pipeSystem == null) || (pipeSystem.Code == null) || (pipeSystem.Code == ""))
            {
                return null;
            }

            string pipeSystemCode = pipeSystem.Code;
            string nlsfbCode = null;
            string applicationCode = null;

            // The NL-SfB and application codes come from the parent. They are passed on as null
            // when the parent, its code objects or their codes are missing or empty.
            if (pipeSystem.Parent != null)
            {
                if ((pipeSystem.Parent.NlSFB != null) && (!string.IsNullOrEmpty(pipeSystem.Parent.NlSFB.Code)))
                {
                    nlsfbCode = pipeSystem.Parent.NlSFB.Code;
                }

                if ((pipeSystem.Parent.ApplicationCode != null) && (!string.IsNullOrEmpty(pipeSystem.Parent.ApplicationCode.Code)))
                {
                    applicationCode = pipeSystem.Parent.ApplicationCode.Code;
                }
            }

            // That overload always returns a collection and never null, and only its first entry
            // is used.
            MaterialSizesCollection sizes = getMaterialSizesCollection(pipeSystemCode, nlsfbCode, applicationCode, diameter);

            if (sizes.Count != 0)
            {
                return sizes[0];
            }
            else
            {
                return null;
            }
        }
    }
}
