// Namespaces the files of this part name in `using` lines only; no type of this product lives in them.
namespace RalneFen.Drawing.Core.Extensions { }
