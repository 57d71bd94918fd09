/*
 * Holds one duct size as a numeric Size and an integer Shape code, plus two flags, UsedInSizeLists
 * and UsedInSizing, that both start true and change only through their setters. The parameterless
 * constructor leaves Size and Shape at zero.
 */
namespace RalneFen.Definitions
{
    public class DuctSizeDefinition
    {
        private bool m_usedInSizeLists = true;
        private bool m_usedInSizing = true;

        public DuctSizeDefinition() { }

        public DuctSizeDefinition(double size, int shape)
        {
            Size = size;
            Shape = shape;
        }

        public double Size { get; set; }
        public int Shape { get; set; }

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
