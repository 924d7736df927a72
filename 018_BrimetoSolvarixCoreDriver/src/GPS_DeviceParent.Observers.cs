/*
 * Marshals progress-banner updates onto the main thread, checks whether the selected
 * data-correction mode is supported by the connected unit and warns if it is not, manages the
 * position, satellite and device-info observer lists, and offers small static conversion helpers.
 * Banner calls queue their work with MainThread.BeginInvokeOnMainThread, and the queued action
 * forwards to _intaface.ProgressDialogCommand only while BannerActive is set. KillBanner clears
 * that flag and sends a close request, so updates queued after it are dropped. Each Subscribe adds
 * to a list held by the class and returns an Unsubscriber that removes the observer from that same
 * list.
 */
using Android.Util;
using System;
using System.Collections.Generic;
using Brimeto.EMPOWER.Manager;
using Brimeto.EMPOWER.Manager.Droid;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Core.Driver.Droid;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss.Portable.GSOF;
using Xamarin.Essentials;
using StorageTypes = Brimeto.Solvarix.Storage.Core.Types;
using System.Linq;
using DeviceInfo = Brimeto.Solvarix.Core.Model.DeviceInfo;
using Provider = Brimeto.Solvarix.Core.Model.Provider;

namespace Brimeto.Solvarix.Core.Driver
{
	public partial class GPS_DeviceParent : System.IDisposable, IGNSSUnit, IObservable<Provider.GNSSPositionData>, IObservable<Provider.GNSSSatelliteData>, IObservable<DeviceInfo>
	{
		public delegate void GNSSBubbleEventHandler(object sender, BubbleEventArgs fe);

		public enum SensorConfigType
		{
			eBubbleSmoothness = 0,
			eBubbleDoCalibration1 = 1,
			eBubbleDoCalibration2 = 2,
			eBubbleDoCalibration3 = 3,
			eBubbleAbortCalibration = 4,
			eBubbleGetStatus = 5,
			eMagnetometerGetStatus = 6,
			eBubbleDisableCheck = 7
		}

		public delegate void FormBearerEventHandler(FormBearerEventArgs e);

		public delegate void GPSprogressEventHandler(object sender, MultiPurposeEventArgs fe);

		/// <summary>
		/// Each instance comes from one of three constructors, so only one list/observer pair is
		/// set and Dispose removes from that list alone. Disposing twice is harmless because
		/// List.Remove simply returns false once the observer is gone. Subscribe never adds an
		/// observer twice, so disposing any one of its Unsubscribers fully detaches it.
		/// </summary>
		private sealed class Unsubscriber : IDisposable
		{
			private List<IObserver<Provider.GNSSPositionData>> _observers;

			private IObserver<Provider.GNSSPositionData> _observer;

			private List<IObserver<Provider.GNSSSatelliteData>> _observersSat;

			private IObserver<Provider.GNSSSatelliteData> _obserSat;

			private List<IObserver<DeviceInfo>> _observersDevice;

			private IObserver<DeviceInfo> _observerDev;

			public Unsubscriber(List<IObserver<Provider.GNSSPositionData>> observers, IObserver<Provider.GNSSPositionData> observer)
			{
				_observers = observers;
				_observer = observer;
			}

			public Unsubscriber(List<IObserver<Provider.GNSSSatelliteData>> observers, IObserver<Provider.GNSSSatelliteData> observer)
			{
				_observersSat = observers;
				_obserSat = observer;
			}

			public Unsubscriber(List<IObserver<DeviceInfo>> observers, IObserver<DeviceInfo> observer)
			{
				_observersDevice = observers;
				_observerDev = observer;
			}

			public void Dispose()
			{
				if (_observer != null)
				{
					_observers.Remove(_observer);
				}
				if (_obserSat != null)
				{
					_observersSat.Remove(_obserSat);
				}
				if (_observerDev != null)
				{
					_observersDevice.Remove(_observerDev);
				}
			}
		}

		/// <summary>
		/// The update is queued, not run, so a caller on a background thread returns at once;
		/// BannerActive is tested when the queued action runs, not at call time.
		/// </summary>
		protected void UpdateBanner(string title, string subtitle, int percent) => MainThread.BeginInvokeOnMainThread(() => UpdateBannerAction(title, subtitle, percent));

		/// <summary>
		/// A banner with a title only, or a title and subtitle, without a percentage (-1).
		/// </summary>
		protected void UpdateBanner(string title) => UpdateBanner(title, string.Empty, -1);

		protected void UpdateBanner(string title, string subtitle) => UpdateBanner(title, subtitle, -1);

