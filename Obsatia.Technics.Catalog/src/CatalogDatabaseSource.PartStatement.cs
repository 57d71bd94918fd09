/*
 * Builds the SELECT used to read catalog parts: one SqlQuery rooted at C010_HULPSTUKKEN that takes
 * columns from the part, material, manufacturer, flange-type and pressure-class tables and from
 * the shared part hierarchy. PartStatement builds the query once and keeps it in m_partQuery.
 * Later reads reset only its WHERE and ORDER BY lists, so each caller adds its own filters to the
 * same columns and joins. The public static helpers each append fixed columns or joins to any
 * SqlQuery passed in, so other queries can reuse the chain from C005_ONDERDELEN through
 * C022_SUBTYPE and C003_TYPE to C001_DOMEINEN. None of them checks for an existing entry, so
 * calling one twice appends its items twice.
 */
namespace Obsatia.Technics.Catalog
{
  using System;
  using System.Data;

  using Obsatia.Technics.Catalog.Diagnostics;
  using Obsatia.Technics.Catalog.Rules;
  using Obsatia.Technics.Catalog;
  using Obsatia.Technics.Data.Database;
  using Obsatia.Technics.Data.Database.Query;

  using NPQ.T.W32;
  using System.Windows.Forms;


  using Newtonsoft.Json;

  /// <summary>
  /// DataSource voor 'CatalogExport'.
  /// </summary>
  public partial class CatalogDatabaseSource
  {
    #region PartStatement

