/*
 * Renders a SqlQuery as SQL text, optionally using parameters.
 */
using Obsatia.Technics.Data.Database.Query;


namespace Obsatia.Technics.Data.Database
{
  public interface IQueryBuilder
  {
    string RenderSql(SqlQuery query);

    string RenderSql(SqlQuery query, bool useParameters);
  }
}