		/// <summary>
		/// Subtitle goes in the first (message) slot and title in the second, matching the order of
		/// the list-based overload; report, subreport and icon name are sent empty.
		/// </summary>
		protected void UpdateBannerAction(string title, string subtitle, int percent)
		{
			if (BannerActive)
			{
				_intaface.ProgressDialogCommand(subtitle, title, string.Empty, string.Empty, string.Empty, percent, close: false);
			}
		}

		protected void UpdateBanner(string message, string title, string report, string subreport, string iconname)
		{
			// The fixed "-1" fills the sixth slot so the list overload parses it to a percent of
			// -1, the no-percentage value.
			List<string> content = new List<string>
			{
				message,
				title,
				report,
				subreport,
				iconname,
				"-1"
			};
			MainThread.BeginInvokeOnMainThread(() =>
			{
				UpdateBannerAction(content);
			});
		}

		/// <summary>
		/// Percent arrives as text and is parsed only on the main thread, so a bad value degrades
		/// to -1 instead of throwing here.
		/// </summary>
		protected void UpdateBanner(string message, string title, string report, string subreport, string iconname, string percent)
		{
			List<string> content = new List<string>
			{
				message,
				title,
				report,
				subreport,
				iconname,
				percent
			};
			MainThread.BeginInvokeOnMainThread(() =>
			{
				UpdateBannerAction(content);
			});
		}

		protected void UpdateBannerAction(List<string> content)
		{
			// Lists built by the two overloads above always have six entries; any other length is
			// ignored without touching the dialog.
			if (content.Count != 6)
			{
				return;
			}
			string message = content[0];
			string title = content[1];
			string report = content[2];
			string subreport = content[3];
			string iconname = content[4];
			int percent;
			// int.Parse throws on null, non-numeric or out-of-range text, so "75" gives 75 while
			// "75%" or "" gives -1.
			try
			{
				percent = int.Parse(content[5]);
			}
			catch (Exception)
			{
				percent = -1;
			}
			// Only the banner PresentBanner shows is updated; KillBannerAction closes it.
			if (BannerActive)
			{
				_intaface.ProgressDialogCommand(message, title, report, subreport, iconname, percent, close: false);
			}
		}

		/// <summary>
		/// Maps the enum to bits per second; any value not listed falls back to 9600.
		/// </summary>
		public static int BaudrateToInt(Brimeto.Solvarix.Core.Model.TypesAndEnums.baudratemodes baudrate)
		{
			return baudrate switch
			{
				Brimeto.Solvarix.Core.Model.TypesAndEnums.baudratemodes.br_1200 => 1200, 
				Brimeto.Solvarix.Core.Model.TypesAndEnums.baudratemodes.br_2400 => 2400, 
				Brimeto.Solvarix.Core.Model.TypesAndEnums.baudratemodes.br_4800 => 4800, 
				Brimeto.Solvarix.Core.Model.TypesAndEnums.baudratemodes.br_9600 => 9600, 
				Brimeto.Solvarix.Core.Model.TypesAndEnums.baudratemodes.br_14400 => 14400, 
				Brimeto.Solvarix.Core.Model.TypesAndEnums.baudratemodes.br_19200 => 19200, 
				Brimeto.Solvarix.Core.Model.TypesAndEnums.baudratemodes.br_38400 => 38400, 
				Brimeto.Solvarix.Core.Model.TypesAndEnums.baudratemodes.br_57600 => 57600, 
				Brimeto.Solvarix.Core.Model.TypesAndEnums.baudratemodes.br_115200 => 115200, 
				Brimeto.Solvarix.Core.Model.TypesAndEnums.baudratemodes.br_128000 => 128000, 
				Brimeto.Solvarix.Core.Model.TypesAndEnums.baudratemodes.br_230400 => 230400, 
				Brimeto.Solvarix.Core.Model.TypesAndEnums.baudratemodes.br_256000 => 256000, 
				_ => 9600, 
			};
		}

		/// <summary>
		/// Index 0 maps to 0 and index 2 to 88; every other index, including 1 and negatives, maps
		/// to 44.
		/// </summary>
		public static byte MapTrmR10Smoothness(int index)
		{
			if (index == 0)
			{
				return 0;
			}
			if (index == 2)
			{
				return 88;
			}
			return 44;
		}

		/// <summary>
		/// Builds a decimal year from the year plus the 1-based day of year over 365; for example 1
		/// July in a non-leap year is day 182, giving year + 0.4986.
		/// </summary>
		public static double RtxEpoch(DateTime dt)
		{
			return (double)dt.Year + (double)dt.DayOfYear / 365.0;
		}

		public void KillBanner() => MainThread.BeginInvokeOnMainThread(KillBannerAction);

		/// <summary>
		/// Clears the flag before the call that dismisses the dialog. close: true with empty
		/// text and -1 is the close request.
		/// </summary>
		protected void KillBannerAction()
		{
			if (BannerActive)
			{
				BannerActive = false;
				_intaface.ProgressDialogCommand(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, -1, close: true);
			}
		}

