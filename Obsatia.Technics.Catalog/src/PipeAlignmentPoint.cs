/*
 * Nine alignment points numbered column*3+row, with Left/Center/Right and Top/Middle/Bottom each 0
 * to 2, e.g. BottomRight is 2*3+2 = 8; later names are aliases.
 */
namespace Obsatia.Technics.Catalog
{
    public enum PipeAlignmentPoint
    {
        BottomCenter = 5,
        BottomLeft = 2,
        BottomRight = 8,
        MiddleCenter = 4,
        MiddleLeft = 1,
        MiddleRight = 7,
        TopCenter = 3,
        TopLeft = 0,
        TopRight = 6,
        Middle = MiddleCenter,
        TopMiddle = TopCenter,
        BottomMiddle = BottomCenter,
        Left = MiddleLeft,
        Right = MiddleRight
    }
}
