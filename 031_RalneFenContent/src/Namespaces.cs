// Namespaces the files of this part name in `using` lines only; no type of this product lives in them.
namespace RalneFen.General.ContentCenter { }
namespace RalneFen.General.Helpers { }
namespace RalneFen.General.MouseHook { }
namespace RalneFen.RevitLayer.Extensions { }
namespace RalneFen.UIRvtLayer.PlumbingSelection { }
// The parts of these two (017, 040) are not referenced on the start path yet (issue 12); these lines go then.
namespace RalneFen.UserContent { }
namespace RalneFen.UIRvtLayer { }
