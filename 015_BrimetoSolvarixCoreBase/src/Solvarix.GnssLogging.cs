/*
 * Chooses and drives the GNSS receiver for the Solvarix model, stores measured fixes and starts or
 * stops point averaging and continuous logging. SetGNSSdevice replaces _gnssUnit through
 * _gnssDeviceFactory, and only while no unit is running. logGPSpoint picks a storage call by the
 * main button mode, then StoreAndFeatureLogNode turns the store index into _currentGraphicID and
 * redraws the map. ReactGNSSButton reads gpscoll_mode, the main button mode, _satCount and
 * gpscoll_count, then calls the start and stop methods here or StopGNSSCollection. The start and
 * stop methods write gpscoll_count (0 or -1) on the settings from _gnssDriverModel, which
 * ReactGNSSButton tests as "below zero" before starting.
 */
using System;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base
{
  /// <summary>
  /// model CONTROL object containing active logic and link the concrete logic objects
  /// </summary>
  public partial class Solvarix : ISolvarix
  {
    #region public method
    /// <summary>
    /// Applies a receiver choice; refused with false while the current unit _gnssUnit is running, so an
    /// active session is never swapped out. Returns true whenever it gets past that check, even if
    /// no unit is created.
    /// </summary>
    public bool SetGNSSdevice(gpsmanufacturer GNSS_maker, GpsModel GNSS_model, TrotterGnssAntenna Antenna_model, string comportname, comparams portparams, BrimetoPrecisionSDKparams brimetoparams, int whoasked)
    {
      if (_gnssUnit != null)
      {
        if (_gnssUnit.Running)
        {
          return false;
        }
      }

      // Same maker and model on the SDK path with a real connection: the existing unit gets the
      // new connection parameters before _gnssUnit is replaced below.
      if (_gnssUnit != null && GNSS_maker == _gnssUnit.GPS_manufacturer() && GNSS_model == _gnssUnit.GPS_model() && _gnssUnit.BrimetoPrecisionSDK && brimetoparams.Connection != TrmConnectionType.Unknown)
      {
        _gnssUnit.ForceConnection(brimetoparams);
      }

      // If the factory gives back null, _gnssUnit becomes null and the method still returns true.
      _gnssUnit = _gnssDeviceFactory.GetGnssUnit(this, GNSS_maker, GNSS_model, brimetoparams);
      if (_gnssUnit != null)
      {
        // With Intern, UsedExternalGNSSAntenna keeps whatever the new unit was created with.
        if (Antenna_model != TrotterGnssAntenna.Intern)
        {
          _gnssUnit.UsedExternalGNSSAntenna = Antenna_model;
        }

        // Raised only when a unit was created.
        SendRoverAntHtChangedEvent(99);
      }


      return true;
    }
    public void logGPSpointSEN(gpsnode node, bool averaged, bool useSEN, bool addOFF, bool useREF, double REFlevel, double SENval)
    {
      Messx_Simple("logGPSpointSEN", "Save point ...");
    }
    /// <summary>
    /// Stores or forwards one fix by main button mode. Any exception is logged via
    /// CommonDiagnostics and is not passed to the caller, so a failed store gives no beep and no
    /// NODE_STORED signal.
    /// </summary>
    public void logGPSpoint(gpsnode node, bool averaged)
    {
      try
      {
        // Stays -1 only if no case stores a node; StoreAndFeatureLogNode then sets
        // _currentGraphicID to -1.
        int nodeIndex = -1;
        switch (Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.mainButtonMode)
        {
          case MainButtonMode.stakeoutGPS:
          case MainButtonMode.VERIFY:
            // With no stakeout object the fix is dropped silently: no store, no signal, no beep.
            if (Stakeout == null)
            {
              return;
            }

            // Measuring stage stores a plain GPS node with the sensor settings. Every other stage
            // stores a verification node tied to StakeOutTarget and marks that target as staked.
            if (Stakeout.Stakestage == StakeOutStage.STAKE_MEASURE)
            {
              gpsnode gpsnodenew = new(node);
              nodeIndex = Store.AddGPSnode(gpsnodenew.grec.newc, gpsnodenew, _gnssDriverModel.Sensor_Use, _gnssDriverModel.Sensor_Add, _gnssDriverModel.Sensor_UseRef, _gnssDriverModel.Sensor_RefLevel, SensorGetValue(), false);
            }
            else
            {
              verifygpsnode verifygpsnode = new(node);
              nodeIndex = Store.AddverifyGPSnode(Stakeout.StakeOutTarget, verifygpsnode.grec.newc, verifygpsnode, VerifyType.FIXED_STD, VerifyAcceptMode.ALWAYS_ACCEPT);
              Stakeout.AddStakedNode(Stakeout.StakeOutTarget);
            }

            break;
          // Line modes hand the fix to the modal and return before the common tail, so no map
          // redraw or NODE_STORED follows. The beep plays even when MBmodal is not of the expected
          // type.
          case MainButtonMode.STAKE_OUT_LINE:
            {
              MBmodal_StakeoutLine mBmodal_StakeoutLine = MBmodal as MBmodal_StakeoutLine;
              if ((mBmodal_StakeoutLine == null ? true : false) == false)
              {
                mBmodal_StakeoutLine.AddMeasuredNode(node, averaged);
              }

              _sounds.PlayBeep(SolvarixSoundType.BEEP_SUCCESS);
              return;
            }
          case MainButtonMode.NAVIGATE_LINE:
            {
              MBmodal_NavigateLine mBmodal_NavigateLine = MBmodal as MBmodal_NavigateLine;
              if ((mBmodal_NavigateLine == null ? true : false) == false)
              {
                mBmodal_NavigateLine.AddMeasuredNode(node, averaged);
              }

              _sounds.PlayBeep(SolvarixSoundType.BEEP_SUCCESS);
              return;
            }
          // Stored without sensor offsets; POINT_COLLECTED is sent here and NODE_STORED again in
          // the common tail.
          case MainButtonMode.GUIDE_VALUE:
            {
              gpsnode gpsnodenew3 = new(node);
              nodeIndex = _store.AddGPSnode(gpsnodenew3.grec.newc, gpsnodenew3, false, false, false, 0.0, 0.0, false);
              SendGeneralSignal(this, GeneralSignal.POINT_COLLECTED);
              break;
            }
          default:
            {
              // isUpPoint marks a calibration point with a target (isuppoint). useSensorOffsets false then stores
              // it without sensor offsets.
              bool isUpPoint = false;
              bool useSensorOffsets = true;
              if (MBmodal != null)
              {
                // A failure in the calibration check is only logged; the point is still stored,
                // with sensor offsets.
                try
                {
                  if (MBmodal.Toolboxtype == toolboxtypes.GNSScalibration)
                  {
                    MBmodal_GNSScalibration mBmodal_GNSScalibration = MBmodal as MBmodal_GNSScalibration;
                    if ((mBmodal_GNSScalibration == null ? true : false) == false)
                    {
                      if (mBmodal_GNSScalibration.HasTarget)
                      {
                        isUpPoint = true;
                        useSensorOffsets = false;
                      }
                    }
                    else
                    {
                      _diagnostics.GNSSDiagnostics("Error: Store calibration point, isn't a calibration ");
                    }
                  }
                }
                catch
                {
                  _diagnostics.GNSSDiagnostics("Error: Store calibration point");
                }
              }

              gpsnode gpsnodenew2 = new(node);
              // Example: a GNSScalibration modal with HasTarget gives AddGPSnode(..., false,
              // false, false, 0.0, 0.0, true). Any other case passes the Sensor_* values of
              // _gnssDriverModel and SensorGetValue() with isUpPoint false.
              nodeIndex = ((useSensorOffsets == false) ? _store.AddGPSnode(gpsnodenew2.grec.newc, gpsnodenew2, false, false, false, 0.0, 0.0, isUpPoint) : _store.AddGPSnode(gpsnodenew2.grec.newc, gpsnodenew2, _gnssDriverModel.Sensor_Use, _gnssDriverModel.Sensor_Add, _gnssDriverModel.Sensor_UseRef, _gnssDriverModel.Sensor_RefLevel, SensorGetValue(), isUpPoint));
              break;
            }
        }
        StoreAndFeatureLogNode(nodeIndex, averaged);
        SendGeneralSignal(this, GeneralSignal.NODE_STORED);
        _sounds.PlayBeep(SolvarixSoundType.BEEP_SUCCESS);
      }
      catch (Exception ex)
      {
        _diagnostics.CommonDiagnostics(ex);
      }
    }

    /// <summary>
    /// A negative index skips the store lookup, so _currentGraphicID becomes -1; IsNodeIndex is set
    /// to true either way.
    /// </summary>
    public void StoreAndFeatureLogNode(int index, bool averaged)
    {
      int newNodeIndex = -1;
      if (index >= 0)
      {
        newNodeIndex = _store.SendIndexForNewNode(index);
      }

      IsNodeIndex = true;
      _currentGraphicID = newNodeIndex;

      RedrawMap(RedrawMapMode.Normal);
    }

    public string BackupFiles(string backupPdtPath, string backupRecPath)
    {
      // Example: StartTime "S" and backupPdtPath ".../job.pdt" give ExportPath/Sjob.pdt. Both
      // files go into that one archive.
      var file = System.IO.Path.Combine(_folderProvider.ExportPath, _diagnostics.LoggingConfig.StartTime + System.IO.Path.GetFileName(backupPdtPath));

      if (ZipContainer.CompressFileListZip(_diagnostics, new[] { backupPdtPath, backupRecPath }, file))
      {
        return file;
      }

      // An empty string tells the caller that compression failed.
      return string.Empty;
    }

    public double SensorGetValue()
    {
      return 0.0;
    }

    public void StartEpochCollection(CollectionMode mode)
    {
      // No unit means nothing starts and gpscoll_count is left unchanged.
      if (_gnssUnit != null)
      {
        _gnssUnit.StartAveraging(mode);
      }
    }

    public void StopEpochCollection()
    {
      MeasureModeSettings measureModeSettings = _gnssDriverModel.MeasureModeSettings;
      // Marked as idle before the unit stops. The map redraw below runs even when there is no
      // unit.
      measureModeSettings.gpscoll_count = -1;

      if (_gnssUnit != null)
      {
        _gnssUnit.StopAveraging("StopEpochCollection");
      }

      RedrawMap(RedrawMapMode.PRESERVE);
    }

    public void StartGNSSContinuous(ContinuousMode mode)
    {
      MeasureModeSettings measureModeSettings = _gnssDriverModel.MeasureModeSettings;
      // Set to 0 before the null check, so it changes even when no unit exists to start.
      measureModeSettings.gpscoll_count = 0;
      if (_gnssUnit == null)
      {
        return;
      }

      _gnssUnit.StartContinuous(mode);
      // The GNSS button is latched only after the unit was asked to start; StopGNSSContinuous
      // releases it.
      Send_LatchButton_Event(M_buttonbarfunc.GNSS, latch: true);
    }

    public void StopGNSSContinuous()
    {
      MeasureModeSettings measureModeSettings = _gnssDriverModel.MeasureModeSettings;
      measureModeSettings.gpscoll_count = -1;

      if (_gnssUnit == null)
      {
        return;
      }

      _gnssUnit.StopContinuous();
      Send_LatchButton_Event(M_buttonbarfunc.GNSS, latch: false);
    }

    /// <summary>
    /// Button handler: chooses start or stop from gps_fix_mode, _satCount and gpscoll_count. A value of -1
    /// in _satCount means stop.
    /// </summary>
    public void ReactGNSSButton()
    {
      // Projects of these two kinds need active coding; otherwise only a warning toast appears.
      if (!EscodeWorker.CodingActive && (IsInVeKosNrw() || IsMapsProject()))
      {
        _notificationManager.SendSolvarixNotification(_translationManager.GetTranslationFromId("iFeatureRequired"), ToastType.Warning);
        return;
      }

      int gps_fix_mode = _gnssDriverModel.MeasureModeSettings.gpscoll_mode;
      MainButtonMode mainButtonMode = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.mainButtonMode;
      // Relies on enum order: every mode from STAKE_OUT to GUIDE_VALUE falls back to 0. Example:
      // gpscoll_mode 3 in STAKE_OUT becomes 0, so the default branch requests point coordinates
      // instead of starting 4 Hz logging.
      if (mainButtonMode >= MainButtonMode.STAKE_OUT && mainButtonMode <= MainButtonMode.GUIDE_VALUE && gps_fix_mode >= 2)
      {
        gps_fix_mode = 0;
      }

      bool satCountOverridden = false;
      int brimetoAxis = 0;
      // With a mock location source and _satCount at 0, _satCount is temporarily set to 4 so that rover height is
      // not applied. The old value is restored at the end.
      if (AndroidMockLocationConnected && _satCount == 0)
      {
        satCountOverridden = true;
        brimetoAxis = _satCount;
        _satCount = 4;
      }


      // Any negative count is normalised to -1, the single stop value tested by the switch.
      if (_satCount < 0)
      {
        _satCount = -1;
      }

      // 99 is only kept while the unit is running; otherwise it is treated as stop. A missing
      // unit counts as not running.
      if (_satCount == 99 && (_gnssUnit == null || !_gnssUnit.Running))
      {
        _satCount = -1;
      }

      _diagnostics.GNSSDiagnostics("GNSSSensorStarting: " + ((_gnssUnit != null && !GNSS_ON)).ToString() + " " + DateTime.Now);
      // True when a unit exists but GNSS_ON is still false.
      GNSSSensorStarting = _gnssUnit != null && !GNSS_ON;
      // Rover height is applied only for _satCount in 0..3 on a running unit.
      if (_gnssUnit != null && _gnssUnit.Running && _satCount > -1 && _satCount < 4)
      {
        ApplyRoverHeight();
      }

      // Mode 1 averages at Fourhz and mode 5 at Fourhz2Bye, while modes 2 to 4 toggle continuous
      // logging at 1, 4 or 8 Hz. Any other mode requests a single position.
      switch (gps_fix_mode)
      {
        case 1:
          if (_satCount == -1)
          {
            if (_gnssUnit != null)
            {
              _gnssUnit.ShowOnMap = true;
            }

            StopGNSSCollection(false);
          }
          else if (_gnssDriverModel.MeasureModeSettings.gpscoll_count < 0)
          {
            // When the photo extension handles the press, the method returns here, so _satCount is
            // restored before leaving.
            if (HandleExtendedType("gnss_photo"))
            {
              if (AndroidMockLocationConnected == true && satCountOverridden == true)
              {
                _satCount = brimetoAxis;
              }

              return;
            }

            StartEpochCollection(CollectionMode.Fourhz);
          }

          break;
        case 2:
          if (_satCount == -1)
          {
            StopGNSSCollection(false);
          }
          else if (_gnssDriverModel.MeasureModeSettings.gpscoll_count < 0)
          {
            // StartGNSSContinuous sets gpscoll_count to 0, so the next press reaches the else
            // branch and stops.
            StartGNSSContinuous(ContinuousMode.CONT1HZ);
          }
          else
          {
            StopGNSSContinuous();
          }

          break;
        case 3:
          if (_satCount == -1)
          {
            StopGNSSCollection(false);
          }
          else if (_gnssDriverModel.MeasureModeSettings.gpscoll_count < 0)
          {
            StartGNSSContinuous(ContinuousMode.CONT4HZ);
          }
          else
          {
            StopGNSSContinuous();
          }

          break;
        case 4:
          if (_satCount == -1)
          {
            StopGNSSCollection(false);
          }
          else if (_gnssDriverModel.MeasureModeSettings.gpscoll_count < 0)
          {
            StartGNSSContinuous(ContinuousMode.CONT8HZ);
          }
          else
          {
            StopGNSSContinuous();
          }

          break;
        case 5:
          if (_satCount == -1)
          {
            if (_gnssUnit != null)
            {
              _gnssUnit.ShowOnMap = true;
            }

            StopGNSSCollection(false);
          }
          else if (_gnssDriverModel.MeasureModeSettings.gpscoll_count < 0)
          {
            StartEpochCollection(CollectionMode.Fourhz2Bye);
          }

          break;
        default:
          GNSSRequestPointcoords(null, PosAcceptability.POS_UNKNOWN);
          break;
      }


      // Restores _satCount after the mock-location override. The early return above restores it as well.
      if (AndroidMockLocationConnected == true && satCountOverridden == true)
      {
        _satCount = brimetoAxis;
      }
    }
    #endregion
  }
}
