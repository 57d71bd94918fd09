/*
 * Copies the current row of a SqlDataReader into a new IndexProduct, reading every field by column
 * name, so the caller must already have positioned the reader on a row with Read. Most text
 * columns go through ToString, which turns a database null into an empty string. The columns cast
 * directly to int or bool must hold a value. A null reader yields null rather than an empty
 * product.
 */
using System;
using System.Data.SqlClient;
using RalneFen.Definitions;

namespace RalneFen.MEP
{
    public class IndexHelper
    {
        public static IndexProduct CreateIndexProduct(SqlDataReader dr)
        {
            IndexProduct p = null;
            if (dr == null) return p;
            p = new IndexProduct();
            p.Id = (int) dr["S198_ID"];
            p.Code = dr["S198_CODE"].ToString();
            p.Omschrijving = dr["S198_OMSCHRIJVING"].ToString();
            p.DOMEIN = dr["S198_DOMEIN"].ToString();
            p.C001_CODE = dr["C001_CODE"].ToString();
            p.TYPE = dr["S198_TYPE"].ToString();
            p.C003_CODE = dr["C003_CODE"].ToString();
            p.SUBTYPE = dr["S198_SUBTYPE"].ToString();
            p.C022_CODE = dr["C022_CODE"].ToString();
            p.GTIN = dr["S198_GTIN"].ToString();
            p.UITVOERING = dr["S198_UITVOERING"].ToString();
            p.C004_CODE = dr["C004_CODE"].ToString();
            p.ARTIKELNR = dr["S198_ARTIKELNR"].ToString();
            p.FABRIKANT = dr["S198_FABRIKANT"].ToString();
            p.GLN = dr["S198_GLN"].ToString();
            p.AFMETING = dr["S198_AFMETING"].ToString();
            p.MATERIAAL = dr["S198_MATERIAAL"].ToString();
            p.EVMATERIAAL = dr["S198_EVMATERIAAL"].ToString();
            p.DRUKTRAP = dr["S198_DRUKTRAP"].ToString();
            p.EVDRUKTRAP = dr["S198_EVDRUKTRAP"].ToString();
            p.SYSTEEM = dr["S198_SYSTEEM"].ToString();
            p.HOEK = dr["S198_HOEK"] != DBNull.Value ? Convert.ToDouble(dr["S198_HOEK"].ToString()) : 0;
            p.ISSYMBOOL = (bool) dr["S198_ISSYMBOOL"];
            p.VAKGEBIED = dr["S198_VAKGEBIED"].ToString();
            p.DISCIPLINE = dr["S198_DISCIPLINE"].ToString();
            p.NLSFB = dr["S198_NLSFB"].ToString();
            p.REVITCATEGORIE = dr["S198_REVITCATEGORIE"].ToString();
            p.C105_CODE = dr["C105_CODE"].ToString();
            p.C106_CODE = dr["C106_CODE"].ToString();
            p.C024_CODE = dr["C024_CODE"].ToString();
            p.DIAM1 = Convert.ToDouble(dr["S198_DIAM1"].ToString());
            p.DIAM2 = Convert.ToDouble(dr["S198_DIAM2"].ToString());
            p.LOCATIEBITMAP = dr["S198_LOCATIEBITMAP"].ToString();
            p.IDDATABASE = (int) dr["S198_IDDATABASE"];
            p.IDARTIKEL = dr["S198_IDARTIKEL"].ToString();
            p.VORM = (int) dr["S198_VORM"];
            // Only SYS_DTUPD keeps a database null as null; the other text columns turn it into an
            // empty string.
            p.SYS_DTUPD = dr["SYS_DTUPD"] != DBNull.Value ? dr["SYS_DTUPD"].ToString() : null;
            p.SYS_USRUPD = dr["SYS_USRUPD"].ToString();
            p.R157_CODE = dr["R157_CODE"].ToString();
            p.HOSTTYPE = dr["S198_HOSTTYPE"].ToString();
            p.StatusCode = dr["S207_CODE"].ToString();
            p.ChangeOrderCode = dr["S208_CODE"].ToString();
            p.ChangeOrderDescription = dr["S208_OMSCHRIJVING"].ToString();
            p.SearchTags = dr["S198_TAGS"].ToString();
            // Appending an empty string turns a null into an empty string before ToUpper is
            // called, so Guid is never null and is always upper-case.
            p.Guid = (dr["S198_GUID"]?.ToString() + string.Empty).ToUpper();
            return p;
        }
    }
}
