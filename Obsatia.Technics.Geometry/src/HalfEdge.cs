/*
 * Models a planar subdivision as half-edges. Each HalfEdge leaves its Origin at StartAngle in
 * radians, pairs with a Twin running the other way, and is chained through Next and Previous into
 * a loop around an IncidentFace. HalfEdgeCollection answers angular queries over a set of
 * half-edges: the angular neighbour around a vertex, and a loop's orientation judged at its
 * lowest-X vertex. Equality, hashing and ToString all read Twin.Origin, so Twin must be set before
 * a half-edge is compared, hashed or printed.
 */
namespace Obsatia.Technics.Geometry
{
using System.Collections.ObjectModel;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Summary description for HalfEdge.
/// </summary>
internal class HalfEdge
{
    /// <summary>
    /// The second angle is the twin's StartAngle turned 180 degrees, modulo 360, so both numbers
    /// are headings of this same edge in whole degrees.
    /// </summary>
    public override string ToString()
    {
        return m_origin.ToString() + 
               "<" + 
               string.Format("{0:F0}",m_startAngle * 180 / Math.PI) + 
               "->" +
               m_twin.Origin.ToString() +
               "<" +
               string.Format("{0:F0}",(180+(m_twin.StartAngle * 180 / Math.PI))%360);
    }
    internal Vertex Origin
    {
        get { return m_origin; }
        set { m_origin = value; }
    }
    internal HalfEdge Twin
    {
        get { return m_twin; }
        set { m_twin = value; } 
    }

    internal object Label
    {
        get { return m_label; }
        set { m_label = value; }
    }

    internal bool Start
    {
        get{ return m_start;}	
        set{ m_start = value;}	
    }	
    private Vertex m_origin;
    private HalfEdge m_twin = null;
    private object m_label;
    private bool m_start = true;
    internal HalfEdge(Vertex origin,double startAngle,object label)
    {
        m_origin = origin;
        m_startAngle = startAngle;
        m_label = label;
    }


    internal GeoFace IncidentFace
    {
        get{return m_incidentFace;}
        set{m_incidentFace = value;}
    }

    private GeoFace m_incidentFace;

    internal HalfEdge Next
    {
        get { return m_next; }
        set { m_next = value; }
    }

    internal HalfEdge Previous
    {
        get { return m_previous; }
        set { m_previous = value; }
    }

    private HalfEdge m_next;
    private HalfEdge m_previous;
    private double m_startAngle = 0;

    internal double StartAngle
    {
        get { return m_startAngle; }
        set { m_startAngle = value; }
    }

