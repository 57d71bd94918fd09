/*
 * A settings record for one export definition: its structure, fields, grouping, parameters, a
 * stored procedure name, an initial filter and how many baselines to include. Nothing is
 * initialised, so strings start null and NumberOfBaselines zero.
 */
namespace RalneFen
{
    namespace Definitions
    {
        public class Export
        {
            public string Description { get; set; }
            public string ID { get; set; }
            public string Structure { get; set; }
            public string FreeFields { get; set; }
            public string Parameters { get; set; }
            public string TableFields { get; set; }
            public string GroupField { get; set; }
            public string GroupFieldCategory { get; set; }
            public int NumberOfBaselines { get; set; }
            public string ClientId { get; set; }
            public string StoredProcedure { get; set; }
            public string InitialFilter { get; set; }

            public Export() { }
        }

    }
}
