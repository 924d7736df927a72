using System;
using System.Collections.Generic;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Model.Models;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class Solvarix : ISolvarix
    {
        #region Definitions
        /// <summary>
        /// These service fields are readonly, so they can be assigned only in a constructor and
        /// stay the same for the life of this instance.
        /// </summary>
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _diag;
        private readonly Brimeto.Solvarix.IFolderProvider.IFolderProvider _folderProvider;
        private readonly Brimeto.Solvarix.Core.Utils.Interfaces.INavigationManager _navMan;
        private readonly Brimeto.Solvarix.Core.Utils.Interfaces.INotificationManager _notifMan;
        private readonly Brimeto.Solvarix.Core.Utils.Interfaces.ITranslationManager _translationManager;
        private readonly Brimeto.Solvarix.Core.Model.Interfaces.IGNSSSettingManager _gnssSettingManager;
        private readonly Brimeto.Solvarix.Core.Model.Interfaces.IGNSSDriverModel _gnssDriverModel;
        private readonly Brimeto.Solvarix.Interfaces.ISounds _sounds;
        private readonly Brimeto.Solvarix.Core.Model.Interfaces.IGnssDeviceFactory _gnssDeviceFactory;
        /// <summary>
        /// Unlike the services above, this field is not readonly, so the coordinate system can be
        /// replaced after construction.
        /// </summary>
        private ICoordinateSystem codesys;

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
        private ExternalMeasuredPoint _measureExpressPoint = null;
        private bool _ismeasureFullAutomatic = false;
        private bool _isMeasureViaWeb = false;
        private bool _storeAsTextFile = false;
        private bool _sendTextFile = false;
        private string txtMeasureExt;
        private string txtPacketTerminator;
        private IAdministration _adminSettings;
        private ITemplateInfo _templateSettings;
        private bool _isFileOpeningStarted;
        private bool _isFileOpeningFinished;
        private List<RasterCollectionModel> _loadedRasterCollections;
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
        private readonly IPreset preset;

        private store _store;

        private readonly ITSUnit tsUnit;

        private readonly EscodeWorker escodeWorker;
        private readonly EditFunctionWorker editFunctionWorker;

        private GISmain gismainWindow;

        private MBmodal_Parent editWnd;
        private MBmodal_Parent stakeoutEditWnd;

        private RTCMOnlineTransformation rtcm;

        private IGNSSUnit gnssUnit;

        private Stakeout penstake;

        private MBmodal_presentation modalPresAssit;

        private int setGnssQuarterOrHalfYield;

        private GeneralSignal formSignal;
        #endregion
    }
}
