/*
 * Runs the base-station setup screen. The constructor does several things: it points the GNSS
 * interface at the base receiver, turns on base mode and copies the stored radio settings into the
 * screen's own properties. It also swaps the rover pole height and the collection settings for
 * base values and keeps the originals in backup fields. StartBase checks the receiver, the
 * selected node and the radio settings, saves the values, then starts the base station on a
 * background task and reports the result. Leaving the screen turns the receiver off if needed,
 * then TurnOff saves the values, switches back to the rover device and restores the backups.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Core.Base.Workflows;

public class MBmodal_BaseConfiguration : MBmodal_Parent
{
    private readonly IToastManager _toastManager;

    private readonly ITranslationManager _translationManager;
    
    private readonly IUnitManager _unitManager;

    private readonly IGNSSDriverModel _gnssDriverModel;

    private readonly INavigationManager _navigationManager;

    /// <summary>
    /// Rover pole height saved at construction and restored by CleanupResources.
    /// </summary>
    private double _RoverHeithtBackup;
    
    /// <summary>
    /// The original collection mode and averaging epoch count, restored by CleanupResources after
    /// the base session forces its own values.
    /// </summary>
    private int GpscollmodeBackup;
    
    private int gpscoll_ave_epochs_Backup;

    /// <summary>
    /// Radio type, channel and stream are edited on this screen and written back to the driver
    /// model only by StoreBaseStationValues.
    /// </summary>
    private radiotype _radioType;
    public radiotype RadioType
    {
        get { return _radioType; }
        set { _radioType = value; }
    }

    
    private int _channelNumber;
    public int ChannelNumber
    {
        get { return _channelNumber; }
        set { _channelNumber = value; }
    }

    private streamtype _streamType;
    public streamtype StreamType
    {
        get { return _streamType; }
        set { _streamType = value; }
    }

    /// <summary>
    /// Without a driver model, the device, mode and settings stay unchanged and the backups keep
    /// their default zeros, but the buttons and the map are still refreshed.
    /// </summary>
    public MBmodal_BaseConfiguration(ISolvarix solvarix) : base(solvarix)
    {
        _toastManager = DependencyManager.Get<IToastManager>();
        _translationManager = DependencyManager.Get<ITranslationManager>();
        _unitManager = DependencyManager.Get<IUnitManager>();
        _gnssDriverModel = DependencyManager.Get<IGNSSDriverModel>();
        _navigationManager = DependencyManager.Get<INavigationManager>();
        SetMyFunction(toolboxtypes.Base, toolboxcategory.Toolbox);
        if (_gnssDriverModel != null)
        {
            Intface.SetGNSSdevice(_gnssDriverModel.gps7_basemanu, _gnssDriverModel.gps7_basemodel, 
                TrotterGnssAntenna.Intern, string.Empty, null, _gnssDriverModel.TrmPSDK_BaseGNSS, 0
            );
            _gnssDriverModel.BaseMode = true;
            RadioType = _gnssDriverModel.BaseRadioParams.radioType;
            StreamType = _gnssDriverModel.BaseRadioParams.stream;
            ChannelNumber = _gnssDriverModel.BaseRadioParams.channel;
            _RoverHeithtBackup = _gnssDriverModel.RoverPoleHeight;
            // The rover height field now holds the base antenna height, so height edits during the
            // session apply to the base antenna. StoreBaseStationValues copies the field back to
            // gpsbaseantht.
            _gnssDriverModel.RoverPoleHeight = _gnssDriverModel.gpsbaseantht;
            GpscollmodeBackup = _gnssDriverModel.MeasureModeSettings.gpscoll_mode;
            gpscoll_ave_epochs_Backup = _gnssDriverModel.MeasureModeSettings.gpscoll_ave_epochs;
            // The collection mode and epoch count are set to fixed values for the whole base
            // session. The originals are kept in the backup fields above.
            _gnssDriverModel.MeasureModeSettings.gpscoll_mode = 1;
            _gnssDriverModel.MeasureModeSettings.gpscoll_ave_epochs = -1;
        }
        CreateMyButtons();
        UpdateMap();
    }

    protected override void CleanupResources()
    {
        _gnssDriverModel.MeasureModeSettings.gpscoll_mode = GpscollmodeBackup;
        _gnssDriverModel.MeasureModeSettings.gpscoll_ave_epochs = gpscoll_ave_epochs_Backup;
        _gnssDriverModel.RoverPoleHeight = _RoverHeithtBackup;
        // Announces the restored rover height so listeners read it again after the base value is
        // swapped out.
        Intface.SendRoverAntHtChangedEvent(6);
    }

    /// <summary>
    /// Always rebuilds the buttons. The rest runs only when BaseNodeEnterData is set, and the flag
    /// is cleared first so that showing the screen again does not repeat the signal or the error.
    /// </summary>
    protected override void ShowInterface()
    {
        CreateMyButtons();
        if (!_gnssDriverModel.BaseNodeEnterData)
        {
            return;
        }
        _gnssDriverModel.BaseNodeEnterData = false;
        // The Base button is latched only when a node is selected (LatestNodeIndex of 0 or more).
        // In that case configuration is signalled; otherwise an error toast is shown.
        Intface.Send_LatchButton_Event(M_buttonbarfunc.Base, Intface.LatestNodeIndex > -1);
        if (Intface.LatestNodeIndex > -1)
        {
            Intface.SendGeneralSignal(this, GeneralSignal.ConfigureBase);
        }
        else
        {
            _toastManager.ShowToastLong(_translationManager.GetTranslationFromId("_BaseError02"), ToastType.Error);
        }
    }
    
    // The base configuration holds no survey-derived values, so a survey change leaves it as it is.
    public override bool Recalculate() => false;

    /// <summary>
    /// When GNSS is running, TurnOff is handed to TurnOffGNSS as its completion callback rather
    /// than called directly. base.HandleBack is called straight after in both branches.
    /// </summary>
    public override bool HandleBack()
    {
        Action onStop = TurnOff;
        if (Intface.GNSSUnit.Running)
        {
            Intface.TurnOffGNSS(onStop);
        }
        else
        {
            TurnOff();
        }
        return base.HandleBack();
    }

    public override void ReCreateButtons()
    {
        CreateMyButtons();
    }

    /// <summary>
    /// The order matters. StoreBaseStationValues reads RoverPoleHeight while it still holds the
    /// base height. If CleanupResources ran first, gpsbaseantht would receive the restored rover
    /// height instead.
    /// </summary>
    private void TurnOff()
    {
        StoreBaseStationValues();
        TurnOffBase();
        CleanupResources();
    }

    void CreateMyButtons()
    {
        // The array has seven entries, but only the first six are passed to prepare_MB_List.
        M_buttonbarfunc[] buttonList =
        {
            M_buttonbarfunc.BaseConfigurationStart, M_buttonbarfunc.GetPosition, M_buttonbarfunc.Base, M_buttonbarfunc.Latch,
            M_buttonbarfunc.none, M_buttonbarfunc.none, M_buttonbarfunc.none
        };

        List<M_buttonbarfunc> buts = Intface.prepare_MB_List(buttonList[0], buttonList[1], buttonList[2],
            buttonList[3], buttonList[4], buttonList[5]);
        // The modal event records BaseMode as the mode to restore and CollectMode as the mode to
        // switch to.
        MainModalEventArgs MFE = new MainModalEventArgs
        {
            buts = buts, latchme = M_buttonbarfunc.none, message = "",
            restoremode = MainButtonMode.BaseMode, settomode = MainButtonMode.CollectMode,
            submode = MainButtonCollectSubMode.LastReceivedRaw, topstripaction = false 
        };

        Intface.SendMainModalEvent(MFE);
    }

    private void UpdateMap()
    {
        Intface.SendGeneralSignal(this, GeneralSignal.MapRedraw);
    }

    /// <summary>
    /// Mirrors the constructor's device setup, using the rover manufacturer, model and SDK fields
    /// instead of the base ones.
    /// </summary>
    private void TurnOffBase()
    {
        _gnssDriverModel.BaseMode = false;
        Intface.SetGNSSdevice(_gnssDriverModel.gps7_manu, _gnssDriverModel.gps7_model, 
            TrotterGnssAntenna.Intern, string.Empty, null, _gnssDriverModel.TrmPSDK_GNSS, 0);
        
    }
    
    /// <summary>
    /// Write base antenna height and radio parameters to settings
    /// </summary>
    public void StoreBaseStationValues()
    {
        _gnssDriverModel.gpsbaseantht = _gnssDriverModel.RoverPoleHeight;
        _gnssDriverModel.BaseRadioParams.radioType = RadioType;
        _gnssDriverModel.BaseRadioParams.stream = StreamType;
        // UseInternal is derived from the radio type rather than edited on its own, so it always
        // matches the stored radioType.
        _gnssDriverModel.BaseRadioParams.UseInternal = RadioType == radiotype.Internal;
        _gnssDriverModel.BaseRadioParams.channel = ChannelNumber;
    }

    /// <summary>
    /// The checks run in order and stop at the first failure: receiver, then node, then radio
    /// settings. Values are saved before the background task starts. StartBase returns at once, and
    /// the result is reported later from the task.
    /// </summary>
    public void StartBase()
    {
        if (!CheckBaseRules())
        {
            return;
        }
        var baseCoordinate = GetBaseCoordinate();
        if (baseCoordinate == null)
        {
            return;
        }
        if (!CheckRadioParams())
        {
            return;
        }
        StoreBaseStationValues();
        Task.Run(() =>
        {
            // The receiver's current earth coordinate is read inside the task, at start time, not
            // when StartBase was called.
            var nodeModel = Intface.GNSSUnit.EarthCoord;
            var earthCoordinateModel = ModelTransistion.Parser.Parse(nodeModel);
            var baseStationStatus = Intface.GNSSUnit
                .StartBaseStation(earthCoordinateModel, baseCoordinate.Coordinate, baseCoordinate.Index);
            // Only the three listed statuses produce feedback; any other status ends silently.
            switch (baseStationStatus)
            {
                case BaseStationStatus.Success:
                    var baseStationInformations = Intface.GNSSUnit.GetBaseStationInformations();
                    var actions = new List<string> { _translationManager.GetTranslationFromId("_gl_OK") };
                    _navigationManager.ShowChoiceAlert(_translationManager.GetTranslationFromId("_BaseSuccess"), baseStationInformations, actions, (it)=>{
                        // Switching the device and closing the screen are posted to the main
                        // thread, since this code runs within Task.Run.
                        Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(()=>
                        {
                            TurnOffBase();
                            this.Close(true);
                        });
                    }, null);
                    break;
                case BaseStationStatus.Failure:
                    _toastManager.ShowToastLong(_translationManager.GetTranslationFromId("_BaseError04"),
                        ToastType.Warning);
                    break;
                case BaseStationStatus.InvalidNodeStartStart:
                    _toastManager.ShowToastLong(_translationManager.GetTranslationFromId("_BaseError05"),
                        ToastType.Warning);
                    break;
            }
        });
    }

    /// <summary>
    /// Returns true for free or GNSS nodes and false for every other type, including null, because
    /// a type pattern never matches null.
    /// </summary>
    private bool IsFreeOrGnssNode(BaseNodeModel node) =>
        node is FreeNodeModel or GnssNodeModel;

    private bool CheckBaseRules()
    {
        var GNSSUnitTemp = Intface.GNSSUnit;
        // A missing GNSS unit fails the check without showing a toast, unlike the two checks
        // below.
        if (GNSSUnitTemp == null)
        {
            return false;
        }

        if (Intface.GNSSUnit.SupportsBase == false)
        {
            _toastManager.ShowToastLong("Please select connection to Base supported device",ToastType.Warning);
            return false;
        }
        if (Intface.GNSSUnit.Running == false)
        {
            _toastManager.ShowToastLong(_translationManager.GetTranslationFromId("_BaseError01"),ToastType.Warning);
            return false;
        }

        return true;
    }
    
    /// <summary>
    /// LatestNodeIndex is first checked against the list bounds. The search then matches the node's
    /// Index property, not its position in the list.
    /// </summary>
    private FreeNodeModel GetBaseCoordinate()
    {
        if (Intface.LatestNodeIndex < 0)
        {
            _toastManager.ShowToastLong(_translationManager.GetTranslationFromId("_BaseError02"), ToastType.Warning);
            return null;
        }
        if (Intface.LatestNodeIndex >= Intface.Store.ProjectDataContainer.NodeList.Count)
        {
            _toastManager.ShowToastLong(_translationManager.GetTranslationFromId("_BaseError02"), ToastType.Warning);
            return null;
        }
        // Returns null with no toast when no free node has that Index. For example, with
        // LatestNodeIndex 3, a list count of 5 and the node with Index 3 being a GnssNodeModel,
        // StartBase returns silently.
        return (FreeNodeModel)Intface.Store.ProjectDataContainer.NodeList.Find(x =>
        {
            if (x is FreeNodeModel && x.Index == Intface.LatestNodeIndex)
            {
                return true;
            }

            return false;
        });
    }

    private bool CheckRadioParams()
    {
        // Any unset field blocks the start. A channel of -1 is rejected, while 0 is accepted.
        if (RadioType == radiotype.none || ChannelNumber < 0 || StreamType == streamtype.NA)
        {
            _toastManager.ShowToastLong(_translationManager.GetTranslationFromId("_BaseError03"),ToastType.Warning);
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// Projects only X and Y through the project coordinate system to WGS84. The altitude comes
    /// from the conversion result, because no height is passed in.
    /// </summary>
    private EarthCoordinateModel NodeTransform(CoordinateModel coordinateModel)
    {
        var temp = Intface.CoordinateSystem.DeriveWGS84FromCoord(new coord
        {
            x = coordinateModel.X, 
            y = coordinateModel.Y
        });
        return new EarthCoordinateModel
        {
            Longitude = temp.lon,
            Latitude = temp.lat,
            Altitude = temp.alt
        };
    }
}
