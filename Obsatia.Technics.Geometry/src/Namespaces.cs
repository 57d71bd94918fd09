// Namespace that Brent.cs names in a using line; it holds no types.
namespace Exceptions
{
}
