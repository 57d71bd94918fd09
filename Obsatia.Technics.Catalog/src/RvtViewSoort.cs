/*
 * A serializable record of an id, a code and a description, where ToString gives the code and
 * CloneValues a shallow copy.
 */
using System;

namespace Obsatia.Technics.Catalog
{
  [Serializable]
  [SmartAssembly.Attributes.DoNotObfuscateType]
  [SmartAssembly.Attributes.DoNotPruneType]
  public class RvtViewSoort
  {
    private int id;

    public int Id
    {
      get
      {
        return id;
      }
      set
      {
        id = value;
      }
    }

    /// <summary>
    /// Starts empty rather than null and is the key in RvtViewSoortCollection.
    /// </summary>
    private string m_code = string.Empty;

    public string Code
    {
      get
      {
        return m_code;
      }
      set
      {
        m_code = value;
      }
    }

    /// <summary>
    /// Code can still be set to null through the property; ToString then returns an empty string
    /// instead of null.
    /// </summary>
    public override string ToString()
    {
      if (m_code == null)
      {
        return string.Empty;
      }
      else
      {
        return m_code;
      }
    }

    private string m_description = string.Empty;

    public string Description
    {
      get
      {
        return m_description;
      }
      set
      {
        m_description = value;
      }
    }

    /// <summary>
    /// All fields are an int and immutable strings, so this shallow copy is fully independent of
    /// the original.
    /// </summary>
    public RvtViewSoort CloneValues()
    {
      return this.MemberwiseClone() as RvtViewSoort;
    }
  }
}
