/*
 * Holds the state of an Android map view drawn with OpenGL through OpenTK's AndroidGameView:
 * buffers for tiles, polygons, lines, points, text, arrows, sticky notes, ellipses and grid
 * points, plus touch-gesture tracking, camera and zoom settings. The constructor first resolves
 * the diagnostics service. It then copies up to five initial element counts and calls Initialize,
 * and only after that calls InitCenter with the default map center. Initialize allocates the
 * grid-point arrays and the keyed graphic-object collections, builds the gesture detectors, and
 * replaces the global tile manager. It also fills the zoom-level scale table and sets the allowed
 * zoom range.
 */
namespace Brimeto.Solvarix.MapView.Droid;

using System;
using Brimeto.Solvarix.MapView.Rendering;
using Brimeto.Solvarix.SpatialIndex.Common;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Android.Content;
using Android.Views;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Core.Map;
using Brimeto.Solvarix.MapView.Droid.Interface;

using Rectangle = global::Android.Graphics.Rect;

public partial class MapView : AndroidGameView, IMapView
{
    /// <summary>
    /// Resolved once in the constructor from the dependency manager; being readonly, it cannot be
    /// reassigned afterwards.
    /// </summary>
    private readonly IDiagnostics _diagnostics;
    private long _initializeTimestamp;
    private long _lastTimestamp;
    /// <summary>
    /// Started by the field initializer when the instance is created, so elapsed readings count
    /// from construction; Initialize stores one such reading in _initializeTimestamp.
    /// </summary>
    private Stopwatch _stopwatch = Stopwatch.StartNew();
    #region Constants

    /// <summary>
    /// Public constant, so code outside the class can read this provider name; as a C# const its
    /// value is compiled into callers as a literal.
    /// </summary>
    public const string DEFAULTMAPPROVIDER = "Google Maps";

    private const string NoMapProvider = "None";
    /// <summary>
    /// Equal to the initial _lastSetZoomScale and to the camera's starting Z distance of 150, so
    /// those values start in agreement.
    /// </summary>
    private const float DefaultZoomScale = 150f;
    /// <summary>
    /// In the zoom-level table built by Initialize, level 16 maps to a scale of 3.5.
    /// </summary>
    private const int DefaultZoomLevel = 16;
    private const float DefaultScaleFactor = 0.0015f;

    private const float ScaleReference = 14400f;

    /// <summary>
    /// Same value as MinDegreesPerPixel below, so the default starts at that minimum.
    /// </summary>
    private const float DefaultDegreesPerPixel = 0.00085f;

    private const int TouchTolerance = 50;
    private const int CompassSize = 110;
    private const int CompassMargin = 30;
    private const int MaxOpacityPercent = 100;
    private const float MinDegreesPerPixel = 0.00085f;
    private const int DefaultMaxZoomLevel = 18;
    private const int MaxZoomLevelLimit = 22;

    private const string TileKey = "Tile";
    private const string EllipseKey = "Ellipse";
    private const string LineKey = "2DLine";
    private const string PolyLineKey = "2DPolyLine";
    private const string TextKey = "2DText";
    private const string TexPointKey = "TexPoint";
    private const string ArrowKey = "Arrow";
    private const string StakeoutArrowKey = "StakeoutArrow";
    private const string StickyNoteKey = "StickyNote";

    private const string ProviderCodeNone = "N";
    private const string ProviderCodeGoogle = "G";
    private const string ProviderCodeTop = "T";
    private const string ProviderCodeFarm = "F";
    private const string ProviderCodeScale = "S";

    private const int GraphicBufferCount = 3;

    private const int PrepareBufferCount = 3;

    /// <summary>
    /// At 33 ms per frame the rate is about 1000 / 33 ≈ 30 frames per second; NormalFrameIntervalMs
    /// has the same value.
    /// </summary>
    private const int FrameIntervalMs = 33;
    /// <summary>
    /// 66 ms per frame is about 15 frames per second, half the rate of the 33 ms interval.
    /// </summary>
    private const int SlowFrameIntervalMs = 66;

