// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): namespace
// Brimeto.Ssi.DriverCommon.Core.Android, the loader of the SDK's native libraries. There are no native
// libraries here; the loader only keeps the folder it is told to load them from.
namespace Brimeto.Ssi.DriverCommon.Core.Android
{
    public class NativeDependencyLoader
    {
        private static readonly NativeDependencyLoader instance = new NativeDependencyLoader();

        private NativeDependencyLoader()
        {
        }

        public static NativeDependencyLoader Instance
        {
            get { return instance; }
        }

        /// <summary>The folder the native libraries are loaded from.</summary>
        public string LibDir { get; set; }
    }
}
