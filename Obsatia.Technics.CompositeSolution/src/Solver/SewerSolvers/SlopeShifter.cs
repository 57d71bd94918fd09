/*
 * Moves a graph node that holds a two-45 part along the reverse of its first port's direction, to
 * allow for the slope. The move is the other port's ZaagMaat times the absolute Slope, applied as
 * a translation combined into the node's transform. Nothing moves when the slope is about zero,
 * the transform is not set, the node lacks two distinct ports, or the shift is shorter than 0.5.
 */
using System;

using Geometry = Obsatia.Technics.Geometry;
using Catalog = Obsatia.Technics.Catalog;
using Res = DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution.Solver.SewerSolvers
{
    public class SlopeShifter
    {
        Res.GraphPartNode m_gnode;
        int m_port;
        int m_otherPort;

        Geometry.Vector m_direction;
        Geometry.Vector m_shift;

        public double Slope;

        public SlopeShifter()
        {
        }

        public void ShiftElbow(Res.GraphPartNode gnode)
        {
            m_gnode = gnode;
            // A slope below 5e-05 in magnitude is treated as flat.
            if (Math.Abs(Slope) < 5e-05)
            {
                return;
            }
            if (!TransformSet())
            {
                return;
            }
            if (!GetPort())
            {
                return;
            }
            if (!GetOtherPort())
            {
                return;
            }
            ComputeShift();
            TranslateNode();
        }

        bool TransformSet()
        {
            return m_gnode.Value.TransformSet;
        }

        bool GetPort()
        {
            // The loop returns on its first pass, so the first port is always used and its
            // direction is reversed. Only a node with no ports fails here.
            int i=0;
            while (i < m_gnode.PortsCount)
            {
                m_port = m_gnode.Ports(i);
                m_direction = m_gnode.Value.GetDirection(m_port);
                m_direction = m_direction.MultiplyBy(-1.0);
                return true;
            }
            return false;
        }

        bool GetOtherPort()
        {
            // The first port number that differs from m_port is taken as the other port.
            for (int i = 0; i < m_gnode.PortsCount; i++)
            {
                m_otherPort = m_gnode.Ports(i);
                if (m_otherPort != m_port)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// m_shift is only computed for two-elbow parts; for other parts it is a zero shift, so
        /// TranslateNode leaves the node in place.
        /// </summary>
        void ComputeShift()
        {
            m_shift = m_direction.MultiplyBy(0.0);
            var part = m_gnode.Value.Part;
            var elbows = part as Catalog.Two45DegreeElbows;
            if (elbows != null)
            {
                double maat = GetShiftInline();
                m_shift = m_direction.MultiplyBy(maat);
            }
        }

        double GetShiftInline()
        {
            double zaagMaat = m_gnode.Value.GetConnector(m_otherPort).ZaagMaat;
            // Example: a ZaagMaat of 40 and a slope of 0.01 give 0.4. With a unit-length
            // direction, that is below the 0.5 threshold, so the node does not move.
            return zaagMaat * Math.Abs(Slope);
        }

        void TranslateNode()
        {
            if (m_shift.Length < 0.5)
            {
                return;
            }
            Geometry.Matrix translation = new Geometry.Matrix();
            translation.Translate(m_shift.X, m_shift.Y, m_shift.Z);

            // The transform is read, combined with the translation, and assigned back, so the node
            // receives the updated matrix through its setter.
            Geometry.Matrix newTransform = m_gnode.Value.Transform;
            newTransform.PreMultiPly(translation);
            m_gnode.Value.Transform = newTransform;
        }
    }
}
