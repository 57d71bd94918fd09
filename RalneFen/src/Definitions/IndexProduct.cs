/*
 * Flat product record holding many string codes, a few numeric fields and an IsNewProduct flag
 * that starts false. ToString builds a display string from it and CloneValues makes a shallow
 * copy. IndexProductReport extends it with status and change-order details and inherits both
 * methods.
 */
using System;

namespace RalneFen.Definitions
{
    public class IndexProduct
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Omschrijving { get; set; }
        public string DOMEIN { get; set; }
        public string C001_CODE { get; set; }
        public string TYPE { get; set; }
        public string C003_CODE { get; set; }
        public string SUBTYPE { get; set; }
        public string C022_CODE { get; set; }
        public string GTIN { get; set; }
        public string UITVOERING { get; set; }
        public string C004_CODE { get; set; }
        public string ARTIKELNR { get; set; }
        public string FABRIKANT { get; set; }
        public string GLN { get; set; }
        public string AFMETING { get; set; }
        public string MATERIAAL { get; set; }
        public string EVMATERIAAL { get; set; }
        public string DRUKTRAP { get; set; }
        public string EVDRUKTRAP { get; set; }
        public string SYSTEEM { get; set; }
        public double HOEK { get; set; }
        public bool ISSYMBOOL { get; set; }
        public string VAKGEBIED { get; set; }
        public string DISCIPLINE { get; set; }
        public string NLSFB { get; set; }
        public string REVITCATEGORIE { get; set; }
        public string C105_CODE { get; set; }
        public string C106_CODE { get; set; }
        public string C024_CODE { get; set; }
        public double DIAM1 { get; set; }
        public double DIAM2 { get; set; }
        public string LOCATIEBITMAP { get; set; }
        public int IDDATABASE { get; set; }
        public string IDARTIKEL { get; set; }
        public int VORM { get; set; }
        public string R157_CODE { get; set; }
        public string HOSTTYPE { get; set; }
        public string StatusCode { get; set; }
        public string ChangeOrderCode { get; set; }
        public string ChangeOrderDescription { get; set; }
        public string SYS_DTUPD { get; set; }
        public string SYS_USRUPD { get; set; }
        public string SearchTags { get; set; }
        public bool IsNewProduct { get; set; }
        public string Guid { get; set; }

        public IndexProduct()
        {
            this.IsNewProduct = false;
        }

        public override string ToString()
        {
            // Joins Omschrijving, UITVOERING, MATERIAAL, AFMETING and DRUKTRAP with single spaces
            // after removing "NLRS_" and "_gen_CGA" from Omschrijving; null fields print as empty,
            // and one pass collapses doubled spaces. Example: "NLRS_Bocht_gen_CGA", null, "PVC",
            // "110", "PN10" gives "Bocht  PVC 110 PN10", then "Bocht PVC 110 PN10". Omschrijving
            // must not be null.
            string description = string.Format("{0} {1} {2} {3} {4}",
                            this.Omschrijving.Replace("NLRS_", "").Replace("_gen_CGA", ""),
                            this.UITVOERING,
                            this.MATERIAAL,
                            this.AFMETING,
                            this.DRUKTRAP).Replace("  ", " ");

            // Converted with the current culture, so 22.5 may print as 22,5. A value of 0 converts
            // to "0" and adds nothing, while 45 appends " 45°".
            string hoek = Convert.ToString(this.HOEK);
            if (!string.IsNullOrEmpty(hoek) && !hoek.Equals("0"))
            {
                description += String.Format(" {0}°", hoek);
            }
            return description;
        }

        /// <summary>
        /// MemberwiseClone keeps the runtime type, so cloning an IndexProductReport returns an
        /// IndexProductReport with its report fields. Every member is a string or value type, so
        /// reassigning a field on the copy leaves the source unchanged.
        /// </summary>
        public IndexProduct CloneValues()
        {
            return this.MemberwiseClone() as IndexProduct;
        }
    }

    public class IndexProductReport : IndexProduct
    {
        public string StatusDescription { get; set; }
        public string ChangeOrderCustomer { get; set; }
        public string ChangeOrderDate { get; set; }
        public string ChangeOrderUser { get; set; }
        public int ChangeOrderSequence { get; set; }

        public IndexProductReport()
        {

        }
    }
}
