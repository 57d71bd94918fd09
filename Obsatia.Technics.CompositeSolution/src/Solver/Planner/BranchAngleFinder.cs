/*
 * Builds a list of distinct elbow angles from a catalog part collection, sorted ascending. Each
 * elbow's angle is converted from degrees to radians. An angle already present is skipped, so the
 * first elbow with a given angle supplies the ZaagMaat and InsteekMaat of its connectors 1 and 2.
 */
using System;
using System.Collections.Generic;

using Geometry = Obsatia.Technics.Geometry;
using Catalog = Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution.Solver.Planner
{
    class BranchAngleFinder
    {
        BranchAngleCollection m_branchAngles;

        #region interface
        public BranchAngleCollection GetAllAngles(Catalog.PartCollection elbows)
        {
            m_branchAngles = new BranchAngleCollection();
            foreach (Catalog.Part elbow in elbows)
            {
                // Degrees are converted to radians, for example 45 becomes π/4. The duplicate
                // check and the sort both work in radians.
                double angle = elbow.Angle / 180.0 * System.Math.PI;
                if(m_branchAngles.ContainsAngle(angle))
                {
                    continue;
                }
                var con1 = elbow.GetConnector(1);
                var con2 = elbow.GetConnector(2);
                m_branchAngles.AddAngleZaagMaat(angle, con1.ZaagMaat, con2.ZaagMaat, con1.InsteekMaat, con2.InsteekMaat, elbow);
            }
            SortBranchAngles();
            return m_branchAngles;
        }
        #endregion

        void SortBranchAngles()
        {
            // The SortedDictionary orders entries by angle ascending and keeps the first entry for
            // any repeated key.
            SortedDictionary<double, AngleZaagInsteekMaat> sorted = new SortedDictionary<double, AngleZaagInsteekMaat>();
            foreach (var angle in m_branchAngles)
            {
                if (!sorted.ContainsKey(angle.angle))
                {
                    sorted.Add(angle.angle, angle);

                }
            }
            // The shared collection is cleared and refilled in sorted order, so the caller
            // receives the same instance from GetAllAngles.
            m_branchAngles.Clear();
            foreach (var elem in sorted)
            {
                m_branchAngles.Add(elem.Value);
            }
        }
    }
}
