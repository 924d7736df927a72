using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Brimeto.CsdManagementWrapper;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.IDiagnostics.Types;
using AlertDialog = Android.App.AlertDialog;
using csmDatumTypes = Brimeto.CsdManagementWrapper.csmDatumTypes;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
	public partial class CoordinateSystemTglDialog : InSphereDialogFragment
	{
		public bool StoreValues()
		{
			var defaultMsg = @"Invalid coordinateSystem, select another one.";

			if (_mSelectedCoordinateSystem == null)
			{
				Notifier.ShowToastShort(defaultMsg, ToastType.Warning);
				return false;
			}

			try
			{
				switch (OkState)
				{
					case OkState.Unknown:
						OkState = OkState.Unknown;
						break;
					case OkState.QueryRequiredFiles:
						if (!_requiredFilesQueried)
						{
							if (_queryFilesTask == null)
							{
								return false;
							}
							// Blocks the calling thread until the size query finishes; if the
							// query still has not set _requiredFilesQueried, the dialog stays open
							// and the user must press OK again.
							_queryFilesTask.Wait();
							if (!_requiredFilesQueried)
							{
								return false;
							}
						}
						// A download already started means OK was pressed twice; returning false
						// keeps a second task from running alongside the first.
						if (_downloadFilesTask != null)
						{
							return false;
						}
						if (Xamarin.Essentials.Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
						{
							Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning(SolvarixApplication.CurrentActivity.GetString(Resource.String.warning), SolvarixApplication.CurrentActivity.GetString(Resource.String.downloadCRSOnlyOffline));
						}
						// The state moves to DownloadRequiredFile before the task starts, so any
						// further OK press falls into the DownloadRequiredFile case and is ignored
						// until the download resets the state.
						OkState = OkState.DownloadRequiredFile;

						_downloadFinished = false;
						_downloadDialogCanceled = false;
						_hasToRedraw = true;
						// Sum of the queried file sizes; it becomes the progress bar maximum, so
						// it must be computed in the same units the progress handler adds.
						_totalDownLoadSize = _downloadFilesList.Sum(f => f.filesize);
						_completedDowloadSize = 0;

						try
						{
							_downloadIndicator.Visibility = ViewStates.Visible;
							_downloadProgressBar.Progress = 0;
							_downloadProgressBar.Max = (int)_totalDownLoadSize;
							_downloadFileName.Text = SolvarixApplication.CurrentActivity.GetString(Resource.String.preparingToDownload) + @"...";
						}
						catch (Exception) { }

						// The download runs off the UI thread; its progress handler marshals UI
						// updates back through BeginInvokeOnMainThread, so no view may be touched
						// directly from DownloadRequiredFiles.
						_downloadFilesTask = Task.Run(() =>
						{
							DownloadRequiredFiles();
						});
						return false;
					case OkState.DownloadRequiredFile:
						return false;
				}

				// Only reached for Unknown, because the first switch returns for both other
				// states.
				switch (OkState)
				{
					case OkState.Unknown:
						_requiredFileNames = TGLUtils.getRequiredFiles(_mSelectedCoordinateSystem);
						// With no required files there is nothing to download and the selection is
						// saved at once; otherwise the file list is shown and the dialog stays
						// open.
						if (_requiredFileNames.Count > 0)
						{ //notwendige Dateien werden angefordert - evtl nicht vorhanden und müssen neu runtergeladen werden
							if (Xamarin.Essentials.Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
							{
								Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning(SolvarixApplication.CurrentActivity.GetString(Resource.String.warning), SolvarixApplication.CurrentActivity.GetString(Resource.String.downloadCRSOnlyOffline));
							}
							PreassureDownloadFilesDialog(_requiredFileNames);
							return false;
						}
						OkState = OkState.Unknown;
						SaveAndDismissDialog();
						break;
				}

				// True only after SaveAndDismissDialog, telling the caller the selection was
				// stored.
				return true;
			}
			catch (Exception ex)
			{
				Notifier.ShowToastShort(@"Invalid coordinateSystem, select another one.", ToastType.Warning);
				CSolvarix.CommonDiagnostics(ex, @"CoordinateSystemTGLDialog Failed." + (SolvarixApplication.CurrentActivity.GetString(Resource.String.attempt)), DiagnosticsLevel.Critical);
				return false;
			}
		}

		/// <summary>
		/// prepare the view for downloading
		/// </summary>
		private void PreassureDownloadFilesDialog(List<string> requiredFilesNames)
		{
			// Reset so StoreValues waits on the new size query instead of trusting an earlier
			// result.
			_requiredFilesQueried = false;

			var listRequired = new List<FileListItem>();
			foreach (var file in requiredFilesNames)
			{
				var fileSize = "? KB";
				listRequired.Add(new FileListItem(file, fileSize));
			}
			_downloadListAdapter = new ListFilesAdapter(_context, listRequired, Resource.Layout.listitem_download_file);
			_listFiles.Adapter = _downloadListAdapter;
			// The sizes are fetched in the background; each entry shows "? KB" until then.
			_queryFilesTask = Task.Run(QueryRequiredFileSizesAsync);
			Cleanup();
		}

		private void Cleanup()
		{
			var Flipper = _viewSwitcher;
			var IndexOfChild = _viewSwitcher.IndexOfChild(_selectCoordinateSystem);
			Flipper.DisplayedChild = IndexOfChild;
			try
			{
				if (_downloadIndicator != null)
				{
					var downloadIndeterminteDrawable = _downloadIndicator.IndeterminateDrawable;
					if (downloadIndeterminteDrawable != null)
					{
						downloadIndeterminteDrawable.SetColorFilter(ColorHelper.GetColor(_context, Resource.Color.backgroundAppContrast),
						 Android.Graphics.PorterDuff.Mode.Multiply);
					}
					_downloadIndicator.Visibility = ViewStates.Invisible;
				}
			}
			catch (Exception ex)
			{
				CSolvarix.CommonDiagnostics(ex, @"CoordinateSystemTGLDialog Failed. setupDownloadView. ", DiagnosticsLevel.Critical);
			}
			_statusText.Text = SolvarixApplication.CurrentActivity.GetString(Resource.String.selectACS);

			_statusText.Invalidate();
			_ShowHideDownloadButton.Visibility = ViewStates.Gone;
			_downloadFileInfo.Invalidate();
		}

		private void FinishStartupSelection()
		{
			Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(CompleteStartupSelection);
		}

		private void SaveAndDismissDialog()
		{
			try
			{
				var coordinateSystem = CoordinateSystemManager.coordinateSystem;
				coordinateSystem.SaveLastUsedCrsSystemForMap();
				// At startup selection the last used system is not remembered as the startup
				// choice.
				if (_IS_SELECTCS_SHOW_LEVEL2_CHECKATSTARTUP)
				{
					_gnssSettingManager.saveLastUsedCRSSystem = false;
				}

				// When a change callback is set, the caller owns persistence, so settings are only
				// written here when none is given.
				if (_coordinateSystemsChange == null)
				{
					Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.crsOnStartup = _CheckBoxSelectCsOnStart.Checked;

					var coordSettings = _gnssSettingManager;
					coordSettings.Survey_SystemSelected = _coordinateSystemIdentity.Identity;
					coordSettings.Survey_ZoneSelected = _zone.Identity;
					coordSettings.Survey_DatumSelected = _datum.Identity;
					// Without a geoid an identity built from "," is stored so the setting is never
					// left null.
					coordSettings.Survey_GeoidSelected = _geoid == null ? new GeoidIdentity(",").Identity : _geoid.Identity;
					ModelSerialiser.saveGNSSprojection();
					ModelSerialiser.ForceSaveConfigFile();
				}

				if (TheFilter != null)
					TheFilter.SetDefaultMapLatLon(_coordinateSystemIdentity.SystemId);

				// The projection must restart before the store converts coordinates and before the
				// render coordinates are recalculated, or they would use the old system.
				ApplicationManager.CoordinateSystem.Restart(true, true);
				ApplicationManager.Store.ChangeCoordinateSytem();
				ApplicationManager.SendGeneralSignalPlus(this, GeneralSignalPlus.Updated_South_Az, ApplicationManager.CoordinateSystem.SouthAzimuth);

				if (_hasToRedraw)
				{
					ApplicationManager.Store.RecalculateRenderCoordinates();
					ApplicationManager.RedrawMap(RedrawMapMode.Full);
				}
				_onNewCoordinateSystemSelectedEvent?.Invoke(_context, _coordinateSystemTitle, _geoidTitle, _datumTitle, _crsChangedText);

				OkState = OkState.Unknown;
				_coordinateSystemsChange?.Invoke(true);

				// In startup mode the dialog is kept and control passes to
				// CompleteStartupSelection on the main thread instead of dismissing.
				if (!_IS_SELECTCS_SHOW_LEVEL2_CHECKATSTARTUP)
				{
					Dismiss();
					return;
				}

				OkState = OkState.Unknown;
				FinishStartupSelection();
			}
			catch (Exception ex)
			{
				CSolvarix.CommonDiagnostics(ex, @"CoordinateSystemTGLDialog Failed. saveAndDismiss", DiagnosticsLevel.Critical);
			}
		}

		private void ShowDownloadFileName(string text)
		{
			Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
			{
				_downloadFileName.Text = text;
			});
		}

		private void FillGeoidSpinner(string filterString, bool selectFound)
		{
			if (filterString == string.Empty)
			{
				_geoid = null;
				return;
			}

			// The first matching geoid wins, except for a user system, which only accepts entries
			// whose id is at or above UserCoordSystemStartId.
			var filteredGeoidList = _ListFillGeoid.FindAll(geoid => geoid.SystemName == filterString);
			var e = filteredGeoidList.Count > 0 ? filteredGeoidList[0] : null;

			if (IsUserCoordinateSystem)
			{
				e = null;
				foreach (var geoid in filteredGeoidList)
				{
					// A non-numeric id parses to 0 and is therefore skipped for user systems.
					int.TryParse(geoid.SystemId, out var result);
					if (result < TGLUtils.UserCoordSystemStartId)
						continue;
					e = geoid;
					break;
				}
			}
			if (e != null)
			{
				if (selectFound)
					_geoid = e;
				return;
			}

			// No match: a new geoid gets the next id after the highest seen and the spinner
			// adapter is rebuilt so it appears; it is selected even when selectFound is false.
			_maximumGeoidId++;
			e = new GeoidIdentity(filterString, _maximumGeoidId.ToString());
			_ListFillGeoid.Add(e);
			_adapterGeoid = new ArrayAdapter<GeoidIdentity>(_ApplicationManager.Context, Resource.Layout.spinner_coordinatesystem_item, _ListFillGeoid);
			_adapterGeoid.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
			_spCoordinateSystemGeoid.Adapter = _adapterGeoid;
			_geoid = e;
		}

		// parameter datumShortId ist der Kürzel für das csmDatumType
		private csmDatumTypes GetCSMDatumType(string datumShortId)
		{
			csmDatumTypes type = csmDatumTypes.csmDatumTypesUnknown;
			// Parsing ignores case; an empty or unknown short id gives csmDatumTypesUnknown.
			if (!string.IsNullOrEmpty(datumShortId) && Enum.TryParse(datumShortId, true, out csmDatumTypes typSM))
			{
				type = typSM;
			}
			return type;
		}

		private void FillDatumSpinner(string datumIdFilter, string datumTyp, bool selectFound)
		{
			if (datumIdFilter == string.Empty)
				return;
			if (datumTyp == string.Empty)
				return;

			var datumType = GetCSMDatumType(datumTyp);
			// A datum must match both name and type; the same name with another type counts as
			// missing and is added as a new entry.
			var filteredDatumList = _ListFillDatum.FindAll(datum => datum.SystemName == datumIdFilter && datum.DatumType == datumType);
			var e = filteredDatumList.Count > 0 ? filteredDatumList[0] : null;

			if (IsUserCoordinateSystem)
			{
				e = null;
				foreach (var datum in filteredDatumList)
				{
					int.TryParse(datum.SystemId, out int result);
					if (result < TGLUtils.UserCoordSystemStartId)
						continue;
					e = datum;
					break;
				}
			}

			if (e != null)
			{
				if (selectFound)
					_datum = e;
				return;
			}

			// As for geoids, a missing datum is appended with the next id and always selected.
			_maximumDatumId++;
			e = new DatumIdentity(datumIdFilter, _maximumDatumId.ToString(), datumType);
			_ListFillDatum.Add(e);
			_adapterDatum = new ArrayAdapter<DatumIdentity>(_ApplicationManager.Context, Resource.Layout.spinner_coordinatesystem_item, _ListFillDatum);
			_adapterDatum.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
			_spCoordinateSystemDatum.Adapter = _adapterDatum;
			_datum = e;
		}

		private bool IsUserCoordinateSystem
		{
			get
			{
				return _coordinateSystemIdentity != null && _coordinateSystemIdentity.SystemId == TGLUtils.UserCoordSystemStartId.ToString();
			}
		}

		private void coordinateSystemD_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			try
			{
				Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
				{
					// Bytes are counted in units of 1000, so the bar advances in kilobytes; e.g.
					// 250000 bytes received adds 250. BytesReceived is a running total per file,
					// so repeated events add it again.
					_completedDowloadSize += (int)(e.BytesReceived / 1000);
					//aktuelle Date bei der FileListe mitteilen
					var x = _downloadListAdapter.FindFileInfo(_downloadListAdapter.getCurrentLoadingFileName);
					// A negative index means the current file is not in the list, and only the bar
					// is updated.
					if (x >= 0)
					{
						var csmfile = (_downloadListAdapter.GetItem(x) as FileListItem);
						csmfile.fileSize = $"{e.BytesReceived}";
						_listFiles.GetChildAt(x).FindViewById<TextView>(Resource.Id.lblListItemFilename).Text = csmfile.fileName;
						_downloadListAdapter.NotifyDataSetChanged();
					}
					_downloadProgressBar.Max = (int)_totalDownLoadSize;
					_downloadProgressBar.Progress = (int)_completedDowloadSize;
				});
			}
			catch (Exception ex)
			{
				CSolvarix.CommonDiagnostics(ex, @"CoordinateSystemTGLDialog OnProgressChanged", DiagnosticsLevel.Critical);
			}
		}
	}
}
