/*
 * Handles taps on GNSS settings entries by showing dialog fragments through the FragmentManager
 * passed in. Most entries are first gated on the app mode: in VeKosNrw without admin mode, a
 * not-supported message is sent instead. The RTK entries first count the receiver's correction
 * channels. The collect-mode entry stops a running collection and stores the chosen index in the
 * driver settings. The RTK base entry listens once on MessagingCenter and writes the returned
 * radio, channel and stream settings back into the base configuration.
 */
using System;
using AndroidX.Fragment.App;
using Xamarin.Forms;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.ViewModels.ProjectPage.GnssBaseCorrection;
using Brimeto.Solvarix.Application.ViewModels.ProjectPage.GnssBaseCorrection.Result;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Application.Droid.Helper
{
	public class GNSSPropertiesHelper
	{
		private readonly IToastManager toastManager;

		private readonly FragmentManager fragmentManager;

		private readonly global::Brimeto.Solvarix.Core.Model.Interfaces.ISolvarix solvarix;

		private readonly Android.Content.Context context;

		public GNSSPropertiesHelper(FragmentManager manager, Android.Content.Context currentContext)
		{
			toastManager = DependencyManager.Get<IToastManager>();
			solvarix = global::Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix;
			context = currentContext;
			fragmentManager = manager;
		}

		public void GNSSQualityClicked()
		{
			// Allowed outside VeKosNrw, or inside it only in admin mode.
			if (!solvarix.IsInVeKosNrw() || solvarix.IsInVeKosNrwAdminMode())
			{
				FragmentTransaction val = fragmentManager.BeginTransaction();
				new GNSSQualityDialog().Show(val, "GNSSQuality_Chooser");
			}
			else
			{
				solvarix.SendShowNotSupportedMessage();
			}
		}

		public void GNSSCollectModeClicked()
		{
			if (!solvarix.IsInVeKosNrw() || solvarix.IsInVeKosNrwAdminMode())
			{
				FragmentTransaction val = fragmentManager.BeginTransaction();
				// A running collection is stopped first, as the GNSS picker does; the stop leaves the
				// collection idle (gpscoll_count -1), as a GNSS press needs it to start the chosen mode.
				if (DependencyManager.Get<IGNSSDriverModel>().MeasureModeSettings.gpscoll_count >= 0)
				{
					solvarix.StopGNSSContinuous();
					solvarix.GNSSUnit?.StopAveraging("Switch measurement mode");
				}
				// The measurement-mode chooser picks the collection mode; its index 0 to 3 becomes
				// the driver's collection mode, as the GNSS picker sets it.
				new GNSSMeasurementMode(context.GetString(Resource.String.gnss_collect), (result, value) =>
				{
					// The dialog's back and unknown-tag paths send -1, which fails this check and
					// leaves the mode unchanged. The button tagged 3 sends 2, so gpscoll_mode
					// becomes 2.
					if (result == DialogResult.Accepted && value is int mode && mode >= 0)
					{
						DependencyManager.Get<IGNSSDriverModel>().MeasureModeSettings.gpscoll_mode = mode;
					}
				}).Show(val, "CollectionModeDialog");
			}
			else
			{
				solvarix.SendShowNotSupportedMessage();
			}
		}

		public void GNSSRTKClicked()
		{
			// GSM and its external variant count once together, as do GPRS and its external
			// variant. GSM plus RADIO gives 2 and opens the dialog; SBAS alone gives 1 and shows
			// the toast.
			string receiverName = "unknown";
			int channelCount = 0;
			if (solvarix.GNSSUnit != null)
			{
				if (solvarix.GNSSUnit.supportsGSM || solvarix.GNSSUnit.supportsGSMExternal)
				{
					channelCount++;
				}
				if (solvarix.GNSSUnit.supportsGPRS || solvarix.GNSSUnit.supportsGPRSExternal)
				{
					channelCount++;
				}
				if (solvarix.GNSSUnit.supportsRADIO)
				{
					channelCount++;
				}
				if (solvarix.GNSSUnit.supportsSBAS)
				{
					channelCount++;
				}
				if (solvarix.GNSSUnit.supportsRTX)
				{
					channelCount++;
				}
				receiverName = solvarix.GNSSManufacturerName(solvarix.GNSSUnit.GPS_manufacturer()) + " " + solvarix.GNSSModelName(solvarix.GNSSUnit.GPS_model());
			}
			else
			{
				// With no receiver, the receiver picker opens, but channelCount stays 0. The toast
				// with "unknown" then shows as well, and the method returns.
				DoGnssReceiverClick();
			}
			if (channelCount <= 1)
			{
				toastManager.ShowToastShort(context.GetString(Resource.String.RTKnotsupported) + "\n" + receiverName, default(ToastType));
				return;
			}
			FragmentTransaction val = fragmentManager.BeginTransaction();
			new GNSSCorrectionsDialog().Show(val, "GNSSService_Chooser");
		}

		public void GnssRtkBaseClicked()
		{
			// These defaults, including channel -1, reach the dialog when MBmodal is not a base
			// configuration.
			radiotype currentRadioSettings = default(radiotype);
			int currentChannelNumber = -1;
			streamtype currentStreamType = default(streamtype);
			MBmodal_BaseConfiguration mBmodal_BaseConfiguration = solvarix.MBmodal as MBmodal_BaseConfiguration;
			string receiverName = "unknown";
			int channelCount = 0;
			if (solvarix.GNSSUnit != null)
			{
				if (solvarix.GNSSUnit.supportsRADIO)
				{
					channelCount++;
				}
				receiverName = solvarix.GNSSManufacturerName(solvarix.GNSSUnit.GPS_manufacturer()) + " " + solvarix.GNSSModelName(solvarix.GNSSUnit.GPS_model());
			}
			else
			{
				DoGnssReceiverClick();
			}
			// Only radio support counts here, so a receiver without RADIO gets the toast.
			if (channelCount <= 0)
			{
				toastManager.ShowToastShort(context.GetString(Resource.String.RTKnotsupported) + "\n" + receiverName, default(ToastType));
				return;
			}
			if (mBmodal_BaseConfiguration != null)
			{
				currentRadioSettings = mBmodal_BaseConfiguration.RadioType;
				currentChannelNumber = mBmodal_BaseConfiguration.ChannelNumber;
				currentStreamType = mBmodal_BaseConfiguration.StreamType;
			}
			// The subscription is made before the dialog is shown and removed on the first
			// message, so the handler runs once. The configuration is read again at that point,
			// and a null result leaves it unchanged.
			MessagingCenter.Subscribe<GnssBaseCorrectionViewModel, GnssBaseCorrectionResult>((object)this, "GnssBaseCorrectionResult", (Action<GnssBaseCorrectionViewModel, GnssBaseCorrectionResult>)delegate(GnssBaseCorrectionViewModel sender, GnssBaseCorrectionResult result)
			{
				MessagingCenter.Unsubscribe<GnssBaseCorrectionViewModel, GnssBaseCorrectionResult>((object)this, "GnssBaseCorrectionResult");
				if (result != null)
				{
					MBmodal_BaseConfiguration baseConfiguration = solvarix.MBmodal as MBmodal_BaseConfiguration;
					if (baseConfiguration != null)
					{
						baseConfiguration.RadioType = result.RadioType;
						baseConfiguration.ChannelNumber = result.ChannelNumber;
						baseConfiguration.StreamType = result.StreamType;
					}
				}
			});
			FragmentTransaction val = fragmentManager.BeginTransaction();
			GnssBaseCorrectionsDialog gnssBaseCorrectionsDialog = new GnssBaseCorrectionsDialog();
			gnssBaseCorrectionsDialog.SetCurrentRadioCorrectionSettings(currentRadioSettings, currentChannelNumber, currentStreamType, true);
			gnssBaseCorrectionsDialog.Show(val, "GNSSService_Chooser");
		}

		/// <summary>
		/// When UseSolvarixProjection is set, the tap does nothing and no message is shown.
		/// </summary>
		public void GNSSCRSClicked()
		{
			if (solvarix.IsInVeKosNrw() && !solvarix.IsInVeKosNrwAdminMode())
			{
				solvarix.SendShowNotSupportedMessage();
				return;
			}
			if (!DependencyManager.Get<ICoordinateSystemManager>().UseSolvarixProjection)
			{
				FragmentTransaction val = fragmentManager.BeginTransaction();
				new CoordinateSystemTglDialog().Show(val, "CRS_Chooser");
			}
		}

		public void GNSSReceiverClicked()
		{
			bool gNS_ON = solvarix.GNSS_ON;
			// The toast is only a notice; the receiver picker opens whether or not GNSS is on.
			if (gNS_ON)
			{
				toastManager.ShowToastShort(context.GetString(2131624356), default(ToastType));
			}
			DoGnssReceiverClick();
		}

		/// <summary>
		/// Shared by the receiver entry and by both RTK entries when no receiver is connected.
		/// </summary>
		private void DoGnssReceiverClick()
		{
			FragmentTransaction val = fragmentManager.BeginTransaction();
			new GNSSReceiverDialog().Show(val, "GNSSReceiverDialog");
		}
	}
}
