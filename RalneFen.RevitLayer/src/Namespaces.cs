// Namespaces the files of this part name in `using` lines only; no type of this product lives in them.
namespace ClientFramework { }
namespace Galritra.Util { }
namespace modus { }
namespace RevitLayer { }
namespace Revit.Tools.RevitInterop.Revit { }
namespace RalneFen.Common { }
namespace RalneFen.Definitions.ExtensibleStorage { }
namespace RalneFen.Definitions.LogicalDefines { }
namespace RalneFen.General.Extensions { }
namespace RalneFen.General.Gui { }
namespace RalneFen.Logging.Facade { }
namespace RalneFen.RevitLayer.RevitGui { }
namespace RalneFen.RevitLayer.properties { }
namespace RalneFenException { }
