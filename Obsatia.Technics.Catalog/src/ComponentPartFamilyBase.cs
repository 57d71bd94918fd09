using System;
using System.Text;

namespace Obsatia.Technics.Catalog
{
  /// <summary>
  /// Basisklasse für die <see cref="T:Catalog.ComponentPartFamily">ComponentPartFamily</see> und <see cref="T:Catalog.NestedFamilyPart">NestedFamilyPart</see> Klassen.
  /// </summary>
  public class ComponentPartFamilyBase
  {
    private int m_id;
    private string m_code = string.Empty;
    private string m_name = string.Empty;
    private string m_path = string.Empty;
    private string m_rotationXYZ = string.Empty;
    private string m_mirrorXYZ = string.Empty;
    private string m_typeSyntax = string.Empty;
    private ParameterLinkCollection m_parameterLinkCollection;

    /// <summary>Die Id der ComponentPartFamily.</summary>
    public int Id
    {
      get
      {
        return this.m_id;
      }
      set
      {
        this.m_id = value;
      }
    }

    /// <summary>Der Code der ComponentPartFamily</summary>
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

    /// <summary>Der Name der ComponentPartFamily</summary>
    public string Name
    {
      get
      {
        return this.m_name;
      }
      set
      {
        this.m_name = value;
      }
    }

    /// <summary>Der Pfad der ComponentPartFamily</summary>
    /// <remarks>
    /// Der Pfad ist der Verzeichnispfad im Verzeichnistank.
    /// </remarks>
    public string Path
    {
      get
      {
        return this.m_path;
      }
      set
      {
        this.m_path = value;
      }
    }

    /// <summary>Die Rotation der ComponentPartFamily</summary>
    /// <remarks>
    /// Derzeit nicht im Gebrauch und reserviert für Weiterentwicklung.
    /// </remarks>
    public string RotationXYZ
    {
      get
      {
        return this.m_rotationXYZ;
      }
      set
      {
        this.m_rotationXYZ = value;
      }
    }

    /// <summary>Die Spiegelung der ComponentPartFamily</summary>
    public string MirrorXYZ
    {
      get
      {
        return this.m_mirrorXYZ;
      }
      set
      {
        this.m_mirrorXYZ = value;
      }
    }

    /// <summary>Die TypeSyntax der ComponentPartFamily</summary>
    /// <remarks>
    /// Jede Teilefamilie hat eine Typsintax welche zur Erstellung des Teilenamens verwendet wird.
    /// 
    /// Die Typensiyntax kann Text und ein "%" enthalten welche mit einem Parameterwert getauscht werden.
    /// 
    /// Wird die Typsintax nicht gesetzt, so wird der Teilename mit den Parameterwerten im Format von "100_200_500" erstellt.
    /// </remarks>
    public string TypeSyntax
    {
      get
      {
        return this.m_typeSyntax;
      }
      set
      {
        this.m_typeSyntax = value;
      }
    }

    /// <summary>Erstellt den Typnamen</summary>
    /// <returns></returns>
    public string GetTypeName()
    {
      // The result starts as the syntax itself, so any text outside the %name% placeholders is
      // kept as it is.
      string typeName = this.TypeSyntax;
      ParameterLinkCollection parameterLinkCollection = this.ParameterLinkCollection;
      if (!string.IsNullOrEmpty(this.TypeSyntax))
      {
        // Splitting on '%' puts placeholder names at the odd indexes. For example, "T%B%x%H%"
        // splits to ["T","B","x","H",""], so indexes 1 and 3 hold "B" and "H".
        string[] strArray = this.TypeSyntax.Split(new char[1]
        {
          '%'
        });
        for (int index = 1; index < strArray.Length; index += 2)
        {
          // A placeholder with no matching parameter link is replaced by "-". For example, "T%B%"
          // with no link named B yields "T-".
          string value = "-";
          if (parameterLinkCollection != null && parameterLinkCollection.Contains(strArray[index]))
            value = parameterLinkCollection[strArray[index]].GetValueAsString();
          // Replace acts on the whole string, so a placeholder that appears more than once is
          // substituted every time.
          typeName = typeName.Replace(string.Format("%{0}%", strArray[index]), value);
        }
      }
      else if (parameterLinkCollection == null || parameterLinkCollection.Count.Equals(0))
      {
        // Without a syntax and without parameter links, the type name is the empty string, not
        // null.
        typeName = "";
      }
      else
      {
        StringBuilder stringBuilder = new StringBuilder();
        foreach (ParameterLink parameterLink in parameterLinkCollection)
        {
          // The separator goes only between values. For example, values 100, 200 and 500 give
          // "100_200_500". If a value is itself empty, the next value follows without a separator,
          // because the builder is still empty at that point.
          if (!stringBuilder.Length.Equals(0))
            stringBuilder.Append("_");
          stringBuilder.Append(parameterLink.GetValueAsString());
        }
        typeName = stringBuilder.ToString();
      }
      return typeName;
    }

    /// <summary>
    /// Die <see cref="T:Catalog.ParameterLink">ParameterLinks</see>-Liste der ComponentPartFamily
    /// </summary>
    public ParameterLinkCollection ParameterLinkCollection
    {
      get
      {
        return this.m_parameterLinkCollection;
      }
      set
      {
        this.m_parameterLinkCollection = value;
        // Assigning a collection marks its parameters as not yet evaluated, even when the same
        // collection is assigned again.
        if (this.m_parameterLinkCollection != null)
          this.m_parameterLinkCollection.ParametersEvaluated = false;
      }
    }
  }
}
