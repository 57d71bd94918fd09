/*
 * Holds one discipline template, which links a discipline, a view soort, a view type and a view
 * template under a single id. It can produce a copy that owns its own copies of those four
 * objects.
 */
namespace Obsatia.Technics.Catalog
{
    using System;
    using SmartAssembly.Attributes;

    [Serializable]
    [DoNotObfuscateType]
    [DoNotPruneType]
    public class RvtDisciplineTemplate
    {
        private int id;
        /// <summary>
        /// Each reference member starts as a new empty instance, so it is null only if a caller
        /// assigns null to it.
        /// </summary>
        private Preferences.Discipline m_discipline = new Preferences.Discipline();
        private RvtViewSoort m_rvtViewSoort = new RvtViewSoort();
        private RvtViewType m_viewType = new RvtViewType();
        private RvtViewTemplate m_viewTemplate = new RvtViewTemplate();

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual Preferences.Discipline Discipline
        {
            get { return m_discipline; }
            set { m_discipline = value; }
        }

        public virtual RvtViewSoort ViewSoort
        {
            get { return m_rvtViewSoort; }
            set { m_rvtViewSoort = value; }
        }

        public virtual RvtViewType ViewType
        {
            get { return m_viewType; }
            set { m_viewType = value; }
        }

        public virtual RvtViewTemplate ViewTemplate
        {
            get { return m_viewTemplate; }
            set { m_viewTemplate = value; }
        }

        public RvtDisciplineTemplate CloneValues()
        {
            // MemberwiseClone copies the id and the references. Each non-null reference member is
            // then replaced, through its property setter, by its own CloneValues copy, so the copy
            // shares none of them with the original. Null members stay null.
            RvtDisciplineTemplate newRvtDisciplineTemplate = this.MemberwiseClone() as RvtDisciplineTemplate;

            if (m_discipline != null)
                newRvtDisciplineTemplate.Discipline = m_discipline.CloneValues();
            if (m_rvtViewSoort != null)
                newRvtDisciplineTemplate.ViewSoort = m_rvtViewSoort.CloneValues();
            if (m_viewType != null)
                newRvtDisciplineTemplate.ViewType = m_viewType.CloneValues();
            if (m_viewTemplate != null)
                newRvtDisciplineTemplate.ViewTemplate = m_viewTemplate.CloneValues();
            return newRvtDisciplineTemplate;
        }
    }
}
