namespace RalneFen.Definitions
{
    public enum TMJunctionType
    {
        /// <summary>
        /// Members after Undefined count up from it, so Tee is 0 and Tap is 1.
        /// </summary>
        Undefined = -1,
        Tee,
        Tap,
    }
}
