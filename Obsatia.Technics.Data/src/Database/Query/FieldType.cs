namespace Obsatia.Technics.Data.Database.Query
{
  /// <summary>
  /// An enum to hold the field types that are supported.
  /// </summary>
  public enum FieldType
  {
    /// <summary>
    /// An unknown type.
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// A string type.
    /// </summary>
    Text = 1,

    /// <summary>
    /// A numeric type.
    /// </summary>
    Numeric = 2,

    /// <summary>
    /// A money type.
    /// </summary>
    Money = 3,

    /// <summary>
    /// A datetime type.
    /// </summary>
    Datetime = 5,

    /// <summary>
    /// A time type.
    /// </summary>
    Time = 6,

    /// <summary>
    /// A logic type.
    /// </summary>
    Logic = 7,

    /// <summary>
    /// A memo type.
    /// </summary>
    Memo = 9,

    /// <summary>
    /// A float type.
    /// </summary>
    Float = 10,

    /// <summary>
    /// An OLE type.
    /// </summary>
    Ole = 99,

    /// <summary>
    /// The names the callers use for the values above.
    /// </summary>
    Normal = Unknown,
    String = Text, STRING = Text, StringValue = Text, CharField = Text, Alphanumeric = Text,
    Varchar = Text, VARCHAR = Text, VALUE = Text, FieldName = Text, NonKey = Text, System = Text,
    Number = Numeric, NUMBER = Numeric, NUMERIC = Numeric, NumericField = Numeric, Integer = Numeric,
    Int = Numeric, INT = Numeric, PARAMETER = Numeric, FIELD = Numeric,
    NoQuotes = Numeric, Bare = Numeric, Value = Numeric, Expression = Numeric, GeneratedCode = Numeric,
    Constant = Numeric, Static = Numeric, Stuff = Numeric,
    Boolean = Logic, Bool = Logic, BOOL = Logic, BoolField = Logic, Logical = Logic,
    FLOAT = Float
  }
}