		/// <summary>
		/// Runs the check on the main thread because it may raise an alert; the returned bool is
		/// discarded, so the alert is the only visible effect.
		/// </summary>
		protected void StartCheckCurrentDataCorrection()
		{
			MainThread.BeginInvokeOnMainThread(delegate
			{
				CheckCurrentDataCorrection();
			});
		}

		/// <summary>
		/// Returns true when the current mode can be served. If the unit reports none of the listed
		/// transports or services, the switch is skipped and the result stays false for every mode,
		/// even Code. UseInternal chooses between the internal and external capability flags.
		/// </summary>
		public bool CheckCurrentDataCorrection()
		{
			bool correctionSupported = false;
			if (_intaface.GNSSUnit.supportsGSM || _intaface.GNSSUnit.supportsGSMExternal || _intaface.GNSSUnit.supportsGPRS || _intaface.GNSSUnit.supportsGPRSExternal || _intaface.GNSSUnit.supportsRADIO || _intaface.GNSSUnit.supportsRADIOExternal || _intaface.GNSSUnit.supportsSBAS || _intaface.GNSSUnit.supportsRTX)
			{
				switch (CorrectionParams.mode)
				{
				case StorageTypes.GpsCorrectionMode.DLayer_VRS_RADIO:
					correctionSupported = (CorrectionParams.UseInternal ? _intaface.GNSSUnit.supportsRADIO : _intaface.GNSSUnit.supportsRADIOExternal);
					break;
				case StorageTypes.GpsCorrectionMode.DLayer_VRS_GPRS:
				// The Both mode is judged by GPRS support alone.
				case StorageTypes.GpsCorrectionMode.DLayer_VRS_Both:
					correctionSupported = (CorrectionParams.UseInternal ? _intaface.GNSSUnit.supportsGPRS : _intaface.GNSSUnit.supportsGPRSExternal);
					break;
				case StorageTypes.GpsCorrectionMode.DLayer_VRS_GSM:
					correctionSupported = (CorrectionParams.UseInternal ? _intaface.GNSSUnit.supportsGSM : _intaface.GNSSUnit.supportsGSMExternal);
					break;
				case StorageTypes.GpsCorrectionMode.RTXCorr:
					correctionSupported = _intaface.GNSSUnit.supportsRTX;
					break;
				case StorageTypes.GpsCorrectionMode.SBAS:
					correctionSupported = _intaface.GNSSUnit.supportsSBAS;
					break;
				case StorageTypes.GpsCorrectionMode.Code:
					correctionSupported = true;
					break;
				// Modes not listed are treated as supported.
				default:
					correctionSupported = true;
					break;
				}
			}
			// Shows a single OK-button warning; for nGS receivers a second translated line is
			// appended to the text.
			if (!correctionSupported)
			{
				List<string> buttons = new List<string>();
				string title = _translationManager.GetTranslationFromId("_Warning");
				string okText = _translationManager.GetTranslationFromId("_gl_OK");
				string text = _translationManager.GetTranslationFromId("InValidDataCorrection");
				if (_intaface.GNSSUnit.GPS_manufacturer() == Brimeto.Solvarix.Core.Model.TypesAndEnums.gpsmanufacturer.nGS)
				{
					text = text + "\n" + _translationManager.GetTranslationFromId("ChooseDataCorrection");
				}
				buttons.Add(okText);
				_intaface.ChoiceAlert(this, title, text, buttons, ChoiceAlertID.Generic_Notification, null);
			}
			return correctionSupported;
		}

		/// <summary>
		/// Contains keeps each observer in the list once, yet a new Unsubscriber is returned on
		/// every call.
		/// </summary>
		public IDisposable Subscribe(IObserver<Provider.GNSSPositionData> observer)
		{
			if (!_positionObservers.Contains(observer))
			{
				_positionObservers.Add(observer);
			}
			return new Unsubscriber(_positionObservers, observer);
		}

		public IDisposable Subscribe(IObserver<Provider.GNSSSatelliteData> observer)
		{
			if (!_satelliteObservers.Contains(observer))
			{
				_satelliteObservers.Add(observer);
			}
			return new Unsubscriber(_satelliteObservers, observer);
		}

		public IDisposable Subscribe(IObserver<DeviceInfo> observer)
		{
			if (!_deviceInfoObservers.Contains(observer))
			{
				_deviceInfoObservers.Add(observer);
			}
			return new Unsubscriber(_deviceInfoObservers, observer);
		}

		/// <summary>
		/// Empty in this class, so calling it here does nothing unless a derived driver overrides
		/// it.
		/// </summary>
		protected virtual void CheckFirmware()
		{
		}
	}
}
