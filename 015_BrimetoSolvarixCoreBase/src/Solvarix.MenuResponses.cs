/*
 * Starts workflows from menu and context-menu requests by placing one modal object in MBmodal.
 * Most starters act only when MBmodal is null, so a request made while another modal is active is
 * dropped. The SendMainModalEvent overloads put button-bar state into MainModalEventArgs and raise
 * MainModalStateEvent. The GNSS calibration menu first moves stray .cal files into the
 * calibrations folder. It then picks a choice dialog from the current session index and whether
 * any .cal files exist, and PresentChooseCalibrationToLoad and PresentLoadCalibration list and
 * apply a file. TurnOnGNSS attaches the receiver's message handler around starting it, and
 * TurnOffGNSS detaches it.
 */
using System;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Base.Workflows;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Core.Base
{
  public partial class Solvarix : ISolvarix
  {
    /// <summary>
    /// Sends an event with the specified status of the main button bar.
    /// </summary>
    /// <param name="mess">The mess.</param>
    /// <param name="blist">The blist.</param>
    /// <param name="bTextlist">The b textlist.</param>
    public void SendMainModalEvent(string mess, List<M_buttonbarfunc> blist, List<string> bTextlist, M_buttonbarfunc latchthisone, bool updatetopstrip, MainButtonMode restoreTo)
    {
      // Nothing is built or raised when the event has no subscribers; every overload below follows
      // the same pattern.
      if (MainModalStateEvent != null)
      {
        MainModalEventArgs e = new MainModalEventArgs(mess, blist, bTextlist, latchthisone, updatetopstrip, restoreTo);
        MainModalStateEvent(this, e);
      }
    }

    /// <summary>
    /// Sends an event with the specified status of the main button bar.
    /// </summary>
    /// <param name="mess">The mess.</param>
    /// <param name="blist">The blist.</param>
    public void SendMainModalEvent(string mess, List<M_buttonbarfunc> blist, M_buttonbarfunc latchthisone, bool updatetopstrip, MainButtonMode restoreTo, MainButtonMode SetTo)
    {
      // This variant has no button text list but adds the main button mode to set.
      if (MainModalStateEvent != null)
      {
        MainModalEventArgs e = new MainModalEventArgs(mess, blist, latchthisone, updatetopstrip, restoreTo, SetTo);
        MainModalStateEvent(this, e);
      }
    }
    /// <summary>
    /// This is the first overload's argument set, with a main button mode to set added.
    /// </summary>
    public void SendMainModalEvent(string mess, List<M_buttonbarfunc> blist, List<string> bTextlist, M_buttonbarfunc latchthisone, bool updatetopstrip, MainButtonMode restoreTo, MainButtonMode SetTo)
    {
      if (MainModalStateEvent != null)
      {
        MainModalEventArgs e = new MainModalEventArgs(mess, blist, bTextlist, latchthisone, updatetopstrip, restoreTo, SetTo);
        MainModalStateEvent(this, e);
      }
    }
    /// <summary>
    /// This variant passes a top button mode in place of a main button mode to set.
    /// </summary>
    public void SendMainModalEvent(string mess, List<M_buttonbarfunc> blist, M_buttonbarfunc latchthisone, bool updatetopstrip, MainButtonMode restoreTo, TopButtonMode TopButMode)
    {
      if (MainModalStateEvent != null)
      {
        MainModalEventArgs e = new MainModalEventArgs(mess, blist, latchthisone, updatetopstrip, restoreTo, TopButMode);
        MainModalStateEvent(this, e);
      }
    }
    /// <summary>
    /// This is the top-button-mode variant, with requestID also handed to the args constructor.
    /// </summary>
    public void SendMainModalEvent(string mess, List<M_buttonbarfunc> blist, M_buttonbarfunc latchthisone, bool updatetopstrip, MainButtonMode restoreTo, TopButtonMode TopButMode, int requestID)
    {
      if (MainModalStateEvent != null)
      {
        MainModalEventArgs e = new MainModalEventArgs(mess, blist, latchthisone, updatetopstrip, restoreTo, TopButMode, requestID);
        MainModalStateEvent(this, e);
      }
    }
    #region Message and context Menu handlers

    /// <summary>
    /// Responds_menu_extends the specified slope.
    /// </summary>
    /// <param name="slope">if set to <c>true</c> [slope].</param>
    public void respond_menu_extend(bool slope)
    {
      // This null check guards each starter below: if a modal is already active, the request is
      // ignored silently and the existing modal stays in place.
      if (MBmodal == null)
        MBmodal = new MBmodal_Extend(this, slope);
    }

    /// <summary>
    /// Responds the menu bilatnode.
    /// </summary>
    public void respond_menu_bilatnode()
    {
      if (MBmodal == null)
        MBmodal = new MBmodal_Bilateration(this);
    }

    /// <summary>
    /// Responds the menu chainnode.
    /// </summary>
    public void respond_menu_chainnode()
    {
      if (MBmodal == null)
        MBmodal = new MBmodal_ChainOffset(this);
    }

    public void respond_menu_constrStart()
    {
      if (MBmodal == null)
        MBmodal = new MBmodal_Construction(this);
    }

    public void respond_menu_Id()
    {
      if (MBmodal == null)
        MBmodal = new MBmodal_Measure(this);
    }

    /// <summary>
    /// This overload passes a node index to the measure modal.
    /// </summary>
    public void respond_menu_Id(int nodeIdx)
    {
      if (MBmodal == null)
        MBmodal = new MBmodal_Measure(this, nodeIdx);
    }

    public void respond_menu_enterdatanode()
    {
      if (MBmodal == null)
      {
        MBmodal = new MBmodal_EnterData(this, true);
        return;
      }
      // A base configuration in progress is not discarded: its values are stored, it is kept in _pausedBaseConfiguration,
      // and the enter-data modal replaces it. ReStartModalStartBaseConfiguration brings it back
      // later. Any other active modal leaves this call doing nothing.
      if (MBmodal is MBmodal_BaseConfiguration bc)
      {
        _gnssDriverModel.BaseNodeEnterData = true;
        // The base configuration is saved before MBmodal is overwritten, so the paused instance
        // outlives this call and ReStartModalStartBaseConfiguration can bring it back.
        _pausedBaseConfiguration = bc;
        bc.StoreBaseStationValues();
        MBmodal = new MBmodal_EnterData(this, true);
      }
    }

    public void respond_menu_stakeout(M_buttonbarfunc buttonFunction, List<int> mapSize, bool isAutoScroll)
    {
      if (MBmodal == null)
      {
        // The button picks the modal. stakeout opens MBmodal_NavigateLine and navigateline opens
        // MBmodal_StakeoutLine. navigate, stakepoint and locatepoint share MBmodal_Stakeout, which
        // also gets the button and the map size. Any other button leaves MBmodal null.
        switch (buttonFunction)
        {
          case M_buttonbarfunc.stakeout:
            MBmodal = new MBmodal_NavigateLine(this, isAutoScroll);
            break;
          case M_buttonbarfunc.navigate:
          case M_buttonbarfunc.stakepoint:
          case M_buttonbarfunc.locatepoint:
            MBmodal = new MBmodal_Stakeout(this, buttonFunction, mapSize);
            break;
          case M_buttonbarfunc.navigateline:
            MBmodal = new MBmodal_StakeoutLine(this, isAutoScroll);
            break;
        }
      }
    }

    public void respond_menu_gpscalib()
    {
      if (MBmodal == null)
      {
        string messagett = _translationManager.GetTranslationFromId("sc_Title");
        string messageTxt = _translationManager.GetTranslationFromId("sc_StartMessage");
        // The folder is created if it is missing, so the moves and the listing below have a
        // target.
        string gpsCalibrationDirectory = _folderProvider.Calibrations;
        if (!Directory.Exists(gpsCalibrationDirectory))
        {
          Directory.CreateDirectory(gpsCalibrationDirectory);
        }

        // add in the list of loadable files from GPS calibrations directory
        string fileserializerdir = Path.Combine(_folderProvider.MySolvarixDir, "");

        // Combining with an empty string leaves the main Solvarix directory path unchanged, so
        // MyO_directory is that directory itself.
        DirectoryInfo MyO_directory = new DirectoryInfo(fileserializerdir);
        DirectoryInfo MyG_directory = new DirectoryInfo(gpsCalibrationDirectory);
        // Any .cal files in the main Solvarix directory are moved into the calibrations directory
        // each time this menu opens. A move that throws is skipped so the remaining files are
        // still tried, and that file stays where it was.
        FileInfo[] files = MyO_directory.GetFiles("*.cal");

        for (int i = 0; i < files.Length; i++)
        {
          try
          {
            FileInfo h = files[i];
            string liu = h.FullName;
           // The destination keeps the file name. If a file of that name already exists in the
           // calibrations folder, File.Move throws, and the catch leaves the file in place.
           string chk = Path.Combine(gpsCalibrationDirectory, Path.GetFileName(liu));
            File.Move(liu, chk);
          }
          catch (Exception)
          {
          }
        }

        FileInfo[] calibrationfiles = null;
        // A listing failure becomes null, and every check below treats null the same as an empty
        // folder.
        try
        {
          calibrationfiles = MyG_directory.GetFiles("*.cal");
        }
        catch
        {
          calibrationfiles = null;
        }
        // store entering into the GNSS calibration

        _gnssSettingManager.lastgpscalibsession = _gnssSettingManager.gpscalibsession;
        // lastgpscalibsession is copied from the current index before any branch, so it is
        // recorded even when a dialog is shown. A negative index with files on disk offers
        // Start/Load/Cancel. With no files, control falls to the next check, which opens the
        // defaults modal.
        if (_gnssSettingManager.gpscalibsession < 0)
        {
          if (calibrationfiles != null)
          {
            if (calibrationfiles.Length > 0)
            {
              List<string> blist = new List<string>()
              {
                _translationManager.GetTranslationFromId("_gl_Start"),
                _translationManager.GetTranslationFromId("_gl_Load"),
            _translationManager.GetTranslationFromId("_Cancel")
              };
              // The last argument is null here, but true in both dialogs shown for an existing
              // session.
              ChoiceDialog(messagett, messageTxt, blist, ChoiceAlertID.Integratedgpscalibration, null);
              return;
            }
          }
        }

        if (_gnssSettingManager.gpscalibsession < 0)
        {
          // we don't have any calibration options available, go to 'defaults' mode

          MBmodal = new MBmodal_GNSScalibration(this, true);
          return;
        }

        // For a session index of 0 or more, Load is offered only when .cal files exist, giving
        // New/Edit/Load/Disable/Cancel. Otherwise the choices are New/Edit/Disable/Cancel.
        if (calibrationfiles != null)
        {
          if (calibrationfiles.Length != 0)
          {
            List<string> blist = new List<string>()
            {
              _translationManager.GetTranslationFromId("_gl_New"),
              _translationManager.GetTranslationFromId("_gl_Edit"),
              _translationManager.GetTranslationFromId("_gl_Load"),
                _translationManager.GetTranslationFromId("_gl_Disable"),
                _translationManager.GetTranslationFromId("_Cancel")
            };
            ChoiceDialog(messagett, messageTxt, blist, ChoiceAlertID.Integratedgpscalibration, true);
            return;
          }
        }
        List<string> blist2 = new List<string>()
        {
          _translationManager.GetTranslationFromId("_gl_New"),
          _translationManager.GetTranslationFromId("_gl_Edit"),
         _translationManager.GetTranslationFromId("_gl_Disable"),
         _translationManager.GetTranslationFromId("_Cancel")
        };
        ChoiceDialog(messagett, messageTxt, blist2, ChoiceAlertID.Integratedgpscalibration, true);
      }
    }

    public void PresentChooseCalibrationToLoad()
    {
      // add in the list of loadable files from GPS calibrations directory
      //
      DirectoryInfo MyG_directory = new DirectoryInfo(Path.Combine(_folderProvider.Calibrations, ""));
      FileInfo[] calibrationfiles = null;
      // A listing failure is reported to diagnostics, and the method returns without showing
      // anything. An empty folder still opens the spinner with no entries.
      try
      {
        calibrationfiles = MyG_directory.GetFiles("*.cal");
      }
      catch (Exception err)
      {
        _diagnostics.CommonDiagnostics(err, "", Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Standard);
        calibrationfiles = null;
      }
      if (calibrationfiles == null)
        return;

      // Names are shown without the .cal extension. The FileInfo array passed to the spinner is in
      // the same order as these names, since Select keeps order.
      List<string> blist = calibrationfiles.Select((gr) => { return (Path.GetFileNameWithoutExtension(gr.Name)); }).ToList();

      SpinnerDialog(_translationManager.GetTranslationFromId("sc_Title"), _translationManager.GetTranslationFromId("sc_SubTitle"), blist, ChoiceAlertID.Integratedgpscalibration, calibrationfiles);


    }



    public void PresentLoadCalibration(string configName)
    {
      int thisone;
      // A new store is filled from the named calibration file; the survey's own Store is changed
      // only if the checks below pass.
      store thedata = new store(this);

      // A calibration is applied only if deserialisation returns 2004 or more and the file gave
      // the store entries. Otherwise the survey is left unchanged.
      if ((thedata.DeserializeCalibration(configName) >= 2004) && (thedata.WRAP.CAL_ListCount > 0))
      {
        // Only the first calibration entry read from the file is added.
        Store.AddGPSCalibration(thedata.WRAP.CAL_GetData(0));
        // The session index becomes the highest index minus one. For example, if
        // GetMaxGPSCalibrationSessionIndex returns 3, gpscalibsession becomes 2.
        _gnssSettingManager.gpscalibsession = thisone = Store.GetMaxGPSCalibrationSessionIndex() - 1;
        // The survey is recalculated in calibration mode, and the map is then redrawn to show the
        // result.
        Store.RecalculateSurvey(RecalculationMode.gnss_calibration, 0);
        RedrawMap(RedrawMapMode.Normal);
      }
      // The modal opens whether or not the load succeeded. There is no MBmodal null check here, so
      // it replaces any active modal.
      MBmodal = new MBmodal_GNSScalibration(this, false);
    }

    public void respond_menu_replacegraphic()
    {
      if (MBmodal == null)
        MBmodal = new MBmodal_StartEnd(this, StartEndMode.replace);
    }

    /// <summary>
    /// The route-section type and the closed flag are passed on, with the mode fixed to
    /// SwapRouteSection.
    /// </summary>
    public void respond_selectroute(ReplaceSectionType RSS, bool IsClosed)
    {
      if (MBmodal == null)
        MBmodal = new MBmodal_RouteSelect(this, RSS, RouteSelectMode.SwapRouteSection, IsClosed);
    }

    public void respond_menu_movenode()
    {
      if (MBmodal == null)
        MBmodal = new MBmodal_MoveNode(this);
    }

    public void respond_menu_splitline()
    {
      if (MBmodal == null)
        MBmodal = new MBmodal_SelectLineElement(this);
    }

    public void NotThisMethod()
    {
      string them = _translationManager.GetTranslationFromId("_Notavail");

      // Move node is checked before split line, so it wins when both are active. With neither
      // active, the generic not-available text is sent.
      if (EditFunctionWorker.MoveNodeActive)
      {
        them = _translationManager.GetTranslationFromId("_NotavailFor") + " " + _translationManager.GetTranslationFromId("edit_movenode");
      }
      else
      {
        if (EditFunctionWorker.SplitLineActive)
        {
          them = _translationManager.GetTranslationFromId("_NotavailFor") + " " + _translationManager.GetTranslationFromId("edit_splitline");
        }
      }
      SendNotification(them, ToastType.Error);
    }

    public void ReStartModalStartBaseConfiguration()
    {
      // Restores the base configuration kept in _pausedBaseConfiguration by respond_menu_enterdatanode and shows it
      // again. _pausedBaseConfiguration is cleared in every case, so a second call restores nothing.
      if ((_pausedBaseConfiguration is MBmodal_BaseConfiguration bc))
      {
        // The paused instance itself is put back rather than a new one, and Show displays it
        // again.
        MBmodal = _pausedBaseConfiguration;
        if (MBmodal is MBmodal_BaseConfiguration mbn)
          mbn.Show();
      }
      _pausedBaseConfiguration = null;
    }


    #endregion

    /// <inheritdoc />
    public void UpdateAntennaHeight(double antennaHeight)
    {
      // The pole height is stored on the driver model first, then the change event is raised with
      // 0.
      _gnssDriverModel.RoverPoleHeight = antennaHeight;
      SendRoverAntHtChangedEvent(0);
    }
    /// <inheritdoc />
    public double ElevationMask
    {
      // With no receiver, the mask reads as 0 and a write is dropped.
      get { return _gnssUnit != null ? _gnssUnit.elevmask : 0; }
      set { if (_gnssUnit != null) _gnssUnit.elevmask = value; }
    }

    public bool Gives2Drms
    {
      get
      {
        // This reads as false when there is no receiver.
        return _gnssUnit != null && _gnssUnit.gives2Drms;
      }
    }

    /// <summary>
    /// Activates the appropriate gnss Receiver
    /// </summary>
    public void TurnOnGNSS(bool fromBTdiscoveryFinish)
    {
      // With no receiver, or one whose manufacturer is none and whose model is Unknown, the device
      // configuration is loaded instead, and nothing is started.
      if (_gnssUnit == null || (_gnssUnit.GPS_manufacturer() == gpsmanufacturer.none && _gnssUnit.GPS_model() == GpsModel.Unknown))
      {
        ModelSerialiser.loadSolvarixGNSSDevice();
        return;
      }
      // A receiver that is already running is left alone, so the handler is not attached a second
      // time.
      if (_gnssUnit.Running)
        return;
      else
      {
        // The base/rover switch is skipped after Bluetooth discovery. Otherwise ReturnFromDownload
        // passes false, and every other main button mode passes true.
        if (!fromBTdiscoveryFinish)
        {
          if (Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.mainButtonMode == MainButtonMode.ReturnFromDownload)
          {
            _gnssUnit.SwitchToBaseOrRover(false);
          }
          else
          {
            _gnssUnit.SwitchToBaseOrRover(true);
          }
        }

        // The handler is attached before StartGPS, so it is already in place while the receiver
        // starts.
        _gnssUnit.MessageBoxEvent += MessageBoxEvent;
      }

      // On success, the satellite count is sent as -2. On failure, the handler is detached again,
      // so a failed start leaves no subscription behind.
      if (_gnssUnit.StartGPS())
      {
        SendUpdateSatelliteCount(this, -2);
        return;
      }
      _gnssUnit.MessageBoxEvent -= MessageBoxEvent;
    }

    /// <summary>
    /// This convenience overload passes a null sender.
    /// </summary>
    public void TurnOffGNSS(Action callback = null)
    {
      TurnOffGNSS(null, callback);
    }

    /// <summary>
    /// Stops a running receiver and lets go of its message handler, the reverse of TurnOnGNSS;
    /// the callback runs afterwards whether or not a receiver was running.
    /// </summary>
    public void TurnOffGNSS(object sender, Action callback)
    {
      if (_gnssUnit != null && _gnssUnit.Running)
      {
        _gnssUnit.StopGPS(true);
        _gnssUnit.MessageBoxEvent -= MessageBoxEvent;
      }
      callback?.Invoke();
    }

    public ShareConfig ShareConfig
    {
      get { return _shareConfig; }
      set { _shareConfig = value; }
    }

    /// <summary>
    /// The setter casts to MBmodal_Parent, so an IMBmodal of any other type throws
    /// InvalidCastException. Null passes through the cast, and it is what the starters test to find
    /// no active modal.
    /// </summary>
    public IMBmodal MBmodal
    {
      get { return _mbModal; }
      set { _mbModal = (MBmodal_Parent)value; }
    }
    public GeneralSignal PostSearchSignal
    {
      get { return _postSearchSignal; }
      set { _postSearchSignal = value; }
    }

    public bool TSSOKEnabled => _tssOkEnabled;
  }
}
