/*
 * Holds the state of the Solvarix partial class: service references, mutable flags and counters
 * for measurement, file, map and GNSS handling, backing delegates for events with custom
 * accessors, and private read-only properties that expose event delegates under second names. The
 * properties are expression-bodied, so each read fetches the delegate stored at that moment rather
 * than one captured earlier. A read returns null while nothing is subscribed, so code raising an
 * event through one of them needs a null check such as ?.Invoke.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Model.Models;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class Solvarix : ISolvarix
    {
        #region Definitions
        /// <summary>
        /// These nine readonly service references can only be assigned in a constructor or
        /// initializer, so they stay fixed for the life of the instance; the coordinate system
        /// below is not readonly and can be replaced later.
        /// </summary>
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _diagnostics;
        private readonly Brimeto.Solvarix.IFolderProvider.IFolderProvider _folderProvider;
        private readonly Brimeto.Solvarix.Core.Utils.Interfaces.INavigationManager _navigationManager;
        private readonly Brimeto.Solvarix.Core.Utils.Interfaces.INotificationManager _notificationManager;
        private readonly Brimeto.Solvarix.Core.Utils.Interfaces.ITranslationManager _translationManager;
        private readonly Brimeto.Solvarix.Core.Model.Interfaces.IGNSSSettingManager _gnssSettingManager;
        private readonly Brimeto.Solvarix.Core.Model.Interfaces.IGNSSDriverModel _gnssDriverModel;
        private readonly Brimeto.Solvarix.Interfaces.ISounds _sounds;
        private readonly Brimeto.Solvarix.Core.Model.Interfaces.IGnssDeviceFactory _gnssDeviceFactory;
        private ICoordinateSystem _coordinateSystem;

        /// <summary>
        /// These are field-like events, so inside the class their names read as the stored
        /// delegate, which is what lets ShowMessageBox further down return MessageBoxEvent;
        /// ChoiceAlertEvent has no such alias here.
        /// </summary>
        public event EventHandler<MessageBoxEventArgs> MessageBoxEvent;
        public event EventHandler<MessageBoxEventArgs> ChoiceAlertEvent;

        /// <summary>
        /// A bool field starts false whether or not it has an initializer, so these explicitly
        /// initialized flags and the uninitialized ones below begin in the same state.
        /// </summary>
        private bool _isGlobalPointIsValid = false;
        private bool _is3DQualityEnabled = false;
        private bool _is3DQualityUnavailable = false;

        /// <summary>
        /// Reference fields with no assigned value, such as this point, the two strings and the
        /// raster list below, hold null until assigned, so any code that reads them first has to
        /// handle null.
        /// </summary>
        private ExternalMeasuredPoint _externalMeasuredPoint = null;
        private bool _ismeasureFullAutomatic = false;
        private bool _isMeasureViaWeb = false;
        private bool _storeAsTextFile = false;
        private bool _sendTextFile = false;
        private string txtMeasureExt;
        private string txtPacketTerminator;
        private IAdministration _administration;
        private ITemplateInfo _templateInfo;
        private bool _isFileOpeningStarted;
        private bool _isFileOpeningFinished;
        private List<RasterCollectionModel> _rasterCollections;
        private bool _isSideRDown;
        private bool _isCurrentlyChangingLongitude = false;
        private bool _isCurrentlyChangingLatitude = false;
        /// <summary>
        /// Starts at zero; in the default unchecked context, incrementing past int.MaxValue would
        /// wrap it to a negative value without an exception.
        /// </summary>
        private int _runSingleApplicationStartupProcessCount = 0;

        private bool _isImportHandled;
        private bool _isExportHandled;
        #endregion

        #region Member variables for navigation
        /// <summary>
        /// The preset, TS unit and both workers are readonly and fixed once constructed, while the
        /// store, GIS, modal, transformation, GNSS unit, stakeout and button presentation
        /// references can be reassigned at any time.
        /// </summary>
        private readonly IPreset _preset;

        private store _store;

        private readonly ITSUnit _tsUnit;

        private readonly EscodeWorker _escodeWorker;
        private readonly EditFunctionWorker _editFunctionWorker;

        private GISmain _gisMain;

        /// <summary>
        /// Two distinct references of the same MBmodal_Parent type, so assigning one leaves the
        /// other unchanged.
        /// </summary>
        private MBmodal_Parent _mbModal;
        private MBmodal_Parent _pausedBaseConfiguration;

        private RTCMOnlineTransformation _rtcmOnlineTransformation;

        private IGNSSUnit _gnssUnit;

        private Stakeout _stakeout;

        private MBmodal_presentation _buttonPresentation;

        private int setGnssQuarterOrHalfYield;

        private GeneralSignal _postSearchSignal;
        #endregion

        #region Fields the other pieces read
        /// <summary>
        /// A separate counter from satSendCount at the end of this region; both start at zero, and
        /// updating one does not update the other.
        /// </summary>
        private int _satCount;
        private int _currentGraphicID;
        private bool _setFreeNodes;
        private bool _snapMapPoints;
        private bool _snapMapGraphics;
        private bool _snapPointsOverSelectionBar;
        private bool _contextMenuActive;
        private bool _mapOptionRestrict;
        private bool _isProjectStartup;
        private string _defaultPointNumber;
        private string _lastTemplateName;
        private bool _gnssSensorStarting;
        private bool _androidMockLocationConnected;
        private bool _isNodeIndex;
        private bool _isProjectLoaded;
        private bool _tssOkEnabled;

        // Backing fields of the events declared with their own add/remove accessors.
        private EventHandler<MessBoxSlaveEventArgs> _progressDialogEvent;
        /// <summary>
        /// The aliases below, such as TopMessageStripEvent reading _topMessageEvent, return
        /// whatever these fields currently hold, so they reach only the handlers stored in these
        /// fields.
        /// </summary>
        private EventHandler<MultiPurposeEventArgs> _topMessageEvent;
        private EventHandler<GeneralSignalEventArgs> _generalSignalEvent;
        private EventHandler<GeneralSignalPlusEventArgs> _generalSignalPlusEvent;
        /// <summary>
        /// Backing delegate that the SolvarixLicensingMessage alias below returns.
        /// </summary>
        private EventHandler<SolvarixLicensingEventArgs> aq;
        private EventHandler<EventArgs> _redrawSurveyStartEvent;
        private EventHandler<EventArgs> _redrawSurveyEndEvent;
        private EventHandler<EventArgs> _redrawMapEndEvent;
        private EventHandler<EventArgs> _recreateMapViewFragment;
        private EventHandler<RedrawMapEventArgs> _redrawAllGraphicsEvent;
        private EventHandler<MultiPurposeEventArgs> _redrawSpecificGraphicEvent;
        private EventHandler<MultiPurposeEventArgs> _activateFocusGraphicEvent;
        private EventHandler<MultiPurposeEventArgs> _activateConstructionGraphicEvent;
        private EventHandler<GISlocateGFXEventArgs> _showMapOptionMenuEvent;
        private EventHandler<ESCodeExtendPPEventArgs> _featureExtendProcess;
        private EventHandler<StakeoutAcceptEventArgs> _stakeoutAcceptEvent;
        private EventHandler<StakeoutLineAcceptEventArgs> _stakeoutLineAcceptEvent;
        private EventHandler<MultiPurposeEventArgs> _stakeoutCenter;
        private EventHandler<MultiPurposeEventArgs> _showStakeProgressUI;
        private EventHandler<UpdateStakeProgressUIEventArgs> _updateStakeProgressUI;
        private EventHandler<MultiPurposeEventArgs> _showSkyplot;
        private EventHandler<MultiPurposeEventArgs> _networkStateChanged;
        private EventHandler<EventArgs> _startIMUCalibrationsOverTMMEvent;

        // The other pieces raise these events under these names.
        private EventHandler<CompassChangedEventArgs> CompassChangedEvent => AzimuthEvent;
        /// <summary>
        /// Aliases such as this one read a private backing field directly, while others such as
        /// GPSrunningEvent read an event by name, which compiles only when that event is
        /// field-like.
        /// </summary>
        private EventHandler<MultiPurposeEventArgs> ConstructionGraphicEvent => _activateConstructionGraphicEvent;
        private EventHandler<MultiPurposeEventArgs> FocusGraphicEvent => _activateFocusGraphicEvent;
        private EventHandler<GFXselEventArgs> GFXselectionMade => GFXselectedEvent;
        private EventHandler<MultiPurposeEventArgs> GPSrunningEvent => GNSSrunningEvent;
        private EventHandler<MultiPurposeEventArgs> InfoSatellitesCountChanged => GNSSNumberOfSatellitesEvent;
        private EventHandler<EventArgs> MainButtonUpdate => MainButtonUpdateEvent;
        private EventHandler<MouseCoordEventArgs> MouseDown => MouseDownEvent;
        private EventHandler<DataEventArgs> PnrCodeCheck => SendData;
        private EventHandler<DataEventArgs> SendActionBarUpdateEvent => ActionBarEvent;
        /// <summary>
        /// SendCoordsEvent and SendSnapPointsEvent both return SendCoords, so raising either one
        /// runs the same handlers, and a subscriber cannot tell from the event alone which alias
        /// raised it.
        /// </summary>
        private EventHandler<SendCoordsEventArgs> SendCoordsEvent => SendCoords;
        private EventHandler<SendCoordsEventArgs> SendSnapPointsEvent => SendCoords;
        private EventHandler<MultiPurposeEventArgs> SendGISaddExistingRequestEvent => AddGISexistingEvent;
        private EventHandler<MultiPurposeEventArgs> SendGISaddRequestEvent => AddGISdialogEvent;
        private EventHandler<GeneralSignalPlusEventArgs> SendGISforIncompleteFeaturRequestEvent => GISforIncompleteFeatureEvent;
        private EventHandler<EventArgs> SendGNSSButtonOffEvent => GNSSButtonOffEvent;
        private EventHandler<EventArgs> SendShowCRSDialogAfterExceptionEvent => ShowCRSDialog;
        private EventHandler<MultiPurposeEventArgs> SendUpdateStakeoutDistanceEvent => UpdateStakeoutDistanceUI;
        private EventHandler<MultiPurposeEventArgs> SetStakeoutCenterInMapEvent => _stakeoutCenter;
        /// <summary>
        /// Same delegate as MessageBoxEvent; raising through this name reaches the MessageBoxEvent
        /// subscribers and none of the ChoiceAlertEvent subscribers.
        /// </summary>
        private EventHandler<MessageBoxEventArgs> ShowMessageBox => MessageBoxEvent;
        private EventHandler<MultiPurposeEventArgs> ShowSkyplotEvent => _showSkyplot;
        private EventHandler<MultiPurposeEventArgs> ShowStakeProgressUIEvent => _showStakeProgressUI;
        /// <summary>
        /// Returns the backing field aq declared above, so it sees only handlers stored there.
        /// </summary>
        private EventHandler<SolvarixLicensingEventArgs> SolvarixLicensingMessage => aq;
        private EventHandler<MultiPurposeEventArgs> TopMessageStripEvent => _topMessageEvent;
        private EventHandler<MultiPurposeEventArgs> UpdateGNSSButtonNotCorrectNTRIPMode => GNSSNotCorrectNTRIPModeEvent;
        private EventHandler<UpdateStakeProgressUIEventArgs> UpdateStakeProgressUIEvent => _updateStakeProgressUI;
        /// <summary>
        /// Returns the _showMapOptionMenuEvent backing field; the leading underscore makes this a
        /// property, not another field.
        /// </summary>
        private EventHandler<GISlocateGFXEventArgs> _ShowMapOptionMenu => _showMapOptionMenuEvent;
        private EventHandler<Brimeto.Solvarix.Core.Model.ErrorEventArgs> msgLoadErrorEvent => ErrorEvent;
        private EventHandler<NotificationEventArgs> msgNotification => NotificationEvent;
        /// <summary>
        /// signalEndSearch and SignalEndSearch differ only in letter case, so they are different
        /// members, and this property returns the latter.
        /// </summary>
        private EventHandler<EventArgs> signalEndSearch => SignalEndSearch;
        /// <summary>
        /// Starts at zero and is kept apart from _satCount; neither counter changes when the other
        /// does.
        /// </summary>
        private int satSendCount;
        #endregion
    }
}
