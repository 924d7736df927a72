/*
 * Sets up the process-wide Android application object. When the process starts, it maps service
 * interfaces to implementations in DependencyManager and closes that registration. It then
 * resolves the service URL provider to give the coordinate-system service its address, and
 * attaches a lifecycle observer to the whole process. The static CurrentActivity property holds a
 * FragmentActivity that any code in the process can set and read.
 */
using System;
using Android.App;
using Android.Dialog;
using Android.Runtime;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using LorbeVio.Platforms.Android;
using Brimeto.Connect.Maps;
using Brimeto.Solvarix.Application.Droid.Implementations;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Base.Interfaces;
using Brimeto.Solvarix.Core.Driver;
using Brimeto.Solvarix.Core.Driver.Droid;
using Brimeto.Solvarix.Core.Driver.Interfaces;
using Brimeto.Solvarix.Core.Driver.Licensing;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Exif;
using Brimeto.Solvarix.Interfaces;
using IGNSSDriverModel = Brimeto.Solvarix.Core.Model.Interfaces.IGNSSDriverModel;
using INativeDependencyLoader = Brimeto.Solvarix.Tools.Interfaces.INativeDependencyLoader;
using ISolvarix = Brimeto.Solvarix.Core.Model.Interfaces.ISolvarix;
using ISolvarixFileManager = Brimeto.Solvarix.Core.Utils.Interfaces.ISolvarixFileManager;

namespace Brimeto.Solvarix.Application.Droid
{
    /// <summary>
    /// The attribute makes this class the application entry in the generated Android manifest, with
    /// debugging off and the given application icon.
    /// </summary>
    [Android.App.Application(Debuggable = false, Icon = "@drawable/m_icon")]
    public class SolvarixApplication : Android.App.Application
    {
        /// <summary>
        /// Backing slot for CurrentActivity, shared by the whole process; it is null until some
        /// code assigns an activity.
        /// </summary>
        private static FragmentActivity CurrentActivityType { get; set; }

        public static FragmentActivity CurrentActivity
        {
            get => CurrentActivityType;
            set => CurrentActivityType = value;
        }

        /// <summary>
        /// The Android runtime calls this handle-and-ownership constructor to create the managed
        /// peer of the Java application object, so it must stay even though it adds no logic.
        /// </summary>
        public SolvarixApplication(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        /// <summary>
        /// Order matters here. All registrations must be complete before SolvarixServiceInit resolves
        /// anything. The analytics observer is attached last, at process level, so it follows
        /// foreground and background changes of the whole app rather than of a single activity.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            SolvarixApplicationInit();
            // Runs before the observer is attached, so the coordinate-system service already has
            // its URL when the first lifecycle event can arrive.
            SolvarixServiceInit();
            ProcessLifecycleOwner.Get().Lifecycle.AddObserver(TELVITROAndroidListener.Instance);
        }

        private void SolvarixApplicationInit()
        {
            // Registrations that pass InjectionType.SingleInstance ask the container for one
            // shared instance; those without it use the Add overload's default.
            DependencyManager.Add<IDiagnostics.IDiagnostics, Diagnostics_Android>(InjectionType.SingleInstance);
            DependencyManager.Add<IRepositoryManager, Core.Cloud.Sync.RepositoryManager>(
                InjectionType.SingleInstance);
            DependencyManager.Add<IServiceUrlProvider, ServiceUrlProvider>(InjectionType.SingleInstance);
            DependencyManager.Add<IConnectMaps, ConnectMaps>();
            DependencyManager.Add<IFeatureService, FeatureService>(InjectionType.SingleInstance);
            DependencyManager.Add<ISolvarix, Core.Base.Solvarix>(InjectionType.SingleInstance);
            DependencyManager.Add<IBrimetoLicensingV2, BrimetoLicensingV2_Android>(InjectionType.SingleInstance);
            DependencyManager.Add<IButtonBarFactory, ButtonBarFactory_Android>();
            DependencyManager.Add<IDiagnostics.ILog, Log_Android>();
            DependencyManager.Add<ISolvarixFileManager, Implementations.SolvarixFileManager_Android>();
            DependencyManager.Add<IAuthenticationHandler, AuthenticationHandler_Android>(
                InjectionType.SingleInstance);
            DependencyManager.Add<IFolderProvider.IFolderProvider, FolderProvider_Android>();
            DependencyManager.Add<INotificationManager, NotificationManager_Android>();
            DependencyManager.Add<ITranslationManager, TranslationManager_Android>();
            DependencyManager.Add<INavigationManager, NavigationManager_Android>(
                InjectionType.SingleInstance);
            DependencyManager.Add<IGraphicsFactory, GraphicsFactory>(InjectionType.SingleInstance);
            DependencyManager.Add<IExif, Exif_Android>();
            DependencyManager.Add<IProxyInfoProvider, ProxyInfoProvider_Android>();
            DependencyManager.Add<IShortCutHandler, ShortCutHandler_Android>(
                InjectionType.SingleInstance);
            DependencyManager.Add<IVersionInfo, VersionInfo_Android>();
            DependencyManager.Add<ISounds, Sounds_Android>();
            DependencyManager.Add<IEula, Eula_Android>();
            DependencyManager.Add<IAssetHelper, AssetHelper_Android>();
            DependencyManager.Add<IGeomagneticField, GeomagneticField_Android>();
            DependencyManager.Add<ILicensingPreferencesShared, LicensingPreferencesShared_Android>();
            DependencyManager.Add<IDeviceName, DeviceName_Android>();
            DependencyManager.Add<ICatalystUtilities, CatalystUtilities_Android>();
            DependencyManager.Add<IGnssDeviceFactory, GnssDeviceFactory>();
            DependencyManager.Add<ILocationSettingManager, LocationSettingManager_Android>();
            DependencyManager.Add<IToastManager, ToastManager_Android>();
            DependencyManager.Add<IExternalDeviceSelector, ExternalDeviceSelector_Android>();
            DependencyManager.Add<IPermissionHandler, PermissionHandler_Android>();
            DependencyManager.Add<INativeDependencyLoader, NativeDependencyLoader_Android>(
                InjectionType.SingleInstance);
            // Coordinate system, GNSS settings, GNSS driver model, units and compass are all
            // registered with InjectionType.SingleInstance, like the core services above.
            DependencyManager.Add<ICoordinateSystemManager, CoordinateSystemManager>(
                InjectionType.SingleInstance);
            DependencyManager.Add<IGNSSSettingManager, GNSSSettingManager>(
                InjectionType.SingleInstance);
            DependencyManager.Add<IGNSSDriverModel, GNSSDriverModel>(
                InjectionType.SingleInstance);
            DependencyManager.Add<IUnitManager, UnitManager>(InjectionType.SingleInstance);
            DependencyManager.Add<ICompassUnit, ECompass>(InjectionType.SingleInstance);
            DependencyManager.Add<ISolvarixThumbnailHandler, SolvarixThumbnailHandler_Android>(InjectionType.SingleInstance);
            // Called once after the last Add, so every mapping above exists before
            // SolvarixServiceInit makes its first Get; any new registration belongs above this
            // call.
            DependencyManager.FinishInitialization();
        }

        private void SolvarixServiceInit()
        {
            // The coordinate-system service asks the address of the app's service list.
            Brimeto.Solvarix.CoordinateSystem.CoordinateSystemService.Instance(false, true).ServiceUrl = DependencyManager.Get<IServiceUrlProvider>().UserCoordinateSystemServiceUri;
        }
    }
}
