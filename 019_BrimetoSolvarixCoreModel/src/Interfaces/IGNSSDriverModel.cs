using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    // FOR USE BY PERSISTANCE LAYER ONLY
    /// <summary>
    /// Base interface class representing the GPS driver. Each supported GPS device will have a class that implements
    /// the behaviours defined in this interface.
    /// </summary>
    public interface IGNSSDriverModel
    {
        /// <summary>
        /// This settings holder is used only by the persistence layer, so its property names follow
        /// the stored field names.
        /// </summary>
        bool Allocated { get; set; }
        bool Running { get; set; }

        MeasureModeSettings MeasureModeSettings { get;  }
        ControlModeSettings ControlModeSettings { get; }
        TopoModeSettings TopoModeSettings { get; }
        StakeoutModeSettings StakeoutModeSettings { get; }

        /// <summary>
        /// Tilt mode: 0 disabled, 1 calibrated, 2 always. In the interval setting, 0 means the
        /// calibration never expires.
        /// </summary>
        int gpscoll_tilt_mode { get; set; } //  //0 -> disabled, 1 -> calibrated, 2 -> always
        int gpscoll_tiltcalib_valid_interval { get; set; } // //how many minutes the calibration remains valid (0-> forever)
        int gpscoll_tiltresponse { get; set; } // //response speed

        long gpscoll_tiltcalib_date { get; set; }

        bool gpscoll_storeraw { get; set; } // colleciton module go through raw stages
        bool gpscoll_SurePoint { get; set; } //go through raw stage F?
        double gpscoll_tiltTolerance { get; set; }

        double gpsbaseantht { get; set; } // base stn antenna hgt (m), above mark

        /// <summary>
        /// gpselevmask is the value applied; Min and Max give the range it is chosen from.
        /// </summary>
        double gpselevmaskMin { get; set; }
        double gpselevmaskMax { get; set; }
        double gpselevmask { get; set; } // value used

        bool gps7_use1sigma { get; set; } // redefined, determines beahviour of GPS diagnostic page

        /// <summary>
        /// gpscursor_fixmode: 0 AUTO, 1 LSQ_FROM_CODE, 2 KALMAN.
        /// </summary>
        int gpscursor_fixmode { get; set; } //0 -> AUTO    1->LSQ_FROM_CODE    2->KALMAN
        double gpsmaxrms_green { get; set; }
        double gpsmaxrms_amber { get; set; }

        /// <summary>
        /// gps_lastconfig above 100 stores an RTK config number plus 100, so 103 means RTK config
        /// 3; lower codes are the fixed modes listed.
        /// </summary>
        void SetCurrentRTConfigPrefix(string prefix);

        int gps_lastconfig { get; set; } // 0 -> plain   1 -> SendonOK  11 -> RTK   43 -> Eurosop2  68 -> postTEC   69 -> post proc     >100 RTK  config#(gps_lastconfig - 100)


        /// <summary>
        /// The gps7_manu and gps7_model pair names the rover; the base fields further down name the
        /// base receiver separately.
        /// </summary>
        gpsmanufacturer gps7_manu { get; set; } // current rover
        GpsModel gps7_model { get; set; }
        TrotterGnssAntenna gps7_extAntenna { get; set; }
        BrimetoPrecisionSDKparams TrmPSDK_GNSS { get; set; }

        bool BaseMode { get; set; }
        bool BaseNodeEnterData { get; set; }
        gpsmanufacturer gps7_basemanu { get; set; } // current base
        GpsModel gps7_basemodel { get; set; }
        BrimetoPrecisionSDKparams TrmPSDK_BaseGNSS { get; set; }
        GPS_Radio_params BaseRadioParams { get; set; }

        bool gps7_allowSimulButt { get; set; }
        string gps7_nmeafile { get; set; }
        string gps7_portname { get; set; }
        bool gps7_portBT { get; set; }
        int gps7_pointage { get; set; }
        bool allowrawdiag { get; set; }
        bool Sensor_Use { get; set; }
        /// <summary>
        /// The Sensor_UseRef and Sensor_RefLevel pair gives a distance from the receiver point that
        /// applies only in ref mode.
        /// </summary>
        bool Sensor_Ask { get; set; } // ask for offset if not set
        bool Sensor_Add { get; set; } // add on distance (if refmode)
        bool Sensor_UseRef { get; set; } // use a distance from receiver point when refmode
        double Sensor_RefLevel { get; set; } // distance from receiver point when refmode

        List<object> Drivers { get; }
        /// <summary>
        /// TotalRoverAntennaHeight is read-only; set the offset and pole height properties instead.
        /// </summary>
        double TotalRoverAntennaHeight { get; }
        double AntennaHeightOffsetMetres { get; set; }
        //for legged receivers only

        /// <summary>
        /// Assumes that the rod is vertical
        /// </summary>
        double RoverPoleHeight { get; set; }
        /// <summary>
        /// Antenna offset in metres
        /// </summary>
        double RoverISOffset { get; set; }



    }
}
