/*
 * Holds the core state that other code reaches through the Solvarix object: three events, project
 * and map flags, counters, and the workers and services hung off it. The constructor takes its
 * services from DependencyManager, then builds the store, preset, escode and edit-function workers
 * and the administration object, handing this instance to the store and both workers. Stakeout and
 * CoordinateSystem are instead created on first read. The GNSS members at the end read the GNSS
 * unit and driver model to report whether continuous measurement or averaging is running, and to
 * stop averaging.
 */
namespace Brimeto.Solvarix.Core.Base
{
  using System.Collections.Generic;
  using Brimeto.Solvarix.CoordinateSystem;
  using Brimeto.Solvarix.Core.Model;
  using Brimeto.Solvarix.Core.Model.Interfaces;
  using Brimeto.Solvarix.Core.Model.Models;
  using Brimeto.Solvarix.Core.Model.TypesAndEnums;
  using Brimeto.Solvarix.Core.Utils.Interfaces;
  using Brimeto.Solvarix.DependencyInjection;
  using Brimeto.Solvarix.IDiagnostics;
  using Brimeto.Solvarix.IFolderProvider;
  using Brimeto.Solvarix.Interfaces;
  using Brimeto.Solvarix.Storage.Core.Types;
  using Brimeto.Solvarix.Tools;

  /// <summary>
  /// solvarix
  /// </summary>
  public partial class Solvarix : ISolvarix
  {
    /// <summary>
    /// The add and remove accessors use an explicit lock-free loop, so handlers added or removed
    /// from several threads at once do not overwrite one another.
    /// </summary>
    public event System.EventHandler<MultiPurposeEventArgs> ShowSkyplot
    {
      add
      {
        System.EventHandler<MultiPurposeEventArgs> handler = default;
        System.EventHandler<MultiPurposeEventArgs> found = this._showSkyplot;
        // Each pass builds a new delegate from a snapshot and publishes it only if the field still
        // holds that snapshot. CompareExchange returns what it found, so if another thread changed
        // the field in the meantime, found differs and the loop retries with the newer value.
        while (true)
        {
          handler = found;
          // Combining with a null snapshot returns value itself, so the first subscriber is stored
          // directly.
          var updated = (System.EventHandler<MultiPurposeEventArgs>)System.Delegate.Combine(handler, value);
          found = System.Threading.Interlocked.CompareExchange(ref this._showSkyplot, updated, handler);
          // Both sides are cast to object to force a reference comparison, matching the reference
          // check CompareExchange makes. Delegate equality would also match a different delegate
          // with the same targets.
          if ((object)found == (object)handler)
            break;
        }
      }

      remove
      {
        System.EventHandler<MultiPurposeEventArgs> handler = default;
        System.EventHandler<MultiPurposeEventArgs> found = this._showSkyplot;
        while (true)
        {
          handler = found;
          // If value is not subscribed, Delegate.Remove returns the snapshot unchanged and the
          // swap succeeds with no effect. Removing the only handler leaves null in the field.
          var updated = (System.EventHandler<MultiPurposeEventArgs>)System.Delegate.Remove(handler, value);
          found = System.Threading.Interlocked.CompareExchange(ref this._showSkyplot, updated, handler);
          if ((object)found == (object)handler)
            break;
        }
      }
    }

    /// <summary>
    /// Same compare-and-swap add and remove as ShowSkyplot, applied to its own backing field.
    /// </summary>
    public event System.EventHandler<MultiPurposeEventArgs> NetworkStateChanged
    {
      add
      {
        System.EventHandler<MultiPurposeEventArgs> handler = default;
        System.EventHandler<MultiPurposeEventArgs> found = this._networkStateChanged;
        while (true)
        {
          handler = found;
          var updated = (System.EventHandler<MultiPurposeEventArgs>)System.Delegate.Combine(handler, value);
          found = System.Threading.Interlocked.CompareExchange(ref this._networkStateChanged, updated, handler);
          if ((object)found == (object)handler)
            break;
        }
      }

      remove
      {
        System.EventHandler<MultiPurposeEventArgs> handler = default;
        System.EventHandler<MultiPurposeEventArgs> found = this._networkStateChanged;
        while (true)
        {
          handler = found;
          var updated = (System.EventHandler<MultiPurposeEventArgs>)System.Delegate.Remove(handler, value);
          found = System.Threading.Interlocked.CompareExchange(ref this._networkStateChanged, updated, handler);
          if ((object)found == (object)handler)
            break;
        }
      }
    }