    ///<summary>
    /// Query voor alle onderdelen
    ///</summary>
    protected SqlQuery PartStatement
    {
      // After the first read, the same object is returned with its conditions and sort order
      // emptied but its columns and joins kept. A caller must finish with its filters before the
      // next read of this property, because that read clears them.
      get {
        if (m_partQuery != null) {
          // Clearing here keeps conditions from an earlier caller from piling up. For example, if
          // a caller added a filter on C010_ID, the next read returns the same query with no
          // filter but still holding the 22 joins this getter adds.
          m_partQuery.Wheres.Clear();
          m_partQuery.OrderByFields.Clear();
          return m_partQuery;
        }

        if (m_partQuery == null) {
          m_partQuery = new SqlQuery(QueryType.Select, "C010_HULPSTUKKEN");

          AddConnectorFields(m_partQuery);

          //***** Onderdelen tabel * **********
          m_partQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_ID"));
          m_partQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_ARTIKELNR"));
          m_partQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_VERKORT"));
          m_partQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_EANNUMMER"));
          m_partQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_OMSAFMETING"));
          m_partQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_OMSCHRIJVING"));
          m_partQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_FORMULEARTNR"));
          m_partQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_HOEK"));
          m_partQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_HOEKSTR"));
          m_partQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_GEWICHT"));
          m_partQuery.Fields.Add(new Field("C010_HULPSTUKKEN", "C010_IS_USERCONTENT"));

          //***** Hulpstukmaterialen tabel *****
          m_partQuery.Fields.Add(new Field("C009_HULPSTUKMATERIALEN", "C009_CODE"));
          // The material comes from C009_HULPSTUKMATERIALEN, joined below directly on the part's
          // C009_ID.
          m_partQuery.Fields.Add(new Field("C009_HULPSTUKMATERIALEN", "C009_OMSCHRIJVING"));

          //***** Fabrikanten Leveranciers *****
          m_partQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_CODE"));
          m_partQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_OMSCHRIJVING"));
          m_partQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_TIJDELIJK"));
          m_partQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_GLN"));
          m_partQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_IS_USERCONTENT"));
          m_partQuery.Fields.Add(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_APPENDAGES"));

          //***** Onderdelen ******
          AddPartBaseFields(m_partQuery);

          //***** Flenssoorten *****
          m_partQuery.Fields.Add(new Field("C120_FLENSSOORTEN", "C120_ID"));
          // C120_FLENSSOORTEN is reached through the connection table
          // C008_AANSLUITINGENPERONDERDELEN, not the part itself, so these values follow each
          // connection row.
          m_partQuery.Fields.Add(new Field("C120_FLENSSOORTEN", "C120_CODE"));
          m_partQuery.Fields.Add(new Field("C120_FLENSSOORTEN", "C120_OMSCHRIJVING"));
          
          //***** Drukrappen *****
          m_partQuery.Fields.Add(new Field("C117_DRUKTRAPPEN", "C117_ID"));
          // Unlike the flange type, C117_DRUKTRAPPEN is joined on the part's own C117_ID.
          m_partQuery.Fields.Add(new Field("C117_DRUKTRAPPEN", "C117_CODE"));
          m_partQuery.Fields.Add(new Field("C117_DRUKTRAPPEN", "C117_OMSCHRIJVING"));
          m_partQuery.Fields.Add(new Field("C117_DRUKTRAPPEN", "C117_DRUKTRAP"));
          m_partQuery.Fields.Add(new Field("C117_DRUKTRAPPEN", "C117_MAXDRUK"));
          m_partQuery.Fields.Add(new Field("C117_DRUKTRAPPEN", "C117_VOLGNUMMER"));

          //***** Onderdelen tabel joins *****
          m_partQuery.Joins.Add(new Join(new Field("C011_VERBINDINGEN", "C010_ID"), new Field("C010_HULPSTUKKEN", "C010_ID")));
          // The chain runs from the part to C011_VERBINDINGEN, then to
          // C008_AANSLUITINGENPERONDERDELEN, and from that row to C007, C024 and C015. A part
          // matching several C011_VERBINDINGEN rows can appear once per match. Each join's second
          // field names a table introduced earlier in the list, and this order keeps that true.
          m_partQuery.Joins.Add(new Join(new Field("C008_AANSLUITINGENPERONDERDELEN", "C008_ID"), new Field("C011_VERBINDINGEN", "C008_ID")));
          m_partQuery.Joins.Add(new Join(new Field("C007_AANSLUITINGSMETHODES", "C007_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C007_ID")));
          m_partQuery.Joins.Add(new Join(new Field("C024_NLSFBCODES", "C024_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C024_ID")));
          m_partQuery.Joins.Add(new Join(new Field("C009_HULPSTUKMATERIALEN", "C009_ID"), new Field("C010_HULPSTUKKEN", "C009_ID")));
          m_partQuery.Joins.Add(new Join(new Field("C012_FABRIKANTEN_LEVERANCIERS", "C012_ID"), new Field("C010_HULPSTUKKEN", "C012_ID")));
          m_partQuery.Joins.Add(new Join(new Field("C015_EIGENSCHAPNAMEN", "C015_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C015_ID")));

          //***** Onderdeel joins ******
          AddPartBaseJoin(m_partQuery);
          // AddPartBaseJoin runs first because it brings in C005_ONDERDELEN from the part's
          // C005_ID. Every join in AddPartBaseJoins hangs off C005_ONDERDELEN or a table joined
          // from it.
          AddPartBaseJoins(m_partQuery);

          //***** Aansluitingen joins ******
          m_partQuery.Joins.Add(new Join(new Field("C100_AANSLUITWEERGAVES", "C100_ID"), new Field("C007_AANSLUITINGSMETHODES", "C100_ID")));
          // These joins refer to C007_AANSLUITINGSMETHODES and C008_AANSLUITINGENPERONDERDELEN
          // from the first join block, so they must stay after it.
          m_partQuery.Joins.Add(new Join(new Field("C023_POORTOMSCHRIJVINGEN", "C023_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C023_ID")));
          m_partQuery.Joins.Add(new Join(new Field("C120_FLENSSOORTEN", "C120_ID"), new Field("C008_AANSLUITINGENPERONDERDELEN", "C120_ID")));

          //***** Drukytrappen joins ******
          m_partQuery.Joins.Add(new Join(new Field("C117_DRUKTRAPPEN", "C117_ID"), new Field("C010_HULPSTUKKEN", "C117_ID")));
        }

        return m_partQuery;
      }
    }

    #endregion PartStatement


    #region AddPartBaseJoins

    ///<summary>
    /// Onderdeel JOINS
    ///</summary>
    public static void AddPartBaseJoins(SqlQuery query)
    {
      //***** Knoopuitvoeringen joins *****
      AddNodeImplementationJoin(query);

      //***** Hulpstukfamilies joins *****
      AddPartFamilyJoin(query);

      //***** Weergaves joins *****
      AddDisplayJoin(query);

      //***** Bitmap code joins *****
      AddBitmapCodeJoin(query);

      //***** Subtype joins *****
      AddSubtypeJoin(query);

      //***** Autocad symbolen joins *****
      AddAutocadSymbolJoin(query);

      //***** Tabel joins *****
      AddTableJoin(query);

      //***** Type joins *****
      AddTypeJoin(query);

      //***** Interpretatie joins *****
      AddInterpretationJoin(query);

      //***** Domein joins *****
      AddDomainJoin(query);
    }

    #endregion AddPartBaseJoins

    #region AddDomainJoin

    ///<summary>
    /// Domein joins
    ///</summary>
    public static void AddDomainJoin(SqlQuery query)
    {
      // Links on C003_TYPE.C001_ID, so AddTypeJoin must already have run on the query, as it does
      // in AddPartBaseJoins.
      query.Joins.Add(new Join(new Field("C001_DOMEINEN", "C001_ID"), new Field("C003_TYPE", "C001_ID")));
    }

    #endregion AddDomainJoin

    #region AddInterpretationJoin

    ///<summary>
    /// Interpretatie joins
    ///</summary>
    public static void AddInterpretationJoin(SqlQuery query)
    {
      // Like the domain join, this one needs C003_TYPE already present.
      query.Joins.Add(new Join(new Field("C002_INTERPRETATIES", "C002_ID"), new Field("C003_TYPE", "C002_ID")));
    }

    #endregion AddInterpretationJoin

    #region AddTypeJoin

    ///<summary>
    /// Type joins
    ///</summary>
    public static void AddTypeJoin(SqlQuery query)
    {
      // Reaches C003_TYPE through C022_SUBTYPE, so the subtype join must come first. The
      // interpretation and domain joins then hang off this one.
      query.Joins.Add(new Join(new Field("C003_TYPE", "C003_ID"), new Field("C022_SUBTYPE", "C003_ID")));
    }

    #endregion AddTypeJoin

    #region AddTableJoin

    ///<summary>
    /// Tabel joins
    ///</summary>
    public static void AddTableJoin(SqlQuery query)
    {
      // Needed whenever AddSubTypeFields is used, because that helper also selects
      // C025_TABELLEN.C025_TABEL.
      query.Joins.Add(new Join(new Field("C025_TABELLEN", "C025_ID"), new Field("C022_SUBTYPE", "C025_ID")));
    }

    #endregion AddTableJoin

    #region AddSubtypeJoin

    ///<summary>
    /// Subtype joins
    ///</summary>
    public static void AddSubtypeJoin(SqlQuery query)
    {
      // Needs C005_ONDERDELEN in the query. The C055, C025 and C003 joins all attach to the
      // subtype added here.
      query.Joins.Add(new Join(new Field("C022_SUBTYPE", "C022_ID"), new Field("C005_ONDERDELEN", "C022_ID")));
    }

    #endregion AddSubtypeJoin

    #region AddAutocadSymbolJoin

    ///<summary>
    /// Autocad symbool joins
    ///</summary>
    public static void AddAutocadSymbolJoin(SqlQuery query)
    {
      // The symbol is reached through C022_SUBTYPE.C055_ID, not through the part, so this must
      // follow AddSubtypeJoin.
      query.Joins.Add(new Join(new Field("C055_AUTOCADSYMBOLEN", "C055_ID"), new Field("C022_SUBTYPE", "C055_ID")));
    }

    #endregion AddAutocadSymbolJoin

    #region AddBitmapCodeJoin

    ///<summary>
    /// Bitmap code join
    ///</summary>
    public static void AddBitmapCodeJoin(SqlQuery query)
    {
      // Joins on C104_ID_BITMAP only. The C104_ID_MAATV column selected by AddSimplePartBaseFields
      // is not resolved to a C104_BITMAPS row.
      query.Joins.Add(new Join(new Field("C104_BITMAPS", "C104_ID"), new Field("C005_ONDERDELEN", "C104_ID_BITMAP")));
    }

    #endregion AddBitmapCodeJoin

    #region AddDisplayJoin

    ///<summary>
    /// Weergave joins
    ///</summary>
    public static void AddDisplayJoin(SqlQuery query)
    {
      // Supplies the table for the columns that AddDisplayFields selects.
      query.Joins.Add(new Join(new Field("C006_WEERGAVES", "C006_ID"), new Field("C005_ONDERDELEN", "C006_ID")));
    }

    #endregion AddDisplayJoin

    #region AddPartFamilyJoin

    ///<summary>
    /// Hulpstukfamilies joins
    ///</summary>
    public static void AddPartFamilyJoin(SqlQuery query)
    {
      // The family is reached from C004_KNOOPUITVOERINGEN.C042_ID, so AddNodeImplementationJoin
      // must run first on the same query.
      query.Joins.Add(new Join(new Field("C042_HULPSTUKFAMILIES", "C042_ID"), new Field("C004_KNOOPUITVOERINGEN", "C042_ID")));
    }

    #endregion AddPartFamilyJoin

    #region AddPartBaseFields

    ///<summary>
    /// Adds base part fields
    ///</summary>
    public static void AddPartBaseFields(SqlQuery query)
    {
      //***** Knoopuitvoeringen tabel *****
      AddNodeImplementationFields(query);

      //***** Onderdelen tabel *****
      AddSimplePartBaseFields(query);

      //***** Weergaven tabel *****
      AddDisplayFields(query);

      //***** Bitmap code field *****
      AddBitmapCodeField(query);

      //***** Subtype fields *****
      AddSubTypeFields(query);

      //***** Autocad symbool fields *****
      AddAutocadSymbolFields(query);

      //***** Type fields *****
      AddTypeFields(query);

      //***** Interpretatie fields *****
      AddInterpretationFields(query);

      //***** Domein fields *****
      AddDomainFields(query);
    }

    #endregion AddPartBaseFields

    #region AddNodeImplementationJoin

    ///<summary>
    /// Adds node implementation join
    ///</summary>
    public static void AddNodeImplementationJoin(SqlQuery query)
    {
      // Comes first in AddPartBaseJoins because the family join attaches to the table added here.
      query.Joins.Add(new Join(new Field("C004_KNOOPUITVOERINGEN", "C004_ID"), new Field("C005_ONDERDELEN", "C004_ID")));
    }

    #endregion AddNodeImplementationJoin

    #region AddPartBaseJoin

    ///<summary>
    /// Adds part base join
    ///</summary>
    public static void AddPartBaseJoin(SqlQuery query)
    {
      // This is the bridge from C010_HULPSTUKKEN to C005_ONDERDELEN. A query rooted at another
      // table must supply its own link to C005_ONDERDELEN before calling AddPartBaseJoins.
      query.Joins.Add(new Join(new Field("C005_ONDERDELEN", "C005_ID"), new Field("C010_HULPSTUKKEN", "C005_ID")));
    }

    #endregion AddPartBaseJoin

    #region AddBitmapCodeField

    ///<summary>
    /// Adds bitmap code field
    ///</summary>
    public static void AddBitmapCodeField(SqlQuery query)
    {
      // Takes only the code of the row found by AddBitmapCodeJoin, which must be in the same
      // query.
      query.Fields.Add(new Field("C104_BITMAPS", "C104_CODE"));
    }

    #endregion AddBitmapCodeField

    #region AddDomainFields

    ///<summary>
    /// Adds domain fields
    ///</summary>
    public static void AddDomainFields(SqlQuery query)
    {
      //***** Domein *****
      query.Fields.Add(new Field("C001_DOMEINEN", "C001_CODE"));
      // Needs AddDomainJoin, which reaches C001_DOMEINEN through C003_TYPE.
      query.Fields.Add(new Field("C001_DOMEINEN", "C001_OMSCHRIJVING"));
    }

    #endregion AddDomainFields

    #region AddInterpretationFields

    ///<summary>
    /// Adds interpretation fields
    ///</summary>
    public static void AddInterpretationFields(SqlQuery query)
    {
      //***** Interpretatie *****
      query.Fields.Add(new Field("C002_INTERPRETATIES", "C002_CODE"));
      // Needs AddInterpretationJoin, and through it AddTypeJoin.
      query.Fields.Add(new Field("C002_INTERPRETATIES", "C002_OMSCHRIJVING"));
    }

    #endregion AddInterpretationFields

    #region AddTypeFields

    ///<summary>
    /// Adds type fields
    ///</summary>
    public static void AddTypeFields(SqlQuery query)
    {
      //***** Type *****
      query.Fields.Add(new Field("C003_TYPE", "C003_ID"));
      query.Fields.Add(new Field("C003_TYPE", "C003_CODE"));
      query.Fields.Add(new Field("C003_TYPE", "C003_OMSCHRIJVING"));
    }

    #endregion AddTypeFields

    #region AddSubTypeFields

    ///<summary>
    /// Adds subtype field
    ///</summary>
    public static void AddSubTypeFields(SqlQuery query)
    {
      //***** Subtype *****
      query.Fields.Add(new Field("C022_SUBTYPE", "C022_ID"));
      // Selects from two tables, C022_SUBTYPE here and C025_TABELLEN below, so the query needs
      // both AddSubtypeJoin and AddTableJoin.
      query.Fields.Add(new Field("C022_SUBTYPE", "C022_CODE"));
      query.Fields.Add(new Field("C022_SUBTYPE", "C022_OMSCHRIJVING"));
      query.Fields.Add(new Field("C022_SUBTYPE", "C022_APPENDAGEKOPPELING"));

      //***** Tabellen *****
      query.Fields.Add(new Field("C025_TABELLEN", "C025_TABEL"));
    }

    #endregion AddSubTypeFields

    #region AddAutocadSymbolFields

    ///<summary>
    /// Adds Autocad symbol fields
    ///</summary>
    public static void AddAutocadSymbolFields(SqlQuery query)
    {
      // Needs AddAutocadSymbolJoin, which in turn needs the subtype join.
      query.Fields.Add(new Field("C055_AUTOCADSYMBOLEN", "C055_ID"));
      query.Fields.Add(new Field("C055_AUTOCADSYMBOLEN", "C055_OMSCHRIJVING"));
      query.Fields.Add(new Field("C055_AUTOCADSYMBOLEN", "C055_DEFAULTSYM"));
    }

    #endregion AddAutocadSymbolFields

    #region AddDisplayFields

    ///<summary>
    /// Adds display fields
    ///</summary>
    public static void AddDisplayFields(SqlQuery query)
    {
      // Needs AddDisplayJoin on the same query.
      query.Fields.Add(new Field("C006_WEERGAVES", "C006_MODULE"));
      query.Fields.Add(new Field("C006_WEERGAVES", "C006_APPLICATIE"));
      query.Fields.Add(new Field("C006_WEERGAVES", "C006_CODE"));
    }

    #endregion AddDisplayFields

    #region AddSimplePartBaseFields

    ///<summary>
    /// Adds simple base part fields
    ///</summary>
    public static void AddSimplePartBaseFields(SqlQuery query)
    {
      //***** Onderdelen tabel *****
      query.Fields.Add(new Field("C005_ONDERDELEN", "C005_ID"));
      // Both columns come from C005_ONDERDELEN itself, so only the join that brings in that table
      // is required. C104_ID_MAATV is returned as a raw key.
      query.Fields.Add(new Field("C005_ONDERDELEN", "C104_ID_MAATV"));
    }

    #endregion AddSimplePartBaseFields
  }
}
