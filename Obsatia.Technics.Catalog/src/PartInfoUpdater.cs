/*
 * Collects manufacturer article keys, fetches all their parts in one PartController.GetParts call,
 * then answers lookups from that fetched list. AddManufacturerArticle calls must come before
 * SetParts, and GetPart returns null for everything until SetParts has run.
 */
using System.Collections;
using Obsatia.Technics.Catalog.Preferences;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    public class PartInfoUpdater
    {
        ArrayList m_manufacturerArticles = new ArrayList();
        PartCollection m_parts = new PartCollection();

        public void AddManufacturerArticle(string articleNr, string manufacturerCode)
        {
            var manufacturerArticle = new ManufacturerArticle();
            manufacturerArticle.ArticleNumber = articleNr;
            manufacturerArticle.ManufacturerCode = manufacturerCode;
            // Duplicate detection depends on ManufacturerArticle's Equals, since
            // ArrayList.Contains compares with it.
            if (!m_manufacturerArticles.Contains(manufacturerArticle))
            {
                m_manufacturerArticles.Add(manufacturerArticle);
            }
        }

        public void SetParts()
        {
            var partController = new PartController();
            var moaArtikel = new ManufacturerArticle[m_manufacturerArticles.Count];
            for (int i = 0; i < m_manufacturerArticles.Count; i++)
            {
                moaArtikel[i] = (ManufacturerArticle)m_manufacturerArticles[i];
            }
            m_parts = partController.GetParts(moaArtikel);
        }

        public Part GetPart(string articleNumber, string manufacturerCode)
        {
            foreach (var part in m_parts)
            {
                // Article numbers are compared after trimming both sides, so " 123 " matches
                // "123"; the manufacturer code must match exactly, and the first match wins.
                if (part.ArticleNr.Trim() == articleNumber.Trim() && part.Manufacturer.Code == manufacturerCode)
                {
                    return part;
                }
            }
            return null;
        }


    }
}
