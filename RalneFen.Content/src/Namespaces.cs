// Namespaces the files of this part name in `using` lines only; no type of this product lives in them.
namespace RalneFen.General.ContentCenter { }
namespace RalneFen.General.Helpers { }
namespace RalneFen.General.MouseHook { }
namespace RalneFen.RevitLayer.Extensions { }
namespace RalneFen.UIRvtLayer.PlumbingSelection { }
namespace RalneFen.UserContent { }
namespace RalneFen.RevitLayer.Helpers { }
namespace RalneFen.RevitLayer.ConfigGenerator { }
namespace RalneFen.Content.PipesAndFittings.Definitions { }
namespace Galritra.App { }
