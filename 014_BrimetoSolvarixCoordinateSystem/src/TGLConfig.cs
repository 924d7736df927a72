/*
 * Loads the native coordinate system and geodetic libraries with their wrappers, then points the
 * geodetic engine at the geodata folder from the registered folder provider. The static
 * constructor runs once before any member is used, so PreLoadLibs, SetupEnvironment and
 * ResetConfigured always follow a first load attempt and a first setup attempt. SetupEnvironment
 * caches success under a lock, and ResetConfigured clears that cache so the path is applied again
 * on the next call.
 */
using System;
using Brimeto.GeodeticXWrapper;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Tools.Interfaces;

namespace Brimeto.Solvarix.CoordinateSystem
{
    public static partial class TGLConfig
    {
        static readonly object SyncRoot;
        private static bool _configured;

        static TGLConfig()
        {
            SyncRoot = new object();
            _configured = false;

            try
            {
                // The four libraries load in this order. A failure stops the rest but is only
                // logged, and SetupEnvironment still runs below.
                DependencyManager.Get<INativeDependencyLoader>().LoadLib("CsdManagement");
                DependencyManager.Get<INativeDependencyLoader>().LoadLib("GeodeticX");
                DependencyManager.Get<INativeDependencyLoader>().LoadLib("CsdManagementCSWrapper");
                DependencyManager.Get<INativeDependencyLoader>().LoadLib("GeodeticXCSWrapper");
            }
            catch (Exception ex)
            {
                DependencyManager.Get<IDiagnostics.IDiagnostics>().CommonDiagnostics(ex, "TGLConfig", DiagnosticsLevel.Critical);
            }

            SetupEnvironment();
        }

        public static void PreLoadLibs()
        {
            var loader = DependencyManager.Get<INativeDependencyLoader>();
            // An empty library folder means nothing is loaded here. Otherwise only the libraries
            // the loader does not report as loaded are loaded, in the same order as in the static
            // constructor.
            if (loader.LibDir == string.Empty)
                return;

            try
            {
                if (!loader.LibLoaded("CsdManagement"))
                {
                    loader.LoadLib("CsdManagement");
                }

                if (!loader.LibLoaded("GeodeticX"))
                    loader.LoadLib("GeodeticX");
                if (!loader.LibLoaded("CsdManagementCSWrapper"))
                    loader.LoadLib("CsdManagementCSWrapper");

                if (!loader.LibLoaded("GeodeticXCSWrapper"))
                    loader.LoadLib("GeodeticXCSWrapper");
            }
            catch (Exception ex)
            {
                DependencyManager.Get<IDiagnostics.IDiagnostics>().CommonDiagnostics(ex, "TGLConfig, PreLoadLibs exception", DiagnosticsLevel.Critical);
            }
        }

        /// <summary>
        /// Points the geodetic engine (and with it the coordinate system database) at the geodata
        /// folder. Done once until ResetConfigured; false when the folder could not be set.
        /// </summary>
        public static bool SetupEnvironment()
        {
            lock (SyncRoot)
            {
                if (_configured)
                    return true;
                try
                {
                    var folderProvider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
                    // Only a Success code marks the setup as done. Any other code or an exception
                    // leaves _configured false, so a later call tries again.
                    _configured = GeodeticX.geoSetGeodataPath(folderProvider.GeodataDir) == geoErrorCode.Success;
                }
                catch (Exception ex)
                {
                    DependencyManager.Get<IDiagnostics.IDiagnostics>().CommonDiagnostics(ex, "TGLConfig, SetupEnvironment", DiagnosticsLevel.Critical);
                    _configured = false;
                }
                return _configured;
            }
        }

        public static void ResetConfigured()
        {
            _configured = false;
        }
    }
}
