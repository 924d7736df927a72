// Stand-in for the Brimeto licence client SDK (Brimeto.Licensing): the namespaces the driver part imports; the
// types stand in the other files of this project.
namespace Brimeto.Licensing.Portable { internal static class NamespaceMarker { } }
namespace Brimeto.Licensing.Utilities { internal static class NamespaceMarker { } }
