// Namespaces that the files of this part only name in a using line.
namespace RalneFen.Technical { }
namespace RalneFen.Technical.Products { }
namespace RalneFen.Technical.TMSearch { }
namespace RalneFen.Definitions.Extensions { }
