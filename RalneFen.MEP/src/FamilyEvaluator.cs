/*
 * Fills a formula evaluator with values taken from a part and its connectors, then runs the
 * formulas of the part family's parameter links through it and writes the results back onto those
 * links. Evaluate is the entry point: it refills the evaluator only when nothing is loaded yet or
 * the part instance differs from the previous call. It then evaluates the family's own links,
 * followed by each nested family's links. EvaluateConnectionMethod reuses the same loaded
 * evaluator for per-port formulas, loading it from the last part given to Evaluate if needed. The
 * evaluator and the last part are instance state, so one FamilyEvaluator holds the values of one
 * part at a time.
 */
using System;
using Obsatia.Technics.Catalog;

namespace RalneFen.MEP
{
    public class FamilyEvaluator
    {
        protected FormulaEvaluator m_evaluator = new FormulaEvaluator();
        /// <summary>
        /// Last part passed to Evaluate; it is compared by reference to decide whether to reload,
        /// and EvaluateConnectionMethod uses it to load the evaluator when nothing has been loaded
        /// yet.
        /// </summary>
        protected Part m_basePart;
        /// <summary>
        /// Set once Initialise runs and never cleared here; Evaluate refills the evaluator when
        /// it is given a different part.
        /// </summary>
        protected bool m_initalised;

        /// <summary>
        /// Loads the evaluator in a fixed order: the part's display parameters first, then each
        /// connector's dimensions, IM, SL, display parameters and CX/CY/CZ values, then radiator
        /// values when the part is a Radiator, and last the part angle.
        /// </summary>
        protected void Initialise(Part part)
        {
            m_initalised = true;

            m_evaluator.Reset();
            foreach (DisplayParameter dp in part.GetDisplayParameters())
            {
                m_evaluator.AddParameter(dp.Code, dp.GetValue());
            }
            foreach (Connector connector in part.GetConnectors())
            {
                m_evaluator.AddDiameter(connector.Port, connector.Diameter);
                m_evaluator.AddInnerDiameter(connector.Port, connector.InnerDiameter);
                m_evaluator.AddOuterDiameter(connector.Port, connector.OuterDiameter);
                m_evaluator.AddBreedte(connector.Port, connector.Width);
                m_evaluator.AddHoogte(connector.Port, connector.Height);
                m_evaluator.AddZaagmaat(connector.Port, connector.ZaagMaat);

                // bepaal insteekmaat en sloflengte
                double insteekmaat = 0;
                double sloflengte = 0;
                // With an EtimProduct, insteekmaat comes from the connector's own InsteekMaat and
                // falls back to overschuif values when that is zero or negative. Without one,
                // insteekmaat is summed from the overschuif and insteek display parameters, and
                // sloflengte from the insteek ones alone.
                if (part.EtimProduct != null)
                {
                    insteekmaat = connector.InsteekMaat;
                    if (connector.InsteekMaat <= 0)
                    {
                        insteekmaat = connector.OverschuifMaat;
                        double overschuifmaat = 0;
                        foreach (DisplayParameter dp in connector.GetDisplayParameters())
                            if (dp.IsOverschuif) overschuifmaat += dp.DoubleValue;
                        // When OverschuifMaat and the summed overschuif parameters are both set,
                        // the smaller wins: OverschuifMaat 30 with parameters summing to 25 gives
                        // 25, and OverschuifMaat 0 also gives 25.
                        if (overschuifmaat > 0) insteekmaat = (insteekmaat).Equals(0) ? overschuifmaat : Math.Min(insteekmaat, overschuifmaat);
                    }
                }
                else
                    foreach (DisplayParameter dp in connector.GetDisplayParameters())
                    {
                        if (dp.IsOverschuif || dp.IsInsteek) insteekmaat += dp.DoubleValue;
                        if (dp.IsInsteek) sloflengte += dp.DoubleValue;
                    }
                // Stored as an absolute value, so a sum of -12 becomes IM 12.
                m_evaluator.AddPortParameter(connector.Port, "IM", Math.Abs(insteekmaat));
                
                DisplayParameterCollection parameters = connector.GetDisplayParameters();
                // An SL display parameter on the connector is already added by the loop below, so
                // its presence blocks both the LS copy and the summed sloflengte fallback, and SL
                // is written at most once.
                bool sloflengteSet = connector.GetDisplayParameter("SL") != null;
                foreach (DisplayParameter dp in parameters)
                {
                    m_evaluator.AddPortParameter(connector.Port, dp.Code, dp.GetValue());
                    // LS is copied to SL only for connectors whose connection method does not fit
                    // on a segment and that have a positive OverschuifMaat.
                    if (dp.Code.Equals("LS") && (connector.ConnectionMethod != null && !connector.ConnectionMethod.FitsOnSegment && connector.OverschuifMaat > 0 && !sloflengteSet))
                    {
                        m_evaluator.AddPortParameter(connector.Port, "SL", dp.GetValue());
                        sloflengteSet = true;
                    }
                }
                // This fallback is only reachable without an EtimProduct, because sloflengte stays
                // 0 in the other branch; for example, insteek parameters of 20 and 15 give SL 35.
                if (!sloflengteSet && sloflengte > 0) m_evaluator.AddPortParameter(connector.Port, "SL", sloflengte);
                // Needs at least three coordinates; a null or shorter Position adds no CX, CY or
                // CZ.
                if (connector.Position != null && connector.Position.Length > 2)
                {
                    m_evaluator.AddPortParameter(connector.Port, "CX", connector.Position[0]);
                    m_evaluator.AddPortParameter(connector.Port, "CY", connector.Position[1]);
                    m_evaluator.AddPortParameter(connector.Port, "CZ", connector.Position[2]);
                }
            }
            if (part is Radiator)
            {
                Radiator radiator = part as Radiator;
                m_evaluator.AddParameter("RAD_L", radiator.Length);
                m_evaluator.AddParameter("RAD_W", radiator.Width);
                m_evaluator.AddParameter("RAD_H", radiator.Height);


                double radNum = 20;
                if (radiator.RadType != null)
                {
                    // RadType is lower-cased and stripped of every 's' before parsing, so "S22"
                    // gives 22. The default of 20 only survives a null RadType, because
                    // double.TryParse sets radNum to 0 when the text does not parse.
                    double.TryParse(radiator.RadType.ToLower().Replace("s", ""), out radNum);
                }
                
                m_evaluator.AddParameter("RAD_TYP", radNum);
            }
            m_evaluator.HulpstukHoek = part.Angle;
        }

