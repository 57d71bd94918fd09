/*
 * Models a box around a straight segment, described by begin and end, unit direction, width and
 * height axes and three sizes. It keeps four side faces as FinitePlane objects placed half a width
 * or half a height from the segment's middle. The end caps are not among the faces, so
 * IntersectionWithLine reports crossings of the side faces only.
 */
using System;
using System.Collections.Generic;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Geometry
{
	public class RectangularSegment
	{		
		private Point m_begin;
		private Point m_end;

		private Vector m_direction;

		private Vector m_widthDirection;
		private Vector m_heightDirection;

		private double m_length;
		private double m_width;
		private double m_height;

		// north, east. south, west 
		private FinitePlane[] m_faces = new FinitePlane[4];

		public RectangularSegment(Point begin, Point end, Vector widthDirection, double width, double height)
		{
			m_begin = begin;
			m_end = end;

			m_direction = end - begin;
			m_direction = m_direction.GetNormal();

			m_widthDirection = widthDirection;
			m_widthDirection = m_widthDirection.GetNormal();

			// For unit vectors the cross product's length is the sine of the angle between them,
			// so the check below accepts angles between about 82° and 98°.
			m_heightDirection = m_direction.CrossProduct(m_widthDirection);

			if(m_heightDirection.Length < 0.99)		// should have length 1.0, test 0.99 to be on the safe side (danger of not being perpendicular)
				throw new TechnicsException("width direction must be perpendicular to direction");

			m_length = (end - begin).Length;
			m_width = width;
			m_height = height;

			// Faces 0 and 1 lie half the width either side along the width direction and span
			// length × height; faces 2 and 3 lie half the height either side and span length ×
			// width.
			Point center = begin + m_direction.MultiplyBy(0.5 * m_length);

			double shift = 0.5 * width;

			m_faces[0] = new FinitePlane(center + m_widthDirection.MultiplyBy(shift), m_direction, m_length, m_heightDirection, height);
			m_faces[1] = new FinitePlane(center + m_widthDirection.MultiplyBy(-shift), m_direction, m_length, m_heightDirection, height);

			double shift2 = 0.5 * height;

			m_faces[2] = new FinitePlane(center + m_heightDirection.MultiplyBy(shift2), m_direction, m_length, m_widthDirection, width);
			m_faces[3] = new FinitePlane(center + m_heightDirection.MultiplyBy(-shift2), m_direction, m_length, m_widthDirection, width);
		}

		public RectangularSegment(Matrix transform, double length, double width, double height)
		{
			// Axes are taken from the matrix columns as they are, without normalising or checking,
			// and the origin becomes the centre; begin and end lie half the length either side
			// along the X axis.
			m_direction = transform.XAxis;
			m_widthDirection = transform.YAxis;
			m_heightDirection = transform.ZAxis;
			m_length = length;
			m_width = width;
			m_height = height;

			Point center = transform.Origin;

			double shift = 0.5 * length;

			m_begin = center + m_direction.MultiplyBy(-shift);
			m_end = center + m_direction.MultiplyBy(shift);

			double shift1 = 0.5 * width;

			m_faces[0] = new FinitePlane(center + m_widthDirection.MultiplyBy(shift1), m_direction, m_length, m_heightDirection, height);
			m_faces[1] = new FinitePlane(center + m_widthDirection.MultiplyBy(-shift1), m_direction, m_length, m_heightDirection, height);

			double shift2 = 0.5 * height;

			m_faces[2] = new FinitePlane(center + m_heightDirection.MultiplyBy(shift2), m_direction, m_length, m_widthDirection, width);
			m_faces[3] = new FinitePlane(center + m_heightDirection.MultiplyBy(-shift2), m_direction, m_length, m_widthDirection, width);
		}

		public Point Begin
		{
			get
			{
				return m_begin;
			}
		}

		public Point End
		{
			get
			{
				return m_end;
			}
		}

		public Vector Direction
		{
			get
			{
				return m_direction;
			}
		}

		public Vector WidthDirection
		{
			get
			{
				return m_widthDirection;
			}
		}

		public Vector HeightDirection
		{
			get
			{
				return m_heightDirection;
			}
		}

		public double Length
		{
			get
			{
				return m_length;
			}
		}

		public double Width
		{
			get
			{
				return m_width;
			}
		}

		public double Height
		{
			get
			{
				return m_height;
			}
		}

		public Point[] IntersectionWithLine(InfiniteLine line)
		{
			// Concatenates the intersections of all four faces in face order; no points are merged
			// or removed.
			PointCollection pc = new PointCollection();

			foreach(FinitePlane fp in m_faces)
			{
				foreach(Point p in fp.IntersectionWithLine(line))
				{
					pc.Add(p);
				}
			}

			Point[] points = new Point[pc.Count];
			pc.CopyTo(points, 0);

			return points;

		}
	}
}
