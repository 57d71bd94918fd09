/*
 * Immutable-by-use 2D point whose coordinates are fixed at construction and compared exactly, so
 * it can serve as a set or dictionary key; ToString rounds both coordinates to whole numbers.
 */
namespace Obsatia.Technics.Geometry
{
/// <summary>
/// A 2D vertex of the half-edge structure; equal vertices have equal coordinates.
/// </summary>
internal class Vertex
{
    private double m_x;
    private double m_y;

    internal Vertex(double x,double y)
    {
        m_x = x;
        m_y = y;
    }
    internal double X
    {
        get{ return m_x;}
    }
    internal double Y
    {
        get{ return m_y;}
    }
    public override bool Equals(object obj)
    {
        Vertex another = obj as Vertex;
        if(another == null) return false;
        // No tolerance here: 1.0 and 1.0000001 are different vertices.
        return m_x == another.m_x && m_y == another.m_y;
    }
    public override int GetHashCode()
    {
        return m_x.GetHashCode() ^ m_y.GetHashCode();
    }
    public override string ToString()
    {
        return string.Format("({0:F0},{1:F0})",m_x,m_y);
    }
}
}
