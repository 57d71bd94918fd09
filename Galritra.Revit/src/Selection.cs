namespace Galritra.Revit
{
    /// <summary>
    /// The source of the elements a documentation tree lists. The values are those of the matching
    /// RalneFen.Definitions.DocumentationElementType members, so a stored choice reads as either.
    /// </summary>
    public enum Selection
    {
        Invalid = -1,
        RevitElements = 101,
        RevitAssembly = 301,
        RevitGroup = 302,
        RalneFenGroup = 501,
        RalneFenGroupDetailOnly = 502,
        RalneFenGroupPrimary = 503,
        RalneFenGroupDetail = 504,
        RevitProject = 701,
        RevitProjectDependencies = 702,
        RevitScopebox = 721,
        RevitScopeboxDependencies = 722,
        RevitSpaces = 750,
        RalneFenProjectGroup = 901,
        RalneFenProjectGroupDependencies = 902
    }
}
