/*
 * Classification entry with code, description and a numeric NlSfb code. Equality and hashing use
 * Code alone. The discipline is looked up from the first two characters of NlSfbCode. The static
 * properties build fixed entries.
 */
using System;
using Obsatia.Technics.Catalog.Preferences;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    [Serializable, DoNotPruneTypeAttribute]
    public class NlSfb
    {
        private int id, m_formulier;

        private string m_code = "";
        private string m_description = "";
        private string m_nlSfbCode = "";

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // The exact type check means instances of a subclass never equal an NlSfb.
            if (obj.GetType() != typeof(NlSfb))
                return false;

            NlSfb nlSfb = obj as NlSfb;
            return Code.Equals(nlSfb.Code);
        }

        public override int GetHashCode()
        {
            return Code.GetHashCode();
        }

        public override string ToString()
        {
            if (m_code == null) return "";
            return m_code;
        }

        public virtual string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public virtual string NlSfbCode
        {
            get { return m_nlSfbCode; }
            set { m_nlSfbCode = value; }
        }

        public virtual int Formulier
        {
            get { return m_formulier; }
            set { m_formulier = value; }
        }

        public string GetDisciplineCode()
        {
            if (string.IsNullOrEmpty(m_nlSfbCode)) return "";
            // For NlSfbCode "5611" this returns "56".
            return this.m_nlSfbCode.Substring( 0, 2);
        }

        public Discipline GetDiscipline()
        {
            var regelCtrl = new DisciplineController();
            return regelCtrl.getDiscipline(0, GetDisciplineCode());
        }

        public string GetFullDescription()
        {
            return m_nlSfbCode + " " + m_description;
        }

        public NlSfb CloneValues()
        {
            // Shallow copy; the fields are ints and strings, so the copy shares no changeable
            // state.
            return this.MemberwiseClone() as NlSfb;
        }

        /// <summary>
        /// Each access builds a new instance, so changing one returned entry never affects later
        /// calls.
        /// </summary>
        public static NlSfb CVA
        {
            get { return new NlSfb() { Code = "CVA", Description = "CV leidingen A", NlSfbCode = "5611"}; }
        }
        public static NlSfb CVR
        {
            get { return new NlSfb() { Code = "CVR", Description = "CV leidingen R", NlSfbCode = "5612" }; }
        }
        public static NlSfb KWA
        {
            get { return new NlSfb() { Code = "KWA", Description = "Koelwater A", NlSfbCode = "5503" }; }
        }
        public static NlSfb KWR
        {
            get { return new NlSfb() { Code = "KWR", Description = "Koelwater R", NlSfbCode = "5504" }; }
        }
    }
}
