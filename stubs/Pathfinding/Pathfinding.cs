// Stand-in for the A* Pathfinding Project: its namespace (src only imports it; a namespace exists for a referencing assembly only through a type), written for this project.
namespace Pathfinding { internal static class NamespaceMarker { } }
