/*
 * Defines Armatuur, a Part with plain get/set properties over private fields that do no
 * validation, and ArmatuurCollection, an ordered list of such parts accessed by index.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog.Elektra
{
    public class Armatuur : Part
    {
        /// <summary>
        /// ComponentCode and LampType start as empty strings rather than null, so they read back as
        /// "" until a setter assigns something else.
        /// </summary>
        private string componentCode = "";
        private double height;
        private double length;
        private double width;
        private double vermogen;
        /// <summary>
        /// NumLampen defaults to 1, while the dimension fields and Vermogen start at 0.
        /// </summary>
        private int numLampen = 1;
        private string lampType = string.Empty;

        public string ComponentCode
        {
            get { return componentCode; }
            set { componentCode = value; }
        }

        public double Height
        {
            get { return height; }
            set { height = value; }
        }

        public double Length
        {
            get { return length; }
            set { length = value; }
        }

        public double Width
        {
            get { return width; }
            set { width = value; }
        }

        public double Vermogen
        {
            get { return vermogen; }
            set { vermogen = value; }
        }

        public int NumLampen
        {
            get { return numLampen; }
            set { numLampen = value; }
        }

        public string LampType
        {
            get { return lampType; }
            set { lampType = value; }
        }
    }

    /// <summary>
    /// Adds nothing to Collection&lt;Armatuur&gt;: it keeps insertion order and accepts duplicate
    /// and null entries.
    /// </summary>
    public class ArmatuurCollection : Collection<Armatuur>
    {
    }
}
