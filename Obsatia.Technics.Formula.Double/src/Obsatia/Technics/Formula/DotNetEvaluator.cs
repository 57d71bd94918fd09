/*
 * Evaluates formulas by name for callers, including COM clients. Callers first fill the shared
 * argument collection with AddDoubleItem or AddStringItem, then call EvaluateDouble or
 * EvaluateString, and use ClearItems between runs. A name is resolved by reflection to a class in
 * the Double or String formula namespace of this assembly; the class is instantiated and given the
 * whole collection. When no such class exists, an argument with the same name is returned instead,
 * then the caller's default, and otherwise an exception is thrown.
 */
using System;
using System.Runtime.InteropServices;
using System.Linq;
using System.Reflection;

using Obsatia.Technics.Formula.String;
using Obsatia.Technics.Formula.Double;


namespace Obsatia.Technics.Formula
{
    [Guid("C51C48D4-4D4B-3013-B0CD-074A55B79B46")]
    [ComVisible(true)]
    public class DotNetEvaluator : IEvaluator
    {


        /// <summary>
        /// The first value stored under a name is kept: adding the same name again is silently
        /// ignored instead of replacing it or throwing, until ClearItems runs.
        /// </summary>
        public void AddDoubleItem(string name, double item)
        {
            Argument argument = new Argument();
            argument.Name = name;
            argument.DoubleItem = item;
            if (!m_arguments.Contains(name)) m_arguments.Add(argument);
        }

        public void AddStringItem(string name, string item)
        {
            Argument argument = new Argument();
            argument.Name = name;
            argument.StringItem = item;
            if (!m_arguments.Contains(name))
                m_arguments.Add(argument);

        }

        public void ClearItems()
        {
            m_arguments.Clear();
        }

        /// <summary>
        /// Shared between each public overload and the private resolver. Every overload sets this
        /// flag before its call, so a default passed on an earlier call never carries into a later
        /// call without one.
        /// </summary>
        private Boolean m_default = false;

        private double m_defaultDoubleValue = 0;

        private string m_defaultStringValue = "";

        private ArgumentCollection m_arguments = new ArgumentCollection(); 

        public ArgumentCollection Arguments
        {
            get
            {
                    return m_arguments;
            }
          
        }


        public double EvaluateDouble(string formulaName)
        {
            m_default = false;
            return EvaluateDoubleorDefault(formulaName);
        }

        public double EvaluateDouble(string formulaName,double defaultValue)
        {
            m_defaultDoubleValue = defaultValue;
            m_default = true;
            return (EvaluateDoubleorDefault(formulaName));
        }



        /// <summary>
        /// Resolution order for "B1": class Obsatia.Technics.Formula.Double.B1; if no such class
        /// exists, the argument "B1"; then the default; else an error. The lookup is
        /// case-sensitive, and CreateInstance returns null both for a missing type and for one that
        /// does not implement IDoubleFormula, which is why GetType separates those cases.
        /// </summary>
        private double EvaluateDoubleorDefault(string formulaName)
        {

            IDoubleFormula formula;
            string className = "Obsatia.Technics.Formula.Double." + formulaName;
            
            formula = Assembly.GetExecutingAssembly().CreateInstance(className) as IDoubleFormula;

            if (formula == null)
            {
                if (Assembly.GetExecutingAssembly().GetType(className) != null)
                { throw new Exception("formula " + formulaName + " exists but has no IDoubleFormula interface"); }
                else if (Arguments.Contains(formulaName))
                {
                    // A text-only argument returns 0.0 here, because its numeric part was never
                    // set.
                    return Arguments[formulaName];
                }
                else if (m_default)
                {
                    return m_defaultDoubleValue;

                }
                else
                    throw new Exception("formula " + formulaName + " does not exist");
            }
            try
            {
                // Any failure inside the formula, such as a missing key, is rethrown with the
                // formula name; the original exception is kept as the inner one.
                return formula.Evaluate(m_arguments);
            }
            catch (Exception e)
            {
                throw new Exception("formula " + formulaName + " has an error", e);
            }
        }

        public string EvaluateString(string formulaName)
        {
            m_default = false;
            return (EvaluateStringOrDefault(formulaName));

        }
        public string EvaluateString(string formulaName, string defaultValue)
        {
            m_defaultStringValue = defaultValue;
            m_default = true;
            return (EvaluateStringOrDefault(formulaName));
        }


        /// <summary>
        /// Mirrors the double path for the String namespace. The argument fallback returns
        /// StringItem, which is null for an argument added only as a number.
        /// </summary>
        private string EvaluateStringOrDefault(string formulaName)
        {

            IStringFormula formula;
            string className = "Obsatia.Technics.Formula.String." + formulaName;

            formula = Assembly.GetExecutingAssembly().CreateInstance(className) as IStringFormula;

            if (formula == null)
            {
                if (Assembly.GetExecutingAssembly().GetType(className) != null)
                { throw new Exception("formula " + formulaName + " exists but has no IStringFormula interface"); }
                else if (Arguments.Contains(formulaName))
                {
                    return Arguments[formulaName].StringItem;
                }
                else if (m_default)
                {
                    return m_defaultStringValue;

                }
                else
                    throw new Exception("formula " + formulaName + " does not exist");
            }
            try
            {
                return formula.Evaluate(m_arguments);
            }
            catch (Exception e)
            {
                throw new Exception("formula " + formulaName + " has an error", e);
            }
        }
    }

}
