/*
 * Maps type names read from a serialized baseline stream to types. It first rewrites certain
 * namespace and assembly names, then throws SerializationException for any type outside a fixed
 * allowlist.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace RalneFen.Definitions
{
    public sealed class BaselineDeserializationBinder : SerializationBinder
    {
        private static readonly Assembly DefinitionsAssembly = typeof(BaselineDeserializationBinder).Assembly;

        /// <summary>
        /// Allows any type from this binder's own assembly. From the core library it allows only
        /// primitives, enums, string, decimal, the listed date, time and Guid types,
        /// Nullable&lt;&gt;, and the generic and ObjectModel collection namespaces. Arrays and
        /// closed generics are checked part by part, so List&lt;X&gt; passes only if both
        /// List&lt;&gt; and X pass.
        /// </summary>
        private static bool IsPermittedType(Type type)
        {
            if (type == null)
            {
                return false;
            }
            if (type.IsArray)
            {
                return IsPermittedType(type.GetElementType());
            }
            if (type.IsGenericType && !type.IsGenericTypeDefinition)
            {
                return IsPermittedType(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsPermittedType);
            }
            if (type.Assembly == DefinitionsAssembly)
            {
                return true;
            }
            if (type.Assembly != typeof(object).Assembly)
            {
                return false;
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(Nullable<>))
            {
                return true;
            }
            return type.Namespace == "System.Collections.Generic" || type.Namespace == "System.Collections.ObjectModel";
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            if (string.IsNullOrEmpty(assemblyName) || string.IsNullOrEmpty(typeName))
            {
                return null;
            }

            Type type = null;


            // The order of the two replacements matters: "EvdaRa.Model.Baseline" first becomes
            // "RalneFen.Model.Baseline" and then "RalneFen.Definitions.Baseline".
            typeName = typeName.Replace("EvdaRa", "RalneFen").Replace("RalneFen.Model", "RalneFen.Definitions");

            // Everything from the first ", RalneFen.General" onward is replaced by ",
            // RalneFen.Definitions]]", which points the generic arguments at that assembly name.
            if (typeName.IndexOf(", RalneFen.General") > 0)
            {
                typeName = typeName.Substring(0, typeName.IndexOf(", RalneFen.General")) + ", RalneFen.Definitions]]";
            }


            type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));

            string curAssembly = "RalneFen.Definitions";
            type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
            // If the stated assembly does not resolve the name, this retries with the
            // RalneFen.Definitions assembly name.
            if (type == null)
            {
                type = Type.GetType(string.Format("{0}, {1}", typeName, curAssembly));
            }

            // A name that resolves to nothing leaves type null, which IsPermittedType rejects, so
            // unknown names also throw.
            if (!IsPermittedType(type))
            {
                throw new SerializationException(string.Format("Type '{0}' is not expected in a baseline file.", typeName));
            }

            return type;

        }
    }
}
