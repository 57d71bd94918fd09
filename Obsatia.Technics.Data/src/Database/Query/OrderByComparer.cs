/*
 * Orders OrderByField objects by ascending OrderBy number, so 1 sorts before 3 and equal numbers
 * compare as 0; any other type throws InvalidCastException.
 */
using System;
using System.Collections;

namespace Obsatia.Technics.Data.Database.Query
{
	public class OrderByComparer : IComparer 
	{ 
		public int Compare(Object x, Object y)
		{
			OrderByField xOrder = (OrderByField)x;
			OrderByField yOrder = (OrderByField)y;

			if (xOrder.OrderBy < yOrder.OrderBy)
			{
				return -1;
			}
			else if (xOrder.OrderBy > yOrder.OrderBy)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}
	}
}