    /// <summary>
    /// Identity is the pair (origin, end vertex), so a half-edge never equals its twin, and XOR of
    /// the two origin hashes stays consistent with Equals.
    /// </summary>
    public override int GetHashCode()
    {
        return m_origin.GetHashCode() ^ m_twin.Origin.GetHashCode();
    }
    public override bool Equals(object obj)
    {
        if(obj == null || GetType() != obj.GetType()) return false;
        HalfEdge another = (HalfEdge)obj;
        if(!m_origin.Equals(another.Origin))
        {
            return false;
        }
        if(!m_twin.Origin.Equals(another.Twin.Origin))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// When StartAngle is larger than fromAngle, it is moved down one turn, so the result for
    /// angles within one turn lies in [0, 2π). For example, StartAngle 1.0 and fromAngle 0.5 give
    /// 0.5 − (1.0 − 2π) ≈ 5.78.
    /// </summary>
    internal double GetAngleTo(double fromAngle)
    {
        double startAngle = StartAngle;
        if(startAngle > fromAngle)
        {
            startAngle -= Math.PI * 2;
        }
        return fromAngle - startAngle;

    }


    bool m_inOuterLoop = false;
    
    internal bool InOuterLoop 
    {
        get{ return m_inOuterLoop;}	
        set{ m_inOuterLoop = value;}	
    }	
}

internal class HalfEdgeCollection : Collection<HalfEdge>
{
    internal HalfEdgeCollection()
    {
    }
    internal HalfEdgeCollection(HalfEdgeCollection collection) :
    base(new List<HalfEdge>(collection))
    {
    }
    /// <summary>
    /// Angles above fromAngle are moved down one turn before the maximum is taken, which finds the
    /// nearest edge at or below fromAngle with wraparound. With fromAngle 1.0 and edges at 0.5 and
    /// 2.0, the values become 0.5 and about −4.28, so 0.5 wins. An empty collection gives null.
    /// </summary>
    internal HalfEdge SelectNextAngle(double fromAngle)
    {
        double selectedAngle = -Math.PI * 10;
        HalfEdge selected = null;
        foreach(HalfEdge edge in this)
        {
            double startAngle = edge.StartAngle;
            if(startAngle > fromAngle)
            {
                startAngle -= Math.PI * 2;
            }
            if(startAngle > selectedAngle)
            {
                selectedAngle = startAngle;
                selected = edge;
            }
        }
        return selected;
    }
    /// <summary>
    /// Mirrors SelectNextAngle: it skips fromEdge by reference, moves smaller angles up one turn
    /// and takes the minimum. It returns fromEdge when no other edge exists.
    /// </summary>
    internal HalfEdge SelectPrevAngle(HalfEdge fromEdge)
    {
        double selectedAngle = Math.PI * 10;
        HalfEdge selected = fromEdge;
        double fromAngle = fromEdge.StartAngle;
        foreach(HalfEdge edge in this)
        {
            if(edge == fromEdge)continue;
            double startAngle = edge.StartAngle;
            if(startAngle < fromAngle)
            {
                startAngle += Math.PI * 2;
            }
            if(startAngle < selectedAngle)
            {
                selectedAngle = startAngle;
                selected = edge;
            }
        }
        return selected;

    }
    /// <summary>
    /// The lowest-X, then lowest-Y, origin lies on the loop's convex hull, so the turn there
    /// between the outgoing edge and the reversed incoming edge decides the result. A missing
    /// Previous, or an incoming edge that is just the twin (a dead-end spike), yields false.
    /// </summary>
    internal bool IsOuter()
    {
        if(Count == 0) return false;
        HalfEdge leftMost = GetLeftMost();
        HalfEdge prev = leftMost.Previous;
        if(prev == leftMost.Twin || prev == null)
        {
            return false;
        }
        else
        {
            return leftMost.GetAngleTo(prev.Twin.StartAngle) < Math.PI;
        }
    }
    /// <summary>
    /// Ties on X go to the smaller Y, and full ties keep the earliest edge.
    /// </summary>
    public HalfEdge GetLeftMost()
    {
        if(Count == 0)
        {
            return null;
        }
        else
        {
            HalfEdge leftMost = this[0];
            for(int i=1;i<Count;i++)
            {
                HalfEdge next = this[i];
                if(next.Origin.X < leftMost.Origin.X)
                {
                    leftMost = next;
                }
                else if(next.Origin.X == leftMost.Origin.X)
                {
                    if(next.Origin.Y < leftMost.Origin.Y)
                    {
                        leftMost = next;
                    }                    
                }
            }
            return leftMost;
        }
    }
}

internal class HalfEdgeCollectionCollection : Collection<HalfEdgeCollection>
{
    public HalfEdgeCollectionCollection()
    {
    }
}

internal class HalfEdgeLabelComparer : IComparer<HalfEdge>
{
    /// <summary>
    /// Equal origins give 0 only when both Label references are identical; otherwise the result is
    /// −1.
    /// </summary>
    public int Compare(HalfEdge a,HalfEdge b)
    {
        // Origins are ordered by X, then by Y, exactly as Vertex compares them.
        int cmp = a.Origin.X.CompareTo(b.Origin.X);
        if(cmp == 0)
        {
            cmp = a.Origin.Y.CompareTo(b.Origin.Y);
        }
        if(cmp == 0)
        {
            if(a.Label != b.Label)
            {
                cmp = -1;
            }
        }
        return cmp;
    }
}
}
