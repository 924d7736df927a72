using Android.OS;
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Opengl;
using System.Text;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Interfaces;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
	public partial class DeviceName_Android : IDeviceName
	{
		private readonly IDiagnostics.IDiagnostics diagnostics;
		
		/// <summary>
		/// key value, which returns device manufacturer.
		/// </summary>
		public string Manufacturer
		{
			get
			{
				return Build.Manufacturer;
			}
		}

		/// <summary>
		/// hardware serial number, or "unknown" if not available.
		/// </summary>
		public  string Serial
		{
			get
			{
				return Build.Serial;
			}
		}

		/// <summary>
		/// value used when a serial number is not available ("unknown").
		/// </summary>
		public  string UnknownSerial
		{
			get
			{
				// Value Serial holds when the hardware serial cannot be read; compare against it
				// rather than against a literal.
				return Build.Unknown;
			}
		}

		/// <summary>
		/// Android ID of the device.
		/// </summary>
		public  string DeviceSerial
		{
			get
			{
				// Needs a current activity for its content resolver; reading this before one
				// exists fails on the cast.
				var deviceSerial = Android.Provider.Settings.Secure.GetString(((Android.Content.Context)SolvarixApplication.CurrentActivity).ContentResolver, Android.Provider.Settings.Secure.AndroidId);

				return deviceSerial;
			}
		}

		/// <summary>
		/// OS release version(e.g 4.1.2).
		/// </summary>
		public string OsReleaseVersion
		{
			get
			{
				return Build.VERSION.Release;
			}
		}

		/// <summary>
		/// OS Sdk version as text.
		/// </summary>
		public string OsSdkVersion
		{
			get
			{
				return Build.VERSION.Sdk;
			}
		}

		/// <summary>
		/// get build numeric version value.
		/// </summary>
		public int SdkVersion
		{
			get
			{
				return (int)Build.VERSION.SdkInt;
			}
		}

		/// <summary>
		/// get platforms supported non-deprecated ABIs.
		/// </summary>
		public IList<string> SupportedAbis
		{
			get
			{
				return Build.SupportedAbis;
			}
		}

		/// <summary>
		/// Determine CPU ABI.
		/// </summary>
		public  string CpuAbi
		{
			get
			{
				return Build.CpuAbi;
			}
		}

		/// <summary>
		/// Returns GLES version.
		/// </summary>
		public string GlEsVersion => supportsOpenGLES2.GlEsVersion;

	    /// <summary>
	    /// Packed GLES version number the device reports, not the version the app chose to use.
	    /// </summary>
	    public int UsedGlEsVersion => supportsOpenGLES2.ReqGlEsVersion;

		private ConfigurationInfo supportsOpenGLES2
		{
			get
			{
				var activityManager = (ActivityManager)((Context)SolvarixApplication.CurrentActivity).GetSystemService(Context.ActivityService);
				// Returns null when no activity manager is available, so GlEsVersion and
				// UsedGlEsVersion then throw on the null result.
				return activityManager?.DeviceConfigurationInfo;
			}
		}

	    public DeviceName_Android()
	    {
		    // Resolved once at construction, so the dependency manager must be set up before this
		    // class is created.
		    diagnostics = DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
	    }

	    /// <summary>
	    /// The marketing name of a device known by its code name and model; no list of such names is
	    /// kept here, so the fallback built from manufacturer and model is the name.
	    /// </summary>
	    private string GetDeviceName(string codename, string model, string fallback)
	    {
	        return fallback;
	    }

	    public string GetDeviceName()
		{
			var manufacturer = Build.Manufacturer;
			var model = Build.Model;

			// Uses the model alone when it already starts with the manufacturer, so a name is not
			// doubled; otherwise prefixes the capitalized manufacturer. The StartsWith check is
			// case-sensitive, so a lowercase manufacturer before a capitalized model still gets
			// prefixed.
			return GetDeviceName(Build.Device, model, model.StartsWith(manufacturer) ? CapitalizeAllWords(model) : CapitalizeAllWords(manufacturer) + " " + model);
		}
	}
}
