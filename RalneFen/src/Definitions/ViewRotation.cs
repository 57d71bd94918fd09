/*
 * Values are degrees; CW90 and CCW90 alias Right and Left.
 */
namespace RalneFen.Definitions
{
    public enum ViewRotation
    {
        Left = -90,
        None = 0, // Default
        Right = 90,
        UpsideDown = 180,
        CW90 = Right,
        CCW90 = Left,
    }
}
