/*
 * Holds the map view's public state and frees its OpenGL buffer and vertex-array objects. The
 * camera setters for rotation, longitude, latitude, elevation, scale and smooth zoom mode all set
 * ReCalulateProjection to true, and that setter in turn sets Render to true, so any camera change
 * queues both a projection rebuild and a redraw. Center converts between geographic coordinates
 * and a world position computed at the current Zoom, which is read and written under _zoomLock.
 * The four delete methods share one pattern: unbind, delete the names, wait for the GPU, then null
 * the array.
 */
using System; 
using System.Drawing.Imaging; 
using System.Xml.Linq; 
using OpenTK.Graphics.ES30; 
using OpenTK.Platform.Android; 
using Android; 
using Android.App; 
using Android.OS; 
using Android.Graphics; 
using Android.Views; 
using Android.Widget; 

using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.MapView.Core;

namespace Brimeto.Solvarix.MapView.Droid
{ 
	public partial class MapView : AndroidGameView, Brimeto.Solvarix.MapView.Droid.Interface.IMapView 
	{ 

		#region Smooth Zoom

		/// <summary>
		/// Storing a new mode goes through ReCalulateProjection, so it also sets Render, even when
		/// the value has not changed.
		/// </summary>
		public SmoothZoomMode SmoothZoomMode
		{
			get{ return _currentSmoothZoomMode; }
			set 
			{ 
				ReCalulateProjection = true;
				_currentSmoothZoomMode = value;
			}
		}

		public double StoreLastRasterResolution
		{
			get{ return _lastRasterResolution; }
			set{ _lastRasterResolution = value; }
		}

		/// <summary>
		/// Write-only: each assignment stores the value in acd and sets jv to true, whether or not
		/// the value differs from before.
		/// </summary>
		public bool RasterBackgroundSelected{ set { acd = value; jv = true;}}

		#endregion 

		/// <summary>
		/// Deletes the buffer names in afq and the vertex-array names in afr as two independent
		/// steps, so one array can be freed while the other is null or empty.
		/// </summary>
		private void DeleteBusy() 
		{ 
			if (afq != null && afq.Length != 0) 
			{ 
				// Both buffer targets are unbound first so that neither binding is left pointing
				// at a name deleted on the next line.
				GL.BindBuffer(BufferTarget.ArrayBuffer, 0); 
				CheckMapGLError();
				GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0); 
				CheckMapGLError();
				GL.DeleteBuffers(afq.Length, afq); 
				CheckMapGLError();
				GL.Flush();
				// GL.Finish blocks until every GL command issued so far has completed, so the
				// deletions are done on the GPU before the method goes on.
				GL.Finish();
				CheckMapGLError();
				// Nulling the array makes a second call skip this block instead of deleting the
				// same names again.
				afq = null;
			} 
			if (afr != null && afr.Length != 0)
			{
				GL.BindVertexArray (0);
				CheckMapGLError();
				GL.DeleteVertexArrays(afr.Length, afr); 
				CheckMapGLError();
				GL.Flush();
				GL.Finish();
				CheckMapGLError();
				afr = null;
			}
		} 

