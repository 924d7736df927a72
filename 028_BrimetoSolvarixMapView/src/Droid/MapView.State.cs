/*
 * Declares the fields the MapView partial classes share: GL context and locks, shader and uniform
 * handles, projection matrices, GL buffer and texture names, CPU-side vertex arrays with their
 * counts and version counters, per-layer graphic dictionaries, tile-loading queues, zoom state,
 * flags, layout values and event backing fields. The graphic dictionaries are readonly and created
 * here, so code that locks one of them, such as node creation and the temporary-graphic calls,
 * always locks the same object. Most arrays start null, and only the fields with initializers
 * below hold a value before other code assigns them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.Graphics;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Platform;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Interface;
using Brimeto.Solvarix.MapView.Rendering;

namespace Brimeto.Solvarix.MapView.Droid
{
    /// <summary>
    /// The state of the map view that its other pieces read and write, declared once here.
    /// </summary>
    public partial class MapView : AndroidGameView, IMapView
    {
        private const int GraphicExtraBuffer = 2;
        private const int ScreenGraphicExtraBuffer = 2;

        /// <summary>
        /// Field initializers run before the constructor body, so the diagnostics service must be
        /// registered with DependencyManager before the first MapView is created.
        /// </summary>
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _mapDiagnostics = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
        /// <summary>
        /// DiagnosticsLogger and mApplication are two names for the same instance.
        /// </summary>
        private Brimeto.Solvarix.IDiagnostics.IDiagnostics DiagnosticsLogger => _mapDiagnostics;
        private Brimeto.Solvarix.IDiagnostics.IDiagnostics mApplication => _mapDiagnostics;

        // backing fields of the public properties
        private SmoothZoomMode _currentSmoothZoomMode;
        private bool _startHighlightingGraphics;
        private bool _render;
        private bool _recalculateProjection;
        private float _rotationAngle;
        /// <summary>
        /// Starts at 1, the neutral scale factor.
        /// </summary>
        private float _scale = 1f;
        private bool _initialLoading;
        private bool _exchangeTileGPU;
        private bool _fillNodeGPU;
        private bool _fillGraphicGPU;
        private bool _fillOverlayGraphicGPU;
        private bool _fillPointGraphicGPU;
        private bool _fillTextGraphicGPU;
        private bool _fillTextGISLabelGPU;
        private bool _fillPointWithBitmapGPU;
        private int _showNodesInMap;
        private bool _showCommentsInMap;
        private int _initialNodeCount = 1000;
        private int _initialGraphicCount = 1000;
        private int _initialGraphicElementCount = 1000;
        private int _initialGraphicPointElementCount = 1000;
        private int _initialTextElementCount = 1000;
        private bool _disableManualMapRotationGeneral;
        private bool _disableManualMapRotation;
        private double _pixelsPerMeter;
        /// <summary>
        /// Created with the view, so it holds an empty box rather than null before first
        /// assignment.
        /// </summary>
        private Brimeto.Solvarix.MapView.Core.GeographicBoundingBox _geoBoundingBox = new Brimeto.Solvarix.MapView.Core.GeographicBoundingBox();
        private bool _renderingStopped;
        private bool _drawFocusGraphicElements;
        private bool _drawConstructionGraphicElements;
        private bool _useTemporarySolvarixGraphic;
        private int _lastSavedStakeZoom;
        private bool _drawSavedStakeoutPoints;
        private bool _renderStakeoutText;
        private bool _southAzimuth;
        private bool _focus1IsActive;
        private bool _isInVeKosNrw;

        // GL context, shared context and the locks that guard them
        private AndroidGraphicsContext _androidGraphicsContext;
        private IGraphicsContext sharedGraphicsContext;
        private IWindowInfo sharedWindowInfo;
        private readonly object _frameLock = new object();
        private readonly object _focusGraphicsLock = new object();
        private readonly object _zoomLock = new object();
        private readonly object _tileArraysLock = new object();
        /// <summary>
        /// Plain public fields, read and written without a lock.
        /// </summary>
        public bool IsGLReady;
        public bool IsSleep;

        // shader programs, shaders and uniform handles
        private int _programHandle;
        private int _programHandleObject;
        private int _vertexShader;
        private int _fragmentShader;
        private int _vertexShaderObject;
        private int _fragmentShaderObject;
        private int _textureProgram;
        private int _objectProgram;
        private int[] _textureProgramUniforms = new int[16];
        private int[] _objectProgramUniforms = new int[16];
        private int[] _hUniformsTexture = new int[16];
        private int[] _hUniformsObject = new int[16];
        private int _loaded;
        private bool _initialized;
        private bool _useInvalidate;

        // projection matrices and camera
        private Matrix4 _mapMatrix;
        private Matrix4 _scaleBarMatrix;
        private Matrix4 _compassMatrix;
        private Matrix4 _projectionForTexture;
        private Matrix4 _projectionForObject;
        private Matrix4 _projectionForProjection;
        private Matrix4 _projectionForCompass;
        private Vector3 _target;
        /// <summary>
        /// The target defaults to the origin, so the eye starts one unit along Y from it.
        /// </summary>
        private Vector3 _eye = Vector3.UnitY;
        private float elevationPrj;
        private float elevationCoefCos;
        private float elevationProjCoef;

        // GL buffer, vertex array and texture names
        private uint[] afq;
        private uint[] afr;
        private uint[] _graphicLineBuffers;
        private uint[] _graphicLineVaos;
        private uint[] _textAndStreamBuffers;
        private uint[] _textVaos;
        private uint[] jq;
        private uint[] jr;
        private uint[] _spriteVariantIndexBuffers;
        private uint[] _spriteIndexBuffer;
        private uint[] m_iBuffers;
        private uint[] m_iBuffersId;
        private uint[] m_iBuffersVAO;
        private uint[] textureIds;
        private uint[] pointClusterIcons;
        private List<uint[]> textureGroups;
        private Dictionary<string, uint> markerIcons;
        private uint[] locationObjectBuffers;
        private uint[] locationObjectVertexArrays;
        private uint[] locationBuffers;
        private uint[] locationVertexArrays;
        private uint[] lineVertexArrays;
        private uint[] boundsBuffers;
        private uint[] lineBuffers;
        private uint[] pointClusterBuffers;
        private uint[] pointLocationBuffers;
        private List<int[]> YoyoTextures;
        private Dictionary<string, int> shaderPrograms;

        // vertex data of the screen texts, graphics and nodes
        private float[] _spriteVertices;
        private float[] _spriteTexCoords;
        private uint[] _spriteIndices;
        private float[] abk;
        private float[] abm;
        private float[] abl;
        private float[] abn;
        private uint[] abo;
        private float[] _screenTileVertices;
        private float[] _screenTileTexCoords;
        private uint[] _screenTileIndices;
        private float[] _graphicLineVertices;
        private float[] _graphicLineColors;
        private uint[] _graphicLineIndices;
        private float[] _pointGraphicLineVertices;
        private float[] _pointGraphicLineColors;
        private uint[] _pointGraphicLineIndices;
        private float[] _solvarixTextPositions;
        private float[] _solvarixTextColors;
        private float[] _solvarixTextAtlasCoords;
        private float[] _solvarixTextAnchors;
        private uint[] _solvarixTextIndices;
        private float[] _gisLabelPositions;
        private float[] _gisLabelColors;
        private float[] _gisLabelAtlasCoords;
        private float[] _gisLabelAnchors;
        private uint[] _gisLabelIndices;
        private float[] _tempTextPositions;
        private float[] _tempTextColors;
        private float[] _tempTextAtlasCoords;
        private float[] _tempTextAnchors;
        private uint[] _tempTextIndices;

        // element counts and version counters of the buffers above
        private int _drawnNodeCount;
        private int _spriteCount;
        private int abi;
        private int _nodeTextCount;
        private int _drawnGraphicVersion;
        private int _graphicVersion;
        private int _drawnPointGraphicVersion;
        private int _pointGraphicVersion;
        private int acr;
        private int _focusGraphicVersion;
        private int _temporaryGraphicVersion;
        private int _constructionGraphicVersion;
        private int _drawnSolvarixTextVersion;
        private int _solvarixTextCount;
        private int _solvarixTextVersion;
        private int _drawnGisLabelVersion;
        private int _gisLabelCount;
        private int _gisLabelVersion;
        private int _drawnTempTextVersion;
        private int _tempTextCount;
        private int _tempTextVersion;
        private int afu;
        private int afv;
        private int _tileElementsCount;
        private int aba;
        private int afy;
        private int afz;
        private bool aax;
        private bool aay;
        private bool abf;
        private bool abp;
        private bool _pointBitmapsHaveDepth;
        private bool adp;
        private bool ace;
        private bool ack;
        private bool _bindVertexAttributes;

        // graphic objects by kind
        private readonly Dictionary<string, VBOGraphicObject> _tileGraphics = new Dictionary<string, VBOGraphicObject>();
        private readonly List<VBOGraphicObject> _queuedTiles = new List<VBOGraphicObject>();
        private readonly List<VBOGraphicObject> _queuedStickyNotes = new List<VBOGraphicObject>();
        private readonly List<VBOBufferObject> aeh = new List<VBOBufferObject>();
        /// <summary>
        /// Keyed by SolvarixID; GenerateNode writes it under a lock on the dictionary itself.
        /// </summary>
        private readonly Dictionary<string, VBOBufferObject> _nodeBuffers = new Dictionary<string, VBOBufferObject>();
        private readonly Dictionary<string, VBOBufferObject> _textBuffers = new Dictionary<string, VBOBufferObject>();
        private readonly Dictionary<string, VBOGraphicObject> _pointBitmapGraphics = new Dictionary<string, VBOGraphicObject>();
        private readonly Dictionary<string, VBOGraphicObject> _legendTextGraphics = new Dictionary<string, VBOGraphicObject>();
        private readonly Dictionary<string, VBOGraphicObject> _stakeFixedGraphics = new Dictionary<string, VBOGraphicObject>();
        private readonly Dictionary<string, VBOGraphicObject> _focusTextGraphics = new Dictionary<string, VBOGraphicObject>();
        private readonly Dictionary<string, VBOGraphicObject> _focusGraphics = new Dictionary<string, VBOGraphicObject>();
        private readonly Dictionary<string, VBOGraphicObject> _storedStakedPointGraphics = new Dictionary<string, VBOGraphicObject>();
        private readonly Dictionary<string, VBOGraphicObject> _constructionGraphics = new Dictionary<string, VBOGraphicObject>();
        private readonly Dictionary<string, VBOGraphicObject> _pointWithGraphicObjects = new Dictionary<string, VBOGraphicObject>();
        /// <summary>
        /// Keys are "T" plus the graphic id; the temporary-graphic calls read and remove entries by
        /// that form.
        /// </summary>
        private readonly Dictionary<string, VBOGraphicObject> _temporaryGraphics = new Dictionary<string, VBOGraphicObject>();
        private readonly Dictionary<string, VBOGraphicObject> _temporaryNodeMarkerGraphics = new Dictionary<string, VBOGraphicObject>();
        private readonly Dictionary<string, VBOGraphicObject> _solvarixGraphics = new Dictionary<string, VBOGraphicObject>();
        /// <summary>
        /// Emptied by ClearGISLabelTextGraphics after each graphic is released.
        /// </summary>
        private readonly Dictionary<string, VBOGraphicObject> _gisLabelGraphics = new Dictionary<string, VBOGraphicObject>();
        private readonly Dictionary<string, VBOGraphicObject> _graphicObjectDict = new Dictionary<string, VBOGraphicObject>();
        /// <summary>
        /// Unlike the dictionaries above, this one is not readonly. It serves all three legend
        /// layers.
        /// </summary>
        private Dictionary<string, VBOGraphicObject> m_dcLegendObjects = new Dictionary<string, VBOGraphicObject>();
        private IEnumerable<VBOObject> _tileElements;
        private IEnumerable<VBOObject> _legendTextElements;
        private IEnumerable<VBOObject> _focusTextElements;
        private IEnumerable<VBOObject> _gnssCursorElements;
        private IEnumerable<VBOObject> _pointBitmapElements;
        /// <summary>
        /// Created with the view, so it is never null, but the list may be empty.
        /// </summary>
        private readonly List<Coordinate> _snappedPoints = new List<Coordinate>();
        private readonly List<int> jz = new List<int>();
        private readonly List<int> ka = new List<int>();

        // tiles
        private readonly List<uint[]> _rasterTextureSets = new List<uint[]>();
        private readonly List<bool> _rasterTextureSetReused = new List<bool>();
        private uint[] _tileTextureIds;
        private uint[] _imageTextureIds;
        private int _screenTileCount;
        private int _nextRasterTexture;
        private int _nextImageTexture;
        private int _rasterSetIndex;
        private bool _reuseTileTextures;
        private bool _hasNoMapProvider;
        private readonly Queue<Descriptor> _tileDownloadQueue = new Queue<Descriptor>();
        private Queue<Descriptor> processingQueue;
        private readonly Queue<Action> _pendingGlActions = new Queue<Action>();
        private Thread _tileLoaderThread;
        private int hp;

        // zoom levels and scales
        private int _maxTileZoom;
        private int agf;
        private int _minTileZoom;
        private int _lastUsedZoomLevel;
        private int _previousZoom;
        private int _smoothZoomTo;
        private int _smoothZoomFrom;
        private float _stakeZoomTarget;
        private double _stakeZoomStart;
        private float _savedStakeZoom;
        private double _lastStakeDistance;
        private float _lastDrawnRotation;
        private double _lastRasterResolution;
        private bool _mapWasMovedBefore;
        private bool acc;
        private bool acd;

        // state flags
        private bool aas;
        private bool aal;
        private bool _showMapViewAgain;
        private bool _usedInclinometer;
        private bool _loadProject;
        private bool _mapSettingsChanged;
        private bool _crsWasChanged;
        private bool _lastProjectLocationAvailable;
        private bool ij;
        private bool _renderLoopStarted;
        private bool _verticesChanged;
        private bool jm;
        private bool jv;
        private bool jw;
        private bool _recreateSnapPoints;
        private bool jy;
        private bool _solvarixRenderRequested;
        private bool _compassModeOn;
        private bool m_bFireUpdateCopyright;
        private bool m_bComputeCenter;
        private string _currentMapLayer;
        private int _buttonHeightOffset;
        private int _zoom = 16; // zoom level; 16 is the level RestoreGeneralMapConfigValues falls back to
        private int _snapMode;
        private SnapRenderMode _currentSnapRenderMode;

        // context, helpers and screen layout
        private int m_iBottomBarHeight;
        private double m_dPixelsWithoutUnits;
        private Rect _compassTouchArea = new Rect();
        private int ig = 10;
        private int _fontAtlasWidth;
        private int _fontAtlasHeight;
        /// <summary>
        /// 1 is fully opaque.
        /// </summary>
        private float _imageOpacity = 1f;
        private Color4 _imageTransparentColor;
        private float aga = 1f;
        private int _geoSphereRenderPointSizePixels = 10;
        private Bitmap compassBitmap;
        private Bitmap scaleBitmap;
        private Bitmap myTexture;

        // gesture detectors
        private Android.Views.GestureDetector gestureDetector;
        private Android.Views.ScaleGestureDetector scaleGestureDetector;
        private Android.OS.Handler renderHandler;

        // events raised under their backing fields
        private EventHandler<EventArgs> _onGetWMSConfigParameters;
        private EventHandler<SolvarixSaveMapParameterEventArgs> _onSaveMapParameters;
        private EventHandler<SolvarixConvertEventArgs> _onGetCenterFromNodes;
        private EventHandler<SolvarixRenderEventArgs> _onSolvarixRender;
        private EventHandler<SolvarixRenderIDEventArgs> _onSolvarixRenderSpecificGraphic;
        private EventHandler<MapViewDiagEventArgs> _onMapViewDiagEvent;
        private EventHandler<EventArgs> _onScreenShot;
        private EventHandler onGraphicZoomToAll;
        private EventHandler<MapViewMotionEventArgs> onMapTapped;
        private EventHandler<MapViewMotionEventArgs> onMapLongPressed;
        private EventHandler onMapMoved;
        private EventHandler onZoomChanged;

        // vertex data, matrices and draw lists released by FreeResources
        private float[] matrixProjection;
        private float[] matrixX;
        private float[] matrixXMirror;
        private float[] matrixModelView;
        private float[] matrixCompassView;
        private float[] matrixIdentity;
        private float[] matrixScaleView;
        private float[] matrixRotation;
        private float[] matrixTranslation;
        private float[] matrixScaling;
        private float[] matrixLocation;
        private float[] pointVertices;
        private float[] pointColors;
        private float[] pointSizes;
        private float[] lineVertices;
        private float[] lineColors;
        private float[] lineWidths;
        private float[] polygonVertices;
        private float[] polygonColors;
        private ushort[] polygonIndices;
        private float[] textVertices;
        private float[] textTexCoords;
        private float[] textColors;
        private float[] labelVertices;
        private float[] labelTexCoords;
        private float[] labelColors;
        private float[] labelOffsets;
        private float[] symbolVertices;
        private float[] symbolTexCoords;
        private float[] symbolColors;
        private float[] clusterVertices;
        private float[] clusterTexCoords;
        private float[] clusterColors;
        private float[] selectionVertices;
        private float[] selectionColors;
        private ushort[] selectionIndices;
        private float[] snapVertices;
        private float[] snapColors;
        private float[] measureVertices;
        private float[] measureColors;
        private ushort[] measureIndices;
        private float[] gridVertices;
        private float[] gridColors;
        private float[] boundsVertices;
        private float[] boundsColors;
        private float[] compassVertices;
        private float[] compassTexCoords;
        private float[] scaleVertices;
        private float[] scaleTexCoords;
        private float[] locationVertices;
        private float[] locationColors;
        private float[] accuracyVertices;
        private float[] accuracyColors;
        private float[] headingVertices;
        private float[] headingColors;
        private float[] trackVertices;
        private float[] trackColors;
        private float[] stakeoutVertices;
        private float[] stakeoutColors;
        private List<VBOGraphicObject> pointsToDraw;
        private List<VBOGraphicObject> linesToDraw;
        private List<VBOGraphicObject> polygonsToDraw;
        private List<VBOGraphicObject> textsToDraw;
        private List<VBOGraphicObject> clustersToDraw;
        private List<VBOGraphicObject> labelsToDraw;
        private List<VBOGraphicObject> symbolsToDraw;
        private List<VBOGraphicObject> selectedObjects;
        private List<Coordinate> snapPoints;
        /// <summary>
        /// Nullable, so an unset centre is told apart from latitude or longitude 0.
        /// </summary>
        private double? _CenterLatitude;
        private double? _CenterLongitude;
        private TextRendering.TextRenderer textRenderer;
        private Dictionary<string, Bitmap> textBitmapCache;
        private Coordinate currentLocation;
        private Coordinate snapPoint;
        private VBOGraphicObject selectedFeature;
        private PointF lastTouchPoint;
        private PointF previousTouchPoint;
        private PointF panStartPoint;
        // camera, counters and flags read by the pieces
        private float _lonProjection;
        private float _latProjection;
        private int _lastUsedZoomBeforeScale;
        private int agk;
        private int _lastGraphicCount;
        private int _lastNodeCount;
        private int _lastTemporaryId;
        private bool acq;
        private bool aeq;
        private Coordinate afx;
        private uint[] _streamVaos;
        private IEnumerable<VBOGraphicObject> _shownGraphics;
    }
}
