/*
 * TMSearchFilter gathers search criteria: free text, type lists, and per-category text, numeric,
 * range and yes/no filters kept in dictionaries keyed by category. The constructor starts every
 * collection empty. Each AddTo… method first recreates its dictionary if it has been set to null,
 * then either extends or overwrites the entry for the category. RangeValues holds one min/max
 * pair.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System;
using RalneFen.Technical;
using RalneFen.Definitions;
using RalneFen.Technical.TMSearch;
using RalneFen.Technical.Products;

namespace RalneFen.Definitions
{
    public class TMSearchFilter
    {
        /// <summary>
        /// Starts with fixed Brand and BimStatus strings and every list and dictionary empty;
        /// FreeQuery, InitialFilter and OrderBy stay null.
        /// </summary>
        public TMSearchFilter()
        {
            Brand = "TAS";
            TypeFilter = new List<string>();
            TextFilter = new Dictionary<string, IList<String>>();
            NumericFilter = new Dictionary<string, IList<object>>();
            RangeFilter =  new Dictionary<string, RangeValues>();
            LogicFilter = new Dictionary<string, bool>();
            SubTypeFilter = new List<string>();
            TypeFilter = new List<string>();
            BimStatus = "Ready";
        }

        /// <summary>
        /// Keeps a distinct, case-sensitive list of values per category and stores a null value as
        /// an empty string; adding "Red", "Red" then null to "Color" leaves ["Red", ""]. The
        /// category must be non-null, because Dictionary lookups throw ArgumentNullException for a
        /// null key.
        /// </summary>
        public void AddToTextFilter(string category, string filterValue)
        {
            if (TextFilter == null)
            {
                TextFilter = new Dictionary<string, IList<string>>();
            }
            if(filterValue == null)
            {
                filterValue = string.Empty;
            }
            if(TextFilter.ContainsKey(category))
            {
                var list = TextFilter[category];
                if (!list.Contains(filterValue))
                {
                    list.Add(filterValue);
                    TextFilter[category] = list;
                }
            }
            else
            {
                TextFilter.Add(category, new List<string> {filterValue});
            }
        }

        /// <summary>
        /// Works like AddToTextFilter, except that null is kept as is and duplicates are found with
        /// object.Equals, so a boxed 5 and 5.0 are different and both stay.
        /// </summary>
        public void AddToNumericFilter(string category, object filterValue)
        {
            if (NumericFilter == null)
            {
                NumericFilter = new Dictionary<string, IList<object>>();
            }

            if (NumericFilter.ContainsKey(category))
            {
                var list = NumericFilter[category];
                if (!list.Contains(filterValue))
                {
                    list.Add(filterValue);
                    NumericFilter[category] = list;
                }
            }
            else
            {
                NumericFilter.Add(category, new List<object> {filterValue});
            }

        }

        /// <summary>
        /// Keeps one range per category: a repeat call overwrites both bounds on the existing
        /// RangeValues object instead of replacing it, so any holder of that object sees the
        /// change. A MinValue above MaxValue is stored unchanged.
        /// </summary>
        public void AddToRangeFilter(string category, double minValue, double maxValue)
        {
            if (RangeFilter == null)
            {
                RangeFilter = new Dictionary<string, RangeValues>();
            }
            if (RangeFilter.ContainsKey(category))
            {
                RangeFilter[category].MinValue = minValue;
                RangeFilter[category].MaxValue = maxValue;
            }
            else
            {
                RangeFilter.Add(category, new RangeValues {MinValue = minValue, MaxValue = maxValue});
            }
        }

        /// <summary>
        /// The last value set for a category wins.
        /// </summary>
        public void AddToLogicFilter(string category, bool filterValue)
        {
            if (LogicFilter == null)
            {
                LogicFilter = new Dictionary<string, bool>();
            }
            if (LogicFilter.ContainsKey(category))
            {
                LogicFilter[category] = filterValue;
            }
            else
            {
                LogicFilter.Add(category, filterValue);
            }
        }

        public string Brand { get; set; }
        public string FreeQuery { get; set; }
        public string InitialFilter { get; set; }
        public IList<string> TypeFilter { get; set; }
        public IList<string> SubTypeFilter { get; set; }
        public Dictionary<string, IList<string>> TextFilter { get; set; }
        public Dictionary<string, IList<object>> NumericFilter { get; set; }
        public Dictionary<string, RangeValues> RangeFilter { get; set; }
        public Dictionary<string, bool> LogicFilter { get; set; }
        public string OrderBy { get; set; }
        public string BimStatus { get; set; }
    }

    /// <summary>
    /// The defaults run from 0 to double.MaxValue, so an unset lower bound is zero, not negative.
    /// </summary>
    public class RangeValues
    {
        public double MinValue { get; set; }
        public double MaxValue { get; set; }

        public RangeValues()
        {
            MinValue = 0.0;
            MaxValue = double.MaxValue;
        }
    }
}
