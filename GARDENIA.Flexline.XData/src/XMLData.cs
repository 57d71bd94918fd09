using System.Collections;
using System.Collections.Generic;

namespace GARDENIA.Flexline.XData
{
    /// <summary>
    /// class XMLData
    /// </summary>
    public class XMLData : IEnumerable
    {
        /// <summary>
        /// Private field _xDataGroups
        /// </summary>
        private XDataGroupCollection _xDataGroups = new XDataGroupCollection();

        /// <summary>
        /// Property XDataGroups
        /// </summary>
        internal XDataGroupCollection XDataGroups
        {
            get
            {
                return _xDataGroups;
            }
        }

        /// <summary>
        /// Property IsSimple
        /// </summary>
        public bool IsSimple { get; set; }


        /// <summary>
        /// Method XDataEnumerator
        /// </summary>
        private class XDataEnumerator : IEnumerator
        {
            /// <summary>
            /// Private field _xData
            /// </summary>
            private XMLData _xData;
            /// <summary>
            /// Private field _position
            /// </summary>
            private int _position = -1;

            /// <summary>
            /// Method XDataEnumerator
            /// </summary>
            public XDataEnumerator(XMLData xData)
            {
                _xData = xData;
                _position = -1;
            }

            /// <summary>
            /// Method MoveNext
            /// </summary>
            public bool MoveNext()
            {
                // The count is re-read on every step, so groups added or removed while enumerating
                // change what is visited instead of throwing.
                _position++;
                if (_position < _xData.XDataGroups.Count)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Method Reset
            /// </summary>
            public void Reset()
            {
                _position = -1;
            }

            /// <summary>
            /// Method Current
            /// </summary>
            public object Current
            {
                get
                {
                    // Reading Current before MoveNext or after it returned false throws, because
                    // the position is then out of range.
                    return _xData.XDataGroups[_position];
                }
            }
        }


        /// <summary>
        /// Method GetEnumerator
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new XDataEnumerator(this);
        }

        /// <summary>
        /// Method Add
        /// </summary>
        /// <param name="appID"></param>
        public XDataGroup Add(string appID)
        {
            XDataGroup dataGroup = new XDataGroup(appID);
            // Adding an existing appID replaces the old group, so the newest group with that name
            // always wins and the count never grows on duplicates.
            if (_xDataGroups.Contains(appID))
            {
                // The replaced group moves to the end of the collection, which changes the order
                // groups are written to XML.
                _xDataGroups.Remove(appID);
            }

            _xDataGroups.Add(dataGroup);
            return dataGroup;
        }

        /// <summary>
        /// Method Add
        /// </summary>
        /// <param name="xDataGroup"></param>
        public void Add(XDataGroup xDataGroup)
        {
            if (_xDataGroups.Contains(xDataGroup._appID))
            {
                _xDataGroups.Remove(xDataGroup._appID);
            }

            _xDataGroups.Add(xDataGroup);
        }

        /// <summary>
        /// Groups from the right operand replace same-named groups from the left, e.g. left {A,B} +
        /// right {B,C} gives A, the right B, C. Group objects are shared, not copied.
        /// </summary>
        public static XMLData operator +(XMLData leftHandSide, XMLData rightHandSide)
        {
            // Either operand being null yields null rather than a copy of the other.
            if (rightHandSide == null || leftHandSide == null) return null;

            // IsSimple is not carried over, so the result is always marked as detailed.
            var result = new XMLData();

            foreach (var group in leftHandSide)
                result.Add(group as XDataGroup);

            foreach (var group in rightHandSide)
                result.Add(group as XDataGroup);

            return result;
        }

        /// <summary>
        /// Method Remove
        /// </summary>
        /// <param name="appID"></param>
        public void Remove(string appID)
        {
            // An appID that is absent is ignored without error.
            _xDataGroups.Remove(appID);
        }

        /// <summary>
        /// Method Count
        /// </summary>
        public int Count()
        {
            return _xDataGroups.Count;
        }

        /// <summary>
        /// Method Item
        /// </summary>
        /// <param name="appID"></param>
        public XDataGroup Item(string appID)
        {
            // Missing groups return null instead of throwing, so callers must check the result.
            if (_xDataGroups.Contains(appID))
            {
                return _xDataGroups[appID];
            }

            return null;
        }
    }
}
