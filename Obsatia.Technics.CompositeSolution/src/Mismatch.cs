/*
 * Holds one reported mismatch between two joined nodes: its position, the offset vector, and the
 * nodes and ports on both sides. The collection finds the first entry that touches a given node
 * id.
 */
using Obsatia.Technics.CompositeSolution.Connection;
using Obsatia.Technics.Geometry;
using DecisionModel.Resultaat;
using System.Collections.ObjectModel;

namespace Obsatia.Technics.CompositeSolution
{
	public class Mismatch
	{
		private Point m_position;
		private Vector m_difference;
		private PartNode  m_node;
		private int port;
		private PartNode neighborNode;
		private int neighborPort;

		/// <summary>
		/// Rounds to whole units; a 3.4 long difference at (100.2, 50.7, 0) gives "3 difference at
		/// (100,51,0)".
		/// </summary>
		public override string ToString()
		{
			if (m_position != null && m_difference != null)
			{
				return string.Format("{0} difference at ({1},{2},{3})",m_difference.Length.ToString("F0"),m_position.X.ToString("F0"),m_position.Y.ToString("F0"),m_position.Z.ToString("F0"));
			}
			else
			{
				return "Uninitialised";
			}
		}

		public Point Position
		{
			get {return m_position;}
			set{m_position = value;}
		}

		public Vector Difference
		{
			get {return m_difference;}
			set{m_difference = value;}
		}

		public PartNode Node
		{
			get {return m_node;}
			set{m_node = value;}
		}

		public int Port
		{
			get {return port;}
			set{port = value;}
		}

		public PartNode NeighborNode
		{
			get {return neighborNode;}
			set{neighborNode = value;}
		}

		public int NeighborPort
		{
			get {return neighborPort;}
			set{neighborPort = value;}
		}
	}

	public class MismatchCollection : Collection<Mismatch>
	{
		/// <summary>
		/// Returns the first mismatch whose node or neighbor node has the id, or null when none
		/// does.
		/// </summary>
		public Mismatch GetMismatchByNodeId(int id)
		{
			foreach (var mismatch in this)
			{
				if (mismatch.Node.HasId(id) || mismatch.NeighborNode.HasId(id))
				{
					return mismatch;
				}
			}
			return null;
		}
	}
}
