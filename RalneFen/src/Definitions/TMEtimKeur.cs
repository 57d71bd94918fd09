/*
 * Members are distinct powers of two, 1, 2 and 4, with no zero member.
 */
namespace RalneFen.Definitions
{
    public enum TMEtimKeur
    {
        Kiwa = 1,
        GasTec = 2,
        Komo = 4,
    }
}
