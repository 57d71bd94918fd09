/*
 * Joins two 45-degree elbows, with an optional pipe between them, into one part. The constructor
 * copies the first elbow's catalog properties and clones its connectors and display parameters.
 * SetSecondElbow or SetSecondElbowAndPipe must then run: it adds the second elbow's angle to the
 * first and replaces the connectors with two computed end connectors. The port methods map this
 * part's ports to the matching elbow and port.
 */
namespace Obsatia.Technics.Catalog
{
  public class Two45DegreeElbows : Part
  {
    private Part m_firstElbow;
    private Part m_secondElbow;
    private double m_pipeLength;

    public Two45DegreeElbows(Part firstElbow)
    {
      Domain = firstElbow.Domain;
      Type = firstElbow.Type;
      Interpretation = firstElbow.Interpretation;
      SubType = firstElbow.SubType;
      NodeImplementation = firstElbow.NodeImplementation;
      Manufacturer = firstElbow.Manufacturer;
      // An article number of A1 becomes #2_A1.
      ArticleNr = "#2_" + firstElbow.ArticleNr;
      Material = firstElbow.Material;
      LengthVariable = firstElbow.LengthVariable;
      DisplayApplication = firstElbow.DisplayApplication;
      DisplayModule = firstElbow.DisplayModule;
      DisplayImage = firstElbow.DisplayImage;
      Angle = firstElbow.Angle;
      Persist = true;

      // The connectors are clones, so SetConnectors can discard them without changing the first
      // elbow.
      AddConnectors(firstElbow.GetConnectors().Clone());
      AddDisplayParameters(firstElbow.GetDisplayParameters().CloneValues());

      m_firstElbow = firstElbow;
    }

    /// <summary>
    /// Until this runs, SecondElbow is null and the connectors are the first elbow's copies.
    /// </summary>
    public void SetSecondElbow(Part secondElbow)
    {
      m_secondElbow = secondElbow;
      Angle = m_firstElbow.Angle + m_secondElbow.Angle;
      SetConnectors();
    }

    /// <summary>
    /// The length is stored before SetSecondElbow because SetConnectors reads it.
    /// </summary>
    public void SetSecondElbowAndPipe(Part secondElbow, double length)
    {
      m_pipeLength = length;
      SetSecondElbow(secondElbow);
    }

    private void SetConnectors()
    {
      // (+---) (+++(
      var c1f = m_firstElbow.GetConnector(1); // aansluiting naar buitenkant
      var c2f = m_firstElbow.GetConnector(2); // aansluiting naar intern
      var c1s = m_secondElbow.GetConnector(1); // aansluiting naar intern
      var c2s = m_secondElbow.GetConnector(2); // aansluiting naar buitenkant

      // The inner run lies on a 45-degree diagonal, so dividing by √2 gives its length along each
      // axis. For example, an inner sum of 100 plus a pipe of 41.42 gives l ≈ 100.
      var da = System.Math.Sqrt(2);

      var l = (c2f.ZaagMaat + c2f.InsteekMaat + c1s.ZaagMaat + c1s.InsteekMaat + m_pipeLength) / da;
      var z1 = c1f.ZaagMaat + l;
      var z2 = c2s.ZaagMaat + l;

      // Port 1 ends on the negative X axis facing −X and port 2 on the negative Y axis facing −Y.
      // Each sits at its saw length plus insertion length from the origin.
      var c1r = c1f.CloneValues();
      c1r.ZaagMaat = z1;
      c1r.Position = new[] { -z1 - c1f.InsteekMaat, 0, 0 };
      c1r.Direction = new[] { -1.0, 0.0, 0.0 };
      c1r.WidthDirection = new[] { 0.0, 1.0, 0.0 };
      var c2r = c2s.CloneValues();
      c2r.ZaagMaat = z2;
      c2r.Position = new[] { 0, -z2 - c2s.InsteekMaat, 0 };
      c2r.Direction = new[] { 0.0, -1.0, 0.0 };
      c2r.WidthDirection = new[] { -1.0, 0.0, 0.0 };

      RemoveConnectors();
      AddConnector(c1r);
      AddConnector(c2r);
    }

    public Part FirstElbow
    {
      get { return m_firstElbow; }
    }

    public Part SecondElbow
    {
      get { return m_secondElbow; }
    }

    public int InletPort()
    {
      return 2;
    }

    public int OutletPort()
    {
      return 1;
    }

    /// <summary>
    /// Port 1 maps to the first elbow and any other value to the second.
    /// </summary>
    public Part InputPart(int mainObjectInputPort)
    {
      return mainObjectInputPort == 1 ? m_firstElbow : m_secondElbow;
    }

    public Part OutputPart(int mainObjectOutputPort)
    {
      return mainObjectOutputPort == 2 ? m_secondElbow : m_firstElbow;
    }

    public int InputPartInputPort(int mainObjectInputPort)
    {
      return mainObjectInputPort == 1 ? 1 : 2;
    }

    public int InputPartOutputPort(int mainObjectInputPort)
    {
      return mainObjectInputPort == 1 ? 2 : 1;
    }

    public int OutputPartInputPort(int mainObjectOutputPort)
    {
      return mainObjectOutputPort == 2 ? 1 : 2;
    }

    public int OutputPartOutputPort(int mainObjectOutputPort)
    {
      return mainObjectOutputPort == 2 ? 2 : 1;
    }

    /// <summary>
    /// Each length is the saw length plus the insertion length of the elbow port at that end.
    /// </summary>
    public double InputPartInputLength(int mainObjectInputPort)
    {
      return mainObjectInputPort == 1 ? FirstElbowInputLength() : SecondElbowOutputLength();
    }

    public double OutputPartOutputLength(int mainObjectOutputPort)
    {
      return mainObjectOutputPort == 2 ? SecondElbowOutputLength() : FirstElbowInputLength();
    }

    double FirstElbowInputLength()
    {
      var c = m_firstElbow.GetConnector(1);
      return c.ZaagMaat + c.InsteekMaat;
    }

    double SecondElbowOutputLength()
    {
      var c = m_secondElbow.GetConnector(2);
      return c.ZaagMaat + c.InsteekMaat;
    }
  }
}
