/*
 * Members count up implicitly from CutL at 0 to CutB at 3.
 */
namespace RalneFen.Definitions
{
    public enum ViewIntersection
    {
        CutL,
        CutR,
        CutF,
        CutB
    }
}
