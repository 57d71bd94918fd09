/*
 * Four aspects numbered 0 to 3; default(ViewAspects) is Front.
 */
namespace RalneFen.Definitions
{
    public enum ViewAspects
    {
        Front = 0,
        Back = 1,
        SideL = 2,
        SideR = 3,
    }
}