    /// <summary>
    /// Same compare-and-swap add and remove as ShowSkyplot, applied to its own backing field.
    /// </summary>
    public event System.EventHandler<System.EventArgs> StartIMUCalibrationsOverTMMEvent
    {
      add
      {
        System.EventHandler<System.EventArgs> handler = default;
        System.EventHandler<System.EventArgs> found = this._startIMUCalibrationsOverTMMEvent;
        while (true)
        {
          handler = found;
          var updated = (System.EventHandler<System.EventArgs>)System.Delegate.Combine(handler, value);
          found = System.Threading.Interlocked.CompareExchange(ref this._startIMUCalibrationsOverTMMEvent, updated, handler);
          if ((object)found == (object)handler)
            break;
        }
      }

      remove
      {
        System.EventHandler<System.EventArgs> handler = default;
        System.EventHandler<System.EventArgs> found = this._startIMUCalibrationsOverTMMEvent;
        while (true)
        {
          handler = found;
          var updated = (System.EventHandler<System.EventArgs>)System.Delegate.Remove(handler, value);
          found = System.Threading.Interlocked.CompareExchange(ref this._startIMUCalibrationsOverTMMEvent, updated, handler);
          if ((object)found == (object)handler)
            break;
        }
      }
    }

    public IAdministration SolvarixAdministration
    {
      get
      { return this._administration; }
      // Private setter: within this class it is assigned only by the constructor.
      private set
      { this._administration = value; }
    }

    private ShareConfig _shareConfig = new ShareConfig();
    private string projectName = string.Empty;

    /// <summary>
    /// Starts at -1, not 0, and is returned unchanged by CalibrationCount until someone assigns it.
    /// </summary>
    private int calibrationCount = -1;
    private int auxiliaryIndex = -1;
    private List<Brimeto.Solvarix.Core.Model.Storage.graphics> lastSavedTemporaryElements = new List<Brimeto.Solvarix.Core.Model.Storage.graphics>();
    private List<int> lastSavedTemporaryEscodeIndics = new List<int>();
    private int latestNodeIndex = -1;
    /// <summary>
    /// A public field, so callers hold and change this same list directly.
    /// </summary>
    public List<int> _SOFeature_Nodes = new List<int>();

    /// <summary>
    /// Initializes a new instance of the <see cref="Solvarix"/> class.
    /// </summary>
    public Solvarix()
    {
      // Services are resolved once at construction, so they must be registered with
      // DependencyManager before any Solvarix is created.
      this._diagnostics = DependencyManager.Get<IDiagnostics>();
      this._folderProvider = DependencyManager.Get<IFolderProvider>();
      this._navigationManager = DependencyManager.Get<INavigationManager>();
      this._notificationManager = DependencyManager.Get<INotificationManager>();
      this._translationManager = DependencyManager.Get<ITranslationManager>();
      this._gnssSettingManager = DependencyManager.Get<IGNSSSettingManager>();
      this._gnssDriverModel = DependencyManager.Get<IGNSSDriverModel>();
      this._sounds = DependencyManager.Get<ISounds>();
      this._gnssDeviceFactory = DependencyManager.Get<IGnssDeviceFactory>();

      // Flag defaults: the project counts as loaded, is not in startup, and map options are not
      // restricted.
      this.IsNodeIndex = false;
      this.IsProjectLoaded = true;
      this.MapOptionRestrict = false;
      this.IsProjectStartup = false;
      // GraphicFocus and Store read this field without a null check, so it is built here rather
      // than lazily.
      this._store = new Storage.store(this);
      this._preset = new Brimeto.Solvarix.CoordinateSystem.Projection.preset();
      this._escodeWorker = new EscodeWorker(this);
      this._editFunctionWorker = new EditFunctionWorker(this);
      this.SolvarixAdministration = new Administration();
      // Copied once at construction, so a later change to the application manager's default point
      // number does not reach this property.
      this.DefaultPointNumber = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.defaultPointNumber;
      this._satCount = -1;
      this.RasterCollections = new List<RasterCollectionModel>();
      // Sets a value on the shared application manager, so creating any Solvarix switches the main
      // button back to MEASURE.
      Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.mainButtonMode = MainButtonMode.MEASURE;
    }

