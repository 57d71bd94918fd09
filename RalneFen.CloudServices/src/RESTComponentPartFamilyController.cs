/*
 * Looks up, from one DataSet of catalog mapping tables, the family that represents a catalog part,
 * and fills that family with parameter links, connection method families and nested families. It
 * also answers lookups for material definitions, modeling standards and field translations.
 * GetFamilyForComponentPart is the main path. It reaches an R188 family row through C005 or
 * through a given id, and applies R197 display-parameter overrides. It then calls helpers that add
 * connector links, C007 connection method families and R196/R210 nested families, and finally
 * updates the part's manufacturer and node implementation from C012 and C004. The DataSet is the
 * only shared state, and many methods catch and log exceptions, returning what they had built so
 * far.
 */
using Obsatia.Technics.Catalog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RalneFen.Definitions;

namespace RalneFen.CloudServices
{
    using Logging = RalneFen.Logging.Logging;
    /// <summary>
    /// Each instance loads its own DataSet in the constructor. After a successful load, every
    /// lookup only reads from it through DataTable.Select filters built from strings.
    /// </summary>
    public class RESTComponentPartFamilyController
    {
        /// <summary>
        /// Null means either not loaded yet, or loaded without one of the eight tables FillDataSet
        /// requires. GetFamilyForComponentPart then returns null. The public lookups call
        /// FillDataSet again first.
        /// </summary>
        private DataSet m_dataSet;

