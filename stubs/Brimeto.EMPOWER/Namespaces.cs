// Stand-in for the Brimeto EMPOWER module / Android location service bridge (Brimeto.EMPOWER): the namespaces the
// driver part imports; the types stand in the other files of this project.
namespace Brimeto.EMPOWER.Common { internal static class NamespaceMarker { } }
namespace Brimeto.EMPOWER.Common.Android.Utils { internal static class NamespaceMarker { } }
namespace Brimeto.EMPOWER.Common.Portable { internal static class NamespaceMarker { } }
namespace Brimeto.EMPOWER.Common.Portable.Errors { internal static class NamespaceMarker { } }
namespace Brimeto.EMPOWER.Manager { internal static class NamespaceMarker { } }
namespace Brimeto.EMPOWER.Manager.Common { internal static class NamespaceMarker { } }
namespace Brimeto.EMPOWER.Manager.Droid { internal static class NamespaceMarker { } }
namespace Brimeto.EMPOWER.Manager.Droid.Utils { internal static class NamespaceMarker { } }
namespace Brimeto.EMPOWER.Manager.Interfaces { internal static class NamespaceMarker { } }
namespace Brimeto.EMPOWER.Manager.Licencing { internal static class NamespaceMarker { } }
