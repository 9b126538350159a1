// Stand-in for namespaces of the studio library (and two others) that the game imports without using
// any of their types: a namespace only reaches another assembly through a type, hence one marker each.
namespace Branono.Tasks { internal static class NamespaceMarker { } }
namespace Branono.MVCS { internal static class NamespaceMarker { } }
namespace Statosphere { internal static class NamespaceMarker { } }
namespace Assets.src.Quasario.Services { internal static class NamespaceMarker { } }
