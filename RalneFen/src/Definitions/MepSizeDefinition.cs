/*
 * Holds one size entry as nominal, outer and inner diameters, with UsedInSizeLists and
 * UsedInSizing flags that both start true. The three-argument constructor takes the outer diameter
 * before the inner one, and no check ties inner to outer.
 */
namespace RalneFen.Definitions
{
    public class MepSizeDefinition
    {
        private bool m_usedInSizeLists = true;
        private bool m_usedInSizing = true;

        public MepSizeDefinition() { }

        public MepSizeDefinition(double nominalDiameter, double outerDiameter, double innerDiameter)
        {
            NominalDiameter = nominalDiameter;
            OuterDiameter = outerDiameter;
            InnerDiameter = innerDiameter;
        }

        public double NominalDiameter { get; set; }
        public double InnerDiameter { get; set; }
        public double OuterDiameter { get; set; }

        public bool UsedInSizeLists
        {
            get { return m_usedInSizeLists; }
            set { m_usedInSizeLists = value; }
        }

        public bool UsedInSizing
        {
            get { return m_usedInSizing; }
            set { m_usedInSizing = value; }
        }
    }
}
