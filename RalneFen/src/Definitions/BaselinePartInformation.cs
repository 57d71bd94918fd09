using System;

namespace RalneFen.Definitions
{
    /// <summary>
    /// One part of a saved snapshot (the BaselinePartInformation table).
    /// </summary>
    [Serializable]
    public class BaselinePartInformation
    {
        public string Id { get; set; }

        public string Description { get; set; }
    }
}
