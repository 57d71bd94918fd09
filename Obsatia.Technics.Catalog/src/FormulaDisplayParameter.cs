/*
 * Display parameter that exposes the inherited Formula under the name FormulaExt; reading or
 * writing FormulaExt reads or writes Formula directly.
 */
using SmartAssembly.Attributes;
using System;

namespace Obsatia.Technics.Catalog
{

    [Serializable]
    [DoNotPruneType]
    public class FormulaDisplayParameter : DisplayParameter
    {

        public string FormulaExt
        {
            get { return Formula; }
            set { Formula = value; }
        }

        #region Construction

        public FormulaDisplayParameter()
        {
        }

        #endregion
    }
}
