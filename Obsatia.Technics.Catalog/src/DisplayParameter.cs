/*
 * Part parameter used for display, with a method that copies it.
 */
using System;

using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    [Serializable]
    [DoNotPruneType]
    public class DisplayParameter : PartParameter
    {
        #region Construction

        public DisplayParameter() {}
        public DisplayParameter(string code, ParameterType parameterType, object value) : base(code, parameterType, value) {}

        #endregion
        /// <summary>
        /// Makes a MemberwiseClone and then passes the copy to the inherited CloneReferenceMembers,
        /// which handles any further copying of reference fields.
        /// </summary>
        public DisplayParameter CloneValue()
        {
            DisplayParameter parameter = this.MemberwiseClone() as DisplayParameter;
            CloneReferenceMembers(parameter);

            return parameter;
        }

    }
}
