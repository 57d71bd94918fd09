/*
 * Replaces a family instance with copies of its nested subcomponents placed straight into the same
 * document, fills their material and article-number parameters from a DataSet, and groups the
 * copies into an assembly. ExplodeAndSetData drives the flow: ExplodeFamily makes the copies, the
 * original is deleted, and SetSwitchArticleNumbers binds the shared article parameter, sets
 * materials and walks each copy's nested tree through SetArticleNumberForNested and
 * GetArticleNumber. ArticleDataSet must be assigned first, and the two lookup tables are cached
 * from it on first use. Lookup failures are collected as text and read back through ErrorMessage.
 * Both public instance methods start their own transaction only when the document is not already
 * modifiable, so they can run inside a caller's transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;
using RalneFen.Definitions;
using RalneFen.Util;
using RvtInterface = RalneFen.RevitLayer.RvtInterface;
using RalneFen.General.Resources;

namespace RalneFen.RevitLayer
{
    public class SwitchArticlesHelper
    {
        private Document m_workingDocument;

        /// <summary>
        /// One line is appended per failed lookup; SetSwitchArticleNumbers replaces the builder on
        /// each call, so ErrorMessage reports only the latest run.
        /// </summary>
        private StringBuilder m_errorBuilder = new StringBuilder();

        private DataSet m_articleDataSet;
        /// <summary>
        /// Filled from the DataSet on the first GetArticleNumber call and then kept, so assigning a
        /// new ArticleDataSet afterwards does not replace it.
        /// </summary>
        private DataTable m_dataTable;
        /// <summary>
        /// Filled from the DataSet by SetSwitchArticleNumbers only while still null; when the
        /// DataSet has no such table, GetRevitMaterialName falls back to "material color".
        /// </summary>
        private DataTable m_dtMateriaalKleur;
        /// <summary>
        /// Same literal as the shared parameter bound in SetSwitchArticleNumbers, so the binding
        /// creates the parameter this name later finds.
        /// </summary>
        private string m_articleNrParameterName = "artikelnummer";
        private string m_dataTableName = "Gegevens";
        private string m_dtNameMateriaalKleur = "MateriaalKleur";

        /// <summary>
        /// Must be set before SetSwitchArticleNumbers; while it is null that method returns false
        /// and changes nothing.
        /// </summary>
        public DataSet ArticleDataSet
        {
            get { return m_articleDataSet; }
            set { m_articleDataSet = value; }
        }

        public SwitchArticlesHelper()
        {
            // The working document is taken once at construction, and shared parameters are
            // bound in it even when the instances live elsewhere.
            m_workingDocument = RevitLayerGlobal.RevObj.Document;
        }

        /// <summary>
        /// Explodes 'mainFamInstance' into its subcomponents, sets their article numbers
        /// and groups them in an assembly<br />
        /// </summary>
        /// <param name="mainFamInstance"></param>
        public void ExplodeAndSetData(FamilyInstance mainFamInstance)
        {
            Document familyDoc = mainFamInstance.Document;

            bool transStart = false;

            using (Transaction trans = new Transaction(familyDoc, "Add articlenumbers"))
            {
                try
                {
                    // A modifiable document means a transaction is already open; then none is
                    // started here and commit or rollback stays with the caller.
                    if (!familyDoc.IsModifiable)
                    {
                        transStart = (trans.Start() == TransactionStatus.Started);
                    }


                    // The copies are made before the original is deleted, because ExplodeFamily
                    // reads positions and parameters from the original's subcomponents.
                    IList<FamilyInstance> famInstances = ExplodeFamily(mainFamInstance);

                    // The original is removed only when at least one copy was created, so nothing
                    // is lost if the instance had no usable subcomponents.
                    if (famInstances.Count > 0)
                    {
                        DocumentClasses.Delete(familyDoc, mainFamInstance);
                    }

                    // Runs while the document is modifiable, so this call does not open a second
                    // transaction.
                    SetSwitchArticleNumbers(famInstances);

                    Category cat = null;

                    // Picks the assembly's naming category: the first Electrical Fixtures instance
                    // wins; otherwise cat keeps the category of the last instance. For copies in
                    // [Conduits, Electrical Fixtures, Lighting] it is Electrical Fixtures; for
                    // [Conduits, Lighting] it is Lighting.
                    foreach (FamilyInstance famInst in famInstances)
                    {
                        cat = famInst.Category;

                        if (cat == null)
                        {
                            continue;
                        }


                        if (cat.Id.IntegerValue.Equals((int) BuiltInCategory.OST_ElectricalFixtures))
                        {
                            break;
                        }
                    }


                    // All copies, not only the one whose category was chosen, go into the new
                    // assembly.
                    AssemblyInstance.Create(
                      familyDoc,
                      famInstances.Select(famInst => famInst.Id).ToList(),
                      cat.Id);

                    if (transStart)
                    {
                        trans.Commit();
                    }
                }
                catch (Exception ex)
                {
                    // Only a transaction started here is rolled back; a caller's open transaction
                    // is left for the caller to handle.
                    if (transStart)
                    {
                        trans.RollBack();
                    }
                    ErrorHandling.ShowDefaultError(ex);
                }
            }
        }

        /// <summary>
        /// Explodes a family<br />
        /// Copies subcomponents of a 'mainInstance' to the document that contains 'mainInstance'
        /// Returns a list of all new created instances
        /// </summary>
        public static IList<FamilyInstance> ExplodeFamily(
          FamilyInstance famInstance)
        {
            // Stays null when the instance is null or has no subcomponents, so callers get null
            // rather than an empty list in those cases.
            List<FamilyInstance> returnInstances = null;

            if (famInstance != null)
            {
                Document docInstance = famInstance.Document;

                ICollection<ElementId> famsInComponentIds = famInstance.GetSubComponentIds();

                if ((famsInComponentIds != null) && (famsInComponentIds.Count > 0))
                {
                    returnInstances = new List<FamilyInstance>();

                    foreach (ElementId compId in famsInComponentIds)
                    {
                        // Subcomponents that are not family instances are skipped and get no copy.
                        FamilyInstance subInstance = DocumentClasses.GetElement(docInstance, compId) as FamilyInstance;

                        if (subInstance == null)
                        {
                            continue;
                        }

                        FamilySymbol symbol = subInstance.Symbol;

                        String familyName = symbol.Family.Name;

                        // The prefix "configurator_" is 13 characters long, so Substring(13) drops
                        // exactly it: "configurator_Switch" gives "Switch".
                        if (familyName.StartsWith(
                          "configurator_", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // This family has been created by the configurator
                            // To copy the correct family we need to find the family
                            // with the name without the 'configurator_' prefix

                            String famName = familyName.Substring(13, familyName.Length - 13);

                            ElementId catId = symbol.Family.GetFamilyCategoryID();

                            // Looks for symbols of the same category under the unprefixed family
                            // name; a symbol with the same type name replaces the configurator
                            // symbol, otherwise the configurator symbol is placed.
                            IList<FamilySymbol> famSymbolList = RvtInterface.GetFamilySymbolsOfCategoryByName(
                              docInstance, catId, famName);

                            if (famSymbolList != null)
                            {
                                foreach (FamilySymbol famSymbol in famSymbolList)
                                {
                                    if (famSymbol.Name.Equals(symbol.Name))
                                    {
                                        symbol = famSymbol;
                                        // The substituted symbol is activated before it is used to
                                        // place the new instance.
                                        symbol.ActivateFamilySymbol();
                                        break;
                                    }
                                }
                            }
                        }

                        // The total transform gives the subcomponent's placement in document
                        // coordinates: its origin becomes the insertion point and BasisX the
                        // reference direction, with no host.
                        Transform tr = subInstance.GetTotalTransform();

                        // Copy to doc
                        FamilyInstance newInst = docInstance.Create.NewFamilyInstance(
                          tr.Origin,
                          symbol,
                          tr.BasisX,
                          null,
                          Autodesk.Revit.DB.Structure.StructuralType.NonStructural);

                        // Instance parameter values are carried over from the subcomponent to its
                        // copy.
                        RvtInterface.CopyInstanceParameterValues(subInstance, newInst, true);

                        // Moves the new instance by a zero vector, so its position is unchanged.
                        ElementTransformUtils.MoveElement(docInstance, newInst.Id, new XYZ());

                        returnInstances.Add(newInst);
                    }
                }
            }

            return returnInstances;
        }

        /// <summary>
        /// Returns the outcome of the last material assignment that found a matching Revit
        /// material; results of the article-number updates are not folded into the return value.
        /// </summary>
        public bool SetSwitchArticleNumbers(IList<FamilyInstance> mainInstances)
        {
            var result = false;

            m_errorBuilder = new StringBuilder();

            // Null or empty input, or no DataSet, returns false with an empty ErrorMessage and
            // opens no transaction.
            if ((mainInstances == null) || (mainInstances.Count.Equals(0)) || m_articleDataSet == null)
            {
                return result;
            }

            // Without the main table nothing is changed and only this message is recorded.
            if (!m_articleDataSet.Tables.Contains(m_dataTableName))
            {
                m_errorBuilder.AppendLine(
                  String.Format("Dataset does not contain table {0}", m_dataTableName));
                return result;
            }
            else 
            {
                if (m_dtMateriaalKleur == null &&
                  m_articleDataSet.Tables.Contains(m_dtNameMateriaalKleur))
                {
                    m_dtMateriaalKleur = m_articleDataSet.Tables[m_dtNameMateriaalKleur];
                }
            }

            bool transStart = false;

            // The transaction is opened on the first instance's document, and every instance is
            // edited inside it.
            Document famDoc = mainInstances.First().Document;

            using (Transaction trans = new Transaction(famDoc, "Add articlenumbers"))
            {
                try
                {
                    if (!famDoc.IsModifiable)
                    {
                        transStart = (trans.Start() == TransactionStatus.Started);
                    }

                    // The shared parameter is bound in the working document taken at construction,
                    // which may differ from the document holding the instances.
                    CategorySet catSet = RvtInterface.GetECategories(m_workingDocument);
                    ParameterHelper.BindSharedParam(m_workingDocument, catSet, 
                      "artikelnummer",
                      RalneFenResourceManager.GetResourceString("Articlenumber"),
                      "001_Text",
                      RevitParameterType.EText,
                      true,
                      true,
                      true);

                    // Parameters are copies from outside, after that we need to set the articlenumbers
                    foreach (FamilyInstance mainInstance in mainInstances)
                    {
                        // Missing parameters yield empty strings, which then appear as empty
                        // values in the filters and messages below.
                        var manufacturer = GetParamValue(mainInstance, "fabrikant");
                        var series = GetParamValue(mainInstance, "serie");
                        var material = GetParamValue(mainInstance, "materiaal_omschrijving");
                        var color = GetParamValue(mainInstance, "kleur");

                        var mainMaterialPar = mainInstance.GetParameter("materiaal");

                        if (mainMaterialPar != null)
                        {
                            // Material and colour descriptions are translated to a Revit material
                            // name through the colour table, or joined as "material color" when no
                            // row matches.
                            var revMaterialName = GetRevitMaterialName(material, color);

                            var materialInDoc = RvtInterface.GetElementTypeByName(typeof(Autodesk.Revit.DB.Material),
                                                                                  revMaterialName, mainInstance.Document);

                            if (materialInDoc != null)
                            {
                                result = ParameterHelper.SetParameterValue(mainMaterialPar, materialInDoc.Id);
                            }
                            else
                            {
                                // With no Revit material of that name, the parameter is cleared to
                                // InvalidElementId rather than left at its old value, and the miss
                                // is recorded.
                                mainMaterialPar.Set(Autodesk.Revit.DB.ElementId.InvalidElementId);

                                m_errorBuilder.AppendLine(
                                  String.Format("No Revit Material found with name {0} for material {1} and color {2}",
                                                revMaterialName, material, color));
                            }
                        }
                        else
                        {
                            m_errorBuilder.AppendLine(
                                  String.Format("No parameter {0} found for family {1}",
                                                "materiaal", mainInstance.Symbol.Family.Name));
                        }

                        // Manufacturer and series come from the top-level instance and are passed
                        // down unchanged, while material and colour are read again on each nested
                        // instance.
                        SetArticleNumberForNested(mainInstance, manufacturer, series);
                    }

                    if (transStart)
                    {
                        trans.Commit();
                    }
                }
                catch (Exception ex)
                {
                    if (transStart)
                    {
                        trans.RollBack();
                    }
                    ErrorHandling.ShowDefaultError(ex);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the value as text, or an empty string when the parameter is missing or has no
        /// value.
        /// </summary>
        private string GetParamValue(Element element, string paramName)
        {
            var result = String.Empty;

            Object param = null;

            Parameter para = element.GetParameter_NameToGuidIfExists(paramName);
            if (para != null)
            {
                param = RvtInterface.GetParameterValue(para);
            }

            if (param != null)
            {
                result = param.ToString();
            }
            return result;
        }

        /// <summary>
        /// Sets the article number on this instance and then recurses into its nested
        /// subcomponents; returns true if any instance in the tree had its parameter set
        /// successfully.
        /// </summary>
        private bool SetArticleNumberForNested(FamilyInstance familyInstance,
          String manufacturer, String series)
        {
            var result = false;

            if (familyInstance == null)
            {
                return result;
            }

            var material = GetParamValue(familyInstance, "materiaal_omschrijving");
            var color = GetParamValue(familyInstance, "kleur");

            String articleNr = GetArticleNumber(familyInstance, manufacturer, series, material, color);


            // An empty article number is still written to the parameter below after being
            // reported, so an old value is overwritten with an empty one.
            if (String.IsNullOrEmpty(articleNr))
            {
                m_errorBuilder.AppendLine(
                  String.Format(
                    "No article found for manufacturer {0}, series {1}, material {2}, color {3} and type {4} - {5}",
                    manufacturer, series, material, color, familyInstance.Symbol.Family.Name.Replace("_CGA",""), familyInstance.Symbol.Name));
            }

            Parameter famparameter = familyInstance.GetParameter(m_articleNrParameterName);

            if (famparameter != null)
            {
                result = ParameterHelper.SetParameterValue(famparameter, articleNr);
            }
            else
            {
                m_errorBuilder.AppendLine(
                  String.Format("No article parameter {0} found for family {1}",
                    m_articleNrParameterName, familyInstance.Symbol.Family.Name));
            }

            foreach (ElementId subCompId in familyInstance.GetSubComponentIds())
            {
                FamilyInstance subComp =
                  DocumentClasses.GetElement(familyInstance.Document, subCompId) as FamilyInstance;

                if (subComp != null)
                {
                    // The recursive call is placed before the || so every subcomponent is visited
                    // even after result has become true.
                    result = SetArticleNumberForNested(subComp, manufacturer, series) || result;
                }
            }


            return result;
        }

        /// <summary>
        /// Finds the article number in the main table for this instance's family and type plus the
        /// given descriptions; returns an empty string when nothing matches.
        /// </summary>
        private String GetArticleNumber(FamilyInstance familyInstance,
          String manufacturer, String series, string material, string color)
        {
            String returnValue = String.Empty;

            if (m_articleDataSet == null || familyInstance == null)
            {
                return returnValue;
            }

            if (m_dataTable == null)
            {
                m_dataTable = m_articleDataSet.Tables[m_dataTableName];
            }

            // Row filter using the table select expression
            String familyName = familyInstance.Symbol.Family.Name;
            String familyType = familyInstance.Symbol.Name;

            // Fabrikant, FamilyName and Type must match exactly, while Serie, Materiaal and Kleur
            // also match a null cell. A row with Fabrikant=A, FamilyName=F, Type=T and null Serie,
            // Materiaal and Kleur matches any series, material and colour for that manufacturer,
            // family and type.
            String sDataViewFilter = String.Format(
              "Fabrikant='{0}' and (Serie='{1}' or Serie is null) and FamilyName='{2}' and Type='{3}' and (Materiaal='{4}' or Materiaal is null) and (Kleur='{5}' or Kleur is null)",
              EscapeFilterValue(manufacturer), EscapeFilterValue(series), EscapeFilterValue(familyName),
              EscapeFilterValue(familyType), EscapeFilterValue(material), EscapeFilterValue(color));

            // A filter value containing a single quote is escaped first, so it stays inside its
            // string literal in the filter expression.
            DataRow[] rows =
              m_dataTable.Select(sDataViewFilter);

            // Should give one
            foreach (DataRow dataRow in rows.Take(1))
            {
                // Only the first returned row is used; a DBNull cell converts to an empty string
                // through ToString.
                returnValue = (dataRow["Artikelnummer"]) == null ? "" : dataRow["Artikelnummer"].ToString();
            }

            return returnValue;
        }

        /// <summary>
        /// Sets the table's shared DefaultView row filter and takes the first distinct
        /// RevitMateriaal value; for material "Oak" and colour "White" with no matching row, the
        /// result is "Oak White".
        /// </summary>
        private string GetRevitMaterialName(string material, string color)
        {
            string result = string.Empty;

            if (m_dtMateriaalKleur != null)
            {
                m_dtMateriaalKleur.DefaultView.RowFilter = "MateriaalOms='" + EscapeFilterValue(material) +
                                                           "' AND KleurOms='" + EscapeFilterValue(color) + "'";
                // Passing true keeps only distinct RevitMateriaal values, so rows that differ in
                // other columns collapse into one.
                DataTable dt = m_dtMateriaalKleur.DefaultView.ToTable(true, new string[] {"RevitMateriaal"});

                if (dt.Rows.Count > 0)
                {
                    result = dt.Rows[0][0].ToString();
                }
            }

            if (string.IsNullOrEmpty(result))
            {
                result = material + " " + color;
            }

            return result;
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside a quoted DataTable filter literal: "it's"
        /// becomes "it''s". A null value stays null and String.Format renders it as empty.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Holds the messages from the most recent SetSwitchArticleNumbers run, including those
        /// added by the nested article lookups, one per line.
        /// </summary>
        public string ErrorMessage
        {
            get { return m_errorBuilder != null ? m_errorBuilder.ToString() : String.Empty; }
        }
    }
}
