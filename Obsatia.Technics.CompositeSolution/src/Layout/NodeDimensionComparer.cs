/*
 * Orders NodeDimension values by Dimension in ascending order, returning 0 when neither is
 * smaller.
 */
using System;
using System.Collections.Generic;

namespace Obsatia.Technics.CompositeSolution.Layout {
	internal class NodeDimensionComparer : IComparer<NodeDimension> {
		public Int32 Compare(NodeDimension x, NodeDimension y) {
			if (x.Dimension < y.Dimension) return -1;
			else
				if (x.Dimension > y.Dimension) return 1;
			return 0;
		}
	}
}
