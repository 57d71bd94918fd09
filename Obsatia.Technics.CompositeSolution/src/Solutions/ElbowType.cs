/*
 * Writes optional override values onto elbow parts and then evaluates each changed part again with
 * a PartEvaluator. BISTR and BTYP go onto the part itself, and T goes onto connectors 1 and 2. The
 * two public overloads take either a collection or a single part, and both pass each elbow to the
 * same private worker.
 */
using System;

using Obsatia.Technics.Catalog;

using DisplayParameter = Obsatia.Technics.Catalog.DisplayParameter;

namespace Obsatia.Technics.CompositeSolution.Solutions
{
    /// <summary> Defines the elbow type </summary>
    /// <remarks>
    /// This class is used to convert new DB parameters to the 
    /// existing run-time names. This must be done in run-time.
    /// </remarks>
    public class ElbowType
    {
        /// <summary>
        /// These are the override values. Each one is used only when its matching Set flag below is
        /// true; otherwise it is ignored.
        /// </summary>
        public double BistrElbow;
        public double BtypElbow;
        public double T1Elbow;
        public double T2Elbow;

        /// <summary>
        /// These flags choose which overrides are written. When all four are false, both public
        /// methods return without creating an evaluator or touching any part.
        /// </summary>
        public bool BistrElbowSet;
        public bool BtypElbowSet;
        public bool T1ElbowSet;
        public bool T2ElbowSet;

        public void AddElbowParameters(PartCollection elbows)
        {
            if (!BistrElbowSet && !BtypElbowSet && !T1ElbowSet && !T2ElbowSet)
            {
                return;
            }

            // One evaluator is created per call and shared by every elbow in the collection.
            PartEvaluator partEvaluator = new PartEvaluator();
            foreach (Part elbow in elbows)
            {
                AddElbowParameters(partEvaluator, elbow);
            }
        }

        public void AddElbowParameters(Part elbow)
        {
            if (!BistrElbowSet && !BtypElbowSet && !T1ElbowSet && !T2ElbowSet)
            {
                return;
            }

            PartEvaluator partEvaluator = new PartEvaluator();
            AddElbowParameters(partEvaluator, elbow);
        }

        private void AddElbowParameters(PartEvaluator evaluator, Part elbow)
        {
            // Only parts whose node implementation is General are changed. Other parts are neither
            // modified nor evaluated.
            if (!elbow.NodeImplementation.General)
            {
                return;
            }

            if (BistrElbowSet)
            {
                DisplayParameter bistrParameter = elbow.GetDisplayParameter("BISTR");
                // A value is written only when the parameter exists and holds a double. Otherwise
                // that override is skipped without error.
                if (bistrParameter != null && bistrParameter.Type == ParameterType.Double)
                {
                    bistrParameter.DoubleValue = BistrElbow;
                }
            }

            if (BtypElbowSet)
            {
                DisplayParameter btypParameter = elbow.GetDisplayParameter("BTYP");
                if (btypParameter != null && btypParameter.Type == ParameterType.Double)
                {
                    btypParameter.DoubleValue = BtypElbow;
                }
            }

            if (T1ElbowSet)
            {
                // T1Elbow and T2Elbow set the T parameter on connectors 1 and 2. When a connector
                // is missing, only that value is skipped.
                Connector c = elbow.GetConnector(1);
                if (c != null)
                {
                    DisplayParameter tParameter = c.GetDisplayParameter("T");
                    if (tParameter != null && tParameter.Type == ParameterType.Double)
                    {
                        tParameter.DoubleValue = T1Elbow;
                    }
                }
            }

            if (T2ElbowSet)
            {
                Connector c = elbow.GetConnector(2);
                if (c != null)
                {
                    DisplayParameter tParameter = c.GetDisplayParameter("T");
                    if (tParameter != null && tParameter.Type == ParameterType.Double)
                    {
                        tParameter.DoubleValue = T2Elbow;
                    }
                }
            }

            // Evaluate runs once, after every override has been written, so the part is evaluated
            // with all the new values together.
            evaluator.Evaluate(elbow);
        }
    }
}