    /// <summary>
    /// 16 ms per frame is about 62 frames per second, roughly twice the rate of the 33 ms interval.
    /// </summary>
    private const int FastFrameIntervalMs = 16;

    private const int NormalFrameIntervalMs = 33;
    #endregion Constants
    #region Variables

    private Android.Content.Context _context;  // the android context - set in the constructor
    private MapViewHelper _mapViewHelper;
    private Rectangle _compassRect;
    /// <summary>
    /// The detector for detecting long press and touch gestures
    /// </summary>
    private GestureDetector _gestureDetector;

    /// <summary>
    /// The detector for detecting zoom gestures (_pinch)
    /// </summary>
    private ScaleGestureDetector _scaleGestureDetector;

    /// <summary>
    /// The detector used to detect rotation gestures
    /// </summary>
    private RotationGestureDetector _rotationGestureDetector;
    /// <summary>
    /// The detector used to detect 2-finger touch gestures
    /// </summary>
    private MultiTouchGestureDetector _multiTouchGestureDetector;

    private bool _isScaling;

    private bool _isRotating;

    /// <summary>
    /// Backing field for SmoothZoom, which Initialize sets to true.
    /// </summary>
    private bool _smoothZoom;

    private SmoothZoomMode _smoothZoomMode;

    private float _smoothZoomStartScale;

    private float _smoothZoomTargetScale;

    private int _smoothZoomStep;

    private int _smoothZoomStepCount;

    private bool _smoothZoomRunning;

    /// <summary>
    /// Three distance values in descending order: 50000, then 10000, then 1000.
    /// </summary>
    private const int CameraDistance = 50000;

    private const int MediumDistance = 10000;

    private const int NearDistance = 1000;

    /// <summary>
    /// force close
    /// </summary>
    private bool _forceClose;

    private bool _isLoaded;
    private bool _isPaused;

    private int _tileCount;
    private float _tileAlpha;
    private int _tileIndexCount;
    private float[] _tileVertices;
    private float[] _tileUvs;
    private uint[] _tileIndices;
    private bool _tilesChanged;

    private int _polygonCount;
    private int _polygonVertexCount;
    private int _polygonUvCount;
    private int _polygonIndexCount;
    private float[] _polygonVertices;
    private float[] _polygonUvs;
    private float[] _polygonColors;
    private float[] _polygonOutlines;
    private uint[] _polygonIndices;
    private bool _polygonsChanged;

    private int _lineCount;
    private int _lineVertexCount;
    private int _lineIndexCount;
    private bool _linesChanged;
    private float[] _lineVertices;
    private float[] _lineColors;
    private uint[] _lineIndices;

    private float _screenScale;
    private Color4 _drawingColor;
    private double _mapRotation;
    private List<bool> _renderRequests = new List<bool>();

    private bool _pointsChanged;
    private bool _textChanged;
    private bool _texPointsChanged;
    private bool _arrowsChanged;
    private int _pointCount;
    private int _pointIndexCount;
    private float[] _pointVertices;
    private float[] _pointColors;
    private uint[] _pointIndices;

    private bool _textVisible;
    private int _textCount;
    private int _textIndexCount;
    private float[] _textVertices;
    private float[] _textUvs;
    private uint[] _textIndices;

    private bool _texPointsVisible;
    private int _texPointCount;
    private bool _ellipsesChanged;
    private int _texPointIndexCount;
    private float[] _texPointVertices;
    private float[] _texPointUvs;
    private uint[] _texPointIndices;

    private int _arrowCount;
    private int _arrowIndexCount;
    private float[] _arrowVertices;
    private float[] _arrowColors;
    private uint[] _arrowIndices;

    private int _stakeoutArrowIndexCount;
    private float[] _stakeoutArrowVertices;
    private float[] _stakeoutArrowColors;
    private uint[] _stakeoutArrowIndices;

