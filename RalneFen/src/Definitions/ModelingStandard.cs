/*
 * Plain settings record for one modeling standard: its name, description, type-name syntaxes and
 * shared parameter file name.
 */
namespace RalneFen.Definitions
{
    public class ModelingStandard
    {
        public string StandardName { get; set; }
        public string Description { get; set; }
        public string TypeNameSyntax { get; set; }
        public string TypeNameSyntaxFittings { get; set; }
        public string SharedParameterFileName { get; set; }

    }




}
