/*
 * Collects distinct article numbers, looks up the matching parts through PartController, and drops
 * every part whose trimmed article number occurs more than once. Manufacturer and short
 * description lookups then answer from the remaining parts, and the dropped parts can still be
 * queried separately. The order matters: AddArticle calls first, then GetManufacturers, then the
 * lookups. Lookups made before GetManufacturers find nothing, because m_parts starts empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Use 
    ///     AddArticle
    ///     GetManufacturers
    /// to produce list of manufacturers from plain articlenumbers.
    /// </summary>
    public class DivConverter
    {
        private Collection<string> m_articleNrs = new Collection<string>();
        private ManufacturerArticle[] m_manufacturerArticles = new ManufacturerArticle[0];
        private PartCollection m_parts = new PartCollection();
        private PartCollection m_duplicates = new PartCollection();

        /// <summary>
        /// Duplicates are detected by exact string match, so "A1" and "A1 " are both kept even
        /// though later lookups trim.
        /// </summary>
        public void AddArticle(string articleNr)
        {
            if (!this.m_articleNrs.Contains(articleNr))
                this.m_articleNrs.Add(articleNr);
        }

        /// <summary>
        /// Builds one request per article, fetches the parts, then moves every part whose article
        /// number is not unique out of the result.
        /// </summary>
        public void GetManufacturers()
        {
            FillInArticles();
            GetParts();
            GetDuplicates();
            RemoveDuplicates();
        }

        private void FillInArticles()
        {
            this.m_manufacturerArticles = new ManufacturerArticle[this.m_articleNrs.Count];
            int i = 0;
            foreach (String articleNr in this.m_articleNrs)
            {
                // ManufacturerCode is left null on each request, so only the article number is
                // passed along.
                this.m_manufacturerArticles[i].ArticleNumber = articleNr;
                this.m_manufacturerArticles[i].ManufacturerCode = null;

                i++;
            }
        }        

        private void GetParts()
        {
            PartController partCtrl = new PartController();
            m_parts = partCtrl.GetParts(m_manufacturerArticles);
        }

        private void GetDuplicates()
        {
            // Cleared first so a repeated GetManufacturers call does not accumulate duplicates
            // from earlier runs.
            m_duplicates.Clear();

            // Compares every pair once, and both parts of a matching pair are recorded. For parts
            // with article numbers "X", " X" and "Y", the first two become duplicates.
            for (int idx1 = 0; idx1 < m_parts.Count; idx1++)
            {
                Part part1 = m_parts[idx1];
                for (int idx2 = (idx1 + 1); idx2 < m_parts.Count; idx2++)
                {
                    Part part2 = m_parts[idx2];
                    if (part1.ArticleNr.Trim() == part2.ArticleNr.Trim())
                    {
                        AddDuplicate(part1);
                        AddDuplicate(part2);
                    }
                }
            }
        }

        void AddDuplicate(Part part)
        {
            // Keeps a part that matches several others from being listed more than once.
            if(!m_duplicates.Contains(part))
                m_duplicates.Add(part);
        }

        void RemoveDuplicates()
        {
            // All copies are removed, so an ambiguous article has no entry in m_parts.
            // GetManufacturerByArticleNumber then returns null for it, while
            // GetDuplicateManufacturerByArticleNumber returns the manufacturer of the first
            // duplicate listed.
            foreach (Part part in m_duplicates)
                m_parts.Remove(part);
        }

        public Manufacturer GetManufacturerByArticleNumber(String articleNumber)
        {
            foreach (Part part in this.m_parts)
                if (part.ArticleNr.Trim() == articleNumber.Trim())
                    return part.Manufacturer;

            return null;
        }

        public Manufacturer GetDuplicateManufacturerByArticleNumber(String articleNumber)
        {
            foreach (Part part in this.m_duplicates)
                if (part.ArticleNr.Trim() == articleNumber.Trim())
                    return part.Manufacturer;

            return null;
        }

        public String GetShortDescriptionByArticleNumber(String articleNumber)
        {
            foreach(Part part in this.m_parts)
                if (part.ArticleNr.Trim() == articleNumber.Trim() &&
                    part.ShortDescription != null &&
                    part.ShortDescription != "")
                    return part.ShortDescription;

            // Without a matching part that has a non-empty short description, the article number
            // passed in is returned unchanged.
            return articleNumber;
        }
    }
}
