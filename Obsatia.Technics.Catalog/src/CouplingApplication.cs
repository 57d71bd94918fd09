/*
 * Describes a coupling target by part type, connection method and port, plus a preference flag,
 * and renders them as one semicolon-separated line.
 */
using System.Text;

namespace Obsatia.Technics.Catalog
{
  public class CouplingApplication
  {
    public PartType ToType;
    public ConnectionMethod ToConnectionMethod;

    public int ToPort;
    public bool VOORKEURDIRECTEKOP;

    /// <summary>
    /// ToType must be set or this throws; a missing connection method leaves an empty field, as in
    /// "X;;2;True".
    /// </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(this.ToType.Code);
      sb.Append(";");
      if (this.ToConnectionMethod != null)
        sb.Append(this.ToConnectionMethod.Code);
      sb.Append(";");
      sb.Append(this.ToPort.ToString());
      sb.Append(";");
      sb.Append(this.VOORKEURDIRECTEKOP.ToString());
      return sb.ToString();
    }
  }
}
