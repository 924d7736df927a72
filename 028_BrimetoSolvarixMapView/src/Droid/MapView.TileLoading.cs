/*
 * Decides which map tiles around the screen centre to request, and hands them to a single
 * background loader thread through the shared _tileDownloadQueue. It also converts tile
 * coordinates to screen pixels and culls tiles that fall outside the view. ProcessScreenView gets
 * the tile range from CalculateTutalNoOFRows and passes each unloaded tile to LoadTileInThread.
 * ProcessBackPercent rescales the stored centres when the tile level changes. Reads and writes of
 * _screenCenter happen under a lock on _ScreenCenter.
 */
using System;
using System.Threading;
using Brimeto.Solvarix.MapView.Core;

namespace Brimeto.Solvarix.MapView.Droid
{
	public partial class MapView : OpenTK.Platform.Android.AndroidGameView, Brimeto.Solvarix.MapView.Droid.Interface.IMapView
	{
		/// <summary>
		/// Empties the download queue under its lock, then runs and removes pending GL actions in
		/// queue order. It returns early if the download queue is null.
		/// </summary>
		private void ProcessActionQueue()
		{
			hp = 0;
			if (_tileDownloadQueue == null)
			{
				return;
			}

			lock (_tileDownloadQueue)
			{
				for (int i = 0; i < _tileDownloadQueue.Count; i++)
				{
					_tileDownloadQueue.Dequeue();
				}

				_tileDownloadQueue.Clear();
			}

			if (_pendingGlActions.Count == 0)
			{
				return;
			}

			// Count is rechecked on each pass, so an action queued by another action also runs
			// before the loop ends.
			while (_pendingGlActions.Count > 0)
			{
				_pendingGlActions.Dequeue().Invoke();
			}

			_pendingGlActions.Clear();
		}

		/// <summary>
		/// When TileZoomLevel differs from agf, scales both stored centres by one power of two per
		/// level of levelShift. It does nothing while jw is false.
		/// </summary>
		private void ProcessBackPercent()
		{
			if (!jw)
			{
				return;
			}

			if (TileZoomLevel == agf)
			{
				return;
			}

			// If Zoom is above _maxTileZoom and agf differs from it, the shift is _maxTileZoom -
			// agf. Otherwise, if Zoom is above agf and agf differs from _maxTileZoom, it is
			// TileZoomLevel - agf. In any other case the shift stays 0. Example: _maxTileZoom 18,
			// agf 16, Zoom 19 gives 2, so the centre is multiplied by 4.
			int levelShift = 0;
			if (Zoom > _maxTileZoom && agf < _maxTileZoom)
			{
				levelShift = _maxTileZoom - agf;
			}
			else if (Zoom > _maxTileZoom && _maxTileZoom < agf)
			{
				levelShift = _maxTileZoom - agf;
			}
			else if (Zoom > agf && _maxTileZoom < agf)
			{
				levelShift = TileZoomLevel - agf;
			}
			else if (Zoom > agf && _maxTileZoom > agf)
			{
				levelShift = TileZoomLevel - agf;
			}
			else if (Zoom >= _maxTileZoom && _maxTileZoom > agf)
			{
				levelShift = TileZoomLevel - agf;
			}

			int pass = 0;
			// Each pass doubles (levelShift > 0) or halves the centre; levelShift = -3 divides it by 8.
			while (pass < Math.Abs(levelShift))
			{
				lock (_ScreenCenter)
				{
					if (levelShift > 0)
					{
						_screenCenter.X *= 2.0;
						_centerOsmSpace.X *= 2.0;
						_screenCenter.Y *= 2.0;
						_centerOsmSpace.Y *= 2.0;
					}
					else
					{
						_screenCenter.X /= 2.0;
						_screenCenter.Y /= 2.0;
						_centerOsmSpace.X /= 2.0;
						_centerOsmSpace.Y /= 2.0;
					}

					Coordinate center = Center;
					Center = new Coordinate(center.Latitude, center.Longitude, center.Elevation);
				}
				pass++;
			}
		}

		/// <summary>
		/// Requests every tile in the visible range at TileZoomLevel that IsGraphicObjectLoaded
		/// reports as not loaded.
		/// </summary>
		private void ProcessScreenView()
		{
			if (_hasNoMapProvider)
			{
				return;
			}

			if (_tileTextureIds == null)
			{
				return;
			}

			int numberOfIterations = _screenTileCount;
			int numberOfVertices = _tileTextureIds.Length - 2;
			// When _screenTileCount exceeds the vertex count of _tileTextureIds, loading is handed to the threaded loader
			// and no tile range is scanned here.
			if (numberOfIterations > numberOfVertices)
			{
				_reuseTileTextures = true;
				clearLineTexVBO(false, false);
				StartLoadTilesThreading(false, false);
				return;
			}

			if (Width <= 0 || Height <= 0)
			{
				return;
			}

			bool hasRange = CalculateTutalNoOFRows(out int startX, out int startY, out int endX, out int endY);
			if (_hasNoMapProvider || !hasRange || TileZoomLevel > MaxTileZoom)
			{
				return;
			}

			bool stopLoading = false;
			for (int x = startX; x <= endX; x++)
			{
				if (stopLoading)
				{
					return;
				}

				for (int y = startY; y <= endY; y++)
				{
					Descriptor descriptor = new Descriptor(x, y, TileZoomLevel);
					// Once RenderingStopped is seen, both queues are flushed and both loops end.
					if (RenderingStopped)
					{
						ProcessActionQueue();
						stopLoading = true;
					}

					if (stopLoading)
					{
						break;
					}

					if (!IsGraphicObjectLoaded(descriptor.ToString()) && TileZoomLevel <= MaxTileZoom)
					{
						LoadTileInThread(descriptor);
					}
				}
			}
		}

