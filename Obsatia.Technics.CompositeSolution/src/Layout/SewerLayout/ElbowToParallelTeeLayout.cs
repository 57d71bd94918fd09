/*
 * Holds a SewerTeeSegmentSolution and runs a fixed chain of steps on it from PositionTee. SetZMs
 * reads the elbow output and input ZaagMaat, the tee branch ZaagMaat and the reducer length into
 * z1, z4, z5 and z6. All state lives in fields rather than being passed between steps.
 */
using Obsatia.Technics.CompositeSolution.Solutions.SewerSolutions;
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Layout.SewerLayout
{
    class ElbowToParallelTeeLayout
    {
        private SewerTeeSegmentSolution m_teeSolution;

        private double z1, z2, z3, z4, z5, z6, z7, R;
        private RoundSegment cylinder;
        private Point S, K1, K2, C1, C2, C3;

        /// <summary>
        /// Storing m_teeSolution and calling SetZMs must come first, since SetZMs reads from the
        /// stored solution; each call overwrites the fields of the previous one.
        /// </summary>
        public void PositionTee(SewerTeeSegmentSolution teeSolution)
        {
            m_teeSolution = teeSolution;
            SetZMs();
            ComputeRadius();
            CreateCylinder();
            ComputeIntersection();
            ComputeK1();
            ComputeK2();
            ComputeC1();
            ComputeC2();
            ComputeC3();
        }

        private void SetZMs()
        {
            z1 = m_teeSolution.GetElbowOutputZaagmaat();
            z4 = m_teeSolution.GetElbowInputZaagmaat();
            z5 = m_teeSolution.GetTeeBranchZaagmaat();
            z6 = m_teeSolution.GetReducerLength();
        }

        private void ComputeRadius()
        {

        }

        private void CreateCylinder()
        {
        }

        private void ComputeIntersection()
        {
        }

        private void ComputeK1()
        {
        }

        private void ComputeK2()
        {
        }

        private void ComputeC1()
        {
        }

        private void ComputeC2()
        {
        }

        private void ComputeC3()
        {
        }       
    }
}
