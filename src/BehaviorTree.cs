// The namespace BehaviorTree is imported by game files; this makes it exist.
namespace BehaviorTree
{
    internal static class NamespaceMarker
    {
    }
}
