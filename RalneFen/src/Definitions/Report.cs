/*
 * Report is a plain record of a report's name, description, two baseline counts, account and
 * client identifiers, SPName, parameter text and XSL text; it has no behavior.
 */
using Newtonsoft.Json;
using RalneFen.Technical;

namespace RalneFen.Definitions
{
    public class Report
    {
        public string Description { get; set; }
        public string Name { get; set; }
        public int NumberOfBaselines { get; set; }
        public int NumberOfRequirmentBaselines { get; set; }

        public string Account { get; set; }
        public string ClientId { get; set; }
        public string SPName { get; set; }
        public string Parameters { get; set; }
        public string XSLString { get; set; }
        
    }
}