        public RESTComponentPartFamilyController()
        {
            // A failed or incomplete load is not retried here; the field simply stays null until a
            // public lookup calls FillDataSet again.
            FillDataSet();
        }
        /// <summary>
        /// Loads only while the field is null, so calls after a good load return at once. Each of
        /// the eight required tables is tested in turn, and the first one missing discards the
        /// whole DataSet. So after this returns, the field is either null or holds all eight.
        /// Tables read only by the public lookups (C009Mapping, S213_STANDARD, S212_TRANSLATE) are
        /// checked by those lookups themselves.
        /// </summary>
        private void FillDataSet()
        {
            if (this.m_dataSet != null)
            {
                return;
            }

            // There is no try block here, so any exception from the provider leaves FillDataSet
            // and, on the first call, the constructor.
            this.m_dataSet = CatalogProvider.GetComponentPartMapping();
            if (!this.m_dataSet.Tables.Contains("C005Mapping"))
            {
                this.m_dataSet = null;
                return;
            }
            if (!this.m_dataSet.Tables.Contains("C007Mapping"))
            {
                this.m_dataSet = null;
                return;
            }
            if (!this.m_dataSet.Tables.Contains("R188Mapping"))
            {
                this.m_dataSet = null;
                return;
            }
            if (!this.m_dataSet.Tables.Contains("R191Mapping"))
            {
                this.m_dataSet = null;
                return;
            }
            if (!this.m_dataSet.Tables.Contains("R197_FAMILYOVERRIDE"))
            {
                this.m_dataSet = null;
                return;
            }
            if (!this.m_dataSet.Tables.Contains("R196_NESTEDFAMILIES"))
            {
                this.m_dataSet = null;
                return;
            }
            if (!this.m_dataSet.Tables.Contains("C012_FABRIKANTEN"))
            {
                this.m_dataSet = null;
                return;
            }
            if (!this.m_dataSet.Tables.Contains("C004_KNOOPUITVOERINGEN"))
            {
                this.m_dataSet = null;
                return;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted literal of a
        /// DataTable.Select filter. For example, A'B becomes A''B, and the filter C012_CODE='A''B'
        /// matches the code A'B. Null stays null, and string.Format writes a null argument as an
        /// empty string, so a null code filters for ''.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Shortcut for the automatic lookup: an id of 0 selects the route through C005 and also
        /// enables the R210 fitting step.
        /// </summary>
        public ComponentPartFamily GetFamilyForComponentPart(Obsatia.Technics.Catalog.Part part)
        {
            return GetFamilyForComponentPart(part, 0);
        }

        /// <summary>
        /// Returns null when the part lacks SubType or NodeImplementation, when the DataSet did not
        /// load, or when no R188 row is reached. A non-zero preSetR188_ID skips the C005 lookup and
        /// the R210 fitting step and uses that R188 row directly. Besides returning a family, the
        /// method replaces part.Manufacturer and part.NodeImplementation with catalog rows. So the
        /// passed part is changed also when no family row is found, as long as no exception occurs
        /// first.
        /// </summary>
        public ComponentPartFamily GetFamilyForComponentPart(Obsatia.Technics.Catalog.Part part, int preSetR188_ID)
        {
            ComponentPartFamily familyComponent = null;
            if (part == null || part.SubType == null || part.NodeImplementation == null)
            {
                return familyComponent;
            }

            // The DataSet is not reloaded here, unlike in the public lookups, so a failed
            // constructor load makes every call of this method return null.
            if (this.m_dataSet == null)
            {
                return familyComponent;
            }

            try
            {
                string subTypeCode = part.SubType.Code;
                string nodeImpCode = part.NodeImplementation.Code;
                // Fetched once and reused for every override check below; a null or empty
                // collection turns all overrides off.
                DisplayParameterCollection displayParameterCollection = part.GetDisplayParameters();

                DataTable dataTable_C005 = m_dataSet.Tables["C005Mapping"];
                DataTable dataTable_R188 = m_dataSet.Tables["R188Mapping"];
                DataTable dataTable_R197 = m_dataSet.Tables["R197_FAMILYOVERRIDE"];

                // Zero means look up by subtype code and node implementation code; any other value
                // is taken directly as an R188_ID.
                if (preSetR188_ID.Equals(0))
                {
                    //Proberen matchingregel te vinden aan de hand van syssoort en uitvoering
                    foreach (DataRow c005datarow in dataTable_C005.Select(string.Format("C022_CODE= '{0}' and C004_CODE='{1}'", EscapeFilterValue(subTypeCode), EscapeFilterValue(nodeImpCode))))
                    {
                        // Each C005 row matching both codes points to one R188 family row. All
                        // matching C005 rows and R188 rows are visited, and familyComponent is
                        // reassigned on each. So the last one processed, with its override
                        // applied, is what the method continues with.
                        string r188_id_primary = c005datarow["R188_ID"].ToString();
                        string r188_code_primary = c005datarow["R188_CODE"].ToString();

                        // The id is inserted without quotes, so R188_ID is compared as a number;
                        // its text comes straight from the C005 row.
                        foreach (DataRow r188primary in dataTable_R188.Select(string.Format("R188_ID={0}", r188_id_primary)))
                        {
                            // Builds the base family, including its R191 parameter links, before
                            // any override is considered.
                            familyComponent = CreateComponentPartFamily(r188primary);

                            //controleren of daarbij een override past
                            if (familyComponent != null && displayParameterCollection != null && displayParameterCollection.Count > 0)
                            {
                                // Override rows are found by the base family's id, never by the
                                // override result. Overrides therefore do not chain: the R197 rows
                                // of an override family are not consulted.
                                DataRow[] override188rows = dataTable_R197.Select(string.Format("R188_ID={0}", r188_id_primary));
                                if (override188rows != null && override188rows.Length > 0)
                                {
                                    foreach (DataRow r197row in override188rows)
                                    {
                                        string dpCode = r197row["R197_DPCODE"].ToString();
                                        // An override applies only when the part has the named
                                        // display parameter and the value's text equals
                                        // R197_DPVALUE exactly (ordinal, case-sensitive). Example:
                                        // an R197 row with R188_ID 42, DPCODE DN, DPVALUE 50 and
                                        // R188_OVERRIDE_ID 57 turns family 42 into family 57 for a
                                        // part whose DN value prints as 50. It does not do so when
                                        // the value prints as 50.0.
                                        if (displayParameterCollection.Contains(dpCode))
                                        {
                                            //klopt de waarde ook op het gezochte DP?
                                            string dpWaarde = r197row["R197_DPVALUE"].ToString();
                                            if (displayParameterCollection[dpCode].GetValue().ToString().Equals(dpWaarde))
                                            {
                                                // Convert.ToInt32 throws on a DBNull override id.
                                                // The outer catch then logs the exception, and the
                                                // method returns the family as assigned so far,
                                                // skipping every enrichment step below.
                                                int r188IdOverruled = Convert.ToInt32(r197row["R188_OVERRIDE_ID"]);
                                                DataRow[] overrideRows = dataTable_R188.Select(string.Format("R188_ID={0}", r188IdOverruled));
                                                if (overrideRows != null && overrideRows.Length > 0)
                                                {
                                                    // The first R197 row whose value matches and whose
                                                    // target id exists wins; the break leaves only the
                                                    // R197 loop, not the R188 or C005 loops.
                                                    familyComponent = CreateComponentPartFamily(overrideRows[0]);
                                                    if (familyComponent != null)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Same steps as the automatic branch, for the single given id; an id with no
                    // R188 row leaves the result null.
                    foreach (DataRow r188primary in dataTable_R188.Select(string.Format("R188_ID={0}", preSetR188_ID)))
                    {
                        familyComponent = CreateComponentPartFamily(r188primary);

                        //controleren of daarbij een override past
                        if (familyComponent != null && displayParameterCollection != null && displayParameterCollection.Count > 0)
                        {
                            // Overrides are keyed by the preset id itself, so they work the same
                            // way as on the automatic route.
                            DataRow[] override188rows = dataTable_R197.Select(string.Format("R188_ID={0}", preSetR188_ID));
                            if (override188rows != null && override188rows.Length > 0)
                            {
                                foreach (DataRow r197row in override188rows)
                                {
                                    string dpCode = r197row["R197_DPCODE"].ToString();
                                    if (displayParameterCollection.Contains(dpCode))
                                    {
                                        //klopt de waarde ook op het gezochte DP?
                                        string dpWaarde = r197row["R197_DPVALUE"].ToString();
                                        if (displayParameterCollection[dpCode].GetValue().ToString().Equals(dpWaarde))
                                        {
                                            int r188IdOverruled = Convert.ToInt32(r197row["R188_OVERRIDE_ID"]);
                                            DataRow[] overrideRows = dataTable_R188.Select(string.Format("R188_ID={0}", r188IdOverruled));
                                            if (overrideRows != null && overrideRows.Length > 0)
                                            {
                                                familyComponent = CreateComponentPartFamily(overrideRows[0]);
                                                if (familyComponent != null)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Enrichment order matters here. Connector links are added to the collection
                // already filled from R191, and AddParameterLink skips names already present, so
                // catalog links keep precedence over the defaults.
                if (familyComponent != null)
                {
                    //gegevensset aanvullen o.b.v. onderdelen
                    // eerst parameter links voor connectoren
                    AddDefaultConnectorParamLinks(familyComponent, part);

                    // dan connectie methodes
                    if (!familyComponent.Name.Contains("_Luka"))
                    {
                        // Families whose name contains _Luka (case-sensitive match) get no
                        // connection method families; the property keeps whatever a new family
                        // starts with.
                        familyComponent.ConnectionMethodFamilies = GetConnectionMethodFamiliesForPart(part);
                    }

                    // dan geneste families
                    familyComponent.NestedFamilyPartCollection = GetNestedFamilies(part, familyComponent);

                    // Fittings from R210 are added only on the automatic route; they are keyed by
                    // the part's ComponentPart_Id rather than by the family.
                    if (preSetR188_ID.Equals(0))
                    {
                        // A null result leaves the nested families exactly as GetNestedFamilies
                        // returned them. This includes a null caused by a missing R210 table.
                        NestedFamilyPartCollection nestedFittingFamilies = GetNestedFittingFamilies(part, familyComponent);
                        if (nestedFittingFamilies != null && nestedFittingFamilies.Count > 0)
                        {
                            // GetNestedFamilies returns null when R196 has no rows for the family.
                            // It returns an empty collection when rows exist but none pass their
                            // filter, and in that case the fittings are appended to that empty
                            // collection.
                            if (familyComponent.NestedFamilyPartCollection == null)
                            {
                                //als er nog geen geneste families zijn, de lijst met hulpstukken toekennen
                                familyComponent.NestedFamilyPartCollection = nestedFittingFamilies;
                            }
                            else
                            {
                                //hulpstukken toevoegen aan geneste families
                                foreach (NestedFamilyPart fitting in nestedFittingFamilies)
                                {
                                    // No duplicate check is made here, so a fitting can sit next
                                    // to an R196 nested family with the same R188 id and position.
                                    familyComponent.NestedFamilyPartCollection.Add(fitting);
                                }
                            }
                        }
                    }

                }

                //aanvullen van overige gegevens van onderdeel
                if (part.Manufacturer != null && !string.IsNullOrEmpty(part.Manufacturer.Code) && string.IsNullOrEmpty(part.Manufacturer.Description))
                {
                    // Only a manufacturer with a code but no description is replaced, and only
                    // when C012 has that code; the first matching row is used.
                    DataRow[] rowsCompare = m_dataSet.Tables["C012_FABRIKANTEN"].Select(string.Format("C012_CODE='{0}'", EscapeFilterValue(part.Manufacturer.Code)));
                    if (rowsCompare != null && rowsCompare.Length > 0)
                    {
                        part.Manufacturer = CreateManufacturer(rowsCompare[0]);
                    }
                }

                DataTable dataTable_C004 = m_dataSet.Tables["C004_KNOOPUITVOERINGEN"];
                // Read back from the part and replaced with the full C004 row for its code; with
                // no matching row the part keeps its existing node implementation.
                Obsatia.Technics.Catalog.NodeImplementation nodeImpl = part.NodeImplementation;
                if (nodeImpl != null && !string.IsNullOrEmpty(nodeImpl.Code))
                {
                    DataRow[] rowsCompare = dataTable_C004.Select(string.Format("C004_CODE='{0}'", EscapeFilterValue(nodeImpl.Code)));
                    if (rowsCompare != null && rowsCompare.Length > 0)
                    {
                        part.NodeImplementation = CreateNodeImplementation(rowsCompare[0]);
                    }
                }

            }
            catch (Exception exc)
            {
                // Every failure inside the lookup lands here. The family built so far, or null, is
                // returned, and the return value does not show that an exception occurred.
                Logging.ForApp("RalneFen").LogException(exc);
            }

            return familyComponent;
        }

        /// <summary>
        /// Method to create an instance of the fam object for a record in the R188 table
        /// </summary>
        /// <param name="dataRow"></param>
        /// <returns></returns>
        private ComponentPartFamily CreateComponentPartFamily(DataRow dataRow)
        {
            // Always returns an instance. A conversion failure part-way leaves the fields set
            // before it, leaves the rest at their defaults, and is only logged. Convert.ToInt32
            // throws on DBNull, so a row without R188_ID yields an instance with no fields set.
            ComponentPartFamily fam = new ComponentPartFamily();
            try
            {
                fam.Id = Convert.ToInt32(dataRow["R188_ID"]);
                fam.Code = dataRow["R188_CODE"].ToString();
                fam.Name = dataRow["R188_FAMILYNAME"].ToString();
                fam.Path = dataRow["R188_PATH"].ToString();
                // Rotation and type syntax are optional columns. For DBNull the properties keep
                // their defaults, unlike CreateNestedFamily, which always assigns the ToString
                // result (an empty string for DBNull).
                if (!(dataRow["R188_ROTATEXYZ"] is DBNull))
                {
                    fam.RotationXYZ = dataRow["R188_ROTATEXYZ"].ToString();
                }
                if (!(dataRow["R188_TYPESYNTAX"] is DBNull))
                {
                    fam.TypeSyntax = dataRow["R188_TYPESYNTAX"].ToString();
                }

                // Links come from R191 by family id; for an id of 0 GetParameterLinksForFamily
                // returns an empty collection without querying.
                fam.ParameterLinkCollection = GetParameterLinksForFamily(fam.Id, string.Empty);
            }
            catch (Exception exc)
            {
                Logging.ForApp("RalneFen").LogException(exc);
            }
            return fam;
        }

        /// <summary>
        /// Method to create an instance of the manufacturer object for a record in the C012 table
        /// </summary>
        /// <param name="dataRow"></param>
        /// <returns></returns>
        private Manufacturer CreateManufacturer(DataRow dataRow)
        {
            // Same pattern as CreateComponentPartFamily: an instance is always returned and
            // conversion failures are only logged. C012_OMSCHRIJVING is read with ToString, so
            // DBNull gives an empty description; GLN is set only when present.
            Manufacturer manu = new Manufacturer();
            try
            {
                manu.Id = Convert.ToInt32(dataRow["C012_ID"]);
                manu.Code = dataRow["C012_CODE"].ToString();
                manu.Description = dataRow["C012_OMSCHRIJVING"].ToString();
                if (!(dataRow["C012_GLN"] is DBNull))
                {
                    manu.GLN = dataRow["C012_GLN"].ToString();
                }
            }
            catch (Exception exc)
            {
                Logging.ForApp("RalneFen").LogException(exc);
            }

            return manu;
        }

        /// <summary>
        /// Builds a full node implementation from a C004 row. Each flag column is optional: DBNull
        /// leaves the property as the new instance has it. Otherwise Convert.ToBoolean reads the
        /// value, which accepts booleans, numbers (non-zero is true) and the strings True and
        /// False, and throws on other text. The throw is logged, and the flags after it stay unset.
        /// </summary>
        private Obsatia.Technics.Catalog.NodeImplementation CreateNodeImplementation(DataRow dataRow)
        {
            Obsatia.Technics.Catalog.NodeImplementation nodeImp = new NodeImplementation();

            try
            {
                nodeImp.Id = Convert.ToInt32(dataRow["C004_ID"]);
                nodeImp.Code = dataRow["C004_CODE"].ToString();
                nodeImp.Description = dataRow["C004_OMSCHRIJVING"].ToString();
                if (!(dataRow["C004_DOORGAAND_JANEE"] is DBNull))
                {
                    nodeImp.ThroughGoing = Convert.ToBoolean(dataRow["C004_DOORGAAND_JANEE"]);
                }
                if (!(dataRow["C004_KOPPELING_JANEE"] is DBNull))
                {
                    nodeImp.Coupling = Convert.ToBoolean(dataRow["C004_KOPPELING_JANEE"]);
                }
                if (!(dataRow["C004_BUIGEN"] is DBNull))
                {
                    nodeImp.Bent = Convert.ToBoolean(dataRow["C004_BUIGEN"]);
                }
                if (!(dataRow["C004_FYSIEKHULPSTUK"] is DBNull))
                {
                    nodeImp.FysicalPart = Convert.ToBoolean(dataRow["C004_FYSIEKHULPSTUK"]);
                }
                if (!(dataRow["C004_INSLIJPEN"] is DBNull))
                {
                    nodeImp.Milled = Convert.ToBoolean(dataRow["C004_INSLIJPEN"]);
                }
                if (!(dataRow["C004_PIJPSTUK"] is DBNull))
                {
                    nodeImp.PipePart = Convert.ToBoolean(dataRow["C004_PIJPSTUK"]);
                }
                if (!(dataRow["C004_VERBINDINGHS"] is DBNull))
                {
                    nodeImp.ConnectionPart = Convert.ToBoolean(dataRow["C004_VERBINDINGHS"]);
                }
                if (!(dataRow["C004_FLOW"] is DBNull))
                {
                    nodeImp.Flow = Convert.ToBoolean(dataRow["C004_FLOW"]);
                }
                if (!(dataRow["C004_ALGEMEEN"] is DBNull))
                {
                    nodeImp.General = Convert.ToBoolean(dataRow["C004_ALGEMEEN"]);
                }
                if (!(dataRow["C004_INKORTENBOCHT"] is DBNull))
                {
                    nodeImp.TrimBend = Convert.ToBoolean(dataRow["C004_INKORTENBOCHT"]);
                }
                if (!(dataRow["C004_RHVERLOOPINHS"] is DBNull))
                {
                    nodeImp.ReductionPart = Convert.ToBoolean(dataRow["C004_RHVERLOOPINHS"]);
                }
                if (!(dataRow["C004_REVITUITVNR"] is DBNull))
                {
                    nodeImp.RevitImplementationNumber = Convert.ToInt32(dataRow["C004_REVITUITVNR"]);
                }
            }
            catch(Exception exc)
            {
                Logging.ForApp("RalneFen").LogException(exc);
            }

            return nodeImp;
        }

        /// <summary>
        /// Method to create the nested families using the column R188_ID_NESTED and Filters R196_FILTER_DPCODE and R196_FILTER_DPVALUE
        /// </summary>
        /// <param name="part">Het component</param>
        /// <param name="componentPartFamily">De familie van het component</param>
        /// <returns></returns>
        private NestedFamilyPartCollection GetNestedFamilies(Obsatia.Technics.Catalog.Part part, ComponentPartFamily componentPartFamily)
        {
            // Returns null when the family has no R196 rows. Otherwise it returns a collection
            // with at most one nested family per position number, possibly empty.
            NestedFamilyPartCollection ret = null;
            if (part == null || componentPartFamily == null)
            {
                return ret;
            }

            try
            {
                DisplayParameterCollection dpCol = part.GetDisplayParameters();

                // R196 is keyed by the main family's id, which is the override family's id when an
                // override was applied.
                DataRow[] gevondenNestedRows = m_dataSet.Tables["R196_NESTEDFAMILIES"].Select(string.Format("R188_ID_MAIN={0}", componentPartFamily.Id));
                if (gevondenNestedRows != null && gevondenNestedRows.Length > 0)
                {
                    //er is minstens 1 geneste familie | op basis van posnr en de optionele filters een collectie met geneste families ophalen
                    ret = new NestedFamilyPartCollection();
                    // Candidates are grouped by position number and then by filter code, with the
                    // empty string standing for an unfiltered row. A second row with the same
                    // position and filter code is ignored, so the first one in table order wins.
                    Dictionary<int, Dictionary<string, NestedFamilyPart>> nestedFamilyParts = new Dictionary<int, Dictionary<string, NestedFamilyPart>>();

                    foreach (DataRow nestedRow in gevondenNestedRows)
                    {
                        int nestedFamilieId = Convert.ToInt32(nestedRow["R188_ID_NESTED"]);
                        int posNr = Convert.ToInt32(nestedRow["R196_POSNR"]);
                        string filterDpCode = string.Empty;
                        if (!(nestedRow["R196_FILTER_DPCODE"] is DBNull))
                        {
                            filterDpCode = nestedRow["R196_FILTER_DPCODE"].ToString();
                        }

                        NestedFamilyPart nestedFamily = null;

                        // Unfiltered rows always become candidates. Filtered rows become
                        // candidates only when the part has that display parameter and its value
                        // text equals R196_FILTER_DPVALUE, where a DBNull value compares as an
                        // empty string.
                        if (string.IsNullOrEmpty(filterDpCode))
                        {
                            //geen filter, de geneste familie toepassen
                            nestedFamily = CreateNestedFamily(nestedFamilieId, posNr);
                        }
                        else
                        {
                            //filter is aanwezig, controleren of het DP voorkomt bij het component
                            if (dpCol != null && dpCol.Contains(filterDpCode))
                            {
                                //klopt de waarde ook?
                                DisplayParameter dp = dpCol[filterDpCode];
                                string dpWaarde = string.Empty;
                                if (!(nestedRow["R196_FILTER_DPVALUE"] is DBNull))
                                {
                                    dpWaarde = nestedRow["R196_FILTER_DPVALUE"].ToString();
                                }
                                if (dp.GetValue().ToString().Equals(dpWaarde))
                                {
                                    nestedFamily = CreateNestedFamily(nestedFamilieId, posNr);
                                }
                            }
                        }

                        if (nestedFamily != null)
                        {
                            if (!nestedFamilyParts.ContainsKey(posNr))
                            {
                                nestedFamilyParts.Add(posNr, new Dictionary<string, NestedFamilyPart>());
                            }
                            if (!nestedFamilyParts[posNr].ContainsKey(filterDpCode))
                            {
                                nestedFamilyParts[posNr].Add(filterDpCode, nestedFamily);
                            }
                        }
                    }

                    //voor de filtered posnr waarden, bepalen welke van de geneste families mee moet doen
                    foreach(int posnr in nestedFamilyParts.Keys)
                    {
                        // With one candidate the position uses it, filtered or not. With several,
                        // the first non-empty filter code in the key enumeration is chosen, so a
                        // matching filtered row replaces the unfiltered default. Example: position
                        // 1 with an unfiltered row for family 10 and a matching DN filter row for
                        // family 11 gives family 11. If DN does not match, only family 10 is a
                        // candidate and is used.
                        int aantalPosnr = nestedFamilyParts[posnr].Values.Count;
                        if(aantalPosnr.Equals(1))
                        {
                            //er is maar 1 familie voor de posnr dus geef deze terug
                            ret.Add(nestedFamilyParts[posnr].Values.FirstOrDefault());
                        }
                        else
                        {
                            //er zijn more geneste families binnen de positie | controle op leeg filter lukt (nog) niet direct i.v.m. string/string? missing eigenschap
                            ret.Add(nestedFamilyParts[posnr][nestedFamilyParts[posnr].Keys.Where(item => !string.IsNullOrEmpty(item)).FirstOrDefault()]);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logging.ForApp("RalneFen").LogException(exc);
            }

            return ret;
        }

        /// <summary>
        /// Method to create the nested families using the columns R210_GENESTEHULPSTUKKEN
        /// </summary>
        /// <param name="part">Het component</param>
        /// <param name="componentPartFamily">De familie van het component</param>
        /// <returns></returns>
        private NestedFamilyPartCollection GetNestedFittingFamilies(Obsatia.Technics.Catalog.Part part, ComponentPartFamily componentPartFamily)
        {
            // Returns null when R210 has no rows for the part or when the lookup throws. Otherwise
            // it holds one nested family per row, skipping any the collection already Contains.
            NestedFamilyPartCollection ret = null;
            if (part == null || componentPartFamily == null)
            {
                return ret;
            }

            try
            {
                DisplayParameterCollection dpCol = part.GetDisplayParameters();

                // Rows are selected by the part's ComponentPart_Id, inserted unquoted as a number.
                // R210_GENESTEHULPSTUKKEN is not among the tables FillDataSet requires. When it is
                // absent, the indexer gives null, the Select call throws, and the exception is
                // logged, so null is returned.
                DataRow[] foundRows = m_dataSet.Tables["R210_GENESTEHULPSTUKKEN"].Select(string.Format("C005_ID={0}", part.ComponentPart_Id));
                if (foundRows != null && foundRows.Length > 0)
                {
                    //er is minstens 1 geneste familie binnen het onderdeel | op basis van posnr een collectie met geneste families ophalen
                    ret = new NestedFamilyPartCollection();

                    foreach (DataRow nestedRow in foundRows)
                    {
                        int nestedFamilieId = Convert.ToInt32(nestedRow["R188_ID_NESTED"]);
                        int posNr = Convert.ToInt32(nestedRow["R210_POSNR"]);

                        NestedFamilyPart nestedFamily = null;

                        // Unlike R196 rows, R210 rows carry no display-parameter filter, so every
                        // row is turned into a nested family.
                        nestedFamily = CreateNestedFamily(nestedFamilieId, posNr);

                        if (nestedFamily != null && !ret.Contains(nestedFamily))
                        {
                            ret.Add(nestedFamily);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logging.ForApp("RalneFen").LogException(exc);
            }

            return ret;
        }

        /// <summary>
        /// Method to create a nested family using the family id of the R188 record
        /// </summary>
        /// <param name="nestedFamilyID"></param>
        /// <returns></returns>
        private NestedFamilyPart CreateNestedFamily(int nestedFamilyID, int posNr)
        {
            // Returns a new instance in every case; when no R188 row has the id, none of its
            // fields are set, including Id and PosNr.
            NestedFamilyPart part = new NestedFamilyPart();
            try
            {
                DataRow[] matched = m_dataSet.Tables["R188Mapping"].Select(string.Format("R188_ID={0}", nestedFamilyID));
                if (matched != null && matched.Length > 0)
                {
                    DataRow nestedRow = matched[0];

                    part.Id = nestedFamilyID;
                    part.PosNr = posNr;
                    part.Code = nestedRow["R188_CODE"].ToString();
                    part.Name = nestedRow["R188_FAMILYNAME"].ToString();
                    part.Path = nestedRow["R188_PATH"].ToString();
                    // Read with ToString without a DBNull check, so a missing rotation or type
                    // syntax becomes an empty string.
                    part.RotationXYZ = nestedRow["R188_ROTATEXYZ"].ToString();
                    part.TypeSyntax = nestedRow["R188_TYPESYNTAX"].ToString();

                    // Each nested family carries its own R191 links, found by its own R188 id.
                    part.ParameterLinkCollection = GetParameterLinksForFamily(part.Id, string.Empty);
                }
            }
            catch (Exception exc)
            {
                Logging.ForApp("RalneFen").LogException(exc);
            }
            return part;
        }

        /// <summary>
        /// Method to add parameter link to the ParameterLinkCollection
        /// </summary>
        private void AddParameterLink(ParameterLinkCollection linkCollection, string code, string name, string formula, RvtParameterType parameterType)
        {
            // The first link for a name wins: later additions with the same name are dropped,
            // including defaults that would replace links loaded from R191. The collection must be
            // non-null, so callers create it beforehand.
            if (linkCollection.Contains(name))
            {
                return;
            }

            ParameterLink paramLink = new ParameterLink(code, name, formula, parameterType);
            linkCollection.Add(paramLink);
        }

        /// <summary>
        /// Adds default parameter links: an angle link for fittings with a positive angle, an elbow
        /// radius link for type B, and per-connector size and connection links named after the
        /// port. Radiators get only the first two kinds. Example for a plain pipe connector on port
        /// 1: con 1_RN gets formula HALF_D1, con 1_DN gets D1, con 1_L gets ZM1 and con 1_LI gets
        /// ZM1_PLUS_SL1.
        /// </summary>
        private void AddDefaultConnectorParamLinks(ComponentPartFamily componentPartFamily, Obsatia.Technics.Catalog.Part part)
        {
            if (componentPartFamily == null || part == null)
            {
                return;
            }

            // A family built from a row that failed conversion may lack a collection; creating one
            // here lets AddParameterLink assume it exists.
            if (componentPartFamily.ParameterLinkCollection == null)
            {
                componentPartFamily.ParameterLinkCollection = new ParameterLinkCollection();
            }

            // Domain and type are compared by their Code; an Angle of zero or less adds no angle
            // link.
            if (part.Domain != null && part.Domain.Code.Equals(Domain.Hulpstuk.Code) && part.Angle > 0)
            {
                AddParameterLink(componentPartFamily.ParameterLinkCollection, "HOEK", "hoek", "HK", RvtParameterType.Label);
            }

            // part.Type may be null; the type-based links are skipped then.
            if (part.Type != null && part.Type.Code.Equals("B"))
            {
                AddParameterLink(componentPartFamily.ParameterLinkCollection, "ELBOW_RADIUS", "hulpstuk pipe_radius", "ELBOW_RADIUS", RvtParameterType.Label);
            }

            // Radiators, recognised by class or by type code, get no connector links, but the
            // angle and elbow links above are already in place.
            if (part is Radiator || (part.Type != null && part.Type.Code == PartType.Radiator.Code))
            {
                return;
            }

            foreach (Connector con in part.GetConnectors())
            {
                // Two port numbers are kept apart: conNumber goes into the formulas and
                // componentConPort into the link names.
                int conNumber = con.Port;
                int componentConPort = con.Port;
                // For type T, ports 2 and 3 swap in the formulas only. Port 2 gets the name con
                // 2_DN with formula D3, and port 3 gets con 3_DN with formula D2.
                if (part.Type != null && part.Type.Code.Equals("T"))
                {
                    if (conNumber.Equals(2))
                    {
                        conNumber = 3;
                    }
                    else if (conNumber.Equals(3))
                    {
                        conNumber = 2;
                    }
                }
                else if (part.Type != null && part.Type.Code.Equals(PartType.AirVent.Code) && componentConPort.Equals(2) && part.GetFirstUsedPort() >= componentConPort)
                {
                    //Luchtkoelers en convectoren hebben 2 connecties. In het geval dat 1de connectie is aangezloten wordt voor de familie de 2de connectie als 1ste geconfigureerd
                    componentConPort = 1;
                }

                // For air vents, port 2 is named as port 1 when GetFirstUsedPort returns 2 or
                // more, while its formulas still use 2, for example con 1_DN with formula D2.
                // Links are then added only for flange or pipe actuators whose connector has no
                // connection method code, or has a method that is neither dummy, control nor
                // supporting.
                if (con.ConnectionMethod == null || string.IsNullOrEmpty(con.ConnectionMethod.Code) ||
                   (!con.ConnectionMethod.Dummy && !con.ConnectionMethod.IsControl && !con.ConnectionMethod.Supporting))
                {
                    //geen standaard paramLinks toevoegen voor een aansluitmethode
                    if (con.Actuator == ActuatorType.Flange || con.Actuator == ActuatorType.Pipe)
                    {
                        //Standaard flow - return - connection parameterlinks

                        string conCode = string.Format("con {0}_", componentConPort);

                        // Duct-like families are recognised by the new family's path, a name
                        // prefix, or LUKA in code or name. The name and code checks ignore case,
                        // while Path.Contains is case-sensitive.
                        bool isDuct = componentPartFamily.Path.Contains("Duct") || componentPartFamily.Path.Contains("Cable Tray") ||
                                      componentPartFamily.Name.StartsWith("57_", StringComparison.InvariantCultureIgnoreCase) ||
                                      componentPartFamily.Name.StartsWith("NLRS_57_", StringComparison.CurrentCultureIgnoreCase) ||
                                      componentPartFamily.Name.StartsWith("NLRS_61_", StringComparison.CurrentCultureIgnoreCase) ||
                                      componentPartFamily.Code.IndexOf("LUKA", StringComparison.InvariantCultureIgnoreCase) > -1 ||
                                      componentPartFamily.Name.IndexOf("LUKA", StringComparison.InvariantCultureIgnoreCase) > -1;

                        // Cable tray is decided from the family already stored on the part, not
                        // from the family being built. So a part with no stored family, or one
                        // with an empty path, never counts as cable tray here.
                        bool isCableTray = part.ComponentPartFamily != null && !string.IsNullOrEmpty(part.ComponentPartFamily.Path) &&
                                           (part.ComponentPartFamily.Path.Contains("Cable Tray") ||
                                           part.ComponentPartFamily.Name.StartsWith("NLRS_61_", StringComparison.CurrentCultureIgnoreCase));

                        // Pipe families get four diameter links; duct and cable tray families get
                        // duct-named links instead, chosen by connector shape.
                        if (!isDuct && !isCableTray)
                        {
                            AddParameterLink(componentPartFamily.ParameterLinkCollection, conCode + "RN", conCode + "RN", string.Format("HALF_D{0}", conNumber), RvtParameterType.Label);
                            AddParameterLink(componentPartFamily.ParameterLinkCollection, conCode + "DN", conCode + "DN", string.Format("D{0}", conNumber), RvtParameterType.Label);
                            AddParameterLink(componentPartFamily.ParameterLinkCollection, conCode + "DO", conCode + "DO", string.Format("DU{0}", conNumber), RvtParameterType.Label);
                            AddParameterLink(componentPartFamily.ParameterLinkCollection, conCode + "DI", conCode + "DI", string.Format("DI{0}", conNumber), RvtParameterType.Label);
                        }
                        else
                        {
                            // Round duct connectors map radius and diameter. Other shapes map
                            // width B and height H, and non-round cable tray connectors get a
                            // second pair with the same formulas under cable tray names.
                            if (con.Shape.Value == Shape.RoundValue)
                            {
                                //bij kanalen geen connectoraansluiting het buisprofiel gebruiken, maar rechthoeken
                                AddParameterLink(componentPartFamily.ParameterLinkCollection, conCode + "RN_DUCT", conCode + "RN_Duct", string.Format("HALF_D{0}", conNumber), RvtParameterType.Label);
                                AddParameterLink(componentPartFamily.ParameterLinkCollection, conCode + "DN_DUCT", conCode + "DN_Duct", string.Format("D{0}", conNumber), RvtParameterType.Label);
                            }
                            else
                            {
                                //overige kanalen zowel voor duct als cable tray met rechthoeken
                                AddParameterLink(componentPartFamily.ParameterLinkCollection, conCode + "WN_DUCT", conCode + "WN_Duct", string.Format("B{0}", conNumber), RvtParameterType.Label);
                                AddParameterLink(componentPartFamily.ParameterLinkCollection, conCode + "HN_DUCT", conCode + "HN_Duct", string.Format("H{0}", conNumber), RvtParameterType.Label);
                                if (isCableTray)
                                {
                                    AddParameterLink(componentPartFamily.ParameterLinkCollection, conCode + "WN_CABLETRAY", conCode + "WN_Cable Tray", string.Format("B{0}", conNumber), RvtParameterType.Label);
                                    AddParameterLink(componentPartFamily.ParameterLinkCollection, conCode + "HN_CABLETRAY", conCode + "HN_Cable Tray", string.Format("H{0}", conNumber), RvtParameterType.Label);
                                }
                            }
                        }

                        // These four links are added for every flange or pipe connector that
                        // passed the checks, whatever the family kind. The MECH link is text
                        // typed, and for port 2 its formula reads %CONNECTION%%2%.
                        AddParameterLink(componentPartFamily.ParameterLinkCollection, conCode + "L", conCode + "L", string.Format("ZM{0}", conNumber), RvtParameterType.Label);
                        AddParameterLink(componentPartFamily.ParameterLinkCollection, conCode + "LI", conCode + "Li", string.Format("ZM{0}_PLUS_SL{0}", conNumber), RvtParameterType.Label);
                        AddParameterLink(componentPartFamily.ParameterLinkCollection, conCode + "MECH", conCode + "mechanical", string.Format("%CONNECTION%%{0}%", conNumber), RvtParameterType.Text);
                        AddParameterLink(componentPartFamily.ParameterLinkCollection, conCode + "IM", conCode + "im", string.Format("IM{0}", conNumber), RvtParameterType.Label);
                    }
                }
            }
        }

        /// <summary>
        /// Method to get the parameters of the family using the R191 mapping query
        /// </summary>
        /// <param name="id"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        private ParameterLinkCollection GetParameterLinksForFamily(int id, string code)
        {
            // Returns an empty collection, never null, when both id and code are absent, when no
            // rows match, or when the query fails before the loop. An exception inside the loop
            // returns the links read so far.
            ParameterLinkCollection parameterLinkCollection = new ParameterLinkCollection();
            if (id.Equals(0) && string.IsNullOrEmpty(code))
            {
                return parameterLinkCollection;
            }

            try
            {
                DataTable dataTable = m_dataSet.Tables["R191Mapping"];
                string selectclause = string.Empty;
                // A non-zero id takes priority and the code is then ignored. Example: id 42 gives
                // the filter R188_ID=42, while id 0 with code AB gives R188_CODE='AB'.
                if (!id.Equals(0))
                {
                    selectclause = string.Format("R188_ID={0}", id);
                }
                else if (!string.IsNullOrEmpty(code))
                {
                    selectclause = string.Format("R188_CODE='{0}'", EscapeFilterValue(code));
                }
                DataRow[] rows = dataTable.Select(selectclause);
                if (rows != null && rows.Length > 0)
                {
                    // add the parameterlinks for the family
                    parameterLinkCollection = new ParameterLinkCollection();
                    foreach (DataRow rowSelectResult in rows)
                    {
                        ParameterLink pl = CreateParameterLink(rowSelectResult);
                        // Rows repeating a ParameterNaam are dropped, so the first row in table
                        // order sets that parameter's link.
                        if (!parameterLinkCollection.Contains(pl.ParameterNaam))
                        {
                            parameterLinkCollection.Add(pl);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logging.ForApp("RalneFen").LogException(exc);
            }

            return parameterLinkCollection;
        }

        /// <summary>
        /// Has no try block; a conversion error propagates to GetParameterLinksForFamily, which
        /// logs it and stops reading further rows.
        /// </summary>
        private ParameterLink CreateParameterLink(DataRow dataRow)
        {
            ParameterLink pl = new ParameterLink();

            pl.Code = dataRow["R189_CODE"].ToString();
            pl.ParameterNaam = dataRow["R189_NAAM"].ToString();
            if (!(dataRow["R189_FORMULA"] is DBNull))
            {
                pl.Formula = dataRow["R189_FORMULA"].ToString();
            }
            if (!(dataRow["R189_PARAMETERTYPE"] is DBNull))
            {
                int parameterType = Convert.ToInt32(dataRow["R189_PARAMETERTYPE"]);
                // The cast accepts any integer, including values that have no named
                // RvtParameterType member.
                pl.ParameterType = (RvtParameterType)parameterType;
            }
            if (!(dataRow["R189_WAARDENUM"] is DBNull))
            {
                pl.NumValue = Convert.ToDouble(dataRow["R189_WAARDENUM"]);
            }

            return pl;
        }

        #region Methods for connections
        /// <summary>
        /// Returns null for a null part or one with no connectors. Otherwise it returns a
        /// collection, possibly empty, with one entry per connector whose connection method
        /// resolves to a family not already Contained.
        /// </summary>
        private ConnectionMethodFamilyCollection GetConnectionMethodFamiliesForPart(Obsatia.Technics.Catalog.Part part)
        {
            ConnectionMethodFamilyCollection conMethodFamilies = null;

            if (part == null || part.GetConnectors().Count.Equals(0))
            {
                return conMethodFamilies;
            }

            conMethodFamilies = new ConnectionMethodFamilyCollection();

            foreach (Connector con in part.GetConnectors())
            {
                ConnectionMethodFamily connectionMethodFamily = GetFamilyForConnectionMethod(con);
                if (connectionMethodFamily != null)
                {
                    // Port and type names are set on the object CloneValues returns. TypeName and
                    // TypeNameLI get the description in its original case rather than the
                    // lowercase text GetFamilyForConnectionMethod assigned.
                    connectionMethodFamily = connectionMethodFamily.CloneValues();
                    connectionMethodFamily.Port = con.Port;
                    connectionMethodFamily.TypeName = con.ConnectionMethod.Description;
                    connectionMethodFamily.TypeNameLI = connectionMethodFamily.TypeName;

                    if (!conMethodFamilies.Contains(connectionMethodFamily))
                    {
                        conMethodFamilies.Add(connectionMethodFamily);
                    }
                }
            }

            return conMethodFamilies;
        }

        /// <summary>
        /// Returns null when the connector has no connection method, when no C007 row has its code,
        /// or when none of those rows points to an existing R188 row. The first C007 row that
        /// resolves wins, and its family gets its R191 links plus the default ASM_ links for this
        /// connector.
        /// </summary>
        private ConnectionMethodFamily GetFamilyForConnectionMethod(Obsatia.Technics.Catalog.Connector connector)
        {
            ConnectionMethodFamily connectionMethodFamily = null;

            if (connector == null || connector.ConnectionMethod == null)
            {
                return connectionMethodFamily;
            }

            try
            {
                string conCode = connector.ConnectionMethod.Code;

                DataTable dataTable_C007 = m_dataSet.Tables["C007Mapping"];
                DataTable dataTable_R188 = m_dataSet.Tables["R188Mapping"];

                // Several C007 rows may share a code; they are tried in table order until one has
                // a matching R188 row.
                DataRow[] c007Rows = dataTable_C007.Select(string.Format("C007_CODE= '{0}'", EscapeFilterValue(conCode)));
                if (c007Rows == null || c007Rows.Length.Equals(0))
                {
                    return connectionMethodFamily;
                }

                foreach (DataRow c007datarow in c007Rows)
                {
                    string r188_id_primary = c007datarow["R188_ID"].ToString();
                    DataRow[] rows_R188 = dataTable_R188.Select(string.Format("R188_ID={0}", r188_id_primary));
                    if (rows_R188 != null && !rows_R188.Length.Equals(0))
                    {
                        connectionMethodFamily = CreateConnectionMethodFamily(rows_R188[0], connector);
                        AddDefaultConnectionMethodParamLinks(connectionMethodFamily, connector);
                        break;
                    }
                }

                if (connectionMethodFamily != null)
                {
                    connectionMethodFamily.Port = connector.Port;
                    // Lowercased here. A null Description throws; the catch logs it and the family
                    // is returned with its port set but no TypeName.
                    connectionMethodFamily.TypeName = connector.ConnectionMethod.Description.ToLower();
                }
            }
            catch (Exception exc)
            {
                Logging.ForApp("RalneFen").LogException(exc);
            }

            return connectionMethodFamily;
        }

        private ConnectionMethodFamily CreateConnectionMethodFamily(DataRow dataRow, Obsatia.Technics.Catalog.Connector connector)
        {
            ConnectionMethodFamily conMethodFamily = new ConnectionMethodFamily();

            try
            {
                int id = Convert.ToInt32(dataRow["R188_ID"]);
                // Placeholder; GetFamilyForConnectionMethod sets the real port afterwards.
                conMethodFamily.Port = 0;
                conMethodFamily.Code = dataRow["R188_CODE"].ToString();
                // DBNull becomes an empty string through ToString; the ?? applies only to a true
                // null.
                conMethodFamily.Name = (dataRow["R188_FAMILYNAME"])?.ToString() ?? "";
                if (!(dataRow["R188_PATH"] is DBNull))
                {
                    conMethodFamily.Path = dataRow["R188_PATH"].ToString();
                }
                if (!(dataRow["R188_ROTATEXYZ"] is DBNull))
                {
                    conMethodFamily.RotationXYZ = dataRow["R188_ROTATEXYZ"].ToString();
                }

                conMethodFamily.ParameterLinkCollection = GetParameterLinksForFamily(id, string.Empty);
            }
            catch (Exception exc)
            {
                Logging.ForApp("RalneFen").LogException(exc);
            }

            return conMethodFamily;
        }

        /// <summary>
        /// Adds an h1 link from LS and, for round connectors, r2 and r3 links; names already
        /// present from R191 are kept. Example for port 2 on a round connector: ASM_H1 gets formula
        /// LS2, ASM_R2 gets HALF_D2_PLUS_WD2, and ASM_R3 is text typed with HALF_RD2.
        /// </summary>
        private void AddDefaultConnectionMethodParamLinks(ConnectionMethodFamily connectionMethodFamily, Obsatia.Technics.Catalog.Connector connector)
        {
            if (connectionMethodFamily == null || connector == null)
            {
                return;
            }

            if (connectionMethodFamily.ParameterLinkCollection == null)
            {
                connectionMethodFamily.ParameterLinkCollection = new ParameterLinkCollection();
            }

            int conNumber = connector.Port;

            string conCode = string.Format("ASM_", connector.Port);
            AddParameterLink(connectionMethodFamily.ParameterLinkCollection, conCode + "H1", "h1", string.Format("LS{0}", conNumber), RvtParameterType.Label);

            if (connector.Shape.Value == Shape.RoundValue)
            {
                AddParameterLink(connectionMethodFamily.ParameterLinkCollection, conCode + "R2", "r2", string.Format("HALF_D{0}_PLUS_WD{0}", conNumber), RvtParameterType.Label);
                AddParameterLink(connectionMethodFamily.ParameterLinkCollection, conCode + "R3", "r3", string.Format("HALF_RD{0}", conNumber), RvtParameterType.Text);
            }
        }
        #endregion

        #region Methods for Standaarden - Cataloguseddies
        /// <summary>
        /// Opvragen van een MaterialDefinition object
        /// </summary>
        /// <param name="hsMaterialCode"></param>
        /// <returns></returns>
        public MaterialDefinition GetMaterialDefinition(string hsMaterialCode)
        {
            // Returns null when the DataSet cannot be loaded, when C009Mapping is absent, or when
            // no row has the code; otherwise the values come from the first matching row.
            MaterialDefinition def = null;

            // Retries the load when the constructor's attempt left the field null; after a success
            // it returns at once.
            FillDataSet();
            if (m_dataSet == null)
            {
                return def;
            }

            // C009Mapping is optional for FillDataSet, so its absence affects only this lookup.
            if (!m_dataSet.Tables.Contains("C009Mapping"))
            {
                return def;
            }

            // The row is found by C009_CODE but read from R137 columns; a missing column makes the
            // indexer throw, and nothing here catches it. A null code filters for an empty code.
            DataRow[] rows = m_dataSet.Tables["C009Mapping"].Select(string.Format("C009_CODE='{0}'", EscapeFilterValue(hsMaterialCode)));
            if (rows == null || rows.Length.Equals(0))
            {
                return def;
            }

            def = new MaterialDefinition();
            
            DataRow row = rows[0];
            // ToString turns DBNull into an empty string, so these text fields are never null;
            // MaterialName repeats Description.
            def.Code = (row["R137_CODE"])?.ToString() ?? "";
            def.CutPatternColor = (row["R137_CUTPATTERN_RGB"])?.ToString() ?? "";
            def.Description = (row["R137_OMSCHRIJVING"])?.ToString() ?? "";
            def.MaterialName = def.Description;
            // An empty shininess, smoothness or transparency is skipped and keeps its default.
            if (!(row["R137_SHININESS"] is DBNull))
            {
                def.Shininess = Convert.ToInt32(row["R137_SHININESS"]);
            }
            if (!(row["R137_SMOOTHNESS"] is DBNull))
            {
                def.Smoothness = Convert.ToInt32(row["R137_SMOOTHNESS"]);
            }
            def.SurfaceColor = (row["R137_SURFACE_RGB"])?.ToString() ?? "";
            if (!(row["R137_TRANSPARANTIE"] is DBNull))
            {
                def.Transparency = Convert.ToInt32(row["R137_TRANSPARANTIE"]);
            }
            def.RGBColor = (row["R137_RGB"])?.ToString() ?? "";

            return def;
        }

        /// <summary>
        /// Het opzoeken van een modeling standard uit de tabel S213_STANDARD
        /// </summary>
        /// <param name="standardName">De naam van de standaard; bij null of leeg wordt null teruggegeven</param>
        /// <returns></returns>
        public ModelingStandard GetStandard(string standardName)
        {
            // Returns null for an empty name, an unloadable DataSet, a missing S213_STANDARD table
            // or no match; otherwise the first matching row is used. The table and its key column
            // share the name S213_STANDARD.
            ModelingStandard ret = null;
            if (string.IsNullOrEmpty(standardName))
            {
                return ret;
            }

            FillDataSet();
            if (m_dataSet == null)
            {
                return ret;
            }

            if (!m_dataSet.Tables.Contains("S213_STANDARD"))
            {
                return ret;
            }

            // String comparison inside DataTable.Select follows the table's CaseSensitive setting,
            // which is false unless the provider sets it.
            DataRow[] rows = m_dataSet.Tables["S213_STANDARD"].Select("S213_STANDARD='" + EscapeFilterValue(standardName) + "'");
            if (rows == null || rows.Length.Equals(0))
            {
                return ret;
            }
            DataRow row = rows[0];
            
            ret = new ModelingStandard();
            ret.StandardName = (row["S213_STANDARD"])?.ToString() ?? "";
            ret.Description = (row["S213_OMSCHRIJVING"])?.ToString() ?? "";
            ret.TypeNameSyntax = (row["S213_TYPESYNTAX"])?.ToString() ?? "";
            ret.TypeNameSyntaxFittings = (row["S213_TYPESYNTAXFIT"])?.ToString() ?? "";
            ret.SharedParameterFileName = (row["S213_SHAREDPARAMETERFILE"])?.ToString() ?? "";

            return ret;
        }

        /// <summary>
        /// Het opzoeken van een vertaling voor een parameter/eigenschap in de tabel S212_PARAMNAMENVERTALINGEN
        /// </summary>
        /// <param name="tableCode">De tabelcode waartoe het veld behoort, bijvoorbel C005 voor artikelen</param>
        /// <param name="objectCode">De feitelijke code waarop deze betrekking heeft, bijvoorbeeld een artikelcode</param>
        /// <param name="fieldName">De veldnaam binnen de tabel dat een vertaling kent</param>
        /// <param name="culture">De culture waarin de vertaling git moet zijn</param>
        /// <param name="standardName">Optioneel de standaardnaam waar het betrekking op heeft</param>
        /// <param name="defaultValue">De standaardwaarde die wordt teruggegeven wanneer geen vertaling wordt gevonden</param>
        /// <returns></returns>
        public string GetFieldTranslation(string tableCode, string objectCode, string fieldName, string culture, string standardName, string defaultValue, bool useFallback = true)
        {
            // Returns null, not defaultValue, when tableCode, objectCode or culture is empty, when
            // the DataSet cannot load, or when S212_TRANSLATE is missing. defaultValue is returned
            // only after a query has run.
            string ret = null;

            if (string.IsNullOrEmpty(tableCode) || string.IsNullOrEmpty(objectCode) || string.IsNullOrEmpty(culture))
            {
                return ret;
            }

            // en-GB is looked up as en-US, so both cultures share one set of rows.
            if (culture.Equals("en-GB", StringComparison.InvariantCultureIgnoreCase))
            {
                culture = "en-US";
            }

            FillDataSet();
            if (m_dataSet == null)
            {
                return ret;
            }

            if(!m_dataSet.Tables.Contains("S212_TRANSLATE"))
            {
                return ret;
            }

            DataTable dataTable = m_dataSet.Tables["S212_TRANSLATE"];

            // An empty fieldName matches only rows whose field is null or empty, not every field.
            // An empty standardName adds no condition, so rows of any standard match. Example:
            // table C005, key AB, culture nl-NL, empty field and standard S give
            // S212_TABELCODE='C005' and S212_KEY='AB' and S212_CULTURE='nl-NL' and (S212_FIELD is
            // null or S212_FIELD='') and S213_STANDARD='S'.
            string selectFieldPart = string.IsNullOrEmpty(fieldName) ? " and (S212_FIELD is null or S212_FIELD='') " : " and S212_FIELD='" + EscapeFilterValue(fieldName) + "'";
            string selectStandaardPart = string.IsNullOrEmpty(standardName) ? string.Empty : " and S213_STANDARD='" + EscapeFilterValue(standardName) + "'";

            DataRow[] rows = dataTable.Select(string.Format("S212_TABELCODE='{0}' and S212_KEY='{1}' and S212_CULTURE='{2}' {3} {4}", EscapeFilterValue(tableCode), EscapeFilterValue(objectCode), EscapeFilterValue(culture), selectFieldPart, selectStandaardPart));
            if (rows == null || rows.Length.Equals(0))
            {
                if(useFallback)
                {
                    // The fallback searches en-US with the same field condition but without the
                    // standard condition. It can therefore find an en-US row of another standard,
                    // which also applies when the requested culture already was en-US. With
                    // useFallback false, defaultValue comes back directly.
                    rows = dataTable.Select(string.Format("S212_TABELCODE='{0}' and S212_KEY='{1}' and S212_CULTURE='{2}' {3}", EscapeFilterValue(tableCode), EscapeFilterValue(objectCode), "en-US", selectFieldPart));
                }
                if (rows == null || rows.Length.Equals(0))
                {
                    return defaultValue;
                }
            }

            // No row, or a found but empty value, gives defaultValue.
            ret = (rows[0]["S212_VALUE"])?.ToString() ?? "";
            if (string.IsNullOrEmpty(ret))
            {
                ret = defaultValue;
            }
            return ret;
        }

        #endregion

    }
}
