/*
 * Handles three jobs for the map view: clearing the sprite and text buffer slots of a node,
 * storing and drawing snapped points, and driving stakeout centring and smooth zoom. Snapped
 * points build up in _snappedPoints. SetSnappedPoints and ClearSnappedPoints wipe the temporary
 * node marker layer, and CheckGraphicsState later redraws red circles from the stored points.
 * Stakeout zoom works through shared fields. SetCurrentZoomStakeout or ZoomStakeLast set
 * _stakeZoomStart and _stakeZoomTarget and switch SmoothZoomMode to StakeOut, while
 * _lastStakeDistance suppresses repeated requests. RedrawMap dispatches on a mode and always ends
 * by setting Render.
 */
using System;
using Brimeto.Solvarix.MapView.Rendering;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Android.Content;
using Android.Util;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : AndroidGameView, IMapView
    {
        /// <summary>
        /// Clears the sprite entries of a node object and of its texts
        /// </summary>
        private void RenderMultiColorVBOBitmapObject(SolvarixRenderType renderType, VBONodeObject tmpVBONodeObject)
        {
            // A ListIndex of -1 is treated as having no sprite slot, so the method returns before
            // touching the node's text slots as well.
            if (tmpVBONodeObject.ListIndex == -1) return;

            // Only SolvarixNodes is handled; any other render type leaves every buffer untouched.
            switch (renderType)
            {
                case SolvarixRenderType.SolvarixNodes:
                    BitmapType bitmapType = (BitmapType)tmpVBONodeObject.Nodetype;
                    float[] SpriteCoordinatesBuffer;
                    float[] SpriteTexCoordinatesBuffer;
                    uint[] SpriteTextureIndex;
                    GettingMappedBufferInformation(bitmapType, out SpriteCoordinatesBuffer, out SpriteTexCoordinatesBuffer, out SpriteTextureIndex);
                    // If any mapped buffer comes back null, only the sprite clearing is skipped;
                    // the node's texts below are still cleared.
                    if (SpriteCoordinatesBuffer != null && SpriteTexCoordinatesBuffer != null && SpriteTextureIndex != null)
                    {
                        // Each sprite slot spans 12 coordinate floats, 8 texture-coordinate floats
                        // and 6 index entries, so ListIndex 3 clears coordinates 36–47, tex coords
                        // 24–31 and indices 18–23. Zeroing in place keeps the array layout, so
                        // other objects' offsets stay valid.
                        int sprCoordIndex = tmpVBONodeObject.ListIndex * 12;
                        int sprTextInter = tmpVBONodeObject.ListIndex * 8;
                        int spriteTextureIndex = tmpVBONodeObject.ListIndex * 6;

                        for (int i = 0; i < 12; i++)
                        {
                            SpriteCoordinatesBuffer[sprCoordIndex + i] = 0;
                        }

                        for (int i = 0; i < 8; i++)
                        {
                            SpriteTexCoordinatesBuffer[sprTextInter + i] = 0;
                        }

                        for (int i = 0; i < 6; i++)
                        {
                            SpriteTextureIndex[spriteTextureIndex + i] = 0;
                        }
                    }

                    //clear the texts of the node if they are already created
                    if (tmpVBONodeObject.NodeTextListIndex > -1 && tmpVBONodeObject.ObjectLength > 0)
                    {
                        float[] TextSpriteCoordinatesBuffer;
                        float[] TextSpriteTexCoordinatesBuffer;
                        float[] TextSpriteNormalCoordinatesBuffer;
                        float[] TextSpriteSizeBuffer;
                        uint[] TextSpriteTextureIndex;
                        GetTextBuffer(SolvarixRenderType.SolvarixNodeText, out TextSpriteCoordinatesBuffer, out TextSpriteTexCoordinatesBuffer, out TextSpriteNormalCoordinatesBuffer, out TextSpriteSizeBuffer, out TextSpriteTextureIndex);
                        // The texts fill ObjectLength consecutive slots starting at
                        // NodeTextListIndex; with index 10 and length 3, slots 10, 11 and 12 are
                        // cleared, which is coordinate floats 120–155.
                        for (int i = 0; i < tmpVBONodeObject.ObjectLength; i++)
                        {
                            int sprCoordIndex = (tmpVBONodeObject.NodeTextListIndex + i) * 12;
                            int sprTextInter = (tmpVBONodeObject.NodeTextListIndex + i) * 8;
                            int spriteTextureIndex = (tmpVBONodeObject.NodeTextListIndex + i) * 6;
                            int spriteNormalCoordinatesBuffer = (tmpVBONodeObject.NodeTextListIndex + i) * 12;

                            for (int j = 0; j < 12; j++)
                            {
                                TextSpriteCoordinatesBuffer[sprCoordIndex + j] = 0;
                            }

                            // The size buffer is addressed with the coordinate offset, so it uses
                            // the same 12-float stride.
                            for (int j = 0; j < 12; j++)
                            {
                                TextSpriteSizeBuffer[sprCoordIndex + j] = 0;
                            }

                            for (int j = 0; j < 8; j++)
                            {
                                TextSpriteTexCoordinatesBuffer[sprTextInter + j] = 0;
                            }

                            for (int j = 0; j < 6; j++)
                            {
                                TextSpriteTextureIndex[spriteTextureIndex + j] = 0;
                            }

                            // Normals are reset to -1 rather than 0, unlike every other cleared
                            // buffer.
                            for (int j = 0; j < 12; j++)
                            {
                                TextSpriteNormalCoordinatesBuffer[spriteNormalCoordinatesBuffer + j] = -1;
                            }
                        }
                    }
                    break;
            }
        }

        private void RenderGraphicElement(SolvarixRenderType rt, string solvarixID, bool newInsert = true)
        {
            Dictionary<string, VBOGraphicObject> TranspObjects = GetSolvarixGraphicElementList(rt, false);
            if (TranspObjects == null) return;
            // The lock is held for the whole scan and any removal, so code locking the same
            // dictionary cannot change it meanwhile.
            lock (TranspObjects)
            {
                foreach (VBOGraphicObject tmpVBOGO in TranspObjects.Values)
                {
                    // Entries are matched on the value's SolvarixID, while removal below uses that
                    // ID as the key.
                    if (tmpVBOGO.SolvarixID == solvarixID)
                    {
                        // An entry is removed only when generation succeeds; otherwise the scan
                        // goes on over later entries with the same ID. Breaking straight after
                        // Remove keeps the modified dictionary from being enumerated further.
                        if (GenerateSolvarixGraphicsObject(tmpVBOGO, true, newInsert))
                        {
                            if (TranspObjects.ContainsKey(solvarixID))
                                TranspObjects.Remove(solvarixID);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set Newpointlist for Snapped Points
        /// </summary>
        /// <param name="pointList">New PointList</param>
        public void SetSnappedPoints(List<Coordinate> pointList, SnapRenderMode drawMode, bool reCreatePoints = false)
        {
            _currentSnapRenderMode = drawMode;
            // Only points passing IsValid are appended; earlier snapped points are kept, so
            // repeated calls accumulate.
            _snappedPoints.AddRange(pointList.Where(d => d.IsValid()).Where(d => d != null));
            // The zoom reset depends on the unfiltered list count, so it runs even if every
            // incoming point was invalid.
            ResetLastZoomInForSnapPoints(pointList.Count);
            // Wiping the marker layer lets CheckGraphicsState redraw all circles from
            // _snappedPoints.
            ClearGraphicElements(SolvarixRenderType.TemporaryNodeMarker, false);
            _recreateSnapPoints = reCreatePoints;
        }

        public void ResetLastZoomInForSnapPoints()
        {
            // A saved factor of zero or less means there is no earlier zoom-in to undo.
            if (SaveMapZoomInFactor <= 0)
                return;
            // With Zoom 18 and a saved factor of 3, the smooth zoom runs from 18 to 15. The factor
            // is zeroed so a second call does nothing.
            _smoothZoomTo = Zoom - SaveMapZoomInFactor;
            _smoothZoomFrom = Zoom;
            SmoothZoomMode = SmoothZoomMode.SnapPoints;
            SaveMapZoomInFactor = 0;

        }
        void ResetLastZoomInForSnapPoints(int pointListCount)
        {
            if (pointListCount <= 0) return;
            ResetLastZoomInForSnapPoints();
        }

        /// <summary>
        /// Clear last added snapped points and redraw the map
        /// </summary>
        /// <returns>True if succeeded</returns>
        public bool ClearSnappedPoints()
        {
            // Returns false without touching the marker layer when no points are stored.
            if (_snappedPoints.Count <= 0)
                return false;

            _snappedPoints.Clear();

            ClearGraphicElements(SolvarixRenderType.TemporaryNodeMarker, false);

            return true;
        }

        private void DrawCircle(Coordinate newPosition, float radius)
        {
            // Passing the radius for both axes draws a circle in the temporary node marker layer,
            // coloured BrimetoRed.
            DrawEllipse(SolvarixRenderType.TemporaryNodeMarker, newPosition, radius, radius, 4f,
                            ColorHelper.GetColor(_context, Resource.Color.BrimetoRed), false, 0, -1);
        }

        /// <summary>
        /// Checks the graphics state.
        /// </summary>
        private void CheckGraphicsState()
        {
            // With no points, or during initial loading, neither _recreateSnapPoints nor Render is
            // changed.
            if (_snappedPoints.Count <= 0) return;
            if (InitialLoading) return;
            // ShowOnlyAllPoints draws every stored point; any other mode draws only the most
            // recently appended one.
            if (_currentSnapRenderMode == SnapRenderMode.ShowOnlyAllPoints)
            {
                foreach (var snappedPoint in _snappedPoints)
                {
                    DrawCircle(snappedPoint, 10f);
                }
            }
            else
            {
                DrawCircle(_snappedPoints[_snappedPoints.Count - 1], 10f);
            }

            _recreateSnapPoints = false;
            Render = true;
        }

        public void ZoomStakeLast()
        {
            // Zeroing _lastStakeDistance keeps the next SetCurrentZoomStakeout from being skipped
            // as a repeat. The zoom returns from the current ElevProjection to the value stored by
            // SaveLastStakeZoom.
            _lastStakeDistance = 0;
            StakeoutActivated = false;
            _stakeZoomStart = ElevProjection;
            _stakeZoomTarget = _savedStakeZoom;
            SmoothZoomMode = SmoothZoomMode.StakeOut;
            RedrawMap(RedrawMapMode.PrepareStakeout);
        }

        /// <summary>
        /// Set New Center in Stakeout Mode
        /// </summary>
        /// <param name="newPosition">New Position</param>
        /// <param name="withLowPass">With lowpass</param>
        public void SetNewCenterStakeout(Coordinate newPosition, bool withLowPass)
        {
            // The validity result of UpdateCenterStakeoutPoint is discarded here.
            UpdateCenterStakeoutPoint(newPosition, withLowPass);
        }

        public bool UpdateCenterStakeoutPoint(Coordinate newPosition, bool withLowPass)
        {
            // An invalid position returns false before stakeout is activated or the centre moves.
            if (!newPosition.IsValid())
                return false; // check validity first

            StakeoutActivated = true;
            PlaneCoordinate actualPointPosition;

            actualPointPosition = ConvertToPlaneCoordinate(newPosition);

            // The centre is replaced under the _ScreenCenter lock, so code locking that object
            // never sees it half-assigned.
            lock (_ScreenCenter)
            {
                Center = new Coordinate(newPosition.Latitude, newPosition.Longitude);
            }

            OrientateToNextForStakeout(actualPointPosition, withLowPass);
            return true;
        }

        public void SetCurrentZoomStakeout(double zoomInFactor)
        {
            // The target is distance divided by a band factor. Factor 5 gives 0.1/2 = 0.05, factor
            // 20 gives 0.4/2.5 = 0.16, and factor 100 gives 2/3 ≈ 0.667.
            double distance = zoomInFactor / 50.0;
            // Written as a negated comparison so that NaN, which fails every comparison, is
            // rejected along with negative values.
            if (!(zoomInFactor >= 0)) return;
            // An unchanged distance returns early, so an already running stakeout zoom is not
            // restarted.
            if (_lastStakeDistance == distance) return;
            if (zoomInFactor <= 10)
            {
                _stakeZoomTarget = (float)distance / 2f;
            }
            else if (zoomInFactor < 40)
            {
                _stakeZoomTarget = (float)distance / 2.5f;
            }
            else
            {
                _stakeZoomTarget = (float)distance / 3.0f;
            }
            _stakeZoomStart = ElevProjection;

            SmoothZoomMode = SmoothZoomMode.StakeOut;
            _lastStakeDistance = distance;
        }

        /// <summary>
        /// Save Last Zoom
        /// </summary>
        public void SaveLastStakeZoom()
        {
            _lastStakeDistance = 0;
            // The current ElevProjection becomes the target that ZoomStakeLast later zooms back
            // to.
            _savedStakeZoom = ElevProjection;
        }

        /// <summary>
        /// Removes the stored navigation points
        /// </summary>
        /// <param name="orientateMapToNorth"></param>
        public void RemoveStoredNavigationPoints(bool orientateMapToNorth = false)
        {
            // The stored staked points are redrawn before DrawSavedStakeoutPoints is cleared.
            RedrawStoredStakedPoints();
            DrawSavedStakeoutPoints = false;
            if (orientateMapToNorth)
            {
                RotationAngle = 0f;
            }
        }

        public void RedrawMap(RedrawMapMode mode)
        {
            // RenderingStopped is cleared and Render set for every mode, including modes with no
            // case below.
            RenderingStopped = false;
            switch (mode)
            {
                case RedrawMapMode.RedrawAll:
                    clearStreamOfNonVBO();
                    break;

                case RedrawMapMode.FinishStakeout:
                    if (StakeoutLineActivated)
                    {
                        StakeoutLineActivated = false;
                    }
                    RedrawAllGraphicOverlay();
                    break;
                case RedrawMapMode.PrepareStakeout:
                    RedrawFocusGraphic();
                    // Every PrepareStakeout call flips focus1IsActive after redrawing the focus
                    // graphic.
                    focus1IsActive = !focus1IsActive;
                    break;
                case RedrawMapMode.NewStakevectors:
                    // The focus graphic takes precedence; construction graphics are redrawn only
                    // when focus drawing is off, and nothing is redrawn if both flags are false.
                    if (DrawFocusGraphicElements)
                    {
                        RedrawFocusGraphic();
                    }
                    else if (DrawConstructionGraphicElements)
                    {
                        RedrawConstructionGraphic();
                    }
                    break;
                case RedrawMapMode.nodeMarker:
                    RedrawNodeMarker();
                    break;
                case RedrawMapMode.stakeGraphics:
                    RedrawStakeFixedGraphics();
                    break;
            }
            Render = true;
        }


        /// <summary>
        /// This function render the graphics List gets knows the ID for the Graphic 
        /// </summary>
        public void RenderGraphicList(List<int> graphicList)
        {
            // A null or empty list returns without setting Render.
            if (graphicList == null || graphicList.Count == 0) return;
            jy = true;
            foreach (int tmpGraphicListID in graphicList)
            {
                // Graphics generation runs once after each ID is redrawn, so it runs as many times
                // as the list has entries.
                RedrawSpecificElement(false, tmpGraphicListID, false);
                GenerateSolvarixGraphics();
            }
            Render = true;

        }
    }
}
