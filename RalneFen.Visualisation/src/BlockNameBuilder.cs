/*
 * Builds a block definition name by appending each added value and a semicolon to a text buffer,
 * then writing that string's hash code in hexadecimal after the module name. Collection and
 * composite overloads split their input into scalar Add calls, so the order of calls decides the
 * text and hence the name.
 */
using System.Collections.Generic;
using System.Text;
using Autodesk.Revit.DB;
using Obsatia.Technics.Catalog;
using RalneFen.Util;

namespace RalneFen.Visualisation
{
  /// <summary>
  /// Creates names for Visualisation block definitions based on Visualisation parameter values
  /// </summary>
  public class BlockNameBuilder
  {
    string _visModuleName;
    StringBuilder _visParamValues = new StringBuilder();

    public BlockNameBuilder(string visModuleName)
    {
      _visModuleName = visModuleName;
    }

    /// <summary>
    /// Two builders with the same module name that are given the same sequence of values produce
    /// the same name, because only the hash of the text appears in it.
    /// </summary>
    public string Name => string.Format(_visModuleName + "{0:X}",
        _visParamValues.ToString().GetHashCode());

    public void Add(bool visParamVal)
    {
      _visParamValues.Append(visParamVal.ToString());
      _visParamValues.Append(";");
    }

    public void Add(int visParamVal)
    {
      _visParamValues.Append(visParamVal.ToString());
      _visParamValues.Append(";");
    }

    public void Add(double visParamVal)
    {
      // Rounding to four decimals makes values that differ only further out, such as 1.23456 and
      // 1.23459, both append 1.2346.
      visParamVal = System.Math.Round(visParamVal, 4);

      _visParamValues.Append(visParamVal.ToString());
      _visParamValues.Append(";");
    }

    public void Add(double[] visParamValues)
    {
      foreach (var v in visParamValues)
      {
        this.Add(v);
      }
    }

    public void Add(string visParamVal)
    {
      _visParamValues.Append(visParamVal);
      _visParamValues.Append(";");
    }

    public void Add(XYZ visParamVal)
    {
      this.Add(visParamVal.X);
      this.Add(visParamVal.Y);
      this.Add(visParamVal.Z);
    }

    public void Add(mXYZ visParamVal)
    {
      this.Add(visParamVal.X);
      this.Add(visParamVal.Y);
      this.Add(visParamVal.Z);
    }

    public void Add(List<XYZ> visParamVal)
    {
      foreach (var v in visParamVal)
      {
        this.Add(v);
      }
    }

    public void Add(Shape visParamVal)
    {
      this.Add(visParamVal.Value);
    }

    public void Add(PartLayer visParamVal)
    {
      // The layer contributes its hash code through the int overload rather than its own text.
      Add(visParamVal.Layer.GetHashCode());
      Add(visParamVal.AppendageLayer);
      Add(visParamVal.CenterLayer);
      Add(visParamVal.HiddenLayer);
      Add(visParamVal.SupportLayer);
      Add(visParamVal.Support2Layer);
    }

    public void Add(ShapeDimension visParamVal)
    {
      Add(visParamVal.Diameter);
      Add(visParamVal.Height);
      Add(visParamVal.InnerDiameter);
      Add(visParamVal.OuterDiameter);
      Add(visParamVal.ShapeValue);
      Add(visParamVal.Width);
    }
  }
}
