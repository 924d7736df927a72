/*
 * Android OpenGL ES map surface: properties that mostly forward to backing fields and set redraw
 * flags, touch dispatch to gesture detectors, conversion of a finished pinch into whole zoom
 * steps, framebuffer creation with a chain of fallback graphics modes, and load/resize handling.
 * OnLoad restores saved map settings and builds GL programs only when the view size is zero.
 * OnResize either does a light refresh, resumes a view shown again, or runs full initialisation of
 * textures, buffers, zoom, projection, a shared second context, tile loading and continuous
 * rendering. Flags such as _showMapViewAgain, _usedInclinometer, _renderLoopStarted, Render and
 * _bindVertexAttributes carry state between these paths.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using OpenTK.Graphics;
using OpenTK.Graphics.ES30;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Model = Brimeto.Solvarix.Core.Model.Model;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Droid
{
  // Our map/drawing surface
  public partial class MapView : AndroidGameView, IMapView
  {
    /// <summary>
    /// The setter marks vertices as changed only when AllowDrawNodes is true, but it always
    /// requests a new frame through Render.
    /// </summary>
    public int ShowNodesInMap
    {
      get => _showNodesInMap;
      set
      {
        _showNodesInMap = value;
        if (AllowDrawNodes == true)
          _verticesChanged = true;
        Render = true;
      }
    }

    public bool ShowCommentsInMap
    {
      get => _showCommentsInMap;
      set => _showCommentsInMap = value;
    }

    public int InitialNodeCount
    {
      get => _initialNodeCount;
      set => _initialNodeCount = value;
    }

    public int InitialGraphicCount
    {
      get => _initialGraphicCount;
      set => _initialGraphicCount = value;
    }

    public int InitialGraphicElementCount
    {
      get => _initialGraphicElementCount;
      set => _initialGraphicElementCount = value;
    }

    public int InitialGraphicPointElementCount
    {
      get => _initialGraphicPointElementCount;
      set => _initialGraphicPointElementCount = value;
    }

    public int InitialTextElementCount
    {
      get => _initialTextElementCount;
      set => _initialTextElementCount = value;
    }

    public bool DisableManualMapRotationGeneral
    {
      get => _disableManualMapRotationGeneral;
      set => _disableManualMapRotationGeneral = value;
    }

    public bool DisableManualMapRotation
    {
      get => _disableManualMapRotation;
      set => _disableManualMapRotation = value;
    }

    /// <summary>
    /// The setter ignores changes of 0.2 or less. With RotationAngle 10.0, a value of 10.15 is
    /// dropped and 10.3 is applied.
    /// </summary>
    public float Orientation
    {
      get => RotationAngle;
      set
      {
        if (Math.Abs(RotationAngle - value) > 0.2)
          RotationAngle = value;
      }
    }

    public double PixelsPerMeter
    {
      get => _pixelsPerMeter;
      private set => _pixelsPerMeter = value;
    }

    /// <summary>
    /// A non-null value has its five fields copied into the existing _geoBoundingBox, so the field
    /// keeps its own instance and later changes to value do not reach it. Null replaces the field
    /// with a new default box.
    /// </summary>
    public Brimeto.Solvarix.MapView.Core.GeographicBoundingBox GeoBoundingBox
    {
      get => _geoBoundingBox;
      set
      {
        if (value != null)
        {
          _geoBoundingBox.Valid = value.Valid;
          _geoBoundingBox.MaxLatitude = value.MaxLatitude;
          _geoBoundingBox.MaxLongitude = value.MaxLongitude;
          _geoBoundingBox.MinLatitude = value.MinLatitude;
          _geoBoundingBox.MinLongitude = value.MinLongitude;
        }
        else
          _geoBoundingBox = new Brimeto.Solvarix.MapView.Core.GeographicBoundingBox();

      }
    }

    /// <summary>
    /// The flag lives in the shared Model singleton's map settings, not in this view, so every
    /// reader of MapSettingModel sees the same value.
    /// </summary>
    public bool GNSSAutoscroll
    {
      get => Model.Instance.MapSettingModel.gnssAutoscroll;
      set => Model.Instance.MapSettingModel.gnssAutoscroll = value;
    }

    public void MapMovedByUser()
    {
      MapViewOnMove?.Invoke(this, null);
    }

    public double SnapPointRadiusMeter
    {
      get
      {
        // Half of the converted snap diameter gives the radius. The getter also raises _onSaveMapParameters each
        // time it is read.
        double snapRadiusMapPixelRadius = GetPixelDistance(ConvertDpToPixel(_snapMode)) / 2;
        _onSaveMapParameters?.Invoke(this, new SolvarixSaveMapParameterEventArgs(UpdateMapParameter.snapRadius, snapRadiusMapPixelRadius));
        return snapRadiusMapPixelRadius;
      }
    }

    /// <summary>
    /// Assigning the current value does nothing. Switching from stopped to running also sets
    /// Render, so a frame is drawn again.
    /// </summary>
    public bool RenderingStopped
    {
      get => _renderingStopped;
      set
      {
        if (_renderingStopped == value)
          return;

        if (value == false)
          Render = true;

        _renderingStopped = value;
      }
    }

    public int SaveMapZoomInFactor
    {
      get => _zoomInFactorSteps;
      set => _zoomInFactorSteps = value;
    }

    public bool DrawFocusGraphicElements
    {
      get => _drawFocusGraphicElements;
      set => _drawFocusGraphicElements = value;
    }

    public bool DrawConstructionGraphicElements
    {
      get => _drawConstructionGraphicElements;
      set => _drawConstructionGraphicElements = value;
    }
    public bool UseTemporarySolvarixGraphic
    {
      get => _useTemporarySolvarixGraphic;
      set => _useTemporarySolvarixGraphic = value;
    }

    public int LastSavedStakeZoom
    {
      get => _lastSavedStakeZoom;
      set => _lastSavedStakeZoom = value;
    }

    public bool DrawSavedStakeoutPoints
    {
      get => _drawSavedStakeoutPoints;
      set => _drawSavedStakeoutPoints = value;
    }

    public bool RenderStakeoutText
    {
      get => _renderStakeoutText;
      set => _renderStakeoutText = value;
    }

    public bool SouthAzimuth
    {
      get => _southAzimuth;
      set => _southAzimuth = value;
    }


    public Dictionary<int, GNSSCursor> GNSSCursors 
    {
      get => _gnssCursors;
    }

    /// <summary>
    /// While StakeoutActivated is true, an assignment equal to aeq is ignored and the field keeps
    /// its value.
    /// </summary>
    public bool focus1IsActive
    {
      get => _focus1IsActive;
      set
      {
        if (StakeoutActivated && value == aeq)
          return;

        _focus1IsActive = value;
      }
    }

    public bool IsInVeKosNrw
    {
      get => _isInVeKosNrw;
      set => _isInVeKosNrw = value;
    }

    /// <summary>
    /// The event is passed to each non-null detector in turn: rotation, general gestures, scale,
    /// multi-touch. True is returned whatever base or the detectors report, and on Android that
    /// keeps the view receiving the rest of the gesture.
    /// </summary>
    public override bool OnTouchEvent(MotionEvent e)
    {
      bool handled = base.OnTouchEvent(e);
      if (_rotationGestureDetector != null)
      {
        bool value = _rotationGestureDetector.onTouchEvent(e);
      }

      if (_gestureDetector != null)
      {
        _gestureDetector.OnTouchEvent(e);
      }

      if (_scaleGestureDetector != null)
      {
        _scaleGestureDetector.OnTouchEvent(e);
      }

      if (_multiTouchGestureDetector != null)
      {
        _multiTouchGestureDetector.OnTouchEvent(e);
      }

      return true;
    }

    /// <summary>
    /// The pinch result is turned into a target zoom level, and ZoomIn or ZoomOut is called once
    /// per level of difference from Zoom. Only the call marked lastLoop gets true. Example: Zoom 10
    /// and target 13 give zoomJump 3, then ZoomIn(false), ZoomIn(false), ZoomIn(true).
    /// </summary>
    public void OnScaleEnd()
    {
      int targetZoom = LatitudeToZoomLevel(ElevProjection);
      // Only start a zoom if the target zoom changed, to filter out natural fluctuations of the fingers while touching the screen
      if (targetZoom == LastUsedZoomBeforeScale)
        return;

      int zoomJump = Math.Abs(Zoom - targetZoom);

      // A smaller ElevProjection than the scale last set means the fingers spread, so this branch
      // zooms in.
      if (ElevProjection < _lastSetZoomScale)
      {
        for (int i = 0; i < zoomJump; i++)
        {
          bool lastLoop = (i == (zoomJump - 1));
          // At MaxTileZoom - 1 the call is flagged as last, because the next step reaches the top
          // tile level.
          if (Zoom == MaxTileZoom - 1)
          {
            lastLoop = true;
          }

          ZoomIn(lastLoop);
        }
      }
      else
      {
        // The zoom-out floor is level 4, or 5 with SmoothZoom. With SmoothZoom, a call made at
        // Zoom 6 is flagged last, and the loop stops once Zoom is 5 or lower.
        int minZoomForZoomOut = 4;
        if (SmoothZoom)
          minZoomForZoomOut = minZoomForZoomOut + 1;
        for (int j = 0; j < zoomJump; j++)
        {
          if (Zoom <= minZoomForZoomOut)
          {
            // Stops the loop once the minimum zoom-out level is reached.
            break;
          }

          bool lastLoop = (j == (zoomJump - 1));
          if (Zoom == MinTileZoom + 1 || Zoom == minZoomForZoomOut + 1)
          {
            lastLoop = true;
          }

          ZoomOut(lastLoop);
        }
      }
    }

    /// <summary>
    /// Graphics modes are tried from highest to lowest quality, and the first one for which
    /// base.CreateFrameBuffer succeeds returns. Each failure is reported through
    /// RaiseOnMapViewError and the diagnostics before the next attempt. The first mode asks for
    /// 32-bit colour, 24-bit depth, 8-bit stencil and 4 samples.
    /// </summary>
    protected override void CreateFrameBuffer()
    {
      ContextRenderingApi = GLVersion.ES3;
      try
      {
        _mapDiagnostics.MapDiagnostics("TexturedGraphic", "Loading with high quality settings and antialiasing (4x MSAA)");
        GraphicsMode = new GraphicsMode(new ColorFormat(32), 24, 8, 4);
        base.CreateFrameBuffer();
        return;
      }
      catch (Exception exception)
      {
        RaiseOnMapViewError(exception, -1);
        _mapDiagnostics.MapDiagnostics(exception, "TexturedGraphic");
      }

      try
      {
        _mapDiagnostics.MapDiagnostics("TexturedGraphic", "Loading with high quality settings");
        GraphicsMode = new GraphicsMode(new ColorFormat(32), 24, 0, 0);
        base.CreateFrameBuffer();
        return;
      }
      catch (Exception exception)
      {
        RaiseOnMapViewError(exception, -1);
        _mapDiagnostics.MapDiagnostics(exception, "TexturedGraphic");
      }

      // GraphicsMode is not reassigned here, so this attempt reuses the 24-bit depth, no-stencil
      // mode left by the previous attempt.
      try
      {
        _mapDiagnostics.MapDiagnostics("TexturedGraphic", "Loading with default settings");
        base.CreateFrameBuffer();
        return;
      }
      catch (Exception exception)
      {
        RaiseOnMapViewError(exception, -1);
        _mapDiagnostics.MapDiagnostics(exception, "TexturedGraphic");
      }

      try
      {
        _mapDiagnostics.MapDiagnostics("TexturedGraphic", "Loading with custom Android settings (low mode)");
        // This is a 16-bit colour mode with no depth, stencil or multisampling.
        GraphicsMode = new AndroidGraphicsMode(new ColorFormat(16), 0, 0, 0, 0, false);
        base.CreateFrameBuffer();
        return;
      }
      catch (Exception exception)
      {
        RaiseOnMapViewError(exception, -1);
        _mapDiagnostics.MapDiagnostics(exception, "TexturedGraphic: ");
      }

      try
      {
        _mapDiagnostics.MapDiagnostics("TexturedGraphic", "Loading with no Android settings");
        GraphicsMode = new AndroidGraphicsMode(new ColorFormat(0), 4, 0, 0, 0, false);
        base.CreateFrameBuffer();
        return;
      }
      catch (Exception exception)
      {
        RaiseOnMapViewError(exception, -1);
        _mapDiagnostics.MapDiagnostics(exception, "TexturedGraphic");
      }

      // Reached only when all five attempts threw.
      _mapDiagnostics.MapDiagnostics("Can't load egl, aborting");
      throw new Exception("Can't load egl, aborting");
    }


    protected override void OnContextLost(EventArgs e)
    {
      base.OnContextLost(e);
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // When _showMapViewAgain or _usedInclinometer is set, only the saved settings are restored, and only if _mapSettingsChanged asks for it. The event raise and
      // size setup are skipped.
      if (_showMapViewAgain == true || _usedInclinometer == true)
      {
        if (_mapSettingsChanged == true)
        {
          RestoreGeneralMapConfigValues();
          _mapSettingsChanged = false;
        }

        return;
      }

      // Full first-load path: saved settings are restored, then subscribers are asked through the
      // event to supply WMS configuration.
      RestoreGeneralMapConfigValues();

      _onGetWMSConfigParameters?.Invoke(this, new EventArgs());

      // The programs are built only when both Width and Height are zero, for example after
      // ResetMapViewSize.
      if (Width != 0
          || Height != 0)
      {
        return;
      }

      CreateProgram();
      CreateProgramObject();
    }

    /// <summary>
    /// The legend redraw, projection recalculation and complete map redraw run only when a positive
    /// button offset was set through SetButtonHeightOffSet. Backgrounds are reloaded only in
    /// landscape, where Width exceeds Height.
    /// </summary>
    private void RefreshAfterResize()
    {
      if (_buttonHeightOffset > 0)
      {
        DrawLegends();
        ij = false;
        _recalculateProjection = true;
        RedrawMap(RedrawMapMode.Complete);
      }

      if (Width > Height)
        ReloadMapBackgrounds(false, false);
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);

      // With the render loop running and none of aal, _showMapViewAgain or _usedInclinometer set,
      // a resize needs only the light refresh.
      if (_renderLoopStarted == true && aal == false && _showMapViewAgain == false && _usedInclinometer == false)
      {
        RefreshAfterResize();
        return;
      }
      // Unlike the branch above, execution continues after this refresh into the checks below.
      if (OrientationChangedBeforeResume == true)
      {
        OrientationChangedBeforeResume = false;
        RefreshAfterResize();
      }
      // _showMapViewAgain and _usedInclinometer are cleared one at a time, _showMapViewAgain first, so a pending _usedInclinometer is handled on the next
      // resize.
      if (_showMapViewAgain == true || _usedInclinometer == true)
      {
        // Resuming path: the context is made current and pending mode changes are applied.
        // Buffers, textures and projection are not rebuilt here, only vertex attribute binding and
        // a new frame are requested.
        MakeCurrent();
        if (jw == true)
        {
          SolvarixModeFlip(SolvarixRenderType.LegendText);
          ReloadMapBackgrounds(jw, false);
          jw = false;
        }
        if (jv == true)
        {
          ConstructionModeFlip();
        }
        _bindVertexAttributes = true;
        Render = true;
        if (_showMapViewAgain == true)
          _showMapViewAgain = false;
        else if (_usedInclinometer == true)
          _usedInclinometer = false;
        return;
      }

      if (jw == true)
        jw = false;
      // Texture id arrays are created only while null, and node bitmaps only when the list exists
      // but is empty, so repeated full resizes keep what is already loaded. A null _nodeTextures
      // skips bitmap creation.
      if (_tileTextureIds == null)
        InitializeScreenTextedGraphicArray(out _tileTextureIds);
      if (_imageTextureIds == null)
        InitializeScreenTexturedGraphicArray(out _imageTextureIds);
      if (_nodeTextures != null && _nodeTextures.Count == 0)
        InitGraphicBitmaps(Bitmap.Config.Argb8888);
      InitializeBuffers();

      // Zoom moves to fit the project's bounding box only when the difference exceeds one level.
      // Current 12 with box zoom 14 becomes 14, box zoom 13 keeps 12, and a box zoom of 0 or below
      // is ignored.
      if (_loadProject == true && _geoBoundingBox.Valid == true)
      {
        int currentZoom = Zoom;
        int boundingBoxZoom = CalculateZoomLevel(_geoBoundingBox);
        if (boundingBoxZoom > 0 && Math.Abs(currentZoom - boundingBoxZoom) > 1)
          Zoom = boundingBoxZoom;
      }

      InitializeProjectionMatrix();
      InitCenter(Center, false);
      // The projection position takes easting as LonProjection and northing as LatProjection from
      // the Mercator centre set by InitCenter.
      LonProjection = (float)_centerMercator.easting;
      LatProjection = (float)_centerMercator.northing;

      // When Zoom has no entry in _zoomLevelScales, the scale is taken from _maxZoomLevel if Zoom is above MaxTileZoom,
      // otherwise from _minZoomLevel.
      if (_zoomLevelScales.ContainsKey(Zoom))
        ElevProjection = _lastSetZoomScale = _zoomLevelScales[Zoom];
      else if (Zoom > MaxTileZoom)
        ElevProjection = _lastSetZoomScale = _zoomLevelScales[_maxZoomLevel];
      else
        ElevProjection = _lastSetZoomScale = _zoomLevelScales[_minZoomLevel];

      // The GL viewport covers the whole view, and any GL error is checked straight afterwards.
      GL.Viewport(0, 0, Width, Height);
      CheckMapGLError();
      try
      {
        // Releases the current context before a second context is created that shares it. Failure
        // leaves _androidGraphicsContext null, and MakeCurrent then reclaims the main context.
        GraphicsContext.MakeCurrent(null);
        _androidGraphicsContext = new AndroidGraphicsContext(GraphicsMode, WindowInfo, GraphicsContext, ContextRenderingApi, GraphicsContextFlags.Embedded);
      }
      catch
      {
        _androidGraphicsContext = null;
      }
      MakeCurrent();

      // These run last because they rely on the buffers, projection, zoom scale and contexts set
      // up above. They request attribute binding and a map-scale update, then start tile loading
      // and continuous rendering.
      _bindVertexAttributes = true;
      _startUpdateMapScale = true;
      StartLoadTilesThreading(true, false);
      StartRenderingContinuously();
    }

    /// <summary>
    /// Zeroing both dimensions makes the next OnLoad pass its size check and build the GL programs.
    /// </summary>
    public void ResetMapViewSize()
    {
      Width = 0;
      Height = 0;
    }

    /// <summary>
    /// The status bar height is stored as the button offset. RefreshAfterResize redraws only while
    /// this value is positive.
    /// </summary>
    public void SetButtonHeightOffSet(int currentStatusBarHeight)
    {
      _buttonHeightOffset = currentStatusBarHeight;
    }

    public void SetStatusBarOffset(int currentStatusBarOffset)
    {
      // Without a helper the call does nothing. Otherwise the new status bar height is stored
      // before the compass values are refreshed, so the refresh sees it.
      if (_mapViewHelper is not null)
      {
        _mapViewHelper.StatusBarHeight = currentStatusBarOffset;
        _mapViewHelper.RefreshCompassValues(_context);
      }
    }
  }
}