    private int _stickyNoteCount;
    private int _stickyNoteVertexCount;
    private int _stickyNoteIndexCount;
    private float[] _stickyNoteVertices;
    private float[] _stickyNoteUvs;
    private float[] _stickyNoteColors;
    private float[] _stickyNoteOffsets;
    private uint[] _stickyNoteIndices;
    private bool _stickyNotesChanged;

    private int _ellipseCount;
    private int _ellipseVertexCount;
    private int _ellipseIndexCount;
    private float[] _ellipseVertices;
    private float[] _ellipseUvs;
    private float[] _ellipseColors;
    private float[] _ellipseOffsets;
    private uint[] _ellipseIndices;

    private int _gridPointCount;
    private int _gridPointVertexCount;
    private int _gridPointIndexCount;
    private float[] _gridPointVertices;
    private float[] _gridPointUvs;
    private float[] _gridPointColors;
    private float[] _gridPointOffsets;
    private uint[] _gridPointIndices;

    private object _bufferLock = new object();

    private List<VBOBufferObject> _VboBuffers;
    private Dictionary<string, VBOBufferObject> _mapFrameBuffers;
    private Dictionary<string, VBOBufferObject> _glScreenImageFrameBufferList;

    private Dictionary<string, VBOGraphicObject> _mapTextures;
    private List<VBOGraphicObject> _polyObjects;
    private List<VBOGraphicObject> _tiles;
    private Dictionary<string, VBOGraphicObject> _mapTilesGutter;
    private Dictionary<string, VBOGraphicObject> _glEllipseObjects;

    private bool _snap;
    private bool _snapStarted;

    private Dictionary<string, VBOGraphicObject> _glRectObjects;
    private Dictionary<string, VBOGraphicObject> _glPolyObjects;
    private Dictionary<string, VBOGraphicObject> _glLinesObjects;
    private Dictionary<string, VBOGraphicObject> _glPointsObjects;
    private Dictionary<string, VBOGraphicObject> _glTextObjects;
    private Dictionary<string, VBOGraphicObject> _glTexPointsObjects;

    private Dictionary<string, VBOGraphicObject> _glStickyNotesObjects;
    private Dictionary<string, VBOGraphicObject> _glGridOverlayPointsObjects;
    /// <summary>
    /// Keyed by int, unlike the string-keyed graphic-object dictionaries around it; Initialize
    /// creates it empty.
    /// </summary>
    Dictionary<int, GNSSCursor> _gnssCursors;
    private Dictionary<string, VBOGraphicObject> _glPolylinesSortObjects;

    /// <summary>
    /// current visible versions of preparing elements
    /// </summary>
    private Dictionary<string, VBOGraphicObject> _curGlRectObjects;
    private Dictionary<string, VBOGraphicObject> _curGlPolyObjects;

    private IEnumerable<VBOObject> _showRectObject;
    private IEnumerable<VBOObject> _showMinNodeObject;
    private IEnumerable<VBOObject> _showMinGraphicObject;
    private IEnumerable<VBOObject> _showMinGraphicElementObject;

    private IEnumerable<VBOGraphicObject> _showSolvarixGraphicObject;
    private IEnumerable<VBOObject> _showStickyNoteObject;
    private IEnumerable<VBOObject> _showGridOverlayPointsObject;

    #region Primitive indices

    private uint[] quadIndicesTile;
    private uint[] quadIndicesPolygon;
    private uint[] quadIndicesLines;
    private uint[] quadIndicesPoints;
    private uint[] quadIndicesPolyLineSort;

    private uint[] quadIndicesText;
    private uint[] quadIndicesTex;
    private uint[] quadIndicesStickyNote;

    /// <summary>
    /// Created empty in Initialize; keyed by BitmapType, so each bitmap type holds at most one uint
    /// entry.
    /// </summary>
    private Dictionary<BitmapType, uint> _nodeTextures;

