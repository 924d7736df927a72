/*
 * Holds the GNSS receiver settings and state for both rover and base in one mutable object. Most
 * members are plain get/set properties backed by fields that have defaults. Three mode-settings
 * objects are created once with the model. On every read, MeasureModeSettings picks one of them
 * from the application's current main button mode, so callers edit the shared instance for that
 * mode. TotalRoverAntennaHeight is the pole height, plus the antenna offset only while Allocated
 * is set. No setter here checks or clamps its value, and nothing requires an order of calls.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Storage.Core.Types;


namespace Brimeto.Solvarix.Core.Model
{
    public class GNSSDriverModel : IGNSSDriverModel
    {

        /// <summary>
        /// Protected so subclasses can write the field directly; the property reads and writes the
        /// same field. TotalRoverAntennaHeight reads it to decide whether the antenna offset is
        /// added.
        /// </summary>
        protected bool allocated;
        public bool Allocated 
        { 
            get{return allocated;}
            set{allocated=value;} 
        }
        /// <summary>
        /// Stored only; nothing else in this class reads it.
        /// </summary>
        protected bool running;
        public bool Running 
        { 
            get { return running; }
            set { running = value; }
        }
        /// <summary>
        /// Resolved on every read rather than cached, so two reads can return different objects if
        /// the main button mode changes between them. The result is always one of the three
        /// readonly instances below, never a new object.
        /// </summary>
        public MeasureModeSettings MeasureModeSettings
        {
            get 
            {
                // Reads the global model singleton, so Model.Instance and its ApplicationManager
                // must exist before this getter is called.
                switch (Model.Instance.ApplicationManager.mainButtonMode)
                {
                    case TypesAndEnums.MainButtonMode.ControlMode:
                        return _ControlModeSettings;
                        
                    // All measure modes and stakeout share the stakeout settings object, so
                    // editing it in a measure mode also changes what StakeoutModeSettings returns.
                    case TypesAndEnums.MainButtonMode.MeasureMode:
                    case TypesAndEnums.MainButtonMode.MeasurePullStringMode:
                    case TypesAndEnums.MainButtonMode.MeasureSurfaceMode:
                    case TypesAndEnums.MainButtonMode.MeasureTopoMode:
                    case TypesAndEnums.MainButtonMode.StakeoutMode:
                        return _StakeoutModeSettings;
                    default:
                        // Any mode not listed above, including TopoMode if it exists, falls back
                        // to the topo settings.
                        return _TopoModeSettings;
                }
                    
                }
            }
        /// <summary>
        /// Readonly and built at construction, so each mode's settings keep the same identity for
        /// the model's life, and the getters below offer no setter.
        /// </summary>
        readonly ControlModeSettings _ControlModeSettings = new ControlModeSettings();
        public ControlModeSettings ControlModeSettings
        {
            get { return _ControlModeSettings; }
            
        }
        readonly TopoModeSettings _TopoModeSettings = new TopoModeSettings();
        public TopoModeSettings TopoModeSettings
        {
            get { return _TopoModeSettings; }
            
        }
        readonly StakeoutModeSettings _StakeoutModeSettings= new StakeoutModeSettings();
        public StakeoutModeSettings StakeoutModeSettings
        {
            get { return _StakeoutModeSettings; }
            
        }

        int _gpscoll_tilt_mode = 0; // Tilt off by default
        public int gpscoll_tilt_mode
        {
            get { return _gpscoll_tilt_mode; }
            set { _gpscoll_tilt_mode = value; }
        }
      
        int _gpscoll_tiltcalib_valid_interval = 1; // Calibration valid interval in months
        public int gpscoll_tiltcalib_valid_interval
        {
            get { return _gpscoll_tiltcalib_valid_interval; }
            set { _gpscoll_tiltcalib_valid_interval = value; }
        }

        int _gpscoll_tiltresponse = 1; // Tilt response is default 
        public int gpscoll_tiltresponse
        {
            get { return _gpscoll_tiltresponse; }
            set { _gpscoll_tiltresponse = value; }
        }
        /// <summary>
        /// Zero until set; this class does not interpret the value.
        /// </summary>
        long _gpscoll_tiltcalib_date = 0;
        public long gpscoll_tiltcalib_date
        {
            get { return _gpscoll_tiltcalib_date; }
            set { _gpscoll_tiltcalib_date = value; }
        }
      
        bool _gpscoll_storeraw = false; // store raw data on internal GPS receiver boards (if fitted)
        public bool gpscoll_storeraw
        {
            get { return _gpscoll_storeraw; }
            set { _gpscoll_storeraw = value; }
        }
      
        bool _gpscoll_SurePoint = false; // Enable SurePoint correction
        public bool gpscoll_SurePoint
        {
            get { return _gpscoll_SurePoint; }
            set { _gpscoll_SurePoint = value; }
        }
      
        double _gpscoll_tiltTolerance = 0.05; // Accepted tolerance of residuals of tilt corrected coordinates in meters
        public double gpscoll_tiltTolerance
        {
            get { return _gpscoll_tiltTolerance; }
            set { _gpscoll_tiltTolerance = value; }
        }
      
        double _gpsbaseantht;
        public double gpsbaseantht
        {
            get { return _gpsbaseantht; }
            set { _gpsbaseantht = value; }
        }
      
        /// <summary>
        /// The minimum and the working mask both default to 5, and the maximum defaults to 90. The
        /// setters store any value, so keeping gpselevmask inside that range is up to the callers.
        /// </summary>
        double _gpselevmaskMin = 5;
        public double gpselevmaskMin
        {
            get { return _gpselevmaskMin; }
            set { _gpselevmaskMin = value; }
        }
      
        double _gpselevmaskMax = 90;
        public double gpselevmaskMax
        {
            get { return _gpselevmaskMax; }
            set { _gpselevmaskMax = value; }
        }
      
        double _gpselevmask = 5;
        public double gpselevmask
        {
            get { return _gpselevmask; }
            set { _gpselevmask = value; }
        }
      
        bool _gps7_use1sigma;
        public bool gps7_use1sigma
        {
            get { return _gps7_use1sigma; }
            set { _gps7_use1sigma = value; }
        }
      
        int _gpscursor_fixmode;
        public int gpscursor_fixmode
        {
            get { return _gpscursor_fixmode; }
            set { _gpscursor_fixmode = value; }
        }
      
        /// <summary>
        /// The green and amber values default to 1.0 and 5.0. Their setters are independent, so the
        /// order between the two depends entirely on whoever writes them.
        /// </summary>
        double _gpsmaxrms_green = 1.0;
        public double gpsmaxrms_green
        {
            get { return _gpsmaxrms_green; }
            set { _gpsmaxrms_green = value; }
        }
      
        double _gpsmaxrms_amber = 5.0;
        public double gpsmaxrms_amber
        {
            get { return _gpsmaxrms_amber; }
            set { _gpsmaxrms_amber = value; }
        }
      
        /// <summary>
        /// Minus one means no configuration has been recorded yet.
        /// </summary>
        /// <summary>
        /// The RTK configuration prefix of the receiver driver now in use.
        /// </summary>
        public string CurrentRTConfigPrefix { get; private set; }

        /// <summary>
        /// The only way outside the class to change CurrentRTConfigPrefix, whose setter is private.
        /// The prefix is null until this is called, and it is stored exactly as given, including
        /// null or empty.
        /// </summary>
        public void SetCurrentRTConfigPrefix(string prefix)
        {
            CurrentRTConfigPrefix = prefix;
        }

        /// <summary>
        /// Starts at -1 and keeps whatever int a caller assigns.
        /// </summary>
        int _gps_lastconfig = -1;
        public int gps_lastconfig
        {
            get { return _gps_lastconfig; }
            set { _gps_lastconfig = value; }
        }

        /// <summary>
        /// The rover manufacturer, model and antenna start at their types' default values. The base
        /// manufacturer and model further down are given explicit defaults.
        /// </summary>
        TypesAndEnums.gpsmanufacturer _rovergpsmanu;
        public TypesAndEnums.gpsmanufacturer gps7_manu
        {
            get { return _rovergpsmanu; }
            set { _rovergpsmanu = value; }
        }
        GpsModel _rovergpsmodel;
        public GpsModel gps7_model
        {
            get { return _rovergpsmodel; }
            set { _rovergpsmodel = value; }
        }
        TypesAndEnums.TrotterGnssAntenna _rovergpsant;
        public TypesAndEnums.TrotterGnssAntenna gps7_extAntenna
        {
            get { return _rovergpsant; }
            set { _rovergpsant = value; }
        }
        /// <summary>
        /// Created non-null, but the setter allows replacing it, including with null. Callers
        /// holding the old reference will not see a replacement.
        /// </summary>
        BrimetoPrecisionSDKparams _TrmPSDK_GNSS = new BrimetoPrecisionSDKparams();
        public BrimetoPrecisionSDKparams TrmPSDK_GNSS
        {
            get { return _TrmPSDK_GNSS; }
            set { _TrmPSDK_GNSS = value; }
        }
        /// <summary>
        /// Stored flag only; nothing here switches between the rover and base fields based on it.
        /// </summary>
        bool _basemode;
        public bool BaseMode
        {
            get { return _basemode; }
            set { _basemode = value; }
        }

        bool _baseNodeEnterData;
        public bool BaseNodeEnterData
        {
            get { return _baseNodeEnterData; }
            set { _baseNodeEnterData = value; }
        }

        /// <summary>
        /// The base receiver defaults to this manufacturer and, below, this model, even when
        /// BaseMode is false.
        /// </summary>
        TypesAndEnums.gpsmanufacturer _basegpsmanu = TypesAndEnums.gpsmanufacturer.BRIMETONET900;
        public TypesAndEnums.gpsmanufacturer gps7_basemanu
        {
            get { return _basegpsmanu; }
            set { _basegpsmanu = value; }
        }
        GpsModel _console7_basemodel = GpsModel.NetR9LongRange;
        public GpsModel gps7_basemodel
        {
            get { return _console7_basemodel; }
            set { _console7_basemodel = value; }
        }
        BrimetoPrecisionSDKparams _TrmPSDK_BaseGNSS = new BrimetoPrecisionSDKparams();
        public BrimetoPrecisionSDKparams TrmPSDK_BaseGNSS
        {
            get { return _TrmPSDK_BaseGNSS; }
            set { _TrmPSDK_BaseGNSS = value; }
        }
        /// <summary>
        /// The base radio parameters follow the same pattern: non-null at construction and
        /// replaceable through the setter.
        /// </summary>
        GPS_Radio_params _TrmPSDK_BaseRadio = new GPS_Radio_params();
        public GPS_Radio_params BaseRadioParams
        {
            get { return _TrmPSDK_BaseRadio; }
            set { _TrmPSDK_BaseRadio = value; }
        }

        bool _gps7_allowSimulButt;
        public bool gps7_allowSimulButt
        {
            get { return _gps7_allowSimulButt; }
            set { _gps7_allowSimulButt = value; }
        }
       
    
        /// <summary>
        /// Holds a file name only, with no directory.
        /// </summary>
        string _gps7_nmeafile = "solvarix.net.gpsdiagnostic.txt";
        public string gps7_nmeafile
        {
            get { return _gps7_nmeafile; }
            set { _gps7_nmeafile = value; }
        }
      
        /// <summary>
        /// Empty string, not null, until a caller assigns a port.
        /// </summary>
        string _gps7_portname = "";
        public string gps7_portname
        {
            get { return _gps7_portname; }
            set { _gps7_portname = value; }
        }
      
        bool _gps7_portBT;
        public bool gps7_portBT
        {
            get { return _gps7_portBT; }
            set { _gps7_portBT = value; }
        }
    
        /// <summary>
        /// Defaults to 5000; this class does not define the unit.
        /// </summary>
        int _gps7_pointage = 5000;
        public int gps7_pointage
        {
            get { return _gps7_pointage; }
            set { _gps7_pointage = value; }
        }

    
        bool _allowrawdiag = false;
        public bool allowrawdiag
        {
            get { return _allowrawdiag; }
            set { _allowrawdiag = value; }
        }
      
        bool _Sensor_Use;
        public bool Sensor_Use
        {
            get { return _Sensor_Use; }
            set { _Sensor_Use = value; }
        }
      
        /// <summary>
        /// The only sensor flag that starts true.
        /// </summary>
        bool _Sensor_Ask = true;
        public bool Sensor_Ask
        {
            get { return _Sensor_Ask; }
            set { _Sensor_Ask = value; }
        }
      
        bool _Sensor_Add;
        public bool Sensor_Add
        {
            get { return _Sensor_Add; }
            set { _Sensor_Add = value; }
        }
      
        bool _Sensor_UseRef;
        public bool Sensor_UseRef
        {
            get { return _Sensor_UseRef; }
            set { _Sensor_UseRef = value; }
        }
      
        double _Sensor_RefLevel;
        public double Sensor_RefLevel
        {
            get { return _Sensor_RefLevel; }
            set { _Sensor_RefLevel = value; }
        }
        /// <summary>
        /// Readonly list exposed directly, so callers add and remove driver objects on this one
        /// instance. Because it is typed as object, any value can be stored and readers must cast.
        /// </summary>
        readonly List<Object> _Drivers = new List<object>();
        public List<Object> Drivers => _Drivers;

        /// <summary>
        /// For example, a 2.0 m pole with a 0.15 m offset gives 2.15 while Allocated is true and
        /// 2.0 when it is false. RoverISOffset is not part of this sum.
        /// </summary>
        public double TotalRoverAntennaHeight
        {
            get
            {
                if (Allocated)
                {
                    return RoverPoleHeight + AntennaHeightOffsetMetres;
                }
                else
                {
                    return RoverPoleHeight;
                }
            }
        }

        /// <summary>
        /// Protected like the flags above, so a subclass that writes the field directly changes
        /// TotalRoverAntennaHeight without going through the setter.
        /// </summary>
        protected double antennaHeightOffsetMetres;
        public double AntennaHeightOffsetMetres
        {
            get
            {
                return this.antennaHeightOffsetMetres;
            }
            set
            {
                this.antennaHeightOffsetMetres = value;
            }
        }


        protected double gps_rovPoleHt;
        public double RoverPoleHeight
        {
            get { return this.gps_rovPoleHt; }
            set { this.gps_rovPoleHt = value; }
        }

        /// <summary>
        /// Kept separate from the antenna offset and only stored here.
        /// </summary>
        protected double gps_ISOffset;
        public double RoverISOffset
        {
            get { return this.gps_ISOffset; }
            set { this.gps_ISOffset = value; }
        }

    }
}
