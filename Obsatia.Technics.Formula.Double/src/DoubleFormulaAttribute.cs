using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Marks a class as a double formula, optionally with the name it is known by
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal class DoubleFormulaAttribute : Attribute
    {
        public DoubleFormulaAttribute()
        {
        }

        public DoubleFormulaAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
