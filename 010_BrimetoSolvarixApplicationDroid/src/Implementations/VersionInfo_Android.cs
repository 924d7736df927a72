using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Core.Base.Interfaces;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
	/// <summary>
	/// Android implementation for version info.
	/// </summary>
	public class VersionInfo_Android : IVersionInfo
	{
		readonly IDiagnostics.IDiagnostics diagService;
		readonly ITranslationManager translationManager;

		/// <summary>
		/// Initializes a new instance of the <see cref="VersionInfo_Android"/> class.	
		/// </summary>
		/// <param name="diagnostics"></param>
		/// <param name="translationManager"></param>
		public VersionInfo_Android(IDiagnostics.IDiagnostics diagnostics, ITranslationManager translationManager)
		{
			this.diagService = diagnostics;
			this.translationManager = translationManager;
		}

		/// <summary>
		/// Gets the version translated where Version |X.X.X|
		/// </summary>
		/// <returns>The version translated.</returns>
		public string VersionTranslated 
		{
			get 
			{
				// When the package info cannot be read, no label is produced and the result is an
				// empty string.
				var strVersion = VersionCode;
				return
					string.IsNullOrEmpty (strVersion) ? string.Empty : this.translationManager.GetTranslationFromId ("Version") + ": " + strVersion;
			}
		}

		public string VersionShort 
		{
			get 
			{
				var strVersion = VersionCode;
				return
					string.IsNullOrEmpty (strVersion) ? string.Empty : "Ver.: " + strVersion;
			}		
		}
		/// <summary>
		/// Gets the context package info.
		/// </summary>
		/// <returns>The context package info.</returns>
		private PackageInfo GetContextPackageInfo
		{			
			get{
				var context = Android.App.Application.Context;

				// Returns null when the package manager or package name is not available, so
				// callers must handle a missing package info.
				if (context.PackageManager == null || string.IsNullOrEmpty (context.PackageName))
					return null;
				try
				{
					return context.PackageManager.GetPackageInfo
					(context.PackageName, 0);
				}
				catch (PackageManager.NameNotFoundException e)
				{
					// A missing own package is logged at debug level and null is returned instead
					// of throwing.
					diagService.CommonDiagnostics(e.Message, e.StackTrace, DiagnosticsLevel.debug); 
					e.PrintStackTrace();
				}
				return null;
			}			
		}

		/// <summary>
		/// Version combining build and package version.
		/// </summary>		
		private string VersionCode
		{
			get
			{
				var packageInfo = GetContextPackageInfo;
				if (packageInfo == null)
					return null;

				return packageInfo.VersionName + "." + packageInfo.VersionCode.ToString();
			}
		}

		/// <summary>
		/// Gets the build version.
		/// </summary>
		/// <value>The build version.</value>
		public string BuildVersion
		{
			get
			{
				var packageInfo = GetContextPackageInfo;
				if (packageInfo == null)
					return null;
				return packageInfo.VersionName;

			}
		}

		/// <summary>
		/// Gets the build number.
		/// </summary>
		/// <value>The build number.</value>
		public int BuildNumber
		{
			get
			{
				// Unlike BuildVersion, there is no null check here, so a missing package info
				// makes this throw instead of returning a default.
				return GetContextPackageInfo.VersionCode;
			}
		}
		/// <summary>
		/// Gets the native library directory where Android
		/// has extracted the native libraries.
		/// </summary>
		/// <value>The native library directory.</value>
		public string NativeLibraryDir
		{
			get
			{
				var appInfo = Android.App.Application.Context.ApplicationInfo;
				if (appInfo == null)
					return null;
				return appInfo.NativeLibraryDir;				
			}
		}

		/// <summary>
		/// Compares a to b
		/// </summary>
		/// <returns>0 if {version1 == version2} 1 if {version1 > version2} -1 if {version1 < version2}.</returns>
		/// <param name="version1">Version1.</param>
		/// <param name="version2">Version2.</param>
		public int CompareVersions(string version1, string version2)
		{
			// Each dot-separated part must parse as an int, e.g. "2.4.1". A null argument, an
			// empty part or a suffix such as "1.0-beta" throws here.
			var version1List = version1.Split(".").Select(int.Parse).ToList();
			var version2List = version2.Split(".").Select(int.Parse).ToList();

			// Missing parts count as 0, so "1.2" against "1.2.5" returns -1.
			// A version with fewer parts is compared as if padded with zeros.
			for (var i = 0; i < Math.Max(version1List.Count, version2List.Count); i++)
			{
				var val1 = i < version1List.Count ? version1List[i] : 0;
				var val2 = i < version2List.Count ? version2List[i] : 0;
				if (val1 < val2) return -1;
				if (val1 > val2) return 1;
			}
			return 0;
		}

		/// <summary>
		/// Sends the installed app versions.
		/// </summary>
		public void SendInstalledAppVersions()
		{
		    string versionPlayServices = String.Empty;

		    var chromeVersion = GetAppVersion("com.android.chrome");
            diagService.CommonDiagnostics($"Chrome Version: {chromeVersion}", DiagnosticsLevel.debug);
		    versionPlayServices = GetAppVersion("com.google.android.gms");
		    diagService.CommonDiagnostics($"Play Services Version: {versionPlayServices}", DiagnosticsLevel.debug);
            LogAndroidR();

		}

		/// <summary>
		/// Logs the browser packages that support custom tabs.
		/// </summary>
		private void LogAndroidR()
		{
			var customTabsIntent = new Intent();

			var pm = Android.App.Application.Context.PackageManager;
			var activityIntent =
                new Intent()
                    .SetAction(Intent.ActionView)
                    .AddCategory(Intent.CategoryBrowsable)
                    .SetData(Android.Net.Uri.FromParts("http", "", null));
		    // The request asks for every activity that can open a plain http link, which gives the
		    // list of installed browsers to check.
		    var resolvedActivityList = pm.QueryIntentActivities(activityIntent, 0);

            foreach (var info in resolvedActivityList)
            {
                // The same intent object is reused for each browser; the action is always the same
                // and only the target package changes.
                customTabsIntent.SetAction("android.support.customtabs.action.CustomTabsService");
                customTabsIntent.SetPackage(info.ActivityInfo.PackageName);
                // A browser supports custom tabs only when it exports a service for this action,
                // so a non-null result marks it as supported.
                if (pm.ResolveService(customTabsIntent, 0) != null)
                    diagService.CommonDiagnostics($"CustomTabsPackage \"{info.ActivityInfo.PackageName}\" supported", DiagnosticsLevel.debug);
            }
        }

        /// <summary>
        /// Gets the version name of an installed package.
        /// </summary>
        /// <param name="packageName">Package name.</param>
        /// <returns></returns>
        private string GetAppVersion(string packageName)
		{
			if (Android.App.Application.Context.PackageManager == null)
				return null;
			try
			{
				var info = Android.App.Application.Context.PackageManager.GetPackageInfo(packageName,0);
				return info?.VersionName;
			}
			catch (PackageManager.NameNotFoundException)
			{
				return null;
			}
		}
	}
}
