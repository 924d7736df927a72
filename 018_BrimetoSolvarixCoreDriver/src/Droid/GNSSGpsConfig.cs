/*
 * Copies GNSS receiver settings between the shared Brimeto.Solvarix.Tools.config store and a GNSS
 * driver model. Each load method reads its keys with FindEntry, passing a per-key default, and
 * assigns the result to model fields. The collect settings are split across three
 * MeasureModeSettings objects: topo, control and stakeout. The matching save methods write the
 * same keys back with UpdateEntry, inside a block where config.inhibitsave is held true. Load and
 * save build their keys the same way, so a value saved under one key is read back from that key.
 */
using System;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;

namespace Brimeto.Solvarix.Core.Driver.Droid
{
	internal class GNSSGpsConfig
	{
		/// <summary>
		/// Loads the RMS thresholds, fix mode, elevation mask and one-sigma flag, which are the
		/// same five keys saveSolvarix7gps writes.
		/// </summary>
		public static void loadSolvarix7gps(GNSSDriverModel gnssDriverModel)
		{
			if (gnssDriverModel == null)
				throw new ArgumentNullException("gnssDriverModel");
			gnssDriverModel.gpsmaxrms_green = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_maxRMS_Green", 1.0);
			gnssDriverModel.gpsmaxrms_amber = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_maxRMS_Amber", 5.0);
			gnssDriverModel.gpscursor_fixmode = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_fixmode", 0);
			gnssDriverModel.gpselevmask = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_elev", 5.0);
			gnssDriverModel.gps7_use1sigma = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_1sigma", false);
		}

		/// <summary>
		/// Takes the interface type, unlike the other loaders, so any IGNSSDriverModel can receive
		/// the stored last DGPS configuration.
		/// </summary>
		public static void loadSolvarix7gpsDGPSlast(IGNSSDriverModel gnssDriverModel, string suffix)
		{
			if (gnssDriverModel == null)
				throw new ArgumentNullException("gnssDriverModel");
			// An empty suffix gives "GPSP7_DGPSlast", and suffix "B" gives "GPSP7_DGPSlast_B". A
			// null suffix is not equal to "", so the key becomes "GPSP7_DGPSlast_".
			// saveSolvarix7gpsDGPSlast builds the key the same way.
			string key = suffix != "" ? "GPSP7_DGPSlast_" + suffix : "GPSP7_DGPSlast";
			gnssDriverModel.gps_lastconfig = Brimeto.Solvarix.Tools.config.FindEntry(key, -1);
		}