    #endregion
    #region Visible Bounds
    private int maxFPSIndex;
    private int ctrVisArrays;
    private int ctrInvisArrays;
    private int ctrNewArrays;
    #endregion

    /// <summary>
    /// Public field; Initialize sets it to default(PointD).
    /// </summary>
    public PointD _screenCenter;

    // Scaled position for vector [0, 0, 0] corresponding to the default map location
    public PointD _centerOsmSpace = new PointD(0, 0);

    /// <summary>
    /// PlaneCoordinate for vector [0, 0, 0] corresponding to the default map location
    /// </summary>
    public PlaneCoordinate _centerMercator;

    /// <summary>
    /// Description for vector [0, 0, 0] corresponding to the default map location
    /// </summary>
    protected Coordinate _center;
    /// <summary>
    /// Starts as a coordinate built with the parameterless constructor rather than null.
    /// </summary>
    protected Coordinate _defaultCenter = new Coordinate();

    int[] _meterScaleSteps;

    /// <summary>
    /// _scalePerPixel starts equal to this minimum of 0.00035, with 0.0005 as the upper value
    /// beside it.
    /// </summary>
    private float _minScalePerPixel = 0.00035f;
    private float _maxScalePerPixel = 0.0005f;
    private float _scalePerPixel = 0.00035f;
    /// <summary>
    /// Starts true, as do _followPosition, _showCursor and _showCompass, while the other show flags
    /// start false.
    /// </summary>
    private bool _autoScale = true;

    private bool _orientationChangedBeforeResume;
    private const int BufferingFrameCount = 2;

    /// <summary>
    /// -1 means no screenshot is pending; DoTakeScreenShot resets it to 0 before requesting a
    /// redraw.
    /// </summary>
    int _screenShotFrame = -1;
    /// <summary>
    /// -1 marks that no index is selected.
    /// </summary>
    int _crossPointIndex = -1;
    int _crossLineIndex = -1;
    int _crossSize = 16;
    int _crossSizeLarge = 18;
    int _crossSizeStep = 1;
    int _crossSubstep;

    protected int _zoomInFactorSteps;

    private uint[] _polyIndices;
    /// <summary>
    /// Public and created empty at construction, unlike the private index arrays around it.
    /// </summary>
    public List<uint[]> _InitpolyIndices = new List<uint[]>();
    private int _polyIndexCount;
    private uint[] _polyLineIndices;
    private const int MaxRenderAttempts = 3;
    private const int MaxQueuedFrames = 10;

    /// <summary>
    /// Public field that starts at SnapRenderMode.None.
    /// </summary>
    public SnapRenderMode _snapRenderMode = SnapRenderMode.None;

    public int _targetMode = 1;

    List<Coordinate> snaptobestPos = new List<Coordinate>();

    private bool _snapToPoints;
    private bool _snapToLines;
    private bool _snapToGrid;
    private bool _snapActive;
    int _snappedPoint;
    private bool _snapLocked;
    private int _snapTargetIndex;
    private bool _snapVisible;

    /// <summary>
    /// Both bounding boxes start as new instances rather than null.
    /// </summary>
    private GeographicBoundingBox _visibleBounds = new GeographicBoundingBox();
    private GeographicBoundingBox _requestedBounds = new GeographicBoundingBox();
    private bool _boundsChanged;

    private string _mapProvider = "";

    private readonly int _zoomOutStep = 10;

    private int _frameCounter;

    private object _renderLock = new object();
    private object _touchLock = new object();

    private IGraphicsContext _graphicsContext;

    private Queue<Action> _renderActions = new Queue<Action>();

    /// <summary>
    /// Distinct codes from 0 to 10, with 0 meaning no event.
    /// </summary>
    private const int EventCodeNone = 0;
    private const int EventCodeDown = 1;
    private const int EventCodeUp = 2;
    private const int EventCodeMove = 3;
    private const int EventCodeZoom = 4;
    private const int EventCodeRotate = 5;
    private const int EventCodePan = 6;
    private const int EventCodeLongPress = 7;
    private const int EventCodeDoubleTap = 8;
    private const int EventCodeFling = 9;
    private const int EventCodeCancel = 10;

