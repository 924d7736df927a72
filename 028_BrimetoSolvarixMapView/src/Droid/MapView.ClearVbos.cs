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
                int firstLength = abc.Length;
                int secondLength = abd.Length;
                int idsLength = abe.Length;
                // aaz is also reset by clearStoreAndStakedPointsTexVBO, so clearing either the
                // small snap points or the stored points zeroes this shared counter.
                aaz = 0;
                abb = 0;
                Array.Clear(abc, 0, firstLength);
                Array.Clear(abd, 0, secondLength);
                Array.Clear(abe, 0, idsLength);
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
            abq = 0;
            AlwaysRender();
            if (isRefreshNow)
            {
                ConstructionModeFlip();
            }

            if (!aas)
            {
                // The line buffers may be null here, unlike the other buffers in this file, which
                // are cleared without a null check.
                if (abu != null)
                {
                    Array.Clear(abu, 0, abu.Length);
                }
                if (abv != null)
                {
                    Array.Clear(abv, 0, abv.Length);
                }
                if (abw != null)
                {
                    Array.Clear(abw, 0, abw.Length);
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
                abj = 0;
                aaz = 0;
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
                acf = 0;
                acg = 0;
                int firstLength = ach.Length;
                int secondLength = aci.Length;
                int idsLength = acj.Length;
                Array.Clear(ach, 0, firstLength);
                Array.Clear(aci, 0, secondLength);
                Array.Clear(acj, 0, idsLength);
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
                acl = 0;
                acm = 0;
                int firstLength = acn.Length;
                int secondLength = aco.Length;
                int idsLength = acp.Length;
                Array.Clear(acn, 0, firstLength);
                Array.Clear(aco, 0, secondLength);
                Array.Clear(acp, 0, idsLength);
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
                adh = 0;
                adi = 0;
                adj = 0;
                int firstLength = adk.Length;
                int secondLength = adm.Length;
                int thirdLength = adl.Length;
                int fourthLength = adn.Length;
                int idsLength = ado.Length;
                Array.Clear(adk, 0, firstLength);
                Array.Clear(adm, 0, secondLength);
                Array.Clear(adl, 0, thirdLength);
                Array.Clear(adn, 0, fourthLength);
                Array.Clear(ado, 0, idsLength);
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
                adq = 0;
                adr = 0;
                ads = 0;
                int firstLength = adt.Length;
                int secondLength = adv.Length;
                int thirdLength = adu.Length;
                int fourthLength = adw.Length;
                int idsLength = adx.Length;
                Array.Clear(adt, 0, firstLength);
                Array.Clear(adv, 0, secondLength);
                Array.Clear(adu, 0, thirdLength);
                Array.Clear(adw, 0, fourthLength);
                Array.Clear(adx, 0, idsLength);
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
                // ady goes back to -1 rather than 0, unlike every other counter reset in this
                // file.
                ady = -1;
                adz = 0;
                aea = 0;
                int vertsLength = aeb.Length;
                int secondLength = aed.Length;
                int thirdLength = aec.Length;
                int fourthLength = aee.Length;
                int typeLength = aef.Length;
                Array.Clear(aeb, 0, vertsLength);
                Array.Clear(aed, 0, secondLength);
                Array.Clear(aec, 0, thirdLength);
                Array.Clear(aee, 0, fourthLength);
                Array.Clear(aef, 0, typeLength);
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
            jl = 0f;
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
                ys.MapDiagnostics(ex, "Clean up");
            }

            // When aas is set, ju is left alone and no redraw is asked for here. The clear methods
            // above still set Render on their own.
            if (aas)
            {
                return;
            }
            ju = true;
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