		public static void loadSolvarix7gpsCollect(GNSSDriverModel gnssDriverModel, ISolvarix solvarix)
		{
			if (gnssDriverModel == null)
				throw new ArgumentNullException("gnssDriverModel");
			// These casts require each mode-settings property to hold a MeasureModeSettings
			// instance; any other type throws InvalidCastException before any field is assigned.
			MeasureModeSettings topo = (MeasureModeSettings)gnssDriverModel.TopoModeSettings;
			MeasureModeSettings control = (MeasureModeSettings)gnssDriverModel.ControlModeSettings;
			MeasureModeSettings stakeout = (MeasureModeSettings)gnssDriverModel.StakeoutModeSettings;

			topo.gpscoll_mode = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_collmode", 0);
			topo.gpscoll_ave_epochs = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_aveint", 5);
			topo.gpscoll_cont_interval = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_contint", 5);
			// Control mode has its own defaults: collect mode 1 and averaging epochs -1. Topo and
			// stakeout both default to mode 0 and 5 epochs.
			control.gpscoll_mode = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_collmode_control", 1);
			control.gpscoll_ave_epochs = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_aveint_control", -1);
			control.gpscoll_cont_interval = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_contint_control", 5);
			stakeout.gpscoll_mode = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_collmode_stakeout", 0);
			stakeout.gpscoll_ave_epochs = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_aveint_stakeout", 5);
			stakeout.gpscoll_cont_interval = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_contint_stakeout", 5);
			gnssDriverModel.gpscoll_storeraw = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_storeraw", false);
			gnssDriverModel.allowrawdiag = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_allowrawdiag", false);

			double poleHeight = 0.0;
			// A stored height, including 0, is kept. Only a missing entry falls back to 0 m under
			// IsInVeKosNrw and 2 m otherwise, or 2 m when no solvarix is given.
			if (!Brimeto.Solvarix.Tools.config.FindEntry("GPS7_roverpoleht", ref poleHeight))
				poleHeight = (solvarix != null && solvarix.IsInVeKosNrw()) ? 0.0 : 2.0;
			// The rover height event below is raised only after both RoverPoleHeight and
			// RoverISOffset hold their new values, and only when solvarix is non-null.
			gnssDriverModel.RoverPoleHeight = poleHeight;
			gnssDriverModel.RoverISOffset = (double)Brimeto.Solvarix.Tools.config.FindEntry("GPS7_roverisoffset", 0.0);
			if (solvarix != null)
				solvarix.SendRoverAntHtChangedEvent(0);

			topo.gpscoll_dist_interval = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_contdist", 10.0);
			control.gpscoll_dist_interval = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_contdist_control", 10.0);
			stakeout.gpscoll_dist_interval = Brimeto.Solvarix.Tools.config.FindEntry("GPSP7_contdist_stakeout", 10.0);
			gnssDriverModel.gpscoll_tilt_mode = Brimeto.Solvarix.Tools.config.FindEntry("GPS_TiltMode", 0);
			gnssDriverModel.gpscoll_tiltTolerance = Brimeto.Solvarix.Tools.config.FindEntry("GPS_TiltTolerance", 0.05);
			gnssDriverModel.gpscoll_SurePoint = Brimeto.Solvarix.Tools.config.FindEntry("GPS_SurePoint", false);
			gnssDriverModel.gpscoll_tiltcalib_valid_interval = Brimeto.Solvarix.Tools.config.FindEntry("GPS_TiltCalibValid", 1);
			// The date is read with an int default and then cast to long for the field.
			gnssDriverModel.gpscoll_tiltcalib_date = (long)Brimeto.Solvarix.Tools.config.FindEntry("GPS_TiltCalibDate", 0);
			// The tilt response is not read from the store. Every load sets it to 1, even though
			// saveSolvarix7gpsCollect writes it under "GPS_TiltResponse".
			gnssDriverModel.gpscoll_tiltresponse = 1;
		}

