/*
 * Exposes the inherited Formula through a second property, FormulaExt, which reads and writes the
 * same value.
 */
using System;

namespace Obsatia.Technics.Catalog
{
    [Serializable()]
    [SmartAssembly.Attributes.DoNotPruneType()]
    public class FormulaAnnotationParameter : AnnotationParameter
    {
        /// <summary>
        /// Simply set the Formula member.
        /// </summary>
        public String FormulaExt
        {
            get { return Formula; }
            set { this.Formula= value; }
        }
    }
}
