// The namespace Game is imported by game files; this makes it exist.
namespace Game
{
    internal static class NamespaceMarker
    {
    }
}
