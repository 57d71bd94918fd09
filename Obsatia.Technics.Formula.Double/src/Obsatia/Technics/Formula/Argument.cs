/*
 * Defines the named value every formula reads, the collection keyed by name that formulas receive,
 * and a lookup that falls back to a default. Because Argument converts implicitly to double or
 * string, a formula can assign a collection entry straight to a double.
 */
using System;

namespace Obsatia.Technics.Formula
{
    public class Argument
    {
        private string m_name;
        /// <summary>
        /// Starts at 0.0, so an argument added only as text reads as zero through the double
        /// conversion.
        /// </summary>
        private double m_doubleItem = 0.0;
        private string m_stringItem = null;

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }


        public double DoubleItem
        {
            get
            {
                return m_doubleItem;
            }
            set
            {
                m_doubleItem = value;
            }
        }

        public string StringItem
        {
            get
            {
                return m_stringItem;
            }
            set
            {
                m_stringItem = value;
            }
        }

        public static implicit operator double(Argument m)
        {
            return m.m_doubleItem;
        }

        public static implicit operator string(Argument m)
        {
            return m.m_stringItem;
        }

        /// <summary>
        /// The text wins when it is set. Otherwise the number is rounded with midpoint-to-even
        /// rounding, so 2.5 prints "2" and 3.5 prints "4".
        /// </summary>
        public override string ToString()
        {
            if (m_stringItem == null)
            {
                return Math.Round(m_doubleItem).ToString();
            }
            else
            {
                return m_stringItem;
            }
        }
    }

    /// <summary>
    /// Keys are the Name values, so Contains and the indexer work by name. The indexer throws
    /// KeyNotFoundException for a missing name, and Add throws for a duplicate name.
    /// </summary>
    public class ArgumentCollection : System.Collections.ObjectModel.KeyedCollection<string, Argument>
    {
        protected override string GetKeyForItem(Argument item)
        {
            return item.Name;
        }
    }



    class DoubleParameter
    {
        private string m_name;
        private ArgumentCollection m_arguments;
        private double m_defaultValue;
        private bool m_evaluated = false;
        private double m_value;

        public DoubleParameter(string name, double defaultValue, ArgumentCollection arguments)
        {
            m_name = name;
            m_defaultValue = defaultValue;
            m_arguments = arguments;
        }

        /// <summary>
        /// The first call looks the name up, or takes the default, and stores the result. Later
        /// calls return that stored value even if the collection has changed since.
        /// </summary>
        public double Evaluate()
        {
            if (m_evaluated)
            {
                return m_value;
            }
            else
            {
                if (m_arguments.Contains(m_name))
                {
                    m_value = m_arguments[m_name];
                }
                else
                {
                    m_value = m_defaultValue;
                }
                m_evaluated = true;
                return m_value;
            }
        }

        public static implicit operator double(DoubleParameter a)
        {
            return a.Evaluate();
        }

    }


}
