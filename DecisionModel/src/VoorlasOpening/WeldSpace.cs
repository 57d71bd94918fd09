/*
 * Builds a coupling part that represents a weld gap of a given thickness. GetPart creates a new
 * Part on each call and fills in its type, welding node implementation, display, article number,
 * description and flags. It then adds two connectors with the same method and dimension, pointing
 * opposite ways along the x axis, each set back by half the thickness. Is tests a part's subtype
 * code against the weld-space subtype.
 */
using System;
using System.Text;

using Obsatia.Technics.Catalog;

namespace DecisionModel.VoorlasOpening
{
    public class WeldSpace
    {
        public ShapeDimension Dimension;
        public ConnectionMethod ConnectionMethod;
        public double WeldSpaceThickness;

        private Part Part = null;

        /// <summary>
        /// Set once by the static constructor and shared by Is and SetType, so both use the same
        /// subtype code.
        /// </summary>
        static SubType m_subType;

        static WeldSpace()
        {
            m_subType = SubType.WeldSpace;
        }

        public static bool Is(Part part)
        {
            if (part == null)
            {
                return false;
            }
            return part.SubType.Code == m_subType.Code;
        }

        /// <summary>
        /// Dimension and ConnectionMethod must be set first, because SetArticleNr calls ToString on
        /// both.
        /// </summary>
        public Part GetPart()
        {
            Part = new Part();

            SetType();
            SetNodeImplementation();
            SetDisplay();
            SetArticleNr();
            SetDescription();
            SetFlags();

            AddConnector1();
            AddConnector2();

            return Part;
        }

        private void SetType()
        {
            Part.SubType = m_subType;
            Part.Type = Obsatia.Technics.Catalog.PartType.Coupling;
            Part.Domain = Obsatia.Technics.Catalog.Domain.Hulpstuk;
        }

        private void SetNodeImplementation()
        {
            Part.NodeImplementation = Obsatia.Technics.Catalog.NodeImplementation.Welding;
        }

        private void SetDisplay()
        {
            Part.DisplayModule = "Coupling";
            Part.DisplayApplication = "C#";
        }

        /// <summary>
        /// The article number joins the subtype, dimension and method texts, so equal inputs give
        /// equal numbers.
        /// </summary>
        private void SetArticleNr()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(Part.SubType.ToString());
            sb.Append(Dimension.ToString());
            sb.Append(ConnectionMethod.ToString());
            Part.ArticleNr = sb.ToString();
        }

        private void SetDescription()
        {
            Part.Description = "Voorlasopening";
            Part.SizeDescription = Dimension.ToString();
        }

        private void SetFlags()
        {
            Part.IsDBPart = false;
            Part.IsUserItem = false;
            Part.UseBlock = false;
            Part.Angle = 0.0;
            Part.Persist = true;
        }

        private Connector connector1;

        private void AddConnector1()
        {
            connector1 = new Connector();

            connector1.Port = 1;
            connector1.ConnectionMethod = ConnectionMethod;
            connector1.InsteekMaat = 0.0;
            connector1.OverschuifMaat = 0.0;
            connector1.PortCode = 0;
            connector1.Dimension = Dimension;

            // Example: a thickness of 3.0 gives ZaagMaat 1.5 and position x -1.5; connector 2 sits
            // at +1.5, so the two ports are 3.0 apart.
            double zaagMaat = 0.5 * WeldSpaceThickness;
            connector1.ZaagMaat = zaagMaat;

            connector1.Position = new double[] { -zaagMaat, 0, 0 };
            // Points away from the part along -x; connector 2 points along +x and has a mirrored
            // width direction.
            connector1.Direction = new double[] { -1, 0, 0 };
            connector1.WidthDirection = new double[] { 0, 1.0, 0.0 };

            Part.AddConnector(connector1);
        }

        private Connector connector2;

        private void AddConnector2()
        {
            connector2 = new Connector();

            connector2.Port = 2;
            connector2.ConnectionMethod = ConnectionMethod;
            connector2.InsteekMaat = 0.0;
            connector2.OverschuifMaat = 0.0;
            connector2.PortCode = 0;
            connector2.Dimension = Dimension;

            double zaagMaat = 0.5 * WeldSpaceThickness;

            connector2.Position = new double[] { zaagMaat, 0, 0 };
            connector2.ZaagMaat = zaagMaat;

            connector2.Direction = new double[] { 1, 0, 0 };
            connector2.WidthDirection = new double[] { 0, -1.0, 0.0 };

            Part.AddConnector(connector2);
        }
    }
}
