/*
 * Levels a laid-out pipe graph vertically. Starting from the solution's start node, the base
 * recursion hands each joined pair to MakeLayoutPairWise. When both nodes already have a transform
 * and neither is a vertical segment, it measures how far the neighbor's joining point sits from
 * the current node's in height and moves the neighbor by that amount. The measurement depends on
 * whether each side is a segment or a fitting. Port 0 on the current node is handled as a branch
 * through BranchPosition.
 */
using System;
using System.Linq;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.CompositeSolution.Connection;
using Obsatia.Technics.Geometry;
using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution
{
	public class AdaptLevelLayout : LayoutBase
	{
		private static Vector zAxis = new Vector(0, 0, 1);
		/// <summary>
		/// Height differences up to this size, in either direction, leave the neighbor where it is.
		/// </summary>
		private const double zTolerance = 0.25;
		public bool CheckAll = false;

		public override void MakeLayoutOf(Solution candidate)
		{
			StartRecursion(candidate,candidate.StartNode);
		}

		/// <summary>
		/// Returns true for every pair that qualifies, even when no move was needed; other pairs
		/// return CheckAll. Example: joining points at Z 10.0 and 9.6 give 0.4, above the
		/// tolerance, so the neighbor is raised by 0.4.
		/// </summary>
		protected override bool MakeLayoutPairWise(Solution candidate, GraphPartNode gnode, int port, GraphPartNode neighbor, int neighborPort)
		{
			if (AdaptationNeeded(gnode,neighbor))
			{
				double zDifference = GetZDifference(gnode,port,neighbor,neighborPort);
				if (Math.Abs(zDifference) > zTolerance)
				{
					MoveZ(zDifference,neighbor);
				}
				return true;
			}
			return CheckAll;
		}

		private bool AdaptationNeeded(GraphPartNode gnode, GraphPartNode neighbor)
		{
			return gnode.Value.TransformSet && neighbor.Value.TransformSet && !IsVerticalSegment(gnode) && !IsVerticalSegment(neighbor);
		}

		/// <summary>
		/// A positive result means the neighbor must move up. Two fittings compare their points
		/// directly. A fitting on the from side is compared with the neighbor's line at its XY. A
		/// fitting on the neighbor side uses the from line with the sign flipped. Two segments are
		/// compared where their lines cross in plan. A missing connector, a vertical direction or a
		/// port-0 neighbor yields 0.
		/// </summary>
		private double GetZDifference(GraphPartNode from, int port, GraphPartNode neighbor, int neighborPort)
		{
			if (neighborPort == 0)
			{
				return 0;
			}
			Point p1;
			BranchPosition branchPosition = null;
			Connector connector = null;
			if (port == 0)
			{
				// branch
				branchPosition = new BranchPosition(from.Value, neighbor.Value, neighborPort);
				if (branchPosition == null)
				{
					return 0;
				}
				if (!branchPosition.GetPosition())
				{
					return 0;
				}
				p1 = branchPosition.Position;
			}
			else
			{
				// through
				connector = from.Value.Part.GetConnector(port);
				if (connector == null)
				{
					return 0;
				}
				p1 = from.Value.GetPosition(connector);
			}
			var neighborConnector = neighbor.Value.Part.GetConnector(neighborPort);
			if (neighborConnector == null)
			{
				return 0;
			}
			var p2 = neighbor.Value.GetPosition(neighborConnector);
			if (!from.Value.IsSegment && !neighbor.Value.IsSegment)
			{
				return GetZDifference(p1, p2);
			}
			var d2 = neighbor.Value.GetDirection(neighborConnector);
			if (d2.IsparallelTo(zAxis))
			{
				return 0;
			}
			Vector d1;
			if (!from.Value.IsSegment)
			{
				// from node is fitting
				var l2 = new InfiniteLine(p2, d2);
				return GetZDifference(p1, l2);
			}
			if (connector != null)
			{
				d1 = from.Value.GetDirection(connector);
			}
			else if (branchPosition != null)
			{
				d1 = branchPosition.Direction;
			}
			else
			{
				return 0;
			}
			if (d1.IsparallelTo(zAxis))
			{
				return 0;
			}
			if (!neighbor.Value.IsSegment)
			{
				// neighbor node is fitting
				var l1 = new InfiniteLine(p1,d1);
				return -GetZDifference(p2, l1);
			}
			// both segments
			var xyPoints = IntersectXY(p1, d1, p2, d2);
			if (xyPoints.Length == 1)
			{
				var p = xyPoints[0];
				var l2 = new InfiniteLine(p2,d2);
				return GetZDifference(p, l2);
			}
			return 0;
		}

		/// <summary>
		/// Both directions become 2D segments 1000 units long with Extend set. A '0' result gives
		/// an empty array; otherwise the crossing takes its Z from the first line.
		/// </summary>
		private Point[] IntersectXY(Point p1, Vector d1, Point p2, Vector d2)
		{
			var s1 = new GeoSegment2d(p1.X,p1.Y,p1.X+1000*d1.X,p1.Y+1000*d1.Y, "s1");
			s1.Extend = true;
			var s2 = new GeoSegment2d(p2.X,p2.Y,p2.X+1000*d2.X,p2.Y+1000*d2.Y, "s2");
			s2.Extend = true;
			double x;
			double y;
			if (s1.IntersectsWith( s2, out x, out y) == '0')
			{
				return new Point[0];
			}
			var l = new InfiniteLine(p1, d1);
			var z = l.ComputeZ(x,y);
			var result = new Point(x,y,z);
			return new[] {result};
		}

		private static double GetZDifference(Point p1, Point p2)
		{
			return p1.Z - p2.Z;
		}

		private static double GetZDifference(Point p1, InfiniteLine line2)
		{
			var z2 = line2.ComputeZ(p1.X, p1.Y);
			return p1.Z - z2;
		}

		private void MoveZ(double difference, GraphPartNode gnode)
		{
			Matrix t = new Matrix();
			t.Translate(0,0,difference);
			// Pre-multiplying applies the lift on top of the node's existing transform.
			gnode.Value.Transform.PreMultiPly( t);
			gnode.Value.TransformChanged = true;
		}

		private bool IsVerticalSegment(GraphPartNode gnode)
		{
			return gnode.Value.IsSegment && gnode.Value.GetDirection(1).IsparallelTo(zAxis);
		}
	}
}
