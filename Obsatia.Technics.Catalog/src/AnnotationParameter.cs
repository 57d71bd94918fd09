/*
 * Holds one annotation parameter: the code, type and value handled by PartParameter, plus an
 * instance flag, a link id, a summary, a syntax string and whether a user may override it.
 * Instances are created through one of the constructors and then filled through the properties.
 * CloneValue gives a detached copy, which AnnotationParameterCollection.CloneValues uses to
 * duplicate a whole set. The class also exposes four fixed code strings as static properties, so
 * callers can refer to them without repeating the literals.
 */
using System;
using System.Xml.Serialization;
using Obsatia.Technics.Catalog.Parameters;
using Obsatia.Utils.Extensions;


namespace Obsatia.Technics.Catalog
{
    [Serializable()]
    [SmartAssembly.Attributes.DoNotPruneType()]
    public class AnnotationParameter : PartParameter
    {
        #region PRIVATE VARS
        
            /// <summary>
            /// These defaults apply to instances made with the parameterless constructor: not an
            /// instance, empty summary and syntax, and overriding allowed; m_linkId starts at 0.
            /// </summary>
            private bool m_isInstance = false;
            private int m_linkId;
            private string m_summary = "";
            private string m_syntax = "";
            private bool m_userCanOverride = true;

            /// <summary>
            /// Fixed code strings, reachable only through the static properties below, so every
            /// caller sees the same text.
            /// </summary>
            private const string m_procesCode = "PROCESCODE";
            private const string m_legionellaCode = "LEGIOCODE";
            private const string m_systeemNr = "SYSTEEMNR";
            private const string m_posNr = "POSNR";

        #endregion
        
        #region CONSTRUCTORS

            /// <summary>
            /// Leaves every field at its declared default; XmlSerializer can only create types that
            /// have a public parameterless constructor.
            /// </summary>
            public AnnotationParameter() { }
            public AnnotationParameter(String code, ParameterType parameterType, Object value)
                : base(code, parameterType, value)
            {
                m_isInstance = false;
            }

            /// <summary>
            /// Same as the three-argument constructor, but lets the caller mark the parameter as an
            /// instance right away.
            /// </summary>
            public AnnotationParameter(String code, ParameterType parameterType, Object value, bool isInstance)
                : base(code, parameterType, value)
            {
                m_isInstance = isInstance;
            }
        #endregion

        #region PROPERTIES

            public bool IsInstance
            {
                get { return m_isInstance; }
                set { m_isInstance = value; }
            }

            public String Summary
            {
                get { return m_summary; }
                set { m_summary = value; }
            }
                            
            public int LinkId
            {
                get { return m_linkId; }
                set { m_linkId = value; }
            }
                

            public String Syntax
            {
                get { return m_syntax; }
                set { m_syntax = value; }
            }
                

            public bool UserCanOverride
            {
                get { return m_userCanOverride; }
                set { m_userCanOverride = value; }
            }

            public static String ProcesCode
            {
                get { return m_procesCode; }
            }

            public static String LegionellaCode
            {
                get { return m_legionellaCode; }
            }

            public static String SysteemNr
            {
                get { return m_systeemNr; }
            }

            public static String PosNr
            {
                get { return m_posNr; }
            }

        #endregion

        #region METHODS
            
            /// <summary>
            /// MemberwiseClone copies every field one level deep, including the fields declared in
            /// PartParameter. The strings and value types here can then be changed independently,
            /// while any reference-typed field in the base class stays shared with the source.
            /// </summary>
            public AnnotationParameter CloneValue()
            {
                return this.MemberwiseClone() as AnnotationParameter;
            }

        #endregion
    }
}