    /// <summary>
    /// Public, so any holder of the view can lock on this same object.
    /// </summary>
    public object _ScreenCenter = new object();

    private readonly object _touchStateLock = new object();

    private bool _surfaceCreated;
    private bool _surfaceChanged;
    private int _activePointerId;
    private int _pointerCount;
    private int _secondPointerIndex;
    private int _secondPointerId;
    private int _touchDownCount;
    private int _touchUpCount;

    /// <summary>
    /// Used for internal _touch event calculation.
    /// </summary>
    private readonly int[] _touchX = new int[10];

    /// <summary>
    /// Used for internal _touch event calculation.
    /// </summary>
    private readonly int[] _touchY = new int[10];

    /// <summary>
    /// Used to control whether a map needs rotating after a touch gesture.
    /// </summary>
    private float _rotationThreshold = 90f;

    public float _prevx;
    public float _prevy;
    public float _downx;
    public float _downy;
    public float _zangle;
    public float _yangle;
    public bool _touch;
    public bool _twoFingerTouchstarted;
    public bool _zoomStarted;
    public bool _rotationStarted;
    public float _distanceX;
    public float _distanceY;

    private float _lastX;
    private float _lastY;
    private float _lastRotationX;
    private float _lastRotationY;

    /// <summary>
    /// Fixed +Y up direction; readonly, so it cannot be replaced.
    /// </summary>
    private readonly Vector3 _upVector = new Vector3(0f, 1f, 0f);

    public readonly object CameraLock = new object();

    /// <summary>
    /// Starts 150 units along +Z with the target at the origin, so the view looks straight down the
    /// Z axis; 150 matches DefaultZoomScale.
    /// </summary>
    private Vector3 _cameraPosition = new Vector3(0f, 0f, 150f);
    private Vector3 _cameraTarget = new Vector3(0f, 0f, 0f);
    private Matrix4 _rotationMatrix;
    /// <summary>
    /// Filled in Initialize with levels 1 to 28, each scale about half of the one before.
    /// </summary>
    private Dictionary<int, float> _zoomLevelScales;

    /// <summary>
    /// standard degrees per pixel calculation.
    /// </summary>
    public float _lastSetZoomScale = 150f;

    /// <summary>
    /// -1 until Initialize sets the range to 4 through 28; every level in that range has an entry
    /// in _zoomLevelScales.
    /// </summary>
    private int _minZoomLevel = -1;
    private int _maxZoomLevel = -1;
    private bool _followPosition = true;

    private bool _stakeoutActivated;
    private bool _stakeoutLineActivated;

    private double _heading;
    private float _zoomScale;
    private Matrix4 _projectionMatrix;
    private Matrix4 _modelViewMatrix;
    private Matrix4 _viewMatrix;
    private float _lastHeading;

    public bool _startUpdateMapScale;
    private bool _scaleUpdatePending;

    private double _zoomAnimationDuration = 200d;
    private double[] _scaleBarSteps;

    private uint[] _textureIds;
    private uint[] _frameBufferIds;
    private uint[] _renderBufferIds;
    private int _textureCount;
    private int _frameBufferCount;

    private bool _showCursor = true;
    private bool _showCompass = true;
    private bool _showScaleBar;
    private bool _showGrid;
    private bool _showStickyNotes;

    /// <summary>
    /// Both id lists are created empty at construction, so they are never null before first use.
    /// </summary>
    private List<int> _selectedNodeIds = new List<int>();
    private List<int> _highlightedNodeIds = new List<int>();

    private bool _hapticFeedback;
    private bool _vibrating;

    private const string CursorRedSettingKey = "CursorRedSetting";
    private const string CursorAmberSettingKey = "CursorAmberSetting";
    private const string CursorGreenSettingKey = "CursorGreenSetting";

