/*
 * Runs the dialog's OK action as a small state machine over OkState. On a press in Unknown it
 * looks for grid files the chosen local system needs that are missing from the geodata folder,
 * lists them and starts a background size query. A later press starts a background download and
 * shows its progress; when nothing is missing it saves the selection and closes the dialog or
 * hands it back. Background tasks and the UI share fields such as _requiredFilesQueried,
 * _queryFilesTask, _downloadFilesTask and the size totals, and UI updates are posted to the main
 * thread. The geoid and datum helpers select a matching spinner entry or add a new one.
 */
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
		/// <summary>
		/// Returns true when the selection was saved, or when OkState matches none of the handled
		/// cases. Every path that starts or waits for background work returns false, so the dialog
		/// stays open.
		/// </summary>
		public bool StoreValues()
		{
			var defaultMsg = @"Invalid coordinateSystem, select another one.";

			// With no local system there is nothing to check or save, so the dialog stays open
			// with a warning.
			if (_csmLocalCoordSys == null)
			{
				_toastManager.ShowToastShort(defaultMsg, ToastType.Warning);
				return false;
			}

			try
			{
				switch (OkState)
				{
					// Unknown falls through to the second switch, which does the missing-file
					// check.
					case OkState.Unknown:
						OkState = OkState.Unknown;
						break;
					case OkState.QueryRequiredFiles:
						if (!_requiredFilesQueried)
						{
							// No query task means no size query was ever started for this list, so
							// there is nothing to wait on.
							if (_queryFilesTask == null)
							{
								return false;
							}
							// While the size query still runs, or if it has not set
							// _requiredFilesQueried, the dialog stays open and the user must press OK
							// again; the UI thread does not wait for the network.
							if (!_queryFilesTask.IsCompleted)
							{
								return false;
							}
							// The task is already complete, so Wait does not block; if the query
							// faulted, it rethrows as an AggregateException and the outer catch
							// reports it.
							_queryFilesTask.Wait();
							if (!_requiredFilesQueried)
							{
								return false;
							}
						}
						// A download is already running, so another OK press does nothing.
						if (_downloadFilesTask != null)
						{
							return false;
						}
						// Being offline only raises a warning; the download is still started.
						if (Xamarin.Essentials.Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
						{
							Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning(SolvarixApplication.CurrentActivity.GetString(Resource.String.warning), SolvarixApplication.CurrentActivity.GetString(Resource.String.downloadCRSOnlyOffline));
						}
						OkState = OkState.DownloadRequiredFile;

						// These are reset before the task starts so that flags from an earlier run
						// do not carry into this one; _hasToRedraw makes SaveAndDismissDialog
						// recalculate and redraw the map later.
						_downloadFinished = false;
						_downloadDialogCanceled = false;
						_hasToRedraw = true;
						// Sum of the queried file sizes; it becomes the progress bar maximum, so
						// it must be computed in the same units the progress handler shows.
						_totalDownLoadSize = _csmGridfiles.Sum(f => f.file_size / 1000);
						_completedDowloadSize = 0;

						// Failures while setting up the progress views are swallowed so that the
						// download still starts.
						try
						{
							_fileDownloadProgressBar.Visibility = ViewStates.Visible;
							_progressBarCRS.Progress = 0;
							_progressBarCRS.Max = (int)_totalDownLoadSize;
							_downloadFilename.Text = SolvarixApplication.CurrentActivity.GetString(Resource.String.preparingToDownload) + @"...";
						}
						catch (Exception) { }

						_downloadFilesTask = Task.Run(() =>
						{
							DownloadRequiredFiles();
						});
						return false;
					// While the download runs, OK presses are ignored.
					case OkState.DownloadRequiredFile:
						return false;
				}

				switch (OkState)
				{
					case OkState.Unknown:
						// Only files not yet in the geodata folder need a download.
						_requiredFileNames = TGLUtils.getRequiredFiles(_csmLocalCoordSys).FindAll(name => !System.IO.File.Exists(System.IO.Path.Combine(_folderProvider.GeodataDir, name)));
						if (_requiredFileNames.Count > 0)
						{ //notwendige Dateien werden angefordert - evtl nicht vorhanden und müssen neu runtergeladen werden
							if (Xamarin.Essentials.Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
							{
								Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning(SolvarixApplication.CurrentActivity.GetString(Resource.String.warning), SolvarixApplication.CurrentActivity.GetString(Resource.String.downloadCRSOnlyOffline));
							}
							PreassureDownloadFilesDialog(_requiredFileNames);
							return false;
						}
						// Nothing is missing, so the selection is saved right away and the method
						// returns true.
						OkState = OkState.Unknown;
						SaveAndDismissDialog();
						break;
				}

				return true;
			}
			catch (Exception ex)
			{
				// Any failure in either switch gives the same warning as a null system, logs a
				// critical diagnostic and keeps the dialog open.
				_toastManager.ShowToastShort(@"Invalid coordinateSystem, select another one.", ToastType.Warning);
				_diagnostics.CommonDiagnostics(ex, @"CoordinateSystemTGLDialog Failed." + (SolvarixApplication.CurrentActivity.GetString(Resource.String.attempt)), DiagnosticsLevel.Critical);
				return false;
			}
		}

		/// <summary>
		/// prepare the view for downloading
		/// </summary>
		private void PreassureDownloadFilesDialog(List<string> requiredFilesNames)
		{
			// Cleared so that the next OK press waits for this query's result.
			_requiredFilesQueried = false;
			// The next OK press goes on to the download (see Button_Click); Cancel clears it.
			m_DistanceUnitChange = true;

			var listRequired = new List<FileListItem>();
			foreach (var file in requiredFilesNames)
			{
				// Every row starts with an unknown size.
				var fileSize = "? KB";
				listRequired.Add(new FileListItem(file, fileSize));
			}
			_downloadListAdapter = new ListFilesAdapter(HostActivity, listRequired, Resource.Layout.listitem_download_file);
			_missingGridFilesListView.Adapter = _downloadListAdapter;
			// Task.Run with an async method returns a task that completes only when that method
			// finishes, which is what StoreValues checks with IsCompleted.
			_queryFilesTask = Task.Run(QueryRequiredFileSizesAsync);
			Cleanup();
		}

		/// <summary>
		/// Returns the view flipper to the system selection layout, tints and hides the download
		/// progress bar, resets the status text and hides _haluBottom. Invisible keeps the bar's
		/// layout space, while Gone removes _haluBottom from the layout.
		/// </summary>
		private void Cleanup()
		{
			var Flipper = _viewFlipper;
			var IndexOfChild = _viewFlipper.IndexOfChild(_systemSelectionLayout);
			Flipper.DisplayedChild = IndexOfChild;
			try
			{
				if (_fileDownloadProgressBar != null)
				{
					var downloadIndeterminteDrawable = _fileDownloadProgressBar.IndeterminateDrawable;
					if (downloadIndeterminteDrawable != null)
					{
						downloadIndeterminteDrawable.SetColorFilter(ColorHelper.GetColor(HostActivity, Resource.Color.backgroundAppContrast),
						 Android.Graphics.PorterDuff.Mode.Multiply);
					}
					_fileDownloadProgressBar.Visibility = ViewStates.Invisible;
				}
			}
			catch (Exception ex)
			{
				_diagnostics.CommonDiagnostics(ex, @"CoordinateSystemTGLDialog Failed. setupDownloadView. ", DiagnosticsLevel.Critical);
			}
			_downloadStatus.Text = SolvarixApplication.CurrentActivity.GetString(Resource.String.selectACS);

			_downloadStatus.Invalidate();
			_haluBottom.Visibility = ViewStates.Gone;
			_downloadFilename.Invalidate();
		}

		private void FinishStartupSelection()
		{
			// Posting to the main thread lets this be called from a background task.
			Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(CompleteStartupSelection);
		}

		/// <summary>
		/// Persists the chosen system, restarts the coordinate system, refreshes dependent data and
		/// runs the caller's callbacks, then either dismisses the dialog or, when embedded,
		/// finishes the startup selection. Exceptions are only logged, so on failure the dialog
		/// stays as it is.
		/// </summary>
		private void SaveAndDismissDialog()
		{
			try
			{
				var coordinateSystem = _projectionManager.coordinateSystem;
				coordinateSystem.SaveLastUsedCrsSystemForMap();
				// Inside the startup flow, the last-used system is not saved as the GNSS setting.
				if (_isEmbedded)
				{
					_ignssSettingManager.saveLastUsedCRSSystem = false;
				}

				// Survey settings and the config file are written only when there is no
				// _npsActivityAction callback.
				if (_npsActivityAction == null)
				{
					Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.crsOnStartup = _bboxSwitch.Checked;

					var coordSettings = _ignssSettingManager;
					coordSettings.Survey_SystemSelected = _selectedSystem.Identity;
					coordSettings.Survey_ZoneSelected = _selectedZone.Identity;
					coordSettings.Survey_DatumSelected = _selectedDatum.Identity;
					coordSettings.Survey_GeoidSelected = _selectedGeoid == null ? new GeoidIdentity(",").Identity : _selectedGeoid.Identity;
					ModelSerialiser.saveGNSSprojection();
					ModelSerialiser.ForceSaveConfigFile();
				}

				if (_crsFilter != null)
					_crsFilter.SetDefaultMapLatLon(_selectedSystem.SystemId);

				// The restart runs before the store update and before SouthAzimuth is read, so the
				// signal carries the restarted system's azimuth.
				_solvarix.CoordinateSystem.Restart(true, true);
				_solvarix.Store.ChangeCoordinateSytem();
				_solvarix.SendGeneralSignalPlus(this, GeneralSignalPlus.Updated_South_Az, _solvarix.CoordinateSystem.SouthAzimuth);

				if (_hasToRedraw)
				{
					_solvarix.Store.RecalculateRenderCoordinates();
					_solvarix.RedrawMap(RedrawMapMode.Full);
				}
				_newProjActivityAction?.Invoke(HostActivity, _coordinateSystemTitle, _geoidTitle, _datumTitle, _crsChangedText);
				// The new-job dialog's callback creates the job once its system is chosen.
				_newProjFragmentAction?.Invoke(_tProjectName, _tInfo, _tComments, _tTags);

				OkState = OkState.Unknown;
				_npsActivityAction?.Invoke(true);

				// A standalone dialog closes here; an embedded one stays and finishes the startup
				// selection on the main thread.
				if (!_isEmbedded)
				{
					Dismiss();
					return;
				}

				OkState = OkState.Unknown;
				FinishStartupSelection();
			}
			catch (Exception ex)
			{
				_diagnostics.CommonDiagnostics(ex, @"CoordinateSystemTGLDialog Failed. saveAndDismiss", DiagnosticsLevel.Critical);
			}
		}

		private void ShowDownloadFileName(string text)
		{
			// The text view is only touched on the main thread, so callers on worker threads can
			// use this.
			Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
			{
				_downloadFilename.Text = text;
			});
		}

		/// <summary>
		/// Selects the geoid named filterString, adding it if absent. An empty filter clears the
		/// selection. For a user system, only entries whose SystemId parses to at least the user
		/// start id count; a non-numeric id parses as 0. If _maximumGeoidId is 41, a new entry gets
		/// id "42", the adapter is rebuilt and the entry is selected even when selectFound is
		/// false.
		/// </summary>
		private void FillGeoidSpinner(string filterString, bool selectFound)
		{
			if (filterString == string.Empty)
			{
				_selectedGeoid = null;
				return;
			}

			var filteredGeoidList = _geoids.FindAll(geoid => geoid.Name == filterString);
			var e = filteredGeoidList.Count > 0 ? filteredGeoidList[0] : null;

			if (IsUserCoordinateSystem)
			{
				e = null;
				foreach (var geoid in filteredGeoidList)
				{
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
					_selectedGeoid = e;
				return;
			}

			_maximumGeoidId++;
			e = new GeoidIdentity(filterString, _maximumGeoidId.ToString());
			_geoids.Add(e);
			_geoidAdapter = new ArrayAdapter<GeoidIdentity>(HostActivity, Resource.Layout.spinner_coordinatesystem_item, _geoids);
			_geoidAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
			_geoidSpinner.Adapter = _geoidAdapter;
			_selectedGeoid = e;
		}

		// parameter datumShortId ist der Kürzel für das csmDatumType
		private csmDatumTypes GetCSMDatumType(string datumShortId)
		{
			// Parsing ignores case, and empty or unparsable text yields cdtUnknown; Enum.TryParse
			// also accepts numeric text.
			csmDatumTypes type = csmDatumTypes.cdtUnknown;
			if (!string.IsNullOrEmpty(datumShortId) && Enum.TryParse(datumShortId, true, out csmDatumTypes typSM))
			{
				type = typSM;
			}
			return type;
		}

		/// <summary>
		/// Works like FillGeoidSpinner, but it matches on both name and datum type, and an empty
		/// filter or type returns without changing _selectedDatum.
		/// </summary>
		private void FillDatumSpinner(string datumIdFilter, string datumTyp, bool selectFound)
		{
			if (datumIdFilter == string.Empty)
				return;
			if (datumTyp == string.Empty)
				return;

			var datumType = GetCSMDatumType(datumTyp);
			var filteredDatumList = _datums.FindAll(datum => datum.Name == datumIdFilter && datum.Type == datumType);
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
					_selectedDatum = e;
				return;
			}

			_maximumDatumId++;
			e = new DatumIdentity(datumIdFilter, _maximumDatumId.ToString(), datumType);
			_datums.Add(e);
			_datumAdapter = new ArrayAdapter<DatumIdentity>(HostActivity, Resource.Layout.spinner_coordinatesystem_item, _datums);
			_datumAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
			_datumSpinner.Adapter = _datumAdapter;
			_selectedDatum = e;
		}

		private bool IsUserCoordinateSystem
		{
			get
			{
				// Only the system whose id equals the user start id counts; other ids above it do
				// not.
				return _selectedSystem != null && _selectedSystem.SystemId == TGLUtils.UserCoordSystemStartId.ToString();
			}
		}

		private void coordinateSystemD_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			try
			{
				Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
				{
					// Bytes are counted in units of 1000, so the bar advances in kilobytes; e.g.
					// 250000 bytes received shows 250. BytesReceived is a running total per file,
					// so the bar shows it on top of the files already downloaded.
					_completedDowloadSize = (_DownloadedDataInKB + e.BytesReceived) / 1000;
					//aktuelle Date bei der FileListe mitteilen
					var x = _downloadListAdapter.FindFileInfo(_downloadListAdapter.getCurrentLoadingFileName);
					if (x >= 0)
					{
						var csmfile = (_downloadListAdapter.GetItem(x) as FileListItem);
						// The row's size text gets the raw byte count, e.g. "250000", not
						// kilobytes.
						csmfile.fileSize = $"{e.BytesReceived}";
						// The list's children are its visible rows, counted from the first visible one;
						// a row scrolled out of view has none and is redrawn by the refresh below.
						_missingGridFilesListView.GetChildAt(x - _missingGridFilesListView.FirstVisiblePosition)?.FindViewById<TextView>(Resource.Id.lblListItemFilename).Text = csmfile.fileName;
						_downloadListAdapter.NotifyDataSetChanged();
					}
					// The maximum is set again on every update, so it follows _totalDownLoadSize
					// if that value changes during the download.
					_progressBarCRS.Max = (int)_totalDownLoadSize;
					_progressBarCRS.Progress = (int)_completedDowloadSize;
				});
			}
			catch (Exception ex)
			{
				_diagnostics.CommonDiagnostics(ex, @"CoordinateSystemTGLDialog OnProgressChanged", DiagnosticsLevel.Critical);
			}
		}
	}
}
