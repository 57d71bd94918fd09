// Stand-in for the host's AdWindows.dll: the ribbon and InfoCenter surface the parts call. It grows with the
// parts that use it.
namespace Autodesk.Windows
{
}

namespace Autodesk.Internal.InfoCenter
{
}
