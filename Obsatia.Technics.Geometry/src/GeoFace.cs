namespace Obsatia.Technics.Geometry
{
/// <summary>
/// A face of the half-edge structure, referred to by the half-edges that bound it.
/// </summary>
internal class GeoFace
{
}
}