    private bool _cursorColorsLoaded;
    private bool _cursorVisible;
    private int _cursorColorIndex;

    private bool _showArrowLine;
    private bool _showArrowTail;
    private bool _showArrowBase;
    private bool _updateStakeoutArrowOrientation;
    private bool _showStakeoutLine;
    private bool _showGnssCursor;
    private bool _showEditCursor;
    private bool _showRubberBand;
    private bool _editMode;
    private bool _measureMode;

    private int _editIndex;
    private int _selectedTargetPointIndex;
    private int _selectedTargetPoint;
    private int _selectedTextId;
    private int _selectedPoiIndex;

    private bool _isFastPanning;
    private bool _isFlinging;
    private double _flingVelocity;

    private bool _renderPending;
    private bool _renderInProgress;
    private bool _renderSuspended;
    private int _renderRequestCount;

    private bool _isResuming;
    private bool _isResumed;
    private bool _isDisposing;
    private bool _isDisposed;

    private Queue<Descriptor> _fastAddQueue = new Queue<Descriptor>();

    private Thread _renderThread;
    private const int RenderThreadJoinTimeout = 5000;

    private GeographicBoundingBox _lastVisibleBounds;

    /// <summary>
    /// Both cursor positions start as PlaneCoordinate.Invalid rather than a real location.
    /// </summary>
    private PlaneCoordinate _cursorPosition = PlaneCoordinate.Invalid;
    private PlaneCoordinate _lastCursorPosition = PlaneCoordinate.Invalid;

    private EventHandler<EventArgs> _loadedHandler;
    private EventHandler<SolvarixSaveMapParameterEventArgs> _saveMapParameterHandler;
    private EventHandler<SolvarixConvertEventArgs> _convertHandler;
    private EventHandler<SolvarixRenderEventArgs> _renderHandler;
    private EventHandler<SolvarixRenderIDEventArgs> _renderIdHandler;
    private EventHandler<SolvarixRenderEventArgs> _beforeRenderHandler;
    private EventHandler<SolvarixRenderEventArgs> _afterRenderHandler;
    private EventHandler<SolvarixRenderEventArgs> _copyMapUpdateHandler;
    private EventHandler<SolvarixRenderEventArgs> _mapUpdatedHandler;
    private EventHandler<SolvarixRenderEventArgs> _renderCompletedHandler;
    private EventHandler<MapECompassEventArgs> _compassHandler;
    private EventHandler<SolvarixConvertEventArgs> _convertBackHandler;
    private EventHandler<MapViewMotionEventArgs> _touchDownHandler;
    private EventHandler<MapViewMotionEventArgs> _touchMoveHandler;
    private EventHandler<MapViewMotionEventArgs> _touchUpHandler;
    private EventHandler<MapViewMotionEventArgs> _longPressHandler;
    private EventHandler<MapViewErrorEventArgs> _errorHandler;
    private EventHandler<MapViewDiagEventArgs> _diagnosticsHandler;
    private EventHandler<EventArgs> _resumedHandler;
    #endregion Variables

    #region Properties

    /// <summary>
    /// Initialize sets this to true, so smooth zooming is on unless a caller turns it off
    /// afterwards.
    /// </summary>
    public bool SmoothZoom
    {
        get { return this._smoothZoom; }
        set { this._smoothZoom = value; }
    }

    /// <summary>
    /// The getter is private, so callers can only set the flag and only this class reads it.
    /// </summary>
    public bool OrientationChangedBeforeResume
    {
        private get { return this._orientationChangedBeforeResume; }
        set { this._orientationChangedBeforeResume = value; }
    }

    public void DoTakeScreenShot()
    {
        // The screenshot frame counter starts, and the redraw that follows lets the frames count
        // up to the forced one that produces the capture.
        _screenShotFrame = 0;
        RequestRedraw(true, false, false);
    }

