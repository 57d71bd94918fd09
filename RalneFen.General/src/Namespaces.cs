// Namespaces that the files of this part only name in a using line.
namespace RalneFen.AzureHelper { }
