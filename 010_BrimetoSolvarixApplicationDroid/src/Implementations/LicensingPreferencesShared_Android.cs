/*
 * Keeps licensing values, chiefly a user id under "UserTid", in the app's default shared
 * preferences. Reads and writes go through the SharedPreferences property, which fetches the
 * preferences again when the cached wrapper's native handle is zero. Failures are reported to
 * diagnostics and not thrown. Setters return false, string reads return an empty string and bool
 * reads return false.
 */
using System;
using Android.App;
using Android.Content;
using AndroidX.Preference;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Interfaces;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
	  public class LicensingPreferencesShared_Android : ILicensingPreferencesShared
	  {
			private const string USER_TID = "UserTid";

			private readonly IDiagnostics.IDiagnostics _syDiagnostics;
			/// <summary>
			/// GetString returns this when a key is missing, so a missing key yields "-" and not
			/// null.
			/// </summary>
			private readonly string _defaultValue = "-";
			private ISharedPreferences _sharedPreferences = null;

			private ISharedPreferences SharedPreferences
			{
				  get
				  {
						// IsHandleValid reads the cached field directly, so the null check must
						// come first.
						if (_sharedPreferences is null || !IsHandleValid())
						{
							  _sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
						}
						return _sharedPreferences;

				  }
			}

			#region Constructor
			public LicensingPreferencesShared_Android()
			{
				  _syDiagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
				  _sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
			}
			#endregion

			public bool IsHandleValid()
			{
				  return this._sharedPreferences.Handle != IntPtr.Zero;
			}


			public string GetUserTid()
			{
				  // An empty value, including the one produced by a failed read, becomes null. A
				  // missing key gives "-", which is not empty, so "-" is returned.
				  return GetStringValue(USER_TID) is string _TID && !string.IsNullOrEmpty(_TID) ? _TID : null;
			}

			public void SetUserTid(string userTid)
			{
				  SetValue(USER_TID, userTid);
			}

			/// <summary>
			/// keyName is ignored. Only valueName is used as the preference key.
			/// </summary>
			public bool SetValue(string keyName, string valueName, string value)
			{
				  return SetValue(valueName, value);
			}
			public bool SetValue(string key, string value)//Storing Data
			{
				  try
				  {
						var editor = SharedPreferences.Edit();
						editor?.PutString(key, value);
						// True means only that no exception was thrown. The boolean returned by
						// Commit is not consulted.
						editor?.Commit();
						return true;
				  }
				  catch (System.Exception oException)
				  {
						_syDiagnostics.CommonDiagnostics(oException, "", IDiagnostics.Types.DiagnosticsLevel.Minimal);
						return false;

				  }
			}
			public bool SetValue(string key, bool value)//Storing Data
			{
				  try
				  {
						var editor = SharedPreferences.Edit();
						editor?.PutBoolean(key, value);
						editor?.Commit();
						return true;
				  }
				  catch (System.Exception oException)
				  {
						_syDiagnostics.CommonDiagnostics(oException, "", IDiagnostics.Types.DiagnosticsLevel.Minimal);
						return false;

				  }
			}

			public string GetStringValue(string keyName, string valueName)//Retreaving Data
			{
				  return GetStringValue(valueName);
			}
			public string GetStringValue(string keyName)//Retreaving Data
			{
				  var result = string.Empty;
				  try
				  {
						result = SharedPreferences.GetString(keyName, _defaultValue);
				  }
				  catch (System.Exception oException)
				  {
						_syDiagnostics.CommonDiagnostics(oException, "", IDiagnostics.Types.DiagnosticsLevel.Minimal);
				  }

				  return result;
			}

			public bool GetBoolValue(string keyName)//Retreaving Data
			{
				  bool result = false;
				  try
				  {
						result = SharedPreferences.GetBoolean(keyName, false);
				  }
				  catch (System.Exception oException)
				  {
						_syDiagnostics.CommonDiagnostics(oException, "", IDiagnostics.Types.DiagnosticsLevel.Minimal);
				  }
				  return result;
			}
	  }
}
