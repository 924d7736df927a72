/*
 * Declares the state of a GNSS device driver as one partial declaration of the class, holding
 * fields and events only. The class implements IObservable for position, satellite and device-info
 * data and keeps one observer list for each. Readonly fields hold services and models, which can
 * only be set by a constructor or initializer. Mutable fields track the connection, base station,
 * timers, averaging, tilt and display. Many fields are protected, so subclasses share and change
 * them directly.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;
using ICommunicator = Brimeto.Ssi.Connection.ICommunicator;
#nullable disable
namespace Brimeto.Solvarix.Core.Driver;

public partial class GPS_DeviceParent : IDisposable, IGNSSUnit, IObservable<GNSSPositionData>, IObservable<GNSSSatelliteData>, IObservable<DeviceInfo>
{
    protected bool CorrParamsChanged;

    protected bool BEARERParamsChanged;

    /// <summary>
    /// Protected and not readonly, so the communicator in use can be replaced after construction by
    /// this class or a subclass.
    /// </summary>
    protected ICommunicator _communicator;

    /// <summary>
    /// Private readonly services, fixed once the object is constructed and reachable only through
    /// this class.
    /// </summary>
    private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _diagnostics;

    private readonly IGeomagneticField _geomagneticField;

    private readonly IBrimetoLicensingV2 _licensing;

    private readonly INavigationManager _navigationManager;

    private readonly ITranslationManager _translationManager;

    private GNSSBubbleEventHandler _gnssBubbleHandler;

    private readonly ISolvarixLocationManager _locationManager;

    protected bool diagstarted;

    protected bool pointisrecent;

    protected bool disposed;

    private bool _connectionFlag;

    protected bool connectedcorr;

    /// <summary>
    /// Base station values are public and mutable fields, so any caller holding the driver can
    /// overwrite them without going through a method.
    /// </summary>
    public earthcoord BaseWGS84;

    public coord BaseENL;

    public double BaseAntHt;

    public streamtype BaseStream;

    public double BaseFrequency;

    public bool BaseWGS84valid;

    private bool _baseFlag;

    private bool _baseFlag2;

    /// <summary>
    /// The three timers are System.Threading.Timer instances, whose callbacks run on thread-pool
    /// threads, so fields they touch may be read or written at the same time as code on other
    /// threads.
    /// </summary>
    protected System.Threading.Timer Intervaltimer;

    protected System.Threading.Timer Samepointtimer;

    protected System.Threading.Timer Rawoneshottimer;

    protected int currentTimerInterval;

    protected double pdop;

    protected double vdop;

    protected double hdop;

    protected uint receivedBytes;

    protected bool averaging;

    protected coord avecoord;

    protected earthcoord aveEarth;

    /// <summary>
    /// Count and running sums for an averaging session, kept as double in both projected (X, Y, Z)
    /// and geographic (latitude, longitude) form.
    /// </summary>
    private int _averageCount;

    private double _averageSumX;

    private double _averageSumY;

    private double _averageSumZ;

    private double _averageSumLatitude;

    private double _averageSumLongitude;

    protected ContinuousMode continuousMode;

    protected TiltMeasureState tiltMeasureState;

    protected int tiltMeasureCount;

    protected int tiltBackToWaitingToLevel;

    protected coord lastContinuousStored;

    protected bool skyplotactive;

    protected bool instart;

    protected bool BannerActive;

    protected bool getInfo;

    protected bool bubbleactive;

    protected bool MagneticDisturbanceExceeded;

    protected bool UseTilt;

    protected ushort TiltFlag;

    protected double TiltX;

    protected double TiltY;

    protected double Tilt;

    protected double TiltDir;

    protected double TiltSX;

    protected double TiltSY;

    protected double TiltCalibrationCurrentHours;

    protected double TiltCalibrationHours;

    protected double TiltCalibrationHoursLeft;

    protected double Pitch;

    protected double Roll;

    protected double Yaw;

    protected bool showIMUExpiredMessage;

    protected bool InRequestTiltedMeasurementDecision;

    protected bool rtcmOnlineTransformationEnabled;

    private coord _lastCoord;

    private ICommunicatorProvider _communicatorProvider;

    protected IReferenceSystem referenceSource;

    protected IReferenceSystem referenceSourceSystem;

    private SolvarixTestConfig _testConfig;

    /// <summary>
    /// One list per IObservable&lt;T&gt; interface the class implements; List&lt;T&gt; has no
    /// locking of its own, so adding and notifying from different threads needs outside
    /// synchronization.
    /// </summary>
    private List<IObserver<DeviceInfo>> _deviceInfoObservers;

    private List<IObserver<GNSSPositionData>> _positionObservers;

    private List<IObserver<GNSSSatelliteData>> _satelliteObservers;

    private TrotterGnssAntenna _antenna;

    /// <summary>
    /// Models and services shared with subclasses; being readonly, the references stay fixed,
    /// though the objects they point to can still change.
    /// </summary>
    protected readonly ISolvarix _intaface;

    protected readonly IStakeout _stakeout;

    protected readonly IGNSSDriverModel _gnssDriverModel;

    protected readonly IUnitManager _unitsModel;

    protected readonly StakeoutModel _stakeoutModel;

    protected readonly ApplicationManager _applicationModel;

    protected bool _handleStopOutside;

    private bool _internalStopFlag;

    // Backing fields of Running, ShowOnMap, GettingRadioFrequencies,
    // WasReceiverStartedToGetChannels and ShowMessageShutDownReceiver.
    private bool _running;
    private bool _showOnMap;
    private bool _gettingRadioFrequencies;
    private bool _wasReceiverStartedToGetChannels;
    private bool _showMessageShutDownReceiver;

    // Worst quality seen over the epochs of an averaging session (fewest satellites, largest
    // HDOP, PDOP and 1D/2D/3D RMS), written to the averaged node when it ends.
    private int _worstSvsUsed;
    private double _worstHdop;
    private double _worstPdop;
    private double _worstRms1D;
    private double _worstRms2D;
    private double _worstRms3D;

    /// <summary>
    /// Declared virtual, so a subclass may override how handlers are added and removed; the other
    /// three events here are not virtual.
    /// </summary>
    public virtual event EventHandler<NewGPSEventArgs> NewGPSEvent;

    public event GPSprogressEventHandler GPSprogressEvent;

    public event FormBearerEventHandler FormBearerEvent;

    public event EventHandler<MessageBoxEventArgs> MessageBoxEvent;
}
