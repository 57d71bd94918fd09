/*
 * Checks that CheckRotationConnectorElement turns a rectangular HVAC connector of a family
 * document about the given axis until the connector's X axis points opposite the width direction.
 * Each case starts from a coordinate system moved to (2, 3, 1) with unrotated axes, so X starts at
 * (1, 0, 0). A width of (0, 1) then needs a quarter turn to (0, -1), (0, -1) needs the opposite
 * quarter turn, and (-1, 0) needs no turn at all.
 */
using Autodesk.Revit.DB;
using RalneFen.RevitLayer;
using Xunit;

namespace RalneFen.Tests.RalneFenRevitLayer
{
    /// <summary>A rectangular connector of a generated family turned about its own Z axis until its X axis runs against the width direction.</summary>
    public class ConnectorRotationTests
    {
        [Theory]
        [InlineData(0, 1)]
        [InlineData(0, -1)]
        [InlineData(-1, 0)]
        public void TheConnectorsXAxisEndsAgainstTheWidthDirection(double widthX, double widthY)
        {
            Document doc = new Document("Duct bend", isFamilyDocument: true);
            var system = Transform.CreateTranslation(new XYZ(2, 3, 1));
            ConnectorElement connector = doc.AddElement(new ConnectorElement { Domain = Domain.DomainHvac, Shape = ConnectorProfileType.Rectangular, CoordinateSystem = system });

            using (var t = new Transaction(doc, "connector"))
            {
                t.Start();
                // Runs inside a started transaction, since it changes the connector's coordinate
                // system.
                DBClasses.CheckRotationConnectorElement(doc, connector, XYZ.BasisZ, new XYZ(widthX, widthY, 0));
                t.Commit();
            }

            // If the check fails, the message shows the X axis the connector actually has.
            Assert.True(connector.CoordinateSystem.BasisX.IsAlmostEqualTo(new XYZ(-widthX, -widthY, 0)), connector.CoordinateSystem.BasisX.ToString());
            // Z and the origin must be unchanged, so the turn is about Z through the connector's
            // own origin.
            Assert.True(connector.CoordinateSystem.BasisZ.IsAlmostEqualTo(XYZ.BasisZ));
            Assert.True(connector.CoordinateSystem.Origin.IsAlmostEqualTo(new XYZ(2, 3, 1)));
        }
    }
}
