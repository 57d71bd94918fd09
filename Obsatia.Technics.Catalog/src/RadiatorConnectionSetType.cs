/*
 * Connection set variants with implicit values 0 to 7; None, value 0, is the default.
 */
namespace Obsatia.Technics.Catalog
{
    public enum RadiatorConnectionSetType
    {
        None,
        AngularFloor,
        AngularWall,
        StraightWithElbowFloor,
        StraightWithElbowWall,
        DoubleAngularFloor,
        DoubleAngularWall,
        HBlock
    }
}