    public bool StakeoutActivated
    {
        get { return _stakeoutActivated; }
        set { _stakeoutActivated = value; }
    }

    public bool StakeoutLineActivated
    {
        get { return _stakeoutLineActivated; }
        set { _stakeoutLineActivated = value; }
    }

    public bool HapticFeedback
    {
        get { return _hapticFeedback; }
        set { _hapticFeedback = value; }
    }

    #endregion Properties

    #region Class methods
    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="MapView"/> class.
    /// </summary>
    public MapView(Context context, Coordinate defaultMapCenter, int[] countedElements) : base(context)
    {
        // Resolved first, before any other setup, so it is available to everything the constructor
        // calls afterwards.
        _diagnostics = DependencyManager.Get<IDiagnostics>();

        // Counts are copied only when exactly five values are given, in the order nodes, graphics,
        // graphic elements, graphic point elements, text elements; a null array or any other
        // length leaves the Initial* properties unchanged.
        if (countedElements != null && countedElements.Length == 5)
        {
            InitialNodeCount = countedElements[0];
            InitialGraphicCount = countedElements[1];
            InitialGraphicElementCount = countedElements[2];
            InitialGraphicPointElementCount = countedElements[3];
            InitialTextElementCount = countedElements[4];
        }
        // Initialize runs before InitCenter, so the context, helper, dictionaries and zoom table
        // it sets up already exist when the center is applied.
        Initialize(context);
        InitCenter(defaultMapCenter, true);
    }

