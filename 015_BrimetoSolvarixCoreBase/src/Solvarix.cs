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
        /// These service fields are readonly, so they can be assigned only in a constructor and
        /// stay the same for the life of this instance.
        /// </summary>
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics aln;
        private readonly Brimeto.Solvarix.IFolderProvider.IFolderProvider alo;
        private readonly Brimeto.Solvarix.Core.Utils.Interfaces.INavigationManager alp;
        private readonly Brimeto.Solvarix.Core.Utils.Interfaces.INotificationManager alq;
        private readonly Brimeto.Solvarix.Core.Utils.Interfaces.ITranslationManager alr;
        private readonly Brimeto.Solvarix.Core.Model.Interfaces.IGNSSSettingManager als;
        private readonly Brimeto.Solvarix.Core.Model.Interfaces.IGNSSDriverModel alu;
        private readonly Brimeto.Solvarix.Interfaces.ISounds alv;
        private readonly Brimeto.Solvarix.Core.Model.Interfaces.IGnssDeviceFactory alw;
        /// <summary>
        /// Unlike the services above, this field is not readonly, so the coordinate system can be
        /// replaced after construction.
        /// </summary>
        private ICoordinateSystem alx;

        /// <summary>
        /// Both events stay null until a handler subscribes, so raising either one needs a null
        /// check or the ?. operator.
        /// </summary>
        public event EventHandler<MessageBoxEventArgs> MessageBoxEvent;
        public event EventHandler<MessageBoxEventArgs> ChoiceAlertEvent;

        private bool _isGlobalPointIsValid = false;
        private bool _is3DQualityEnabled = false;
        private bool _is3DQualityUnavailable = false;

        /// <summary>
        /// Starts as null, so readers must handle the case where no point has been set.
        /// </summary>
        private ExternalMeasuredPoint da = null;
        private bool _ismeasureFullAutomatic = false;
        private bool _isMeasureViaWeb = false;
        private bool _storeAsTextFile = false;
        private bool _sendTextFile = false;
        private string txtMeasureExt;
        private string txtPacketTerminator;
        private IAdministration dh;
        private ITemplateInfo di;
        private bool _isFileOpeningStarted;
        private bool _isFileOpeningFinished;
        private List<RasterCollectionModel> dl;
        private bool _isSideRDown;
        private bool _isCurrentlyChangingLongitude = false;
        private bool _isCurrentlyChangingLatitude = false;
        /// <summary>
        /// Starts at zero on each new instance.
        /// </summary>
        private int _runSingleApplicationStartupProcessCount = 0;

        private bool _isImportHandled;
        private bool _isExportHandled;
        #endregion

        #region Member variables for navigation
        /// <summary>
        /// The readonly members here are fixed at construction. The others in this region can be
        /// reassigned later, so reads of them may see null before they are set.
        /// </summary>
        private readonly IPreset k;

        private store l;

        private readonly ITSUnit m;

        private readonly EscodeWorker n;
        private readonly EditFunctionWorker o;

        private GISmain p;

        private MBmodal_Parent r;
        private MBmodal_Parent s;

        private RTCMOnlineTransformation t;

        private IGNSSUnit u;

        private Stakeout v;

        private MBmodal_presentation x;

        private int setGnssQuarterOrHalfYield;

        private GeneralSignal y;
        #endregion

        #region Fields the other pieces read
        private int z;
        private int ab;
        private bool cx;
        private bool cy;
        private bool cz;
        private bool db;
        private bool dc;
        private bool dd;
        private bool de;
        private string df;
        private string dg;
        private bool dj;
        private bool dk;
        private bool dm;
        private bool dn;
        private bool ds;

        // Backing fields of the events declared with their own add/remove accessors.
        private EventHandler<MessBoxSlaveEventArgs> am;
        private EventHandler<MultiPurposeEventArgs> an;
        private EventHandler<GeneralSignalEventArgs> ao;
        private EventHandler<GeneralSignalPlusEventArgs> ap;
        private EventHandler<SolvarixLicensingEventArgs> aq;
        private EventHandler<EventArgs> bv;
        private EventHandler<EventArgs> bw;
        private EventHandler<EventArgs> bx;
        private EventHandler<EventArgs> by;
        private EventHandler<RedrawMapEventArgs> bz;
        private EventHandler<MultiPurposeEventArgs> ca;
        private EventHandler<MultiPurposeEventArgs> cb;
        private EventHandler<MultiPurposeEventArgs> cc;
        private EventHandler<GISlocateGFXEventArgs> cd;
        private EventHandler<ESCodeExtendPPEventArgs> ce;
        private EventHandler<StakeoutAcceptEventArgs> cf;
        private EventHandler<StakeoutLineAcceptEventArgs> cg;
        private EventHandler<MultiPurposeEventArgs> ch;
        private EventHandler<MultiPurposeEventArgs> ci;
        private EventHandler<UpdateStakeProgressUIEventArgs> cj;
        private EventHandler<MultiPurposeEventArgs> cu;
        private EventHandler<MultiPurposeEventArgs> cv;
        private EventHandler<EventArgs> cw;

        // The other pieces raise these events under these names.
        private EventHandler<MessageBoxEventArgs> af => MessageBoxEvent;
        private EventHandler<MessageBoxEventArgs> ag => ChoiceAlertEvent;
        private EventHandler<MessageBoxEventArgs> ah => ChoiceDialogEvent;
        private EventHandler<MessageBoxEventArgs> ai => ChoiceDialogWithHandlerEvent;
        private EventHandler<MessageBoxEventArgs> aj => SpinnerDialogEvent;
        private EventHandler<MessageBoxEventArgs> ak => ShowDialogEvent;
        private EventHandler<MessBoxSlaveEventArgs> al => MessageBoxSlaveEvent;
        private EventHandler<LatchButtonEventArgs> @as => LatchButtonEvent;
        private EventHandler<MainModalEventArgs> at => MainModalStateEvent;
        private EventHandler<MainModalEnableArgs> au => MainModalEnableEvent;
        private EventHandler<MainModalEnableArgs> av => MainModalEnsureEvent;
        private EventHandler<MainButtonEventArgs> aw => MainButtonBroadcastHandler;
        private EventHandler<SendCoordsEventArgs> bf => SendCoords;
        private EventHandler<EventArgs> bk => ESCodeEnding_Event;
        private EventHandler<MultiPurposeEventArgs> bl => ESChange_Event;
        private EventHandler<MultiPurposeEventArgs> br => GNSSProgressEvent;
        private EventHandler<PointEventArgs> bt => PointNumberUpdateEvent;
        private EventHandler<DataEventArgs> cl => UpdateLoadingTextEvent;
        private EventHandler<GISlocateGFXEventArgs> cm => queryGISProcess;
        private EventHandler<EventArgs> cs => ShowNotSupportedMessageEvent;
        private EventHandler<CompassChangedEventArgs> CompassChangedEvent => AzimuthEvent;
        private EventHandler<MultiPurposeEventArgs> ConstructionGraphicEvent => cc;
        private EventHandler<MultiPurposeEventArgs> FocusGraphicEvent => cb;
        private EventHandler<GFXselEventArgs> GFXselectionMade => GFXselectedEvent;
        private EventHandler<MultiPurposeEventArgs> GPSrunningEvent => GNSSrunningEvent;
        private EventHandler<MultiPurposeEventArgs> InfoSatellitesCountChanged => GNSSNumberOfSatellitesEvent;
        private EventHandler<EventArgs> MainButtonUpdate => MainButtonUpdateEvent;
        private EventHandler<MouseCoordEventArgs> MouseDown => MouseDownEvent;
        private EventHandler<DataEventArgs> PnrCodeCheck => SendData;
        private EventHandler<DataEventArgs> SendActionBarUpdateEvent => ActionBarEvent;
        private EventHandler<SendCoordsEventArgs> SendCoordsEvent => SendCoords;
        private EventHandler<SendCoordsEventArgs> SendSnapPointsEvent => SendCoords;
        private EventHandler<MultiPurposeEventArgs> SendGISaddExistingRequestEvent => AddGISexistingEvent;
        private EventHandler<MultiPurposeEventArgs> SendGISaddRequestEvent => AddGISdialogEvent;
        private EventHandler<GeneralSignalPlusEventArgs> SendGISforIncompleteFeaturRequestEvent => GISforIncompleteFeatureEvent;
        private EventHandler<EventArgs> SendGNSSButtonOffEvent => GNSSButtonOffEvent;
        private EventHandler<EventArgs> SendShowCRSDialogAfterExceptionEvent => ShowCRSDialog;
        private EventHandler<MultiPurposeEventArgs> SendUpdateStakeoutDistanceEvent => UpdateStakeoutDistanceUI;
        private EventHandler<MultiPurposeEventArgs> SetStakeoutCenterInMapEvent => ch;
        private EventHandler<MessageBoxEventArgs> ShowMessageBox => MessageBoxEvent;
        private EventHandler<MultiPurposeEventArgs> ShowSkyplotEvent => cu;
        private EventHandler<MultiPurposeEventArgs> ShowStakeProgressUIEvent => ci;
        private EventHandler<SolvarixLicensingEventArgs> SolvarixLicensingMessage => aq;
        private EventHandler<MultiPurposeEventArgs> TopMessageStripEvent => an;
        private EventHandler<MultiPurposeEventArgs> UpdateGNSSButtonNotCorrectNTRIPMode => GNSSNotCorrectNTRIPModeEvent;
        private EventHandler<UpdateStakeProgressUIEventArgs> UpdateStakeProgressUIEvent => cj;
        private EventHandler<GISlocateGFXEventArgs> _ShowMapOptionMenu => cd;
        private EventHandler<Brimeto.Solvarix.Core.Model.ErrorEventArgs> msgLoadErrorEvent => ErrorEvent;
        private EventHandler<NotificationEventArgs> msgNotification => NotificationEvent;
        private EventHandler<EventArgs> signalEndSearch => SignalEndSearch;
        private int satSendCount;
        #endregion
    }
}
