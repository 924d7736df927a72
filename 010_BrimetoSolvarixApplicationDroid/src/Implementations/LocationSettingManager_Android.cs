/*
 * Checks whether GPS can be used and, if not, guides the user toward enabling it.
 * GpsSettingEnabled asks the current activity's LocationManager. ShowGpsSettingsAlert offers
 * buttons to open system location settings, to run the Play services settings check, or to cancel.
 * That check describes a high-accuracy request. When the check is resolvable, it starts the system
 * resolution flow with request code RequestCheckSettings.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.Locations;
using AndroidX.AppCompat.App;
using Java.Lang;
using Brimeto.Solvarix.Interfaces;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
	  public class LocationSettingManager_Android : ILocationSettingManager
	  {
			private LocationManager _locationManager => (LocationManager)SolvarixApplication.CurrentActivity.GetSystemService(Context.LocationService);

			/// <summary>
			/// The request code passed to StartResolutionForResult. Handling code identifies the
			/// result by this value.
			/// </summary>
			public const int RequestCheckSettings = 1;

			public bool GpsSettingEnabled => _locationManager.IsProviderEnabled(LocationManager.GpsProvider);

			private async Task CheckGpsEntUsablity(System.Action cancelAction)
			{
				  try
				  {
						SettingsClient settingsClient = LocationServices.GetSettingsClient(SolvarixApplication.CurrentActivity);
						LocationRequest locationRequest = LocationRequest.Create();
						locationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
						// These intervals only describe the request that is checked against device
						// settings. No location updates are started here.
						locationRequest.SetInterval(10000);
						locationRequest.SetFastestInterval(2000);

						var settingsRequest = new LocationSettingsRequest.Builder().AddLocationRequest(locationRequest);
						settingsRequest.SetAlwaysShow(true);

						try
						{
							  var states = await settingsClient.CheckLocationSettingsAsync(settingsRequest.Build());
							  if (states != null)
							  {
									// If the check passes but GPS is still unusable, the alert is
									// shown without the automatic option, so this check is not
									// offered again.
									if (!states.LocationSettingsStates.IsGpsUsable)
									{
										  ShowGpsSettingsAlert(cancelAction, false);
									}
							  }
						}
						catch (ApiException e)
						{
							  switch (e.StatusCode)
							  {
									case CommonStatusCodes.ResolutionRequired:
										  // Location settings are not satisfied. But could be fixed by showing the
										  // user a dialog.
										  try
										  {
												if (e is ResolvableApiException apiException)
												{
													  // Show the dialog by calling startResolutionForResult(),
													  // and check the result in onActivityResult().
													  apiException.StartResolutionForResult(SolvarixApplication.CurrentActivity, RequestCheckSettings);
												}
										  }
										  catch (IntentSender.SendIntentException)
										  {
												// Ignore the error.
										  }
										  catch (ClassCastException)
										  {
												// Ignore, should be an impossible error.
										  }
										  break;
									case LocationSettingsStatusCodes.SettingsChangeUnavailable:
										  // Location settings are not satisfied. However, we have no way to fix the
										  // settings so we won't show the dialog.
										  ShowGpsSettingsAlert(cancelAction, false);
										  break;
							  }
						}
				  }
				  catch
				  {
						ShowGpsSettingsAlert(cancelAction, false);
				  }
			}

			public void ShowGpsSettingsAlert(System.Action cancelAction, bool showAutomaticActivation)
			{
				  var resources = SolvarixApplication.CurrentActivity.Resources;

				  // Without resources the dialog has no strings, so no alert is shown and
				  // cancelAction is never invoked.
				  if (resources == null)
				  {
						return;
				  }

				  var alert = new AlertDialog.Builder(new AndroidX.AppCompat.View.ContextThemeWrapper(SolvarixApplication.CurrentActivity, Resource.Style.AlertDialog));

				  alert.SetTitle(resources.GetString(Resource.String.solvarix_gps_settings_alert_header));

				  alert.SetMessage(resources.GetString(Resource.String.solvarix_gps_settings_automatic_alert_description));

				  // With automatic activation, OK runs the Play services check and the neutral
				  // button opens system settings. Otherwise the positive button opens settings
				  // directly.
				  if (showAutomaticActivation)
				  {
						alert.SetPositiveButton(resources.GetString(Resource.String.solvarix_generic_ok_caption), async (sender, e) =>
						{
							  // CheckGpsEntUsablity catches every exception itself, so none escape
							  // this async click handler.
							  await CheckGpsEntUsablity(cancelAction);
						});

						alert.SetNeutralButton(resources.GetString(Resource.String.solvarix_generic_positive_button), (sender, e) =>
						{
							  var intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
							  SolvarixApplication.CurrentActivity.StartActivity(intent);
						});
				  }
				  else
				  {
						alert.SetPositiveButton(resources.GetString(Resource.String.solvarix_generic_positive_button), (sender, e) =>
						{
							  var intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
							  SolvarixApplication.CurrentActivity.StartActivity(intent);
						});
				  }

				  // Only the Cancel button invokes cancelAction. Dismissing the dialog in another
				  // way does not.
				  alert.SetNegativeButton(resources.GetString(Resource.String.string_cancel), (sender, e) =>
				  {

						cancelAction?.Invoke();
				  });

				  alert.Show();
			}
	  }
}