    #endregion Constructor
    #region Private methods
    /// <summary>
    /// Initializes the class field values.
    /// </summary>
    private void Initialize(Context context)
    {
        // The field initializer already starts a stopwatch, so a new one is created here only if
        // the field holds null at this point.
        if (_stopwatch == null)
        {
            _stopwatch = Stopwatch.StartNew();
        }
        SmoothZoom = true;

        _forceClose = false;

        // Tile and line buffers are set up by their own helpers; _lineCount is reset to zero
        // before the line buffers are initialized.
        InitializeTileBuffers();
        _lineCount = 0;
        InitializeLineBuffers();

        // Counts start at zero, so the grid-point arrays allocated next hold no live entries yet;
        // each float array gets 1200 slots and the index array 600.
        _gridPointCount = 0;
        _gridPointVertexCount = 0;
        _gridPointIndexCount = 0;

        _gridPointVertices = new float[1200];
        _gridPointUvs = new float[1200];
        _gridPointColors = new float[1200];
        _gridPointOffsets = new float[1200];
        _gridPointIndices = new uint[600];
        // Read after the buffers are allocated, so it marks the point setup has reached, in
        // milliseconds since the stopwatch started.
        _initializeTimestamp = _stopwatch.ElapsedMilliseconds;

        // The context is stored before MapViewHelper is built from it, and the compass rectangle
        // is copied from the helper right after, so the helper must exist first.
        _context = context;
        _mapViewHelper = new MapViewHelper(_context);
        _compassRect = _mapViewHelper.CompassRect;

        DisableManualMapRotationGeneral = false;
        SouthAzimuth = false;
        StakeoutActivated = false;

        StakeoutLineActivated = false;
        // Assigns a new TileManager to a global slot, so constructing another MapView replaces
        // whatever an earlier view set there; the Android image proxy singleton is then attached
        // as the tile image source.
        Brimeto.Solvarix.MapView.Core.Global.TileManager = new TileManager();
        TileManager.TileImageProxy = AndroidImageProxy.Instance;

        // Every keyed collection below starts empty; the cur* dictionaries are separate instances
        // from _glRectObjects and _glPolyObjects.
        _mapTextures = new Dictionary<string, VBOGraphicObject>();
        _polyObjects = new List<VBOGraphicObject>();
        _tiles = new List<VBOGraphicObject>();

        _mapFrameBuffers = new Dictionary<string, VBOBufferObject>();
        _glRectObjects = new Dictionary<string, VBOGraphicObject>();
        _glPolyObjects = new Dictionary<string, VBOGraphicObject>();

        _glLinesObjects = new Dictionary<string, VBOGraphicObject>();
        _glPointsObjects = new Dictionary<string, VBOGraphicObject>();
        _mapTilesGutter = new Dictionary<string, VBOGraphicObject>();

        _glEllipseObjects = new Dictionary<string, VBOGraphicObject>();
        _VboBuffers = new List<VBOBufferObject>();
        _glTextObjects = new Dictionary<string, VBOGraphicObject>();

        _glTexPointsObjects = new Dictionary<string, VBOGraphicObject>();
        _glStickyNotesObjects = new Dictionary<string, VBOGraphicObject>();
        _glScreenImageFrameBufferList = new Dictionary<string, VBOBufferObject>();

        _glGridOverlayPointsObjects = new Dictionary<string, VBOGraphicObject>();
        _gnssCursors = new Dictionary<int, GNSSCursor>();
        _glPolylinesSortObjects = new Dictionary<string, VBOGraphicObject>();

        _curGlRectObjects = new Dictionary<string, VBOGraphicObject>();
        _curGlPolyObjects = new Dictionary<string, VBOGraphicObject>();
        // Identity applies no rotation at start, matching _mapRotation, which is set to 0 below.
        _rotationMatrix = Matrix4.Identity;

        // -1 marks that no pointer is tracked yet, the same value Android uses for an invalid
        // pointer id.
        _activePointerId = -1;
        _secondPointerId = -1;
        // Each detector gets a listener built with this view, so gesture callbacks can reach its
        // state; long-press detection is switched on explicitly for the general detector.
        _gestureDetector = new GestureDetector(this.Context, new MyOnGestureListener(this)) { IsLongpressEnabled = true };

        _multiTouchGestureDetector = new MultiTouchGestureDetector(this);
        _scaleGestureDetector = new ScaleGestureDetector(this.Context, new MyScaleDetector(this));
        _rotationGestureDetector = new RotationGestureDetector(new MyRotationDetector(this));

        _nodeTextures = new Dictionary<BitmapType, uint>();
        _screenCenter = default(PointD); // holds the current center of the screen
        _screenScale = 1.0f;

        // Opaque white, with all four channels at 1.
        _drawingColor = new Color4(1f, 1f, 1f, 1f);
        _mapRotation = 0d;
        // Candidate step multipliers in descending order: 5, then 2.5, then 1.
        _scaleBarSteps = new double[] { 5d, 2.5, 1d };

        // Each level halves the scale of the one before, e.g. level 4 is 14336 and level 5 is
        // 7168. From level 20 on the values are rounded, so level 20 holds 0.2187 rather than
        // 0.21875, and 28 holds 0.00086 rather than 0.000855.
        _zoomLevelScales = new Dictionary<int, float>
        {
            { 1, 114688f },
            { 2, 57344f },
            { 3, 28672f },
            { 4, 14336f },
            { 5, 7168f },
            { 6, 3584f },
            { 7, 1792f },
            { 8, 896f },
            { 9, 448f },
            { 10, 224f },
            { 11, 112f },
            { 12, 56f },
            { 13, 28f },
            { 14, 14f },
            { 15, 7f },
            { 16, 3.5f },
            { 17, 1.75f },
            { 18, 0.875f },
            { 19, 0.4375f },
            { 20, 0.2187f },
            { 21, 0.10935f },
            { 22, 0.05468f },
            { 23, 0.02734f },
            { 24, 0.01367f },
            { 25, 0.00684f },
            { 26, 0.00342f },
            { 27, 0.00171f },
            { 28, 0.00086f },
        };
        // The range 4 to 28 leaves levels 1 to 3 in the table but outside the allowed zoom range.
        _minZoomLevel = 4;
        _maxZoomLevel = 28;
    }

    #endregion
    #endregion
}