		public static void saveSolvarix7gps(GNSSDriverModel gnssDriverModel)
		{
			if (gnssDriverModel == null)
				throw new ArgumentNullException("gnssDriverModel");
			// The previous flag is read first, so that saving is inhibited for the batch of
			// updates below. The flag is cleared at the end only if this method set it. When a
			// caller already holds inhibitsave true, the flag is still true on return.
			bool wasInhibited = Brimeto.Solvarix.Tools.config.inhibitsave;
			if (!wasInhibited)
				Brimeto.Solvarix.Tools.config.inhibitsave = true;
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPSP7_maxRMS_Green", gnssDriverModel.gpsmaxrms_green);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPSP7_maxRMS_Amber", gnssDriverModel.gpsmaxrms_amber);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPSP7_fixmode", gnssDriverModel.gpscursor_fixmode);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPSP7_elev", gnssDriverModel.gpselevmask);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPSP7_1sigma", gnssDriverModel.gps7_use1sigma);
			// This restores the state captured at entry; with wasInhibited true, the flag is left
			// for the caller that set it.
			if (!wasInhibited)
				Brimeto.Solvarix.Tools.config.inhibitsave = false;
		}

		/// <summary>
		/// The solvarix argument is not read; only gps_lastconfig is stored, under the suffix-based
		/// key.
		/// </summary>
		public static void saveSolvarix7gpsDGPSlast(IGNSSDriverModel gnssDriverModel, ISolvarix solvarix, string suffix)
		{
			if (gnssDriverModel == null)
				throw new ArgumentNullException("gnssDriverModel");
			bool wasInhibited = Brimeto.Solvarix.Tools.config.inhibitsave;
			if (!wasInhibited)
				Brimeto.Solvarix.Tools.config.inhibitsave = true;
			// This builds the same key as loadSolvarix7gpsDGPSlast, for example "GPSP7_DGPSlast_B"
			// for suffix "B", so a later load finds the value.
			string key = "GPSP7_DGPSlast";
			if (suffix != "")
				key = key + "_" + suffix;
			Brimeto.Solvarix.Tools.config.UpdateEntry(key, gnssDriverModel.gps_lastconfig);
			if (!wasInhibited)
				Brimeto.Solvarix.Tools.config.inhibitsave = false;
		}

		/// <summary>
		/// Writes the collect, pole height, IS offset and tilt settings, plus the per-mode settings
		/// for topo, control and stakeout, all inside one inhibited-save block.
		/// </summary>
		public static void saveSolvarix7gpsCollect(GNSSDriverModel gnssDriverModel)
		{
			if (gnssDriverModel == null)
				throw new ArgumentNullException("gnssDriverModel");
			bool wasInhibited = Brimeto.Solvarix.Tools.config.inhibitsave;
			if (!wasInhibited)
				Brimeto.Solvarix.Tools.config.inhibitsave = true;
			// As in the loader, each mode property must hold a MeasureModeSettings instance or the
			// cast throws. That exception would occur after inhibitsave was set to true.
			MeasureModeSettings topo = (MeasureModeSettings)gnssDriverModel.TopoModeSettings;
			MeasureModeSettings control = (MeasureModeSettings)gnssDriverModel.ControlModeSettings;
			MeasureModeSettings stakeout = (MeasureModeSettings)gnssDriverModel.StakeoutModeSettings;
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPSP7_collmode", topo.gpscoll_mode);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPSP7_aveint", topo.gpscoll_ave_epochs);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPSP7_contint", topo.gpscoll_cont_interval);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPSP7_storeraw", gnssDriverModel.gpscoll_storeraw);
			// These two are the values the loader reads back into RoverPoleHeight and
			// RoverISOffset. A stored pole height of 0 is kept on the next load rather than
			// replaced by the 2 m fallback.
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPS7_roverpoleht", gnssDriverModel.RoverPoleHeight);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPS7_roverisoffset", gnssDriverModel.RoverISOffset);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPSP7_contdist", topo.gpscoll_dist_interval);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPS_TiltMode", gnssDriverModel.gpscoll_tilt_mode);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPS_TiltTolerance", gnssDriverModel.gpscoll_tiltTolerance);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPS_SurePoint", gnssDriverModel.gpscoll_SurePoint);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPS_TiltCalibValid", gnssDriverModel.gpscoll_tiltcalib_valid_interval);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPS_TiltCalibDate", gnssDriverModel.gpscoll_tiltcalib_date);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPS_TiltResponse", gnssDriverModel.gpscoll_tiltresponse);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPSP7_collmode_control", control.gpscoll_mode);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPSP7_aveint_control", control.gpscoll_ave_epochs);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPSP7_contint_control", control.gpscoll_cont_interval);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPSP7_contdist_control", control.gpscoll_dist_interval);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPSP7_collmode_stakeout", stakeout.gpscoll_mode);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPSP7_aveint_stakeout", stakeout.gpscoll_ave_epochs);
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPSP7_contint_stakeout", stakeout.gpscoll_cont_interval);
			// This is the last stakeout value. The control and stakeout keys mirror the topo keys
			// with a "_control" or "_stakeout" suffix.
			Brimeto.Solvarix.Tools.config.UpdateEntry("GPSP7_contdist_stakeout", stakeout.gpscoll_dist_interval);
			if (!wasInhibited)
				Brimeto.Solvarix.Tools.config.inhibitsave = false;
		}
	}
}
