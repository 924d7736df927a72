/*
 * Finds the app's native library directory through the current activity, opens shared libraries
 * from it with dlopen, and records each handle under the name it was loaded by. UnLoadLib and
 * LibLoaded rely on that record, so a library counts as loaded only after LoadLib has stored it.
 * LoadLib needs a current activity, because the directory is read from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Android.App;
using Android.Content.PM;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Tools.Interfaces;

namespace Brimeto.Solvarix.Application.Droid.Implementations;

public class NativeDependencyLoader_Android : INativeDependencyLoader
{
	private readonly IDiagnostics.IDiagnostics _diagnostics;

	/// <summary>
	/// dlopen flag that makes the loader resolve all undefined symbols before the call returns;
	/// LoadLib passes the same value, 2, as a literal.
	/// </summary>
	private const int RTLD_NOW = 2;

	[DllImport("dl", EntryPoint = "dlopen")]
	private static extern nint DlOpen([MarshalAs(UnmanagedType.LPTStr)] string path, int flags);

	[DllImport("dl", EntryPoint = "dlclose")]
	private static extern int DlClose(nint handle);

	/// <summary>
	/// Read again on each access, and null when there is no current activity or it has no
	/// ApplicationInfo.
	/// </summary>
	public string LibDir
	{
		get
		{
			Activity currentActivity = SolvarixApplication.CurrentActivity;
			Activity activity = currentActivity;
			if (activity == null)
			{
				return null;
			}
			ApplicationInfo applicationInfo = activity.ApplicationInfo;
			if (applicationInfo == null)
			{
				return null;
			}
			return applicationInfo.NativeLibraryDir;
		}
	}

	/// <summary>
	/// Keys are the names given to LoadLib, not file names, and loading the same name again
	/// overwrites the earlier handle.
	/// </summary>
	private readonly Dictionary<string, nint> _loadedLibs = new Dictionary<string, nint>();

	public NativeDependencyLoader_Android(IDiagnostics.IDiagnostics diagnostics)
	{
		_diagnostics = diagnostics;
	}

	public nint LoadLib(string libName)
	{
		nint ret = 0;
		if (string.IsNullOrEmpty(LibDir))
		{
			throw new Exception("LibDir not set");
		}
		// For example, "foo" becomes "libfoo.so" inside LibDir.
		string fileName = $"lib{libName}.so";
		string path = LibDir + "/" + fileName;
		if (!new FileInfo(path).Exists)
		{
			throw new Exception($"File {fileName} not found in {LibDir}");
		}
		ret = DlOpen(path, 2);
		_loadedLibs[libName] = ret;
		return ret;
	}

	public void UnLoadLib(string libName)
	{
		// The handle is removed from the map after dlclose, so LibLoaded then returns false for it.
		if (_loadedLibs.ContainsKey(libName))
		{
			DlClose(_loadedLibs[libName]);
			_loadedLibs.Remove(libName);
		}
	}

	/// <summary>
	/// True from a LoadLib of this name until an UnLoadLib of it.
	/// </summary>
	public bool LibLoaded(string libName)
	{
		if (_loadedLibs.ContainsKey(libName))
		{
			return true;
		}
		return false;
	}
}