		/// <summary>
		/// Same unbind, delete, finish and null sequence as DeleteBusy, applied to the line buffers
		/// and their vertex arrays.
		/// </summary>
		private void Delete()
		{ 
			if (_graphicLineBuffers != null && _graphicLineBuffers.Length != 0) 
			{ 
				GL.BindBuffer(BufferTarget.ArrayBuffer, 0); 
				CheckMapGLError();
				GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0); 
				CheckMapGLError();
				GL.DeleteBuffers(_graphicLineBuffers.Length, _graphicLineBuffers); 
				CheckMapGLError();
				GL.Flush();
				GL.Finish();
				CheckMapGLError();
				_graphicLineBuffers = null;
			} 
			if (_graphicLineVaos != null && _graphicLineVaos.Length != 0)
			{
				GL.BindVertexArray (0);
				CheckMapGLError();
				GL.DeleteVertexArrays(_graphicLineVaos.Length, _graphicLineVaos); 
				CheckMapGLError();
				GL.Flush();
				GL.Finish();
				CheckMapGLError();
				_graphicLineVaos = null;
			}
		} 

		/// <summary>
		/// Same sequence as DeleteBusy, applied to the text and stream buffers and the text vertex
		/// arrays.
		/// </summary>
		private void Delete2()
		{ 
			if (_textAndStreamBuffers != null && _textAndStreamBuffers.Length != 0) 
			{ 
				GL.BindBuffer(BufferTarget.ArrayBuffer, 0); 
				CheckMapGLError();
				GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0); 
				CheckMapGLError();
				GL.DeleteBuffers(_textAndStreamBuffers.Length, _textAndStreamBuffers); 
				CheckMapGLError();
				GL.Flush();
				GL.Finish();
				CheckMapGLError();
				_textAndStreamBuffers = null;
			} 
			if (_textVaos != null && _textVaos.Length != 0)
			{
				GL.BindVertexArray (0);
				CheckMapGLError();
				GL.DeleteVertexArrays(_textVaos.Length, _textVaos); 
				CheckMapGLError();
				GL.Flush();
				GL.Finish();
				CheckMapGLError();
				_textVaos = null;
			}
		} 

		/// <summary>
		/// Same sequence as DeleteBusy, applied to jq as buffer names and jr as vertex-array names.
		/// </summary>
		private void DeleteSelection() 
		{ 
			if (jq != null && jq.Length != 0) 
			{ 
				GL.BindBuffer(BufferTarget.ArrayBuffer, 0); 
				CheckMapGLError();
				GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0); 
				CheckMapGLError();
				GL.DeleteBuffers(jq.Length, jq); 
				CheckMapGLError();
				GL.Flush();
				GL.Finish();
				CheckMapGLError();
				jq = null;
			} 
			if (jr != null && jr.Length != 0)
			{
				GL.BindVertexArray (0);
				CheckMapGLError();
				GL.DeleteVertexArrays(jr.Length, jr); 
				CheckMapGLError();
				GL.Flush();
				GL.Finish();
				CheckMapGLError();
				jr = null;
			}
		} 

		#region properties 
		
		/// <summary>
		/// StartHighlightingGraphics and Render store their values with no side effects. Render is
		/// also raised by the ReCalulateProjection setter.
		/// </summary>
		public bool StartHighlightingGraphics
		{
			set{_startHighlightingGraphics = value;}
			get{return _startHighlightingGraphics;}
		}

		public bool Render
		{
			get{return _render;}
			set{_render = value;}
		}

		/// <summary>
		/// Setting true also sets Render to true. Setting false clears only the projection flag and
		/// leaves Render as it was.
		/// </summary>
		public bool ReCalulateProjection
		{
			get{ return _recalculateProjection; } 
			set
			{
				_recalculateProjection = value; 
				if (value) 
				{
					this.Render = true;
				}
			}
		}

		/// <summary>
		/// The rotation, longitude, latitude and elevation setters raise the projection flag first
		/// and store the value after it.
		/// </summary>
		public float RotationAngle
		{
			get { return _rotationAngle; }
			set 
			{ 
				this.ReCalulateProjection = true;
				this._rotationAngle = value; 
			}
		}

		public float LonProjection
		{
			get { return this._lonProjection; }
			set
			{
				this.ReCalulateProjection = true;
				this._lonProjection = value;
			}
		}

		public float LatProjection
		{
			get { return this._latProjection; }
			set
			{
				this.ReCalulateProjection = true;
				this._latProjection = value;
			}
		}

		public float ElevProjection
		{
			// The elevation has no field of its own. It reads and writes the Z component of
			// _cameraTarget.
			get { return this._cameraTarget.Z; }
			set
			{
				this.ReCalulateProjection = true;
				this._cameraTarget.Z = value;
			}
		}

		/// <summary> 
		/// store the used factor of scale 
		/// </summary> 
		public float Scale
		{
			get { return _scale; }
			set
			{
				ReCalulateProjection = true;
				Render = true;
				_scale = value;
			}
		}
		/// <summary> 
		/// the current position (camera) 
		/// </summary> 

		public Coordinate Center
		{
			// Built from _centerOsmSpace rather than from _center. Each axis is divided by 256 to
			// get tile units and then converted at the current Zoom. For example, an X of 512
			// gives tile X 2.0.
			get { return new Coordinate(Descriptor.TileYToLatitude(this.TileZoomLevel, this._centerOsmSpace.Y / 256.0), Descriptor.TileXToLongitude(this.TileZoomLevel, this._centerOsmSpace.X / 256.0)); }
			set
			{ 
				// Invalid coordinates and values equal to the stored center return early. In that
				// case the world position, the screen center and the plane coordinate all stay
				// unchanged.
				if(!value.IsValid())
					return; 

				if (_center != null)
				{
					if (_center.Equals(value))
						return;
				}
				_center = value;

				// The longitude and latitude become tile X and Y at TileZoomLevel and are then
				// mapped to world space. This position is tied to the zoom in effect at this
				// moment.
				this._centerOsmSpace = Descriptor.ToWorld(Descriptor.LongitudeToTileX(this.TileZoomLevel, _center.Longitude), Descriptor.LatitudeToTileY(this.TileZoomLevel, _center.Latitude), TileZoomLevel, this.TileZoomLevel); 
				// The screen center holds the world position rounded to whole units. For example,
				// 100.6 becomes 101.
				_screenCenter.X = Math.Round(this._centerOsmSpace.X);
				this._screenCenter.Y = Math.Round(this._centerOsmSpace.Y);
				_centerMercator = this.ConvertToPlaneCoordinate(_center);
			}
		}

		public int LastUsedZoomBeforeScale
		{
			get{return this._lastUsedZoomBeforeScale;}
			set{this._lastUsedZoomBeforeScale = value;}
		}

		public int TileZoomLevel { get { return this.Zoom; } }
		/// <summary>
		/// Returns _maxZoomLevel unchanged. MaxSnapZoomLevel, declared next, is two below it, so a
		/// maximum of 19 gives 17.
		/// </summary>
		public int MaxZoomlevel { get { return this._maxZoomLevel;}}

		//just look a little bit to the past - don't use the last steps
		public int MaxSnapZoomLevel { get { return this.MaxZoomlevel -2 ;}}

		#region Zoom level  
		/// <summary>
		/// Both accessors take _zoomLock. Setting the current value again returns before anything
		/// is written.
		/// </summary>
		public int Zoom 
		{ 
			get 
			{ 
				lock (_zoomLock) 
				{ 
					return _zoom; 
				} 
			} 
			set 
			{ 
				lock (_zoomLock) 
				{ 
					if (_zoom == value) 
						return;

					_zoom = value; 
					// agk always tracks 16 minus the zoom, for example zoom 12 gives 4 and zoom 18
					// gives -2. It is updated under the same lock as _zoom.
					this.agk = 16 - _zoom; 
				} 
			} 
		} 
		#endregion 

		public int MinTileZoom { get { return this._minTileZoom; } }
		public int MaxTileZoom { get { return this._maxTileZoom; } }



		//this flag switch true during loading the project the first time 
		public bool InitialLoading
		{
			get { return _initialLoading; }
			set { _initialLoading = value; }
		}

		//on first using tvi3dmap need some time for setup graphics card 
		public bool ExchangeTileGPU
		{
			get { return _exchangeTileGPU; }
			set { _exchangeTileGPU = value; }
		}

		//on first using tvi3dmap need some time for setup graphics card 
		public bool FillNodeGPU
		{
			get { return _fillNodeGPU; }
			set { _fillNodeGPU = value; }
		}

		//on first using tvi3dmap need some time for setup graphics card 
		public bool FillGraphicGPU
		{
			get { return _fillGraphicGPU; }
			set { _fillGraphicGPU = value; }
		}

		//on first using tvi3dmap need some time for setup graphics card 
		public bool FillOverlayGraphicGPU
		{
			get { return _fillOverlayGraphicGPU; }
			set { _fillOverlayGraphicGPU = value; }
		}

		//on first using tvi3dmap need some time for setup graphics card 
		public bool FillPointGraphicGPU
		{
			get { return _fillPointGraphicGPU; }
			set { _fillPointGraphicGPU = value; }
		}


		//on first using tvi3dmap need some time for setup graphics card 
		public bool FillTextGraphicGPU
		{
			get { return _fillTextGraphicGPU; }
			set { _fillTextGraphicGPU = value; }
		}

		//on first using tvi3dmap need some time for setup graphics card 
		public bool FillTextGISLabelGPU
		{
			get { return _fillTextGISLabelGPU; }
			set { _fillTextGISLabelGPU = value; }
		}

		//on first using tvi3dmap need some time for setup graphics card 
		public bool FillPointWithBitmapGPU
		{
			get { return _fillPointWithBitmapGPU; }
			set { _fillPointWithBitmapGPU = value; }
		}

		public Brimeto.Solvarix.MapView.Droid.Core.Map.MapProvider CurrentLayer
		{
			get
			{
				// Each read builds a new manager and copies the provider's zoom range into _minTileZoom and
				// _maxTileZoom. MinTileZoom and MaxTileZoom only hold current values after this getter has
				// run.
				Brimeto.Solvarix.MapView.Droid.Core.Map.TileServiceManager manager = new Brimeto.Solvarix.MapView.Droid.Core.Map.TileServiceManager(); 
				Brimeto.Solvarix.MapView.Droid.Core.Map.MapProvider provider = manager.SelectedMapProvider; 
				this._minTileZoom = provider.MinZoomLevel;
				this._maxTileZoom = provider.MaxZoomLevel;
				return provider; 
			}
		}

		#region LayoutAdapt
		/// <summary>
		/// The LayoutAdapt flags only store their values. Unlike the camera properties, they do not
		/// set ReCalulateProjection or Render.
		/// </summary>
		public bool LastProjectLocationAvailable
		{
			get
			{
				return this._lastProjectLocationAvailable;
			}
			set
			{
				this._lastProjectLocationAvailable = value;
			}
		}

		public bool LoadProject
		{
			get
			{
				return this._loadProject; 
			}
			set
			{
				this._loadProject = value; 
			}
		}
		public bool CRSWasChanged
		{
			get
			{
				return this._crsWasChanged; 
			}
			set
			{
				this._crsWasChanged = value; 
			}
		}
		public bool MapSettingsChanged
		{
			get
			{
				return this._mapSettingsChanged; 
			}
			set
			{
				this._mapSettingsChanged = value;
			}
		}
		public bool ShowMapViewAgain
		{
			get
			{
				return this._showMapViewAgain; 
			}
			set
			{
				this._showMapViewAgain = value; 
			}
		}
		public bool UsedInclinometer
		{
			get
			{
				return this._usedInclinometer; 
			}
			set
			{
				this._usedInclinometer = value; 
			}
		}
		#endregion 

		
		
		#endregion 


	} 
} 
