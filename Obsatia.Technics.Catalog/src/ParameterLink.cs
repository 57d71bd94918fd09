using System;

namespace Obsatia.Technics.Catalog
{
  /// <summary>
  /// Verknüpfung eines <see cref="T:Catalog.Part">Parts</see> oder einer Teilefamilie mit Parametern.
  /// </summary>
  public class ParameterLink
  {
    private string m_code = string.Empty;
    private string m_parameterNaam = string.Empty;
    private RvtParameterType m_parameterType = RvtParameterType.doubleValue;
    private string m_formula = string.Empty;
    private double m_numValue;
    private string m_stringValue = string.Empty;

    /// <summary>Instanziert eine Neue Instanz des ParameterLinks.</summary>
    public ParameterLink()
    {
    }

    /// <summary>Instanziert eine Neue Instanz des ParameterLinks.</summary>
    /// <param name="code">Code.</param>
    /// <param name="name">Name des Parameters.</param>
    /// <param name="formula">Vordefinierte Formel.</param>
    /// <param name="parameterType">Parametertyp.</param>
    public ParameterLink(string code, string name, string formula, RvtParameterType parameterType)
    {
      m_code = code;
      m_parameterNaam = name;
      m_formula = formula;
      m_parameterType = parameterType;

      // Only an elementId parameter whose formula is wrapped in '%' (for example "%Id%") is
      // treated specially. In every other case the formula is kept as given.
      if (parameterType != RvtParameterType.elementId || !formula.StartsWith("%") || !formula.EndsWith("%"))
      {
        return;
      }
      // For that case the placeholder text moves into StringValue and Formula is cleared.
      m_stringValue = formula;
      m_formula = string.Empty;
    }

    /// <summary>
    /// Setzt oder holt den Code des ParameterLinks.
    /// </summary>
    /// <value></value>
    public string Code
    {
      get
      {
        return this.m_code;
      }
      set
      {
        this.m_code = value;
      }
    }

    /// <summary>
    /// Setzt oder holt den Parameternamen des ParameterLinks.
    /// </summary>
    public string ParameterNaam
    {
      get
      {
        return this.m_parameterNaam;
      }
      set
      {
        this.m_parameterNaam = value;
      }
    }

    /// <summary>
    /// Setzt oder holt den <see cref="T:Catalog.RvtParameterType">RvtParameterType</see> des ParameterLinks.
    /// </summary>
    public RvtParameterType ParameterType
    {
      get
      {
        return this.m_parameterType;
      }
      set
      {
        this.m_parameterType = value;
      }
    }

    /// <summary>
    /// Setzt oder holt die Formel des ParameterLinks.
    /// </summary>
    public string Formula
    {
      get
      {
        return this.m_formula;
      }
      set
      {
        this.m_formula = value;
      }
    }

    /// <summary>
    /// Setzt oder holt den numerischen Wert des ParameterLinks.
    /// </summary>
    public double NumValue
    {
      get
      {
        return this.m_numValue;
      }
      set
      {
        this.m_numValue = value;
      }
    }

    /// <summary>
    /// Gibt den String-Wert des ParameterLinks zurück.
    /// </summary>
    /// <returns></returns>
    public string GetValueAsString()
    {
      var str = string.Empty;
      // Only the double, integer and string types produce a value. Every other type, including
      // elementId, returns the empty string.
      switch (this.m_parameterType)
      {
        case RvtParameterType.doubleValue:
        case RvtParameterType.integerValue:
          // Uses the current culture's number format, so the decimal separator in type names
          // depends on the culture.
          str = this.m_numValue.ToString();
          break;
        case RvtParameterType.stringValue:
          str = this.m_stringValue;
          break;
      }
      return str;
    }

    /// <summary>
    /// Setzt oder holt den String-Wert des ParameterLinks.
    /// </summary>
    public string StringValue
    {
      get
      {
        return this.m_stringValue;
      }
      set
      {
        this.m_stringValue = value;
      }
    }

    /// <summary>
    /// Erstellt eine Kopie des ParameterLinks.
    /// </summary>
    /// <returns></returns>
    public ParameterLink CloneValues()
    {
      // A shallow copy is enough because every field is a value type, an enum or an immutable
      // string.
      return this.MemberwiseClone() as ParameterLink;
    }
  }
}
