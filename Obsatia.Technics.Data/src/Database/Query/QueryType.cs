namespace Obsatia.Technics.Data.Database.Query
{
  /// <summary>
  /// An enum to hold the type of queries for the SqlQuery class.
  /// </summary>
  public enum QueryType
  {
    /// <summary>
    /// A select query.
    /// </summary>
    Select,

    /// <summary>
    /// An insert query.
    /// </summary>
    Insert,

    /// <summary>
    /// An update query.
    /// </summary>
    Update,

    /// <summary>
    /// A delete query.
    /// </summary>
    Delete,

    /// <summary>
    /// The names the callers use for the values above.
    /// </summary>
    SELECT = Select, INSERT = Insert, UPDATE = Update
  }
}
