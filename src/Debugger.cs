// The namespace Debugger is imported by game files; this makes it exist.
namespace Debugger
{
    internal static class NamespaceMarker
    {
    }
}
