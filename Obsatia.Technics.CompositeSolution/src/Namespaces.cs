// Namespaces of this part that only a using line names; declared empty once so those usings resolve.
namespace Obsatia.Technics.CompositeSolution.Connection { }
namespace Obsatia.Technics.CompositeSolution.JointLayout { }
namespace Obsatia.Technics.CompositeSolution.Layout.PartFigures { }
namespace Obsatia.Technics.CompositeSolution.Solutions.CompositeSolutions { }