        public void Evaluate(Part part)
        {
            // Returns without touching the evaluator or m_basePart when the part, its family or
            // the family's link collection is missing.
            if (part == null || part.ComponentPartFamily == null || part.ComponentPartFamily.ParameterLinkCollection == null) return;
            // This is a reference comparison, so an equal but distinct Part object still triggers
            // a reload.
            bool partChanged = !ReferenceEquals(m_basePart, part);
            m_basePart = part;

            // The evaluator is filled once per part, so values added by earlier evaluations of
            // the same part stay available.
            if (!m_initalised || partChanged)
            {
                Initialise(part);
            }

            // ********************
            // base parameters
            // ********************
            EvaluateParameterLinks(part.ComponentPartFamily.ParameterLinkCollection);

            // ********************
            // Nested parameters
            // ********************
            if (part.ComponentPartFamily.NestedFamilyPartCollection != null)
                foreach (NestedFamilyPart npf in part.ComponentPartFamily.NestedFamilyPartCollection)
                {
                    // Nested families are evaluated against the values loaded from the outer part;
                    // nothing is reloaded per nested family.
                    EvaluateParameterLinks(npf.ParameterLinkCollection);
                }
        }

        /// <summary>
        /// Evaluates each link that has both a formula and a parameter name, passing the link's
        /// current value along with the formula and using ParameterType to choose whether the
        /// result goes to NumValue or StringValue. Returns true if at least one link qualified. A
        /// non-null collection is marked evaluated even when it is empty or no link qualified; a
        /// null collection returns false and is not marked.
        /// </summary>
        private bool EvaluateParameterLinks(ParameterLinkCollection parameterLinkCollection)
        {
            bool hasFormulas = false;
            if (parameterLinkCollection == null)
                return hasFormulas;
            
            foreach (ParameterLink parameterLink in parameterLinkCollection)
            {
                if (!string.IsNullOrEmpty(parameterLink.Formula) && !string.IsNullOrEmpty(parameterLink.ParameterNaam))
                {
                    hasFormulas = true;
                    switch (parameterLink.ParameterType)
                    {
                        case RvtParameterType.Material:
                            // A Material formula containing %CONNECTION% is not evaluated: the
                            // formula text itself is kept as StringValue, and NumValue keeps its
                            // previous value.
                            if (parameterLink.Formula.Contains("%CONNECTION%"))
                            {
                                parameterLink.StringValue = parameterLink.Formula;
                                break;
                            }
                            parameterLink.NumValue = m_evaluator.EvaluateDouble(parameterLink.Formula, parameterLink.NumValue);
                            break;
                        case RvtParameterType.Text:
                            parameterLink.NumValue = m_evaluator.EvaluateDouble(parameterLink.Formula, parameterLink.NumValue);
                            break;
                        case RvtParameterType.MultilineText:
                            parameterLink.NumValue = m_evaluator.EvaluateDouble(parameterLink.Formula, parameterLink.NumValue);
                            break;
                        case RvtParameterType.YesNo:
                            parameterLink.StringValue = m_evaluator.EvaluateString(parameterLink.Formula, parameterLink.StringValue);
                            break;
                        case RvtParameterType.Url:
                            // Url links receive the formula text unchanged.
                            parameterLink.StringValue = parameterLink.Formula;
                            break;
                        default:
                            parameterLink.NumValue = m_evaluator.EvaluateDouble(parameterLink.Formula, parameterLink.NumValue);
                            break;
                    }
                }
            }
            parameterLinkCollection.ParametersEvaluated = true;
            return hasFormulas;
        }