    public List<Brimeto.Solvarix.Core.Model.Storage.graphics> LastSavedTemporaryElements
    {
      get
      { return this.lastSavedTemporaryElements; }
      set
      { this.lastSavedTemporaryElements = value; }
    }

    /// <summary>
    /// Get-only, so the list itself cannot be replaced, but callers can change its contents.
    /// LastSavedTemporaryElements, by contrast, can be swapped for another list.
    /// </summary>
    public List<int> LastSavedTemporaryEscodeIndics
    {
      get
      { return this.lastSavedTemporaryEscodeIndics; }
    }

    public int LatestNodeIndex
    {
      get
      { return this.latestNodeIndex; }
      set
      { this.latestNodeIndex = value; }
    }

    public bool SetFreeNodes
    {
      get
      { return this._setFreeNodes; }
      set
      { this._setFreeNodes = value; }
    }

    public bool SnapMapPoints
    {
      get
      { return this._snapMapPoints; }
      set
      { this._snapMapPoints = value; }
    }

    public bool SnapMapGraphics
    {
      get
      { return this._snapMapGraphics; }
      set
      { this._snapMapGraphics = value; }
    }

    public ExternalMeasuredPoint ExternalMeasuredPoint
    {
      get
      { return this._externalMeasuredPoint; }
      set
      { this._externalMeasuredPoint = value; }
    }

    public bool SnapPointsOverSelectionBar
    {
      get
      { return this._snapPointsOverSelectionBar; }
      set
      { this._snapPointsOverSelectionBar = value; }
    }

    public bool ContextMenuActive
    {
      get
      { return this._contextMenuActive; }
      set
      { this._contextMenuActive = value; }
    }

    public bool MapOptionRestrict
    {
      get
      { return this._mapOptionRestrict; }
      set
      { this._mapOptionRestrict = value; }
    }

    public bool IsProjectStartup
    {
      get
      { return this._isProjectStartup; }
      set
      { this._isProjectStartup = value; }
    }

    /// <summary>
    /// Gets or sets the satellite count.
    /// </summary>
    /// <value>
    /// The satellite count.
    /// </value>
    public int SatCount
    {
      get
      {
        return this._satCount;
      }

      set
      {
        this._satCount = value;
      }
    }

    /// <summary>
    /// Gets or sets the default point number.
    /// </summary>
    /// <value>
    /// The point number.
    /// </value>
    public string DefaultPointNumber
    {
      get
      {
        return this._defaultPointNumber;
      }

      set
      {
        this._defaultPointNumber = value;
      }
    }

    /// <summary>
    /// Gets or sets the calibration count.
    /// </summary>
    /// <value>
    /// The calibration count.
    /// </value>
    public int CalibrationCount
    {
      get
      {
        return this.calibrationCount;
      }

      set
      {
        this.calibrationCount = value;
      }
    }

    /// <summary>
    /// Gets or sets the project name.
    /// </summary>
    /// <value>
    /// The project name.
    /// </value>
    public string ProjectName
    {
      get
      {
        return this.projectName;
      }

      set
      {
        // The chained assignment writes the same value to both the local field and the application
        // manager's lastfilename. The getter reads only the local field, so if lastfilename is
        // changed elsewhere, this property does not see it.
        this.projectName = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.lastfilename = value;
      }
    }

    public string LastTemplateName
    {
      get
      { return this._lastTemplateName; }

      set
      { this._lastTemplateName = value; }
    }

