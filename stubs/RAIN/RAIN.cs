// Stand-in for RAIN AI: its namespaces (src only imports them; a namespace exists for a referencing assembly only through a type), written for this project.
namespace RAIN.Action { internal static class NamespaceMarker { } }
namespace RAIN.Core { internal static class NamespaceMarker { } }
namespace RAIN.Entities { internal static class NamespaceMarker { } }
namespace RAIN.Entities.Basic { internal static class NamespaceMarker { } }
namespace RAIN.Entities.Aspects { internal static class NamespaceMarker { } }
namespace RAIN.Representation { internal static class NamespaceMarker { } }
namespace RAIN.Animation { internal static class NamespaceMarker { } }
namespace RAIN.Navigation { internal static class NamespaceMarker { } }
namespace RAIN.Navigation.Agents { internal static class NamespaceMarker { } }
namespace RAIN.Navigation.Agents.Movements { internal static class NamespaceMarker { } }
namespace RAIN.Navigation.Graph { internal static class NamespaceMarker { } }
namespace RAIN.Navigation.Targets { internal static class NamespaceMarker { } }
namespace RAIN.Navigation.Threading { internal static class NamespaceMarker { } }
namespace RAIN.Navigation.Pathfinding { internal static class NamespaceMarker { } }
namespace RAIN.Navigation.Surfaces { internal static class NamespaceMarker { } }
namespace RAIN.Navigation.NavMesh { internal static class NamespaceMarker { } }
namespace RAIN.Serialization { internal static class NamespaceMarker { } }