		/// <summary>
		/// Result is the scaled tile coordinate minus the centre, plus half the view size. Example:
		/// scale 1, tileX 10 gives 2560; with centre X 2500 and width 800 this is 60 + 400 = 460.
		/// </summary>
		private System.Drawing.Point GetScreenPosition(double tileX, double tileY, int tileZoom)
		{
			double centerX = 0;
			double centerY = 0;
			// Scales a tile coordinate at zoom tileZoom to 256-pixel units at the current zoom;
			// one level coarser doubles it.
			double scale = Math.Pow(2.0, TileZoomLevel - tileZoom);
			tileX = tileX * scale * 256.0;
			tileY = tileY * scale * 256.0;
			if (_ScreenCenter == null)
			{
				return System.Drawing.Point.Empty;
			}
			// Monitor.Exit runs only when Enter actually took the lock.
			object lockObject = _ScreenCenter;
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(lockObject, ref lockTaken);
				centerX = _screenCenter.X;
				centerY = _screenCenter.Y;
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(lockObject);
				}

			}
			return new System.Drawing.Point((int)(tileX - centerX) + this.Width / 2, (int)(tileY - centerY) + this.Height / 2);
		}

		/// <summary>
		/// Adds the tile to the shared queue under its lock, then runs ProcessTileQueue on a new
		/// thread if none is set.
		/// </summary>
		private void LoadTileInThread(Descriptor item)
		{
			lock (_tileDownloadQueue)
			{
				// Skips tiles already queued, and starts at most one loader thread while _tileLoaderThread is
				// set.
				if (_tileDownloadQueue.Contains(item))
				{
					return;
				}
				_tileDownloadQueue.Enqueue(item);
			}

			if (_tileLoaderThread != null)
			{
				return;
			}

			// A background thread does not keep the process alive.
			_tileLoaderThread = new Thread(ProcessTileQueue)
			{
				Priority = System.Threading.ThreadPriority.Highest,
				IsBackground = true
			};

			_tileLoaderThread.Start();
		}

		/// <summary>
		/// Builds an inclusive range of tile indices that covers the view plus a margin. Example:
		/// centre (2560, 2560) on an 800x600 view gives margins 8 and 4, so x runs 0 to 19 and y
		/// runs 4 to 15.
		/// </summary>
		private bool CalculateTutalNoOFRows(out int initialX, out int startY, out int endX, out int endY)
		{
			initialX = 0;
			startY = 0;
			endX = 0;
			endY = 0;
			if (_ScreenCenter == null)
			{
				return false;
			}

			if (Width <= 0 || Height <= 0)
			{
				return false;
			}

			int marginX = 2;
			int marginY = 2;
			if (Width > Height)
			{
				marginX += 6;
				marginY += 2;
			}
			object lockObject = _ScreenCenter;
			bool lockTaken = false;
			double centerTileX;
			double centerTileY;
			try
			{
				System.Threading.Monitor.Enter(lockObject, ref lockTaken);
				centerTileX = _screenCenter.X / 256.0;
				centerTileY = _screenCenter.Y / 256.0;
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(lockObject);
				}

			}
			initialX = (int)Math.Floor(centerTileX - (double)Width / 2.0 / 256.0) - marginX;
			startY = (int)Math.Floor(centerTileY - (double)Height / 2.0 / 256.0) - marginY;
			endX = (int)Math.Floor(centerTileX + (double)Width / 2.0 / 256.0) + marginX;
			endY = (int)Math.Floor(centerTileY + (double)Height / 2.0 / 256.0) + marginY;
			return true;
		}

		/// <summary>
		/// Tests whether a tile's screen rectangle comes within a slack band around the view. The
		/// result is false for a null descriptor or an empty corner position.
		/// </summary>
		private bool ShouldTileRender(Descriptor descriptor)
		{
			if (descriptor == null)
			{
				return false;
			}

			System.Drawing.Point topLeft = GetScreenPosition(descriptor.X, descriptor.Y, descriptor.Zoom);
			System.Drawing.Point bottomRight = GetScreenPosition(descriptor.X + 1, descriptor.Y + 1, descriptor.Zoom);
			if (topLeft.IsEmpty || bottomRight.IsEmpty)
			{
				return false;
			}

			// For a landscape view the slack comes from the view size instead. Example: 1600x900
			// gives slackX 800 and slackY 450.
			int slackX = 128;
			int slackY = 128;
			if (Width > Height)
			{
				slackX = (Width >= 1500) ? (Width / 2) : Width;
				slackY = (Height < 900) ? Height : (Height / 2);
			}

			// When the map is rotated, the slack doubles and the tile is kept if any of its four
			// rotated corners lies inside the enlarged rectangle.
			if (RotationAngle != 0f)
			{
				slackX *= 2;
				slackY *= 2;
				RotatePoint(topLeft.X, topLeft.Y, RotationAngle, out int x5, out int y5);
				RotatePoint(bottomRight.X, bottomRight.Y, RotationAngle, out int x6, out int y6);
				RotatePoint(topLeft.X, bottomRight.Y, RotationAngle, out int x3, out int y3);
				RotatePoint(bottomRight.X, topLeft.Y, RotationAngle, out int x4, out int y4);
				Android.Graphics.Rect rect = new Android.Graphics.Rect(-slackX, -slackY, Width + slackX, Height + slackY);
				return rect.Contains(x5, y5) || rect.Contains(x6, y6) || rect.Contains(x3, y3) || rect.Contains(x4, y4);
			}

			// Without rotation this is an overlap test between the tile and the view widened by
			// the slack.
			return topLeft.X < Width + slackX && bottomRight.X >= -slackX && topLeft.Y < Height + slackY && bottomRight.Y >= -slackY;
		}
	}
}
