/*
 * Describes one ORDER BY entry: the sort direction, its position in the ordering, and either a
 * RouteString or a Field. ID prefers the route. SetTable turns the route's last field into a Field
 * bound to a given table.
 */
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Data.Database.Query
{
    public class OrderByField
    {
        private bool _isAscending;
        private int _orderBy;
        private Field _field;
        private RouteString _route;

        /// <summary>
        /// Sets neither a route nor a field, and OrderBy starts at -1 because constructors skip the
        /// setter check.
        /// </summary>
        public OrderByField() : this (true, -1, null, null) {}
        public OrderByField(bool isAscending, int orderBy, Field field) : this(isAscending, orderBy, null, field) { }
        public OrderByField(bool isAscending, int orderBy, RouteString route) : this(isAscending, orderBy, route, null) { }
        public OrderByField(bool isAscending, int orderBy, RouteString route, Field field)
        {
            _isAscending = isAscending;
            _orderBy = orderBy;
            _route = route;
            _field = field;
        }

        /// <summary>
        /// With no route, the ID is built from the field, for example "Id+Orders". If both route
        /// and field are null, this throws.
        /// </summary>
        public string ID
        {
            get 
            {
                if (_route != null)
                    return _route.Value;
                return _field.Name+"+"+_field.TableName; 
            }
        }

        public bool IsAscending
        {
            get { return _isAscending; }
            set { _isAscending = value; }
        }

        public int OrderBy
        {
            get { return _orderBy; }
            set
            {
                if (value < 0)
                    throw new TechnicsException("The Order of a OrderByField must be higher than 0");
                _orderBy = value;
            }
        }

        public Field Field
        {
            get { return _field; }
        }

        public RouteString Route
        {
            get { return _route; }
        }

        /// <summary>
        /// Needs a route, and replaces any existing field. ID still returns the route's value
        /// afterwards.
        /// </summary>
        public void SetTable(string tableName)
        {
            _field = new Field(tableName, _route.LastField);
        }
    }
}
