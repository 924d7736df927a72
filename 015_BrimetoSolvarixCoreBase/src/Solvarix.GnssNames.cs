/*
 * Exposes GNSS and total-station unit state, configuration-driven rounding settings, raster
 * background discovery, display labels for receiver manufacturers, models and antennas, and the
 * raising of map redraw and signal events. RedrawMap reads CurrentGraphicID and IsNodeIndex, which
 * a caller sets beforehand, and resets both after each call. CheckForRasterBackgrounds rebuilds
 * the shared rasterMaps dictionary from the Mosaics folder. It then adds a RasterCollectionModel
 * only when the stored raster configuration names an entry that was found. Events are invoked with
 * null checks, so raising one with no subscribers does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IO = System.IO;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;
using SolvarixModel = Brimeto.Solvarix.Core.Model.Model;

namespace Brimeto.Solvarix.Core.Base;

public partial class Solvarix : ISolvarix
{
    /// <summary>
    /// Reading this property has a side effect: when a unit is running a process, it shows a
    /// message built from two translated texts before returning false. With no unit it returns
    /// true.
    /// </summary>
    public bool GNSSnotBusy
    {
        get
        {
            if (_gnssUnit != null && _gnssUnit.RunningProcess)
            {
                Messx_Simple(_translationManager.GetTranslationFromId("_messx1"), _translationManager.GetTranslationFromId("_messx2"));
                return false;
            }
            return true;
        }
    }

    public IGNSSUnit GNSSUnit => _gnssUnit;

    /// <summary>
    /// When no unit is attached, the fixed fallback prefix is used in place of the unit's
    /// configuration prefix.
    /// </summary>
    public string GNSSUnitPrefix => _gnssUnit == null ? "GPSGEN" : _gnssUnit.configprefix;

    public string GNSSUnitRTPrefix => _gnssUnit == null ? "GPSGENRT" : _gnssUnit.RTconfigprefix;

    public List<RasterCollectionModel> RasterCollections
    {
        get => _rasterCollections;
        private set => _rasterCollections = value;
    }

    public int CurrentGraphicID
    {
        get => _currentGraphicID;
        set => _currentGraphicID = value;
    }

    public bool IsNodeIndex
    {
        get => _isNodeIndex;
        set => _isNodeIndex = value;
    }
    public ITSUnit TSUnit => _tsUnit;

    /// <summary>
    /// Created on first access with this instance passed in, then reused on later reads.
    /// </summary>
    public IGISmain GisMain => _gisMain ?? (_gisMain = new GISmain(this));

    public bool IsProjectLoaded
    {
        get => _isProjectLoaded;
        set => _isProjectLoaded = value;
    }

    /// <summary>
    /// Read from the configuration on every access, defaulting to false when the entry is absent.
    /// </summary>
    public bool SupportInVeKosBB => config.FindEntry("Project_INVEKOS_Brandenburg", false);

    /// <summary>
    /// Coordinate rounding is switched on only together with the project support flag above.
    /// </summary>
    public bool RoundCoordinates => SupportInVeKosBB;

    /// <summary>
    /// Defaults to 2 decimal places when the configuration entry is missing, as does the Z setting
    /// below.
    /// </summary>
    public int RoundDecimalPlacesXY => config.FindEntry("RoundDecimalPlacesXY", 2);

    public int RoundDecimalPlacesZ => config.FindEntry("RoundDecimalPlacesZ", 2);

    public void UpdateProjPreset()
    {
        if (_coordinateSystem == null)
        {
            return;
        }

        // Restarts the coordinate system before the signal is raised, so listeners receive the
        // SouthAzimuth value as it stands after the restart.
        _coordinateSystem.Restart(false, false);
        SendGeneralSignalPlus(this, GeneralSignalPlus.projectionparms_unlocked, _coordinateSystem.SouthAzimuth);
    }

    public void CheckForRasterBackgrounds()
    {
        _diagnostics.CommonDiagnostics("Check for raster backgrounds", DiagnosticsLevel.deep);
        // Cleared before the folder check, so a missing Mosaics folder leaves the dictionary empty
        // rather than stale.
        SolvarixModel.Instance.MapSettingModel.rasterMaps.Clear();
        if (!IO.Directory.Exists(_folderProvider.Mosaics))
        {
            return;
        }

        // Searches only the direct subfolders of Mosaics, not the folder itself or deeper levels.
        // File names are matched to datainfo.xml without regard to case.
        foreach (IO.FileInfo xmlFile in new IO.DirectoryInfo(_folderProvider.Mosaics)
                     .GetDirectories()
                     .SelectMany((IO.DirectoryInfo dir) => dir.GetFiles("*.xml"), (IO.DirectoryInfo dir, IO.FileInfo file) => new
                     {
                         dir,
                         file
                     })
                     .Where(x => x.file.Name.Equals("datainfo.xml", StringComparison.OrdinalIgnoreCase))
                     .Select(x => x.file))
        {
            // The key is the file name without extension, so every found background gets the same
            // key "datainfo"; only the first subfolder holding such a file is added.
            if (SolvarixModel.Instance.MapSettingModel.rasterMaps.ContainsKey(IO.Path.GetFileNameWithoutExtension(xmlFile.Name)))
            {
                continue;
            }
            SolvarixModel.Instance.MapSettingModel.rasterMaps.Add(IO.Path.GetFileNameWithoutExtension(xmlFile.Name),
                xmlFile.FullName);
            _diagnostics.CommonDiagnostics("Available raster background: " + xmlFile.Name);
        }

        // The configured item name is reduced to its name without extension before lookup, so
        // "datainfo.xml" and "datainfo" both match the key added above.
        TocConfig rasterConfig = Store.ProjectDataContainer.SurveyStaticProperty.RasterConfig;
        if (string.IsNullOrEmpty(rasterConfig.TOCItemName) ||
            !SolvarixModel.Instance.MapSettingModel.rasterMaps.ContainsKey(
                IO.Path.GetFileNameWithoutExtension(rasterConfig.TOCItemName)))
        {
            return;
        }

        // Marks the configured background as current, then builds its collection from the stored
        // file path. Visibility, transparency and opacity are copied from the saved configuration.
        SolvarixModel.Instance.MapSettingModel.currentRasterMap =
            IO.Path.GetFileNameWithoutExtension(rasterConfig.TOCItemName);
        RasterCollectionModel item = new RasterCollectionModel(
            SolvarixModel.Instance.MapSettingModel.rasterMaps[
                IO.Path.GetFileNameWithoutExtension(rasterConfig.TOCItemName)])
        {
            Visible = rasterConfig.Visible,
            UseTransparentColor = rasterConfig.UseTransparentColor,
            TransparentColor = rasterConfig.TransparentColor,
            Opacity = rasterConfig.Opacity
        };
        RasterCollections.Add(item);
    }

    /// <summary>
    /// Manufacturer values without a case fall back to translated "unknown" text. Winmate and Getac
    /// share one label.
    /// </summary>
    public string GNSSManufacturerName(gpsmanufacturer manufacturer)
    {
        return manufacturer switch
        {
            gpsmanufacturer.brimeto => "Brimeto",
            gpsmanufacturer.topcon => "Topcon",
            gpsmanufacturer.sokkia => "Sokkia",
            gpsmanufacturer.leica => "Leica",
            gpsmanufacturer.javad => "Javad",
            gpsmanufacturer.nmea => "NMEA",
            gpsmanufacturer.demo => "Demo",
            gpsmanufacturer.Generic_NT => "WM 5/6",
            gpsmanufacturer.Winmate => "F4Devices",
            gpsmanufacturer.Getac => "F4Devices",
            gpsmanufacturer.Totalstation => "Simulation",
            gpsmanufacturer.stonex => "Stonex",
            gpsmanufacturer.panasonic => "Panasonic",
            gpsmanufacturer.android => "Android",
            gpsmanufacturer.garviRo => "GarviRo",
            _ => _translationManager.GetTranslationFromId("_gl_Unknown"),
        };
    }

    /// <summary>
    /// Several models share a label: three map to "Internal" and two to "Generic". Any unlisted
    /// model gets the translated "unknown" text.
    /// </summary>
    public string GNSSModelName(GpsModel model)
    {
        switch (model)
        {
            case GpsModel.None:
                return "No GPS";
            case GpsModel.DemoModel:
                return "Demo";
            case GpsModel.UBloxModel:
                return "uBlox Generic";
            case GpsModel.DemoDevice:
                return "Flint S";
            case GpsModel.InternalDevice:
                return "Internal";
            case GpsModel.DemoLegacy:
                return "demo";
            case GpsModel.Generic:
                return "Generic";
            case GpsModel.Generic_BT:
                return "Generic BT";
            case GpsModel.Brimeto_Internal:
                return "Internal";
            case GpsModel.Brimeto_Pathfinder:
                return "Pathfinder";
            case GpsModel.Brimeto_5800:
                return "5800";
            case GpsModel.Brimeto_5800_BT:
                return "5800 BT";
            case GpsModel.Brimeto_R5R7:
                return "R5,R7";
            case GpsModel.Brimeto_R5R7_BT:
                return "R5,R7 BT";
            case GpsModel.Brimeto_R4R6R8:
                return "R4,R6,R8";
            case GpsModel.Brimeto_R4R6R8_BT:
                return "R4,R6,R8 BT";
            case GpsModel.Brimeto_R10:
                return "R10";
            case GpsModel.Brimeto_R10_BT:
                return "R10 BT";
            // Brimeto_R8 returns the same label as Brimeto_R10.
            case GpsModel.Brimeto_R8:
                return "R10";
            case GpsModel.Brimeto_LaserAce_ProXRT:
                return "LA ProXRT";
            case GpsModel.Brimeto_GeoXR:
                return "GeoXR";
            case GpsModel.Brimeto_Pathfinder_BT:
                return "Brimeto";
            case GpsModel.Brimeto_R10_WiFi:
                return "R10 Wifi";
            case GpsModel.Brimeto_RSERIES:
                return "R-Series";
            case GpsModel.Brimeto_EnclosedSSI:
                return "Internal SSI";
            case GpsModel.Brimeto_R1PG200:
                return "R1/PG200";
            case GpsModel.Brimeto_Catalyst_DA1:
                return "Catalyst DA1";
            case GpsModel.Brimeto_R2:
                return "R2";
            case GpsModel.GarviRo_20:
                return "SP20";
            case GpsModel.GarviRo_EM100:
                return "EM100";
            case GpsModel.GarviRo_TDC150:
                return "TDC150";
            case GpsModel.Brimeto_R12:
                return "R12";
            case GpsModel.GarviRo_60_85:
                return "SP60/SP85";
            case GpsModel.Brimeto_R12i:
                return "R12i";
            case GpsModel.Brimeto_Catalyst_DA2:
                return "Catalyst DA2";
            case GpsModel.GarviRo_30:
                return "SP30";
            case GpsModel.GarviRo_TDC650:
                return "TDC650";
            case GpsModel.GarviRo_R580:
                return "R580";
            case GpsModel.Brimeto_1200:
                return "1200";
            case GpsModel.Brimeto_GS:
                return "GS10/14/15";
            case GpsModel.Javad_Alpha:
                return "Alpha";
            case GpsModel.Javad_Alpha_BT:
                return "Alpha BT";
            case GpsModel.Javad_Triumph:
                return "Triumph";
            case GpsModel.Javad_Triumph_BT:
                return "Triumph BT";
            case GpsModel.Brimeto_S9GNSS:
                return "S9 GNSS";
            case GpsModel.Brimeto_S9BT:
                return "S9 BT";
            case GpsModel.Brimeto_S9_III_GNSS:
                return "S9 III GNSS";
            case GpsModel.Brimeto_S9_III_BT:
                return "S9 III BT";
            case GpsModel.Brimeto_S7G_D:
                return "S7-G/D";
            case GpsModel.Brimeto_S8GNSS:
                return "S8 GNSS";
            case GpsModel.Brimeto_S8BT:
                return "S8 BT";
            case GpsModel.Brimeto_S3:
                return "S3";
            case GpsModel.Android_Internal:
                return "Internal";
            case GpsModel.Simple_NMEA:
                return "Generic";
            default:
                return _translationManager.GetTranslationFromId("_gl_Unknown");
        }
    }

    /// <summary>
    /// A new dictionary is built on every access, so the internal-antenna label reflects the
    /// translation in effect at that moment.
    /// </summary>
    public Dictionary<TrotterGnssAntenna, string> TrotterAntennas =>
        new Dictionary<TrotterGnssAntenna, string>
        {
            {
                TrotterGnssAntenna.Intern,
                _translationManager.GetTranslationFromId("_tbds_InternalAntenna")
            },
            {
                TrotterGnssAntenna.ASH111660,
                "Ashtech 111660"
            },
            {
                TrotterGnssAntenna.ASH111661,
                "Ashtech 111661"
            },
            {
                TrotterGnssAntenna.SPGARover,
                "SPGA Rover"
            },
            {
                TrotterGnssAntenna.Zephyr3Rover,
                "Zephyr 3 Rover"
            }
        };

    /// <summary>
    /// Looks up through the dictionary indexer, which throws KeyNotFoundException for an antenna
    /// value not among its five keys.
    /// </summary>
    public string ExternalGNSSAntennaName(TrotterGnssAntenna model) => TrotterAntennas[model];

    /// <summary>
    /// Uses the underlying enum numbers. For example, a manufacturer value of 3 and a model value
    /// of 7 give "_3_7".
    /// </summary>
    public string GNSSconfigsuffix(gpsmanufacturer manu, GpsModel model) =>
        $"_{(int)manu}_{(int)model}";

    /// <summary>
    /// In Normal mode, a non-negative CurrentGraphicID causes only that graphic or node to be
    /// redrawn. Every other case raises a full redraw with the given mode.
    /// </summary>
    public void RedrawMap(RedrawMapMode mode)
    {
        if (mode == RedrawMapMode.Normal)
        {
            if (CurrentGraphicID >= 0)
            {
                RedrawSpecificGraphic(CurrentGraphicID, IsNodeIndex);
            }
            else if (MBmodal != null && MBmodal.Toolboxtype == toolboxtypes.squaresqform)
            {
                RaiseRedrawMap(RedrawMapMode.Normal);
            }
            else
            {
                RaiseRedrawMap(mode);
            }
        }
        else
        {
            RaiseRedrawMap(mode);
        }

        // Reset after every call, so the next redraw covers the whole map unless a caller sets a
        // graphic ID again. The value -1 means no specific graphic.
        CurrentGraphicID = -1;
        IsNodeIndex = false;
    }

    public void RedrawNode(int nodeIndex)
    {
        RedrawSpecificGraphic(nodeIndex, isNodeIndex: true);
    }

    public void RedrawSpecificGraphic(int identifier, bool isNodeIndex)
    {
        // The event arguments carry the node flag, a fixed 0.0 and the identifier. Subscribers
        // tell node indexes apart from graphic IDs by that flag.
        _redrawSpecificGraphicEvent?.Invoke(this, new MultiPurposeEventArgs(isNodeIndex, 0.0, identifier));
    }

    private void RaiseRedrawMap(RedrawMapMode fl)
    {
        _redrawAllGraphicsEvent?.Invoke(this, new RedrawMapEventArgs(fl));
    }

    /// <summary>
    /// Compares only the handler method's name, not its target or declaring type, so any subscribed
    /// method with that name counts. Returns false when there are no subscribers.
    /// </summary>
    public bool IsSendCoordEventHandlerRegistered(string prospectiveHandler)
    {
        if (SendCoords != null)
        {
            Delegate[] invocationList = SendCoords.GetInvocationList();
            int i = 0;
            for (int count = invocationList.Length; i < count; i++)
            {
                if (invocationList[i].Method.Name == prospectiveHandler)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void Send_LatchButton_Event(M_buttonbarfunc functionID, bool latch)
    {
        if (LatchButtonEvent != null)
        {
            LatchButtonEventArgs latchButtonEventArgs = new LatchButtonEventArgs(functionID, latch);
            LatchButtonEvent(this, latchButtonEventArgs);
        }
    }

    public void SendGeneralSignal(object sender, GeneralSignal signal)
    {
        // The caller's sender is passed on, rather than this instance, so listeners see who
        // originated the signal.
        _generalSignalEvent?.Invoke(sender, new GeneralSignalEventArgs(signal));
    }
}
