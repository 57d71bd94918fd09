/*
 * Turns an SqlQuery object into an SQL text string for select, insert, update or delete
 * statements. RenderSql stores the query and the parameter flag in fields, then picks a render
 * method by query type. That method writes its clauses into one StringWriter through shared
 * helpers for table names, fields, values, where trees and ordering. Subclasses supply the
 * dialect-specific parts: logic values and join syntax. The IQueryParser passed in gives the
 * schema prefix and the date-time function text.
 */
using System;
using System.IO;
using Obsatia.Technics.Exceptions;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Data.Database
{
    public abstract class QueryBuilderBase : IQueryBuilder
    {
        #region variables
        /// <summary>
        /// Set on every RenderSql call and read by all render methods, so calls on one instance
        /// must not overlap.
        /// </summary>
        private SqlQuery _query = null;
        private IQueryParser _queryParser = null;
        private bool _useParameters = false;
        #endregion

        /// <summary>
        /// Internal, so only types in this assembly can derive. A null parser is rejected at once
        /// because every table name and date value depends on it.
        /// </summary>
        internal QueryBuilderBase(IQueryParser queryParser)
        {
            if (queryParser == null)
                throw new TechnicsException("IQueryParser can not be NULL.");
            _queryParser = queryParser;
        }

        public virtual string RenderSql(SqlQuery query)
        {
            return RenderSql(query, false);
        }
        /// <summary>
        /// Query types not handled by the switch write nothing, so the result is an empty string.
        /// </summary>
        public virtual string RenderSql(SqlQuery query, bool useParameters)
        {
            StringWriter sql = new StringWriter();
            if (query == null)
                throw new TechnicsException("SqlQuery can not be NULL.");

            _query = query;
            _useParameters = useParameters;

            switch (_query.QueryType)
            {

                case QueryType.Select:
                    RenderSelect(sql, _query.Distinct);
                    break;
                case QueryType.Insert:
                    RenderInsert(sql);
                    break;
                case QueryType.Update:
                    RenderUpdate(sql);
                    break;
                case QueryType.Delete:
                    RenderDelete(sql);
                    break;

            }
            return sql.GetStringBuilder().ToString();

        }

        protected SqlQuery Query
        {
            get
            {
                return _query;
            }
        }
        protected IQueryParser QueryParser
        {
            get
            {
                return _queryParser;
            }
        }

        /// <summary>
        /// The order matters: subclasses can emit per-join text both before the main table name
        /// (RenderJoinsStart) and after it (RenderJoins), and then the where and order-by clauses
        /// follow.
        /// </summary>
        protected virtual void RenderSelect(TextWriter sql, bool distinct)
        {
            sql.Write("select ");
            if (distinct)
                sql.Write("distinct ");

            RenderFieldList(sql, true);

            sql.Write(" from ");
            RenderJoinsStart(sql);
            RenderTableName(sql);

            RenderJoins(sql);

            RenderWheres(sql);

            RenderOrderBy(sql);
        }
        protected virtual void RenderInsert(TextWriter sql)
        {
            sql.Write("insert into ");
            RenderTableName(sql);
            sql.Write(" (");
            // Here no table prefix is written, but RenderField is still called with renderAlias
            // true, so a field with an Alias writes " as alias" inside the column list.
            RenderFieldList(sql, false);
            sql.Write(" ) values ( ");
            RenderValueList(sql,true);
            sql.Write(" )");
        }
        protected virtual void RenderUpdate(TextWriter sql)
        {
            sql.Write("update ");
            RenderTableName(sql);

            sql.Write(" set ");
            // Table prefixes and aliases are suppressed here, giving "name = value" pairs.
            RenderFieldEqualsValueList(sql);

            RenderWheres(sql);
        }
        protected virtual void RenderDelete(TextWriter sql)
        {
            sql.Write("delete from ");
            RenderTableName(sql);

            RenderWheres(sql);
        }

        protected virtual void RenderTableName(TextWriter sql)
        {
            RenderTableName(sql, _query.TableName);
        }
        protected virtual void RenderTableName(TextWriter sql, string tableName)
        {
            // The schema keyword is prepended as plain text, for example a keyword "dbo." and a
            // table "Orders" give "dbo.Orders".
            sql.Write(_queryParser.SchemaKeyword + tableName);
        }
        /// <summary>
        /// With no fields, " * " is written and the loop adds nothing. The renderComma flag starts
        /// true so that the first field gets no separator.
        /// </summary>
        protected virtual void RenderFieldList(TextWriter sql, bool renderTableName)
        {
            bool renderComma = true;
            if (_query.Fields.Count == 0)
            {
                sql.Write(" * ");
            }
            foreach (Field field in _query.Fields)
            {
                renderComma = this.renderComma(sql, renderComma);
                RenderField(sql, field, true, renderTableName);
            }
        }
        /// <summary>
        /// Recursive for operator expressions: a name such as "%upper(%Name%)%" splits into
        /// ["upper(", "Name", ")"], writes "upper(", renders the inner field, writes ")" and then "
        /// as Name" unless an Alias is set. A name containing "%" that does not split into exactly
        /// three parts writes nothing.
        /// </summary>
        protected virtual void RenderField(TextWriter sql, Field field, bool renderAlias, bool renderTableName)
        {
            // Support for %operator[SPACE](
            if (field.Name.Contains("%"))
            {
                string[] operatorExp = field.Name.Split(new string[] { "%" },
                    StringSplitOptions.RemoveEmptyEntries);

                if (operatorExp.Length == 3)
                {
                    sql.Write(operatorExp[0]);
                    string name = field.Name;
                    // The field's Name is swapped for the inner name only during the nested call
                    // and restored afterwards, so the caller's Field keeps its expression.
                    field.Name = operatorExp[1];
                    RenderField(sql, field, false, renderTableName);
                    field.Name = name;
                    sql.Write(operatorExp[2]);
                    if (renderAlias)
                        sql.Write(" as {0}", field.Alias ?? operatorExp[1]);
                }
                return;
            }

            if (renderTableName)
            {
                // An alias table name is written as is. A real table name gets the schema keyword
                // via RenderTableName.
                if (field.TableIsAlias)
                {
                    sql.Write(field.TableName);
                }
                else
                {
                    RenderTableName(sql, field.TableName);
                }
                sql.Write(".");
            }
            sql.Write(field.Name);
            if (renderAlias && field.Alias != null)
            {
                sql.Write(" as {0}", field.Alias);
            }
        }
        protected virtual void RenderFieldEqualsValueList(TextWriter sql)
        {
            bool renderComma = true;
            for (int i = 0; i < _query.Fields.Count; i++)
            {
                renderComma = this.renderComma(sql, renderComma);
                RenderField(sql, _query.Fields[i], false,false);

                sql.Write(" = ");

                RenderValue(sql, _query.Fields[i],true);
            }
        }
        protected virtual void RenderValueList(TextWriter sql, bool replaceComma)
        {
            bool renderComma = true;
            for (int i = 0; i < _query.Fields.Count; i++)
            {
                renderComma = this.renderComma(sql, renderComma);
                RenderValue(sql, _query.Fields[i],replaceComma);
            }
        }

        protected virtual void RenderValue(TextWriter sql, Field field)
        {
            RenderValue(sql, field, false);
        }
        /// <summary>
        /// GetValue has already applied the "@" prefix when parameters are on, so numeric, float
        /// and logic branches render the placeholder too, even though only the datetime and text
        /// branches test _useParameters.
        /// </summary>
        protected virtual void RenderValue(TextWriter sql, Field field, bool replaceComma)
        {
            string value = this.GetValue(field);
            string timeFunction = QueryParser.DataTimeFunction;

            switch (field.Type)
            {
                case FieldType.Datetime:
                    if (_useParameters)
                        RenderDefaultValue(sql, value);
                    else
                        RenderDateValue(sql, field, timeFunction);
                    break;
                case FieldType.Unknown:
                case FieldType.Text:
                case FieldType.Time:
                case FieldType.Memo:
                    if (_useParameters)
                        RenderDefaultValue(sql, value);
                    else
                        RenderText(sql, value);
                    break;
                case FieldType.Numeric:
                case FieldType.Money:
                    RenderNumericValue(sql, replaceComma, value);
                    break;
                case FieldType.Float:
                    RenderFloatValue(sql, value); break;
                case FieldType.Logic:
                    RenderLogicValue(sql, value);
                    break;
                case FieldType.Ole:
                default:
                    RenderDefaultValue(sql, value);
                    break;
            }
        }
        /// <summary>
        /// Single quotes are doubled before quoting, e.g. it's becomes ' it''s ' in the output. A
        /// null value skips the replace and renders as an empty quoted string.
        /// </summary>
        private void RenderText(TextWriter sql, string value)
        {
            if (value != null)
                value = value.Replace("'", "''");
            RenderTextValue(sql, value);
        }
        protected virtual void RenderDateValue(TextWriter sql, Field field, string dateTimeFunction)
        {
            // Writes the parser's date-time function text, a semicolon, the raw field value and a
            // percent sign, with no quoting.
            sql.Write(dateTimeFunction + ";" + field.Value + "%");
        }
        protected virtual void RenderTextValue(TextWriter sql, string value)
        {
            sql.Write(" '" + value + "' ");
        }
        /// <summary>
        /// With replaceComma, a value of "3,5" is written as " 3.5 ". Insert, update and where
        /// values pass true, while the two-argument RenderValue passes false.
        /// </summary>
        protected virtual void RenderNumericValue(TextWriter sql, bool replaceComma, string value)
        {
            if (replaceComma)
            {
                sql.Write(" " + value.Replace(",", ".") + " ");
            }
            else
            {
                sql.Write(" " + value + " ");
            }
        }
        /// <summary>
        /// Float values always get commas turned into points, whatever replaceComma says.
        /// </summary>
        protected virtual void RenderFloatValue(TextWriter sql, string value)
        {
            sql.Write(" " + value.Replace(",", ".") + " ");
        }
        protected abstract void RenderLogicValue(TextWriter sql, string value);

        protected virtual void RenderDefaultValue(TextWriter sql, string value)
        {
            sql.Write(" " + value + " ");
        }

        protected virtual string GetValue(Field field)
        {
            if (_useParameters || field.Type == FieldType.Ole)
            {
                return "@" + field.Value;
            }
            else
            {
                return field.Value;
            }
        }

        protected virtual void RenderJoins(TextWriter sql)
        {
            foreach (Join join in _query.Joins)
            {
                RenderJoin(sql, join);
            }
        }
        protected abstract void RenderJoinStart(TextWriter sql, Join join);
        protected virtual void RenderJoinsStart(TextWriter sql)
        {
            foreach (Join join in _query.Joins)
            {
                RenderJoinStart(sql, join);
            }

        }
        protected abstract void RenderJoin(TextWriter sql, Join join);
        protected virtual void RenderWheres(TextWriter sql)
        {
            RenderWheres(sql, _query.Wheres, " where ");
        }
        /// <summary>
        /// The first condition is introduced by whereOperator and later ones by " AND " when Must
        /// is set, otherwise " OR ". An empty collection writes nothing, so queries without
        /// conditions get no where keyword.
        /// </summary>
        protected virtual void RenderWheres(TextWriter sql, WhereCollection wheres, string whereOperator)
        {
            for (int i = 0; i < wheres.Count; i++)
            {
                if (i == 0)
                {
                    sql.Write(whereOperator);
                }
                else
                {
                    if (wheres[i].Must)
                    {
                        sql.Write(" AND ");
                    }
                    else
                    {
                        sql.Write(" OR ");
                    }
                }
                RenderWhere(sql, wheres[i], whereOperator);
            }
        }
        /// <summary>
        /// Each condition is wrapped in its own parentheses. NotIsNull is written as " ( not (
        /// field is null ) ) ", because GetOperatorText gives "is null" for both null operators.
        /// </summary>
        protected virtual void RenderWhere(TextWriter sql, Where where, string whereOperator)
        {
            sql.Write(" ( ");
            if (where.Operator == Operator.NotIsNull)
            {
                sql.Write(" not ( ");
            }

            RenderField(sql, where.Field, false, true);

            sql.Write(" " + this.GetOperatorText(where.Operator) + " ");

            // The null operators take no right-hand side. Otherwise a second field is compared
            // column to column, or a literal value is rendered.
            if (where.Operator != Operator.IsNull && where.Operator != Operator.NotIsNull)
            {
                if ( where.OtherField != null )
                    RenderField(sql, where.OtherField, false, true);
                else if (where.Operator == Operator.In || where.Operator == Operator.NotIn)
                    RenderDefaultValue(sql, where.Field.Value); // an SQL fragment such as " in (1,2)", whatever the field type or parameters
                else
                    RenderValue(sql, where.Field, true);
            }

            if (where.Operator == Operator.NotIsNull)
            {
                sql.Write(" ) ");
            }

            // Child conditions are attached inside this condition's parentheses, joined by AND or
            // OR taken from the first child's Must. For example, a = 1 with children b = 2 (Must)
            // and c = 3 (not Must) gives a = 1 AND ( b = 2 ) OR ( c = 3 ) inside the outer
            // parentheses.
            if (where.Wheres.Count > 0)
            {
                RenderWheres(sql, where.Wheres, where.Wheres[0].Must ? " AND " : " OR ");
            }

            sql.Write(" ) ");
        }

        protected virtual void RenderOrderBy(TextWriter sql)
        {
            bool renderComma = true;
            if (_query.OrderByFields.Count == 0) return;

            // The sort runs in place using the elements' own comparison, so the query's
            // OrderByFields stay reordered after rendering.
            _query.OrderByFields.Sort();

            sql.Write(" ORDER BY ");
            foreach (OrderByField orderBy in _query.OrderByFields)
            {
                renderComma = this.renderComma(sql, renderComma);
                RenderField(sql, orderBy.Field, false, true);
                if (orderBy.IsAscending)
                {
                    sql.Write(" asc");
                }
                else
                {
                    sql.Write(" desc");
                }
            }
        }

        /// <summary>
        /// Passes false, so it always writes ", ". It returns false to match the loop-flag pattern.
        /// </summary>
        protected bool RenderComma(TextWriter sql)
        {
            return this.renderComma(sql, false);
        }


        /// <summary>
        /// Operators not listed, such as In and NotIn, map to an empty string. The value fragment
        /// written by RenderWhere then carries the keyword.
        /// </summary>
        protected string GetOperatorText(Operator op)
        {
            switch (op)
            {
                case Operator.Equals: return "=";

                case Operator.GreaterThan: return ">";
                case Operator.GreaterThanOrEquals: return ">=";

                case Operator.LessThan: return "<";
                case Operator.LessThanOrEquals: return "<=";

                case Operator.NotEquals: return "<>";

                case Operator.Like: return "like";
                case Operator.NotLike: return "not like";

                case Operator.IsNull: return "is null";
                case Operator.NotIsNull: return "is null";
            }
            return "";
        }

        /// <summary>
        /// Loop helper: pass true for the first item to skip the separator. The return value of
        /// false is fed back in, so every later item is preceded by ", ".
        /// </summary>
        protected bool renderComma(TextWriter sql, bool first)
        {
            if (!first)
            {
                sql.Write(", ");
            }
            return false;
        }
    }
}
