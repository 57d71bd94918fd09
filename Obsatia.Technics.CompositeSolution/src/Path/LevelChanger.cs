/*
 * Brings the nodes on the path between a Solution's start and end ports to a common slope. The
 * constructor finds the path with Dijkstra, sums its horizontal run and reads the start and end
 * heights. It then derives the slope and an excentricity from the vertical offset the path already
 * has, in that order, since each step uses the fields set by the one before. The public
 * ChangeLevels and ChangeSlope overloads store new values, then reapply the levels along the path
 * and re-lay the whole network.
 */
using System;
using Obsatia.Technics.CompositeSolution.Solutions.TeeSolutions;
using Obsatia.Technics.Catalog;
using Geo = Obsatia.Technics.Geometry;
using M = System.Math;
using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution.Path
{
    public class LevelChanger
    {
        private Solution m_network;
        private GraphPartNode m_startNode;
        private GraphPartNode m_endNode;
        private int m_startPort;
        private int m_endPort;
        private double m_slope;
        private double m_startLevel;
        private double m_endLevel;
        private int[] path = new int[0];
        /// <summary>
        /// Vertical offset along the path, scaled by 1/cos of the slope angle; kept so
        /// ComputeNewSlope can pass it on.
        /// </summary>
        private double m_excentricity;
        private double distance;
        private GraphPartNodeCollection pathNodes;

        public LevelChanger(Solution network)
        {
            this.m_network = network;
            this.m_startNode = network.StartNode;
            this.m_endNode = network.EndNode;
            this.m_startPort = network.StartPort;
            this.m_endPort = network.EndPort;
            GetPath();
            GetDistance();
            GetLevels();
            ComputeSlopeAndExcentricity();
        }

        private void GetPath()
        {
            if (m_network.Count == 0)
            {
                path = new int[0];
            }
            else if (m_network.Count == 1)
            {
                // A lone node is index 0, which gives a one-node path without a search.
                path = new int[1];
            }
            else
            {
                Dijkstra dijkstra = new Dijkstra(m_network);
                path = dijkstra.GetShortestPath(m_startNode, m_endNode);
            }
        }

        private void GetDistance()
        {
            pathNodes = new GraphPartNodeCollection();

            for (int i = 0; i < path.Length; i++)
            {
                pathNodes.Add(m_network[path[i]]);
            }

            HorizontalDistance dist = new HorizontalDistance();
            distance = dist.GetDistance(pathNodes, m_startPort, m_endPort);
        }

        private void GetLevels()
        {
            Geo.Point startPos = m_startNode.Value.GetPosition(m_startPort);

            // If either port has no position, both levels keep their previous values, which are 0
            // during construction.
            if (startPos == null)
            {
                return;
            }

            Geo.Point endPos = m_endNode.Value.GetPosition(m_endPort);

            if (endPos == null)
            {
                return;
            }

            m_startLevel = startPos.Z;
            m_endLevel = endPos.Z;
        }

        private void ComputeSlopeAndExcentricity()
        {
            // A run shorter than 1 gives slope 0 and leaves the excentricity unchanged.
            if (M.Abs(distance) < 1.0)
            {
                m_slope = 0.0;
                return;
            }

            VerticalDistance vertDist = new VerticalDistance();
            double verticalDistance = vertDist.GetDistance(pathNodes, m_startPort, m_endPort);
            // The offset the path already contains is taken out of the height difference, so only
            // the rest has to come from slope: levels 0 and -50, offset -10 and a run of 4000 give
            // -40 and a slope of -0.01.
            double currentVerticalDistance = m_endLevel - m_startLevel - verticalDistance;
            m_slope = currentVerticalDistance/distance;
            // With a slope of -0.01, cos(atan) is about 0.99995, so an offset of -10 becomes about
            // -10.0005.
            m_excentricity = verticalDistance/M.Cos(M.Atan(m_slope));
        }

        /// <summary>
        /// An empty path means the end could not be reached, or the network has no nodes.
        /// </summary>
        public bool PathFound
        {
            get
            {
                return path.Length != 0;
            }
        }

        /// <summary>
        /// The property setters only store values; no node moves until a ChangeLevels or
        /// ChangeSlope method runs.
        /// </summary>
        public double StartLevel
        {
            set
            {
                m_startLevel = value;
            }
            get
            {
                return m_startLevel;
            }
        }

        public double EndLevel
        {
            set
            {
                m_endLevel = value;
            }
            get
            {
                return m_endLevel;
            }
        }

        public double Distance
        {
            get
            {
                return distance;
            }
        }

        public double Slope
        {
            set
            {
                m_slope = value;
            }
            get
            {
                return m_slope;
            }
        }

        /// <summary>
        /// The new slope comes from ExcentricReducerSlope, given the new height difference, the
        /// stored run and the excentricity.
        /// </summary>
        public void ChangeLevels(double startLevel, double endLevel)
        {
            m_startLevel = startLevel;
            m_endLevel = endLevel;
            ComputeNewSlope();
            ChangeLevels();
        }

        private void ComputeNewSlope()
        {
            if (M.Abs(distance) < 1.0)
            {
                m_slope = 0.0;
                return;
            }

            ExcentricReducerSlope slope = new ExcentricReducerSlope();
            slope.verticalDistance = m_endLevel - m_startLevel;
            slope.horizontalDistance = distance;
            slope.excentricity = m_excentricity;
            m_slope = slope.ComputeSlope();
        }

        /// <summary>
        /// Keeps the current start level and reapplies the path with the given slope.
        /// </summary>
        public void ChangeSlope(double slope)
        {
            m_slope = slope;
            ChangeLevels();
        }

        public void ChangeSlope(double startLevel, double slope)
        {
            m_startLevel = startLevel;
            m_slope = slope;
            ChangeLevels();
        }

        /// <summary>
        /// The path is leveled first, then the whole network is adapted, and then parts are
        /// repositioned to reconnect, so the later steps see the new heights.
        /// </summary>
        private void ChangeLevels()
        {
            SetLevels();
            AdaptLevels();
            Reconnect();
        }

        private void SetLevels()
        {
            Levels levels = new Levels();
            levels.Nodes = pathNodes;
            levels.StartPort = m_startPort;
            levels.EndPort = m_endPort;
            levels.StartLevel = m_startLevel;
            levels.Slope = m_slope;
            levels.SetLevels();
        }

        private void AdaptLevels()
        {
            AdaptLevelLayout adaptLayout = new AdaptLevelLayout();
            adaptLayout.MakeLayoutOf(m_network);
        }

        private void Reconnect()
        {
            MismatchLayout mismatch = new MismatchLayout();
            mismatch.Reposition = true;
            mismatch.MakeLayoutOf(m_network);
        }
    }
}
