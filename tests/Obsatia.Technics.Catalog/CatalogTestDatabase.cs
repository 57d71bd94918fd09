/*
 * Builds one shared SQLite catalogue per test process. On first access the schema files are
 * registered in a fresh temp folder and seeded with a small set of reference rows and fittings.
 * The Catalog property guards creation with a lock and resets the default connection on every
 * read. Execute runs the seed here and is also used by other test classes that add rows of their
 * own.
 */
using System;
using System.IO;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Data.Database;

namespace RalneFen.Tests.ObsatiaTechnicsCatalog
{
    /// <summary>
    /// One small catalogue per test run: the shipped schema in SQLite files registered through
    /// CatalogDatabase, with reference rows, two elbows and a tee written through the schema.
    /// </summary>
    internal static class CatalogTestDatabase
    {
        /// <summary>
        /// Guards both the lazy creation and the default switch, so concurrent tests cannot
        /// register the files twice.
        /// </summary>
        private static readonly object s_lock = new object();
        /// <summary>
        /// Null until the first read of Catalog; after that every caller gets this same connection.
        /// </summary>
        private static IDatabaseConnection s_catalog;

        /// <summary>
        /// Rows are listed so that each referenced id is inserted before the rows that point at it,
        /// for example the C005 rows after the C022, C006 and C004 rows they name. No value may
        /// contain ';', because Execute splits on it. Ids here stay below the 901 range used by the
        /// composite-solution seed.
        /// </summary>
        private const string Seed = @"
insert into C001_DOMEINEN values (1,'H','Hulpstuk');
insert into C002_INTERPRETATIES values (1,'BOCHT','Bocht');
insert into C003_TYPE (C003_ID,C001_ID,C002_ID,C003_CODE,C003_OMSCHRIJVING) values (1,1,1,'B','Bocht'),(2,1,1,'T','T-stuk');
insert into C022_SUBTYPE (C022_ID,C003_ID,C022_CODE,C022_OMSCHRIJVING,C002_ID) values (1,1,'B90','Bocht 90',1),(2,2,'T90','T-stuk 90',1);
insert into C042_HULPSTUKFAMILIES (C042_ID,C042_CODE,C042_OMSCHRIJVING) values (1,'PVC','PVC');
insert into C004_KNOOPUITVOERINGEN (C004_ID,C042_ID,C004_CODE,C004_OMSCHRIJVING,C004_BUIGEN) values (1,1,'LM','Lijmen',0),(2,1,'BU','Buigen',1);
insert into C006_WEERGAVES (C006_ID,C006_MODULE,C006_APPLICATIE,C006_CODE) values (1,'Elbow','C#','EL'),(2,'Tee','C#','TE');
insert into C005_ONDERDELEN (C005_ID,C022_ID,C006_ID,C004_ID) values (1,1,1,1),(2,2,2,1),(3,1,1,2);
insert into C007_AANSLUITINGSMETHODES (C007_ID,C007_CODE,C007_OMSCHRIJVING,C007_PASTOPLEIDING) values (1,'LM','Lijmmof',1);
insert into C015_EIGENSCHAPNAMEN (C015_ID,C015_CODE,C015_TYPE,C015_OMSCHRIJVING) values (1,'HOH','N','Hart op hart');
insert into C016_WEERGAVEEIGENSCHAPPEN (C016_ID,C015_ID,C006_ID) values (1,1,1);
insert into C008_AANSLUITINGENPERONDERDELEN (C008_ID,C005_ID,C007_ID,C008_POORTNR,C008_VORM) values (1,1,1,1,0),(2,1,1,2,0),(3,2,1,1,0),(4,2,1,2,0),(5,2,1,3,0);
insert into C012_FABRIKANTEN_LEVERANCIERS (C012_ID,C012_CODE,C012_OMSCHRIJVING) values (1,'WAVIN','Wavin');
insert into C009_HULPSTUKMATERIALEN (C009_ID,C009_CODE,C009_OMSCHRIJVING) values (1,'PVC','PVC');
insert into C010_HULPSTUKKEN (C010_ID,C010_ARTIKELNR,C010_OMSCHRIJVING,C010_OMSAFMETING,C010_HOEK,C005_ID,C009_ID,C012_ID,C010_IS_USERCONTENT) values
  (1,'B110','Bocht 110','110',90,1,1,1,0),(2,'B160','Bocht 160','160',90,1,1,1,0),(3,'T110','T-stuk 110','110',90,2,1,1,0);
insert into C017_HULPSTUKEIGENSCHAPPEN (C017_ID,C010_ID,C016_ID,C017_WAARDNUM) values (1,1,1,150);
insert into C011_VERBINDINGEN (C011_ID,C010_ID,C008_ID,C011_DIAMETER,C011_ZAAGMAAT,C011_X,C011_XAFTAKX) values
  (1,1,1,110,60,-60,-1),(2,1,2,110,60,0,0),(3,2,1,160,90,-90,-1),(4,2,2,160,90,0,0),(5,3,3,110,55,-55,-1),(6,3,4,110,55,55,1),(7,3,5,110,55,0,0);
insert into C043_BUIGMACHINES (C043_ID,C043_CODE,C004_ID) values (1,'M1',2);
insert into C044_BUIGBLOKMATEN (C044_ID,C043_ID,C044_DIAMETER,C044_BUIGHOEK,C044_BUIGSTRAAL,C044_BUIGMAAT) values (1,1,110,90,330,0);
insert into C026_LEIDINGSYSTEMEN (C026_ID,C026_CODE,C026_OMSCHRIJVING) values (1,'PVC-LM','PVC lijmen'),(2,'PVC-BU','PVC buigen');
insert into C097_VOORKEURUITVOERINGEN (C097_ID,C026_ID,C004_ID) values (1,1,1),(2,2,2);
insert into C136_WARMTEAFGIFTECORRECTIE (C136_ID,C136_AANVOERTEMP,C136_RETOURTEMP,C136_RUIMTETEMP,C136_CORRECTIEFACTOR) values (1,75,65,20,1.0);
";

        /// <summary>
        /// The catalogue connection, made default again on every call.
        /// </summary>
        public static IDatabaseConnection Catalog
        {
            // Seeding runs once per process, inside the same lock as creation, so no caller gets
            // an unseeded connection.
            get
            {
                lock (s_lock)
                {
                    if (s_catalog == null)
                    {
                        // A new GUID per process keeps this run from sharing files in the temp
                        // folder with any other run.
                        string dir = Path.Combine(Path.GetTempPath(), "t006_" + Guid.NewGuid().ToString("N"));
                        Directory.CreateDirectory(dir);
                        // The catalogue, user and settings databases each get their own file in
                        // the folder.
                        s_catalog = CatalogDatabase.RegisterSQLite(Path.Combine(dir, "catalog.db"), Path.Combine(dir, "user.db"), Path.Combine(dir, "settings.db"));
                        Execute(s_catalog, Seed);
                    }
                    // This runs on every read, not only after creation.
                    DatabaseConnections.SetDefault(CatalogDatabase.CatalogConnectionId);
                    return s_catalog;
                }
            }
        }

        /// <summary>Runs the statements, separated by ';', on the connection.</summary>
        public static void Execute(IDatabaseConnection connection, string statements)
        {
            // Splitting on ';' leaves the whitespace after the last statement as a final piece,
            // which the length check skips; an empty or blank string runs nothing.
            foreach (string statement in statements.Split(';'))
            {
                if (statement.Trim().Length > 0)
                    connection.ExecuteNonQuery(statement);
            }
        }
    }
}
