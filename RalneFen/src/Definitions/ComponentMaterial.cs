using System;

namespace RalneFen.Definitions
{
    /// <summary>
    /// The amount of one material in a family instance (the FamilyInstance_Material table).
    /// </summary>
    [Serializable]
    public class ComponentMaterial
    {
        public int MaterialId { get; set; }

        public double MaterialArea { get; set; }

        public double MaterialVolume { get; set; }

        public double MaterialWidth { get; set; }
    }
}
