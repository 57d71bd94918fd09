namespace RalneFen.Definitions
{
    public enum TMJunctionType
    {
        /// <summary>
        /// Members after Undefined count up from it, so Tee is 0, Tap is 1 and Cross is 2.
        /// </summary>
        Undefined = -1,
        Tee,
        Tap,
        Cross,
    }
}
