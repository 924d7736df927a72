/*
 * Releases the GPU buffer objects behind groups of map graphics (queued tiles, queued sticky
 * notes, per-render-type element collections, GNSS cursors and text buffer lists) and then asks
 * for a redraw by setting Render. The three queue-driven entry points share one pattern: return
 * early when there is no GraphicsContext or nothing is queued, take _frameLock, bind
 * _androidGraphicsContext to this view's window, run the release callback, unbind, and set Render
 * unless rendering is stopped. Each collection is locked while it is walked and cleared. Every
 * element release ends in ReleaseVBOGraphicElementObject, which passes each VBOObject to
 * DeleteGraphicObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using OpenTK.Graphics;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.MapView.Core;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : AndroidGameView, Brimeto.Solvarix.MapView.Droid.Interface.IMapView
    {
        /// <summary>
        /// Returns without work when there is no graphics context or _tileGraphics is empty;
        /// otherwise runs clearStreamObject under _frameLock, inside a bound context when one
        /// exists.
        /// </summary>
        private void AlwaysRender()
        {
            var glControl = this.GraphicsContext;
            if (glControl == null || _tileGraphics.Count == 0)
            {
                return;
            }
            // The Action wraps clearStreamObject for the bound-context path; when
            // _androidGraphicsContext is null the else branch calls the same method directly,
            // without binding any context.
            var renderGLContextCallback = new Action(clearStreamObject);
            lock (_frameLock)
            {
                if (_androidGraphicsContext != null)
                {
                    // MakeCurrent(null) first detaches the context from whatever it was current
                    // on, so the second call can bind it to this window on this thread; the
                    // closing MakeCurrent(null) leaves it unbound again once the release work is
                    // done.
                    _androidGraphicsContext.MakeCurrent(null);
                    _androidGraphicsContext.MakeCurrent(this.WindowInfo);
                    renderGLContextCallback();
                    _androidGraphicsContext.MakeCurrent(null);
                }
                else
                    clearStreamObject();

                // A redraw is requested only while rendering is running; the release work above
                // happens either way.
                if (!this.RenderingStopped)
                    Render = true;
            }
        }

        /// <summary>
        /// Runs as the callback of ConstructionModeFlip, normally with the context already current,
        /// and passes aas as the depth flag for every queued tile.
        /// </summary>
        private void ConstructionModeFlipGraphicReady()
        {
            bool gotLock = false;
            try
            {
                // Because of the ref gotLock overload, the finally block calls Monitor.Exit only
                // when the lock was really taken, so an exception inside Enter does not lead to
                // releasing a lock that is not held.
                Monitor.Enter(_queuedTiles, ref gotLock);

                // Tiles whose vboGraphicElements list is empty are skipped here, but they are
                // still dropped from the queue by the Clear below.
                foreach (VBOGraphicObject modeDiffer in _queuedTiles.Where(x => x.vboGraphicElements.Count > 0))
                {
                    ReleaseVBOGraphicElementObject(modeDiffer, true, aas);
                }

                _queuedTiles.Clear();
            }
            finally
            {
                if (gotLock)
                    Monitor.Exit(_queuedTiles);
            }
        }

        /// <summary>
        /// Same bind, release, unbind and redraw sequence as AlwaysRender, but it is guarded on
        /// _queuedTiles and releases them through ConstructionModeFlipGraphicReady.
        /// </summary>
        private void ConstructionModeFlip()
        {
            var glControl = this.GraphicsContext;
            if (glControl == null || _queuedTiles.Count == 0)
            {
                return;
            }
            var renderGLContextCallback = new Action(ConstructionModeFlipGraphicReady);
            lock (_frameLock)
            {
                if (_androidGraphicsContext != null)
                {
                    _androidGraphicsContext.MakeCurrent(null);
                    _androidGraphicsContext.MakeCurrent(this.WindowInfo);
                    renderGLContextCallback();
                    _androidGraphicsContext.MakeCurrent(null);
                }
                else
                    ConstructionModeFlipGraphicReady();

                if (!this.RenderingStopped)
                    Render = true;
            }
        }

        /// <summary>
        /// Same sequence again for _queuedStickyNotes; returns at once when there is no context or
        /// the queue is empty.
        /// </summary>
        private void AlwaysRenderTemporary()
        {
            var glControl = this.GraphicsContext;
            if (glControl == null || _queuedStickyNotes.Count == 0)
            {
                return;
            }
            var renderGLContextCallback = new Action(AlwaysRenderTemporaryGraphicReady);
            lock (_frameLock)
            {
                if (_androidGraphicsContext != null)
                {
                    _androidGraphicsContext.MakeCurrent(null);
                    _androidGraphicsContext.MakeCurrent(this.WindowInfo);
                    renderGLContextCallback();
                    _androidGraphicsContext.MakeCurrent(null);
                }
                else
                    AlwaysRenderTemporaryGraphicReady();

                if (!this.RenderingStopped)
                    Render = true;
            }
        }

        private void AlwaysRenderTemporaryGraphicReady()
        {
            bool gotLock = false;
            try
            {
                Monitor.Enter(_queuedStickyNotes, ref gotLock);

                // Sticky notes are always released with both the element flag and depth set to
                // true, unlike the tiles, which take their depth from aas.
                foreach (VBOGraphicObject element in _queuedStickyNotes.Where(x => x.vboGraphicElements.Count > 0))
                {
                    ReleaseVBOGraphicElementObject(element, true, true);
                }

                _queuedStickyNotes.Clear();
            }
            finally
            {
                if (gotLock)
                    Monitor.Exit(_queuedStickyNotes);
            }
        }

        /// <summary>
        /// For TextBufferObjects, each slot of aeh is set to null before the list is cleared. Any
        /// other type only empties the list that GetVBOList returns, while holding that list's
        /// lock; SolvarixModeFlip reaches that branch with FocusGraphicTextItems.
        /// </summary>
        private void DeleteSolvarixBufferObjects(SolvarixRenderType renderType)
        {
            if (renderType == SolvarixRenderType.TextBufferObjects)
            {
                lock (aeh)
                {
                    for (int counter = 0; counter < aeh.Count; counter++)
                    {
                        aeh[counter] = null;
                    }
                    aeh.Clear();
                }
            }
            else
            {
                var bufferObjectCollection = GetVBOList(renderType);
                lock (bufferObjectCollection)
                {
                    bufferObjectCollection.Clear();
                }
            }

            // Render is set here with no RenderingStopped check, unlike the three context-binding
            // methods above.
            Render = true;
        }

        /// <summary>
        /// Works like the release loop in SolvarixModeFlip, but it skips the context check and the
        /// counter reset, lets the caller pick both flags, and uses GetSolvarixGraphicElementList
        /// with false.
        /// </summary>
        private void ModeFlipRenderType(SolvarixRenderType renderType, bool releaseElementFlag, bool hasDepth = true)
        {
            var modeDifferCollection = GetSolvarixGraphicElementList(renderType, false);
            lock (modeDifferCollection)
            {
                foreach (VBOGraphicObject modeDiffer in modeDifferCollection.Values)
                {
                    ReleaseVBOGraphicElementObject(modeDiffer, releaseElementFlag, hasDepth);
                }

                modeDifferCollection.Clear();
            }

            Render = true;
        }

        /// <summary>
        /// An unknown cursorId changes nothing except setting Render. Depth is passed as false, yet
        /// any "2DText" element of the cursor is still released with depth, as
        /// ReleaseVBOGraphicElementObject forces it.
        /// </summary>
        public void RemoveGNSSCursor(int cursorId)
        {
            lock (_gnssCursors)
            {
                if (_gnssCursors.ContainsKey(cursorId))
                {
                    GNSSCursor cursor = _gnssCursors[cursorId];
                    ReleaseVBOGraphicElementObject(cursor.VboGraphicObject, true, false);
                    _gnssCursors.Remove(cursorId);
                }
            }

            Render = true;
        }

        /// <summary>
        /// Releases every GNSS cursor with aas as the depth flag and empties _gnssCursors; nothing
        /// happens, not even a redraw, when there is no graphics context.
        /// </summary>
        private void GNSSCursorModeFlip()
        {
            if (this.GraphicsContext == null)
            {
                return;
            }

            lock (_gnssCursors)
            {
                foreach (GNSSCursor cursor in _gnssCursors.Values)
                {
                    ReleaseVBOGraphicElementObject(cursor.VboGraphicObject, true, aas);
                }

                _gnssCursors.Clear();
            }

            Render = true;
        }

        private void StakeFixedGraphicsModeFlip(bool stakeoutFlag)
        {
            // The non-short-circuit & still evaluates both flags, and the null and empty checks on
            // _stakeFixedGraphics keep an empty stakeout set from causing a release pass.
            if (StakeoutActivated & stakeoutFlag && _stakeFixedGraphics != null && _stakeFixedGraphics.Count > 0)
            {
                // Uses the default element list (collectionFlag false), so the stakeout counters
                // in SolvarixModeFlip's switch stay untouched for this type.
                SolvarixModeFlip(SolvarixRenderType.StakeFixedGraphics, false);
            }
        }

        private void TemporaryGraphicsModeFlip()
        {
            // Temporary node markers are released before the temporary graphic, and the counter
            // for the temporary graphic is reset in SolvarixModeFlip.
            clearStreamOfVBO(false);
            SolvarixModeFlip(SolvarixRenderType.TemporaryNodeMarker, false);
            SolvarixModeFlip(SolvarixRenderType.TemporaryGraphic, false);
        }

        /// <summary>
        /// Without a graphics context this returns before anything is released or Render is set.
        /// FocusGraphicTextItems is routed to DeleteSolvarixBufferObjects; every other type
        /// releases and clears its element collection.
        /// </summary>
        private void SolvarixModeFlip(SolvarixRenderType renderType, bool collectionFlag = false)
        {
            if (this.GraphicsContext == null)
                return;

            if (renderType == SolvarixRenderType.FocusGraphicTextItems)
            {
                DeleteSolvarixBufferObjects(renderType);
                // Clearing the focus text buffers also resets both _drawnNodeCount and
                // _spriteCount to zero.
                _drawnNodeCount = 0;
                _spriteCount = 0;
            }
            else
            {
                var modeDifferCollection = GetSolvarixGraphicElementList(renderType, collectionFlag);
                // A null collection returns before any counter reset and before Render is set.
                if (modeDifferCollection == null)
                    return;

                // Only the listed types reset a counter; for example TemporaryGraphic sets
                // _temporaryGraphicVersion to 0, while TemporaryNodeMarker or StakeFixedGraphics
                // leave every counter as it is.
                switch (renderType)
                {
                    case SolvarixRenderType.SolvarixGraphic:
                        _graphicVersion = 0;
                        break;
                    case SolvarixRenderType.ConstructionGraphic:
                        _constructionGraphicVersion = 0;
                        break;
                    case SolvarixRenderType.TemporaryGraphic:
                        _temporaryGraphicVersion = 0;
                        break;
                    case SolvarixRenderType.FocusGraphic:
                        afu = 0;
                        break;
                    case SolvarixRenderType.StoredStakedPoints:
                        afv = 0;
                        break;
                    case SolvarixRenderType.SolvarixPointBitmaps:
                        acr = 0;
                        break;
                }

                lock (modeDifferCollection)
                {
                    bool hasDepth = true;
                    // Point bitmaps use their own depth setting from _pointBitmapsHaveDepth; every other type
                    // releases with depth.
                    if (renderType == SolvarixRenderType.SolvarixPointBitmaps)
                        hasDepth = _pointBitmapsHaveDepth;

                    foreach (VBOGraphicObject modeDiffer in modeDifferCollection.Values)
                    {
                        // Release here always passes true for the element flag; only the depth
                        // flag depends on the render type.
                        ReleaseVBOGraphicElementObject(modeDiffer, true, hasDepth);
                    }

                    modeDifferCollection.Clear();
                }
            }

            Render = true;
        }

        /// <summary>
        /// Returns true for a non-null object and false for null. hasDepth is a local copy, so once
        /// a "2DText" element forces it to true it stays true for the rest of the loop; for
        /// example, elements [line, 2DText, line] with hasDepth false are deleted with false, true,
        /// true.
        /// </summary>
        private bool ReleaseVBOGraphicElementObject(VBOGraphicObject vboGraphicElement, bool releaseElementFlag, bool hasDepth)
        {
            if (vboGraphicElement != null)
            {
                foreach (VBOObject vboObject in vboGraphicElement.vboGraphicElements)
                {
                    if (vboObject.graphicElement == "2DText" && !hasDepth)
                        hasDepth = true;
                    DeleteGraphicObject(vboObject, releaseElementFlag, hasDepth);
                }
                // This sets only the parameter to null; the caller's reference and any collection
                // that holds the object keep it.
                vboGraphicElement = null;
                return true;
            }
            return false;
        }
    }
}