        /// <summary>
        /// Evaluates per-port links against the already loaded evaluator without reloading it, so
        /// the port values it reads come from the part last loaded. Unlike EvaluateParameterLinks,
        /// it handles only Material, Text and YesNo links, leaves other types untouched, and passes
        /// no current value to the evaluator.
        /// </summary>
        public void EvaluateConnectionMethod(int portNr, ParameterLinkCollection parameterLinkCollection)
        {
            if (parameterLinkCollection == null) return;
            // When nothing is loaded and no part is known, there is nothing to evaluate against,
            // so the collection is left unmarked.
            if (!m_initalised && m_basePart == null) return;
            if (!m_initalised && m_basePart != null) Initialise(m_basePart);
            foreach (ParameterLink parameterLink in parameterLinkCollection)
            {
                if (!string.IsNullOrEmpty(parameterLink.Formula) && !string.IsNullOrEmpty(parameterLink.ParameterNaam))
                {
                    // string.Format puts portNr into {0} placeholders, so with portNr 2 each {0}
                    // in the formula reads 2; any literal brace in a formula must be doubled.
                    string formula = string.Format(parameterLink.Formula, portNr);
                    
                    switch (parameterLink.ParameterType)
                    {
                        case RvtParameterType.Material:
                            parameterLink.NumValue = m_evaluator.EvaluateDouble(formula);
                            // A Material link with code L that evaluates to exactly 0 is set to 2
                            // instead.
                            if (parameterLink.Code.Equals("L"))
                            {
                                // check op 0
                                if (parameterLink.NumValue.Equals(0)) parameterLink.NumValue = 2;
                            }
                            break;
                        case RvtParameterType.Text:
                            parameterLink.NumValue = m_evaluator.EvaluateDouble(formula);
                            break;
                        case RvtParameterType.YesNo:
                            parameterLink.StringValue = m_evaluator.EvaluateString(formula);
                            break;
                    }
                }
            }
            // The collection is marked evaluated whenever it is non-null and an evaluator could be
            // loaded.
            parameterLinkCollection.ParametersEvaluated = true;
        }
    }
}
