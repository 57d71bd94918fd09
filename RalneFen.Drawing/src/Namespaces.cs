// Namespaces the files of this part name in `using` lines only; no type of this product lives in them.
namespace RalneFen.Drawing.Absolute { }
namespace RalneFen.General.Logging { }
namespace RalneFen.SolutionBuilder.Definitions.Equipment { }
namespace RalneFen.XData.Registry.ExtensibleStorage { }
