using Obsatia.Technics.Data.Database.Query;


namespace Obsatia.Technics.Data.Database
{
  /// <summary>
  /// Adapts generic statements to the SQL dialect of one database type.
  /// </summary>
  public interface IQueryParser
  {
    /// <summary>
    /// Get the keyword for the schema owner name used in RDBMS.
    /// Return NULL if none.
    /// </summary>
    string SchemaKeyword { get; }

    /// <summary>
    /// Parse a statement so it can be used with the database type. 
    /// </summary>
    /// <param name="statement">The statement to parse.</param>
    string Parse(string statement);

    /// <summary>
    /// Dialect-specific text for the current date and time, spelled as the member name stands.
    /// </summary>
    string DataTimeFunction { get; }
  }
}
