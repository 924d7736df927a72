using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Opengl;
using Android.Util;
using Android.Views;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.Core;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Core.Map;
using Brimeto.Solvarix.MapView.Droid.Interface;

using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : AndroidGameView, IMapView
    {
        #region Make Functions Clear Texture and VBO

        /// <summary>
        /// Clear small snap points texture and VBO
        /// </summary>
        /// <param name="isRenderNow"></param>
        private void clearSmallSnapPointsTexVBO(bool isRenderNow = false)
        {
            DeleteSolvarixBufferObjects(SolvarixRenderType.SolvarixSmallSummarySnapPoints);

            // Only the arrays and counters are guarded by aas. The buffer release above, the optional redraw and
            // the Render flag always run.
            if (!aas)
            {
                // Array.Clear sets every element to its default value and keeps the length. The
                // buffers stay allocated at the same size for refilling.
                int firstLength = _spriteVertices.Length;
                int secondLength = _spriteTexCoords.Length;
                int idsLength = _spriteIndices.Length;
                // _drawnNodeCount is also reset by clearStoreAndStakedPointsTexVBO, so clearing either the
                // small snap points or the stored points zeroes this shared counter.
                _drawnNodeCount = 0;
                _spriteCount = 0;
                Array.Clear(_spriteVertices, 0, firstLength);
                Array.Clear(_spriteTexCoords, 0, secondLength);
                Array.Clear(_spriteIndices, 0, idsLength);
            }

            if (isRenderNow)
            {
                RenderLoop(false);
            }
            Render = true;
        }

        /// <summary>
        /// Clear line texture and VBO
        /// </summary>
        /// <param name="isRenderNow"></param>
        /// <param name="isRefreshNow"></param>
        private void clearLineTexVBO(bool isRenderNow = false, bool isRefreshNow = false)
        {
            // The counter is reset and AlwaysRender runs before the aas check, so these happen even when the
            // arrays below are kept.
            _screenTileCount = 0;
            AlwaysRender();
            if (isRefreshNow)
            {
                ConstructionModeFlip();
            }

            if (!aas)
            {
                // The line buffers may be null here, unlike the other buffers in this file, which
                // are cleared without a null check.
                if (_screenTileVertices != null)
                {
                    Array.Clear(_screenTileVertices, 0, _screenTileVertices.Length);
                }
                if (_screenTileTexCoords != null)
                {
                    Array.Clear(_screenTileTexCoords, 0, _screenTileTexCoords.Length);
                }
                if (_screenTileIndices != null)
                {
                    Array.Clear(_screenTileIndices, 0, _screenTileIndices.Length);
                }
            }

            // Unlike the other clear methods, this one never sets Render, so a redraw only happens
            // through the render call or some later request.
            if (isRenderNow)
            {
                RenderLoop(false);
            }
        }

        /// <summary>
        /// Clear Stored and Staked Points texture and VBO
        /// </summary>
        /// <param name="isRenderNow"></param>
        private void clearStoreAndStakedPointsTexVBO(bool isRenderNow = false)
        {
            if (!aas)
            {
                abi = 0;
                _nodeTextCount = 0;
                _drawnNodeCount = 0;
                int firstLength = abk.Length;
                int secondLength = abm.Length;
                int thirdLength = abl.Length;
                int fourthLength = abn.Length;
                int idsLength = abo.Length;
                Array.Clear(abk, 0, firstLength);
                Array.Clear(abm, 0, secondLength);
                Array.Clear(abl, 0, thirdLength);
                Array.Clear(abn, 0, fourthLength);
                Array.Clear(abo, 0, idsLength);
            }

            if (isRenderNow)
            {
                RenderLoop(false);
            }
            Render = true;
        }

        /// <summary>
        /// Clear Stake Fixed texture and VBO
        /// </summary>
        /// <param name="isRenderNow"></param>
        private void clearStakeFixedTexVBO(bool isRenderNow = false)
        {
            if (!aas)
            {
                _drawnGraphicVersion = 0;
                _graphicVersion = 0;
                int firstLength = _graphicLineVertices.Length;
                int secondLength = _graphicLineColors.Length;
                int idsLength = _graphicLineIndices.Length;
                Array.Clear(_graphicLineVertices, 0, firstLength);
                Array.Clear(_graphicLineColors, 0, secondLength);
                Array.Clear(_graphicLineIndices, 0, idsLength);
            }

            // Both the stake fixed clear and the large snap point clear redraw through w.
            if (isRenderNow)
            {
                RenderLoop(false);
            }
            Render = true;
        }

        /// <summary>
        /// Clear large snap points texture and VBO
        /// </summary>
        /// <param name="isRenderNow"></param>
        private void clearLargeSnapPointsTexVBO(bool isRenderNow = false)
        {
            DeleteSolvarixBufferObjects(SolvarixRenderType.SolvarixLargeSummarySnapPoints);

            if (!aas)
            {
                _drawnPointGraphicVersion = 0;
                _pointGraphicVersion = 0;
                int firstLength = _pointGraphicLineVertices.Length;
                int secondLength = _pointGraphicLineColors.Length;
                int idsLength = _pointGraphicLineIndices.Length;
                Array.Clear(_pointGraphicLineVertices, 0, firstLength);
                Array.Clear(_pointGraphicLineColors, 0, secondLength);
                Array.Clear(_pointGraphicLineIndices, 0, idsLength);
            }

            if (isRenderNow)
            {
                RenderLoop(false);
            }
            Render = true;
        }

        /// <summary>
        /// Clear SolvarixPointBitmaps texture and VBO
        /// </summary>
        /// <param name="isRenderNow"></param>
        private void clearSolvarixPointTexVBO(bool isRenderNow = false)
        {
            if (!aas)
            {
                _drawnSolvarixTextVersion = 0;
                _solvarixTextCount = 0;
                _solvarixTextVersion = 0;
                int firstLength = _solvarixTextPositions.Length;
                int secondLength = _solvarixTextColors.Length;
                int thirdLength = _solvarixTextAtlasCoords.Length;
                int fourthLength = _solvarixTextAnchors.Length;
                int idsLength = _solvarixTextIndices.Length;
                Array.Clear(_solvarixTextPositions, 0, firstLength);
                Array.Clear(_solvarixTextColors, 0, secondLength);
                Array.Clear(_solvarixTextAtlasCoords, 0, thirdLength);
                Array.Clear(_solvarixTextAnchors, 0, fourthLength);
                Array.Clear(_solvarixTextIndices, 0, idsLength);
            }

            if (isRenderNow)
            {
                RenderLoop(false);
            }
            Render = true;
        }

        /// <summary>
        /// Clear Point Num Staked Point texture and VBO
        /// </summary>
        /// <param name="isRenderNow"></param>
        private void clearPointNumStakedPointsTexVBO(bool isRenderNow = false)
        {
            if (!aas)
            {
                // adp is the only boolean flag reset by these clear methods. It is cleared
                // together with the counters.
                adp = false;
                _drawnGisLabelVersion = 0;
                _gisLabelCount = 0;
                _gisLabelVersion = 0;
                int firstLength = _gisLabelPositions.Length;
                int secondLength = _gisLabelColors.Length;
                int thirdLength = _gisLabelAtlasCoords.Length;
                int fourthLength = _gisLabelAnchors.Length;
                int idsLength = _gisLabelIndices.Length;
                Array.Clear(_gisLabelPositions, 0, firstLength);
                Array.Clear(_gisLabelColors, 0, secondLength);
                Array.Clear(_gisLabelAtlasCoords, 0, thirdLength);
                Array.Clear(_gisLabelAnchors, 0, fourthLength);
                Array.Clear(_gisLabelIndices, 0, idsLength);
            }

            if (isRenderNow)
            {
                RenderLoop(false);
            }
            Render = true;
        }
        #endregion


        /// <summary>
        /// Clears the stream of vbo.
        /// </summary>
        /// <param name="isRender">if set to <c>true</c> [is render].</param>
        private void clearStreamOfVBO(bool isRender = false)
        {
            // _textBuffers is locked while it is cleared, so another thread holding the same lock never
            // sees it half emptied.
            lock (_textBuffers)
            {
                _textBuffers.Clear();
            }

            if (!aas)
            {
                // _drawnTempTextVersion goes back to -1 rather than 0, unlike every other counter reset in this
                // file.
                _drawnTempTextVersion = -1;
                _tempTextCount = 0;
                _tempTextVersion = 0;
                int vertsLength = _tempTextPositions.Length;
                int secondLength = _tempTextColors.Length;
                int thirdLength = _tempTextAtlasCoords.Length;
                int fourthLength = _tempTextAnchors.Length;
                int typeLength = _tempTextIndices.Length;
                Array.Clear(_tempTextPositions, 0, vertsLength);
                Array.Clear(_tempTextColors, 0, secondLength);
                Array.Clear(_tempTextAtlasCoords, 0, thirdLength);
                Array.Clear(_tempTextAnchors, 0, fourthLength);
                Array.Clear(_tempTextIndices, 0, typeLength);
            }

            if (isRender)
            {
                RenderLoop(false);
            }
            Render = true;
        }

        /// <summary>
        /// Clears all render buffers.
        /// </summary>
        /// <param name="isRender">if set to <c>true</c> [is render].</param>
        private void clearStreamOfNonVBO(bool isRender = false)
        {
            // Without a graphics context there is nothing to clear, so this returns before any
            // buffer, counter or render flag is touched.
            if (GraphicsContext == null)
            {
                return;
            }

            // Reset before clearing the buffers, so it is zero even if one of the clear calls
            // below throws.
            _lastDrawnRotation = 0f;
            // Cleanup runs in a fixed order. An exception stops the remaining steps, and it is
            // only reported, never rethrown.
            try
            {
                clearSmallSnapPointsTexVBO(isRender);
                // The stored and staked point clears and the typed clears here never redraw on
                // their own. Only the snap point, stake fixed and stream clears forward isRender.
                clearStoreAndStakedPointsTexVBO(false);
                clearStakeFixedTexVBO(isRender);
                clearLargeSnapPointsTexVBO(isRender);
                SolvarixModeFlip(SolvarixRenderType.PointWithGraphic, false);
                SolvarixModeFlip(SolvarixRenderType.SolvarixPointBitmaps, false);
                clearSolvarixPointTexVBO(false);
                clearPointNumStakedPointsTexVBO(false);
                SolvarixModeFlip(SolvarixRenderType.ConstructionGraphic, false);
                SolvarixModeFlip(SolvarixRenderType.FocusGraphic, false);
                SolvarixModeFlip(SolvarixRenderType.FocusGraphicText, false);
                SolvarixModeFlip(SolvarixRenderType.TemporaryNodeMarker, false);
                SolvarixModeFlip(SolvarixRenderType.TemporaryGraphic, false);
                clearStreamOfVBO(isRender);
                SolvarixModeFlip(SolvarixRenderType.StoredStakedPoints, false);
                SolvarixModeFlip(SolvarixRenderType.StakeFixedGraphics, false);
            }
            catch (Exception ex)
            {
                RaiseOnMapViewError(ex, -1);
                _mapDiagnostics.MapDiagnostics(ex, "Clean up");
            }

            // When aas is set, _solvarixRenderRequested is left alone and no redraw is asked for here. The clear methods
            // above still set Render on their own.
            if (aas)
            {
                return;
            }
            _solvarixRenderRequested = true;
            Render = true;
        }

        /// <summary>
        /// Clears the stream object.
        /// </summary>
        private void clearStreamObject()
        {
            // The lock is held through both the loop and Clear, so no entry can be added between
            // releasing the objects and emptying the map.
            lock (_tileGraphics)
            {
                // Only the entries that pass the filter are handed on for release. Clear then drops every
                // entry, including the ones that were not passed.
                foreach (VBOGraphicObject graphicObject in _tileGraphics.Values.Where(x => x.vboGraphicElements.Count > 0))
                {
                    ReleaseVBOGraphicElementObject(graphicObject, true, aas);
                }
                _tileGraphics.Clear();
            }
        }
    }
}
