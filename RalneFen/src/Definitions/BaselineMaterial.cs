using System;

namespace RalneFen.Definitions
{
    /// <summary>
    /// One material of a saved snapshot (the MaterialInformation table).
    /// </summary>
    [Serializable]
    public class BaselineMaterial
    {
        public int MaterialId { get; set; }

        public string MaterialName { get; set; }

        public string Description { get; set; }
    }
}