    public IFocus GraphicFocus
    {
      get
      {
        // Reads the store's fokus each time rather than caching it, so it follows whatever the
        // store currently holds.
        return this._store.fokus;
      }
    }

    public IStore Store
    {
      get
      {
        return this._store;
      }
    }

    /// <summary>
    /// Gets the Stakeout.
    /// </summary>
    public IStakeout Stakeout
    {
      get
      {
        // Created on first read and reused after that. The Stakeout receives this instance.
        return this._stakeout ?? (this._stakeout = new Stakeout(this));
      }
    }

    public ITemplateInfo Templateinfo
    {
      get
      { return this._templateInfo; }
      set
      { this._templateInfo = value; }
    }

    public IEditfunctionWorker EditFunctionWorker
    {
      get
      { return this._editFunctionWorker; }
    }

    public IEscodeWorker EscodeWorker
    {
      get
      { return this._escodeWorker; }
    }

    public ICoordinateSystem CoordinateSystem
    {
      get
      {
        // Built lazily on first read with this instance as its owner, then the same object is
        // returned every time.
        if (this._coordinateSystem == null)
        {
          this._coordinateSystem = new CoordinateSystem(this);
        }

        return this._coordinateSystem;
      }
    }

    public IPreset Preset
    {
      get
      {
        return this._preset;
      }
    }

    public IRtcmOnlineTransformation RtcmOnlineTransformation
    {
      get
      { return this._rtcmOnlineTransformation; }
      // The setter casts to the concrete RTCMOnlineTransformation class. Any other
      // IRtcmOnlineTransformation implementation throws InvalidCastException, while null is stored
      // as is.
      set
      { this._rtcmOnlineTransformation = (RTCMOnlineTransformation)value; }
    }

    /// <summary>
    /// Returns false whenever GNSS is off, before _gnssUnit is touched. With GNSS running, a
    /// Continuous mode other than OFF, or a gpscoll_count of zero or more, counts as active. For
    /// example, Continuous OFF with gpscoll_count -1 gives false, while the same mode with
    /// gpscoll_count 0 gives true.
    /// </summary>
    public bool CheckContinuousMeasurementActive()
    {
      if (true == this.GNSS_ON)
      {
        if (this._gnssUnit.Continuous != ContinuousMode.OFF)
        {
          return true;
        }

        if (this._gnssDriverModel.MeasureModeSettings.gpscoll_count >= 0)
        {
          return true;
        }

        return false;
      }

      return false;
    }

    /// <summary>
    /// Single-shot mode returns false even if the unit's Averaging flag is set. In any other mode,
    /// that flag alone decides the result.
    /// </summary>
    public bool CheckAverageIsActive()
    {
      if (true == this.GNSS_ON)
      {
        if (this._gnssUnit.Mode == CollectionMode.SINGLE_SHOT)
        {
          return false;
        }

        if (this._gnssUnit.Averaging == true)
        {
          return true;
        }

        return false;
      }

      return false;
    }

    /// <summary>
    /// Does nothing while GNSS is off. With GNSS on, if averaging has already stopped, an error
    /// toast is shown instead of calling StopAveraging. Otherwise caller is passed through to the
    /// unit.
    /// </summary>
    public void AbortAveraging(string caller)
    {
      if (true == this.GNSS_ON)
      {
        if (this._gnssUnit.Averaging == false)
        {
          SendNotification(this._translationManager.GetTranslationFromId("AveragedAlreadyFinished"), ToastType.Error);
        }
        else
        {
          this._gnssUnit.StopAveraging(caller);
        }
      }
    }

    public bool GNSS_ON
    {
      get
      {
        // Returns false when no GNSS unit exists. The methods above check this first, so they only
        // dereference _gnssUnit when it is non-null and running.
        return this._gnssUnit != null && this._gnssUnit.Running == true;
      }
    }

    public bool GNSSSensorStarting
    {
      get
      { return this._gnssSensorStarting; }
      set
      { this._gnssSensorStarting = value; }
    }

    public bool AndroidMockLocationConnected
    {
      get
      { return this._androidMockLocationConnected; }
      set
      { this._androidMockLocationConnected = value; }
    }
  }
}
