/*
 * Handles map-pick and feature events for the main activity. It finds graphics under a picked
 * screen position so their GIS records can be viewed or edited. It attaches GIS records to
 * existing or unfinished features, and extends a line from its nearer endpoint. It also forwards
 * small UI signals: toasts, inactive feature button visibility and back navigation. The query
 * handler builds a sorted list of graphic indexes that carry GIS from GisMain. It either
 * intersects that list with the graphics under the pick or passes it to the store's
 * nearest-graphics searches. The first hit is then range-checked. One hit opens the viewer or
 * editor, and several hits open a selection modal.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Constants = Brimeto.Solvarix.Core.Model.Constants;

namespace Brimeto.Solvarix.Application.Droid
{
    public partial class MainActivity : SolvarixActivity, IObserver<GNSSPositionData>, IObserver<GNSSSatelliteData>,
        MapViewFragment.MainActivityCallback, DisplayFragment.MainActivityCallback, TolerancesFragment.MainActivityCallback, ApplicationFragment.MainActivityCallback, GNSSFragment.MainActivityCallback
    {
        /// <summary>
        /// Checks for any established GIS graphic that is located under the picked screen position and includes both graphics with GIS and without GIS.
        /// </summary>
        /// <param name="eventArgs">Provides event arguments regarding the queried GIS graphics.</param>
        /// <param name="gisIndexList">Provides the indexes of graphics with GIS.</param>
        /// <param name="graphicsIndexList">Provides the indexes of all established graphics whether with GIS or without GIS.</param>
        /// <returns>Returns a boolean value reporting whether the query result includes both graphics with GIS and without GIS.</returns>
        private bool ExistsGraphicWithoutGISUnderPickedPosition(GISlocateGFXEventArgs eventArgs, List<int> gisIndexList, List<int> graphicsIndexList)
        {
            // Becomes true as soon as one picked graphic index is missing from the GIS list, for
            // example GIS [2,5,9] and picked [5,7] gives true because 7 is not found.
            var queryGraphicPlusGISAndWithout = false;

            if (!eventArgs.c.IsValid())
                return false;

            // Rejects any mode whose integer value lies outside the range from
            // mode_Read_ExistingGIS to mode_Edit_AnyDrawn.
            if (eventArgs.gisquerymode < (int)GIS_FindGraphicsMode.mode_Read_ExistingGIS || eventArgs.gisquerymode > (int)GIS_FindGraphicsMode.mode_Edit_AnyDrawn)
                return false;

            // Without a GisMain object the answer is false, even when both lists are supplied.
            if (_intaface.GisMain == null)
            {
                return false;
            }

            foreach (var i in graphicsIndexList)
            {
                // BinarySearch is only correct on a list sorted ascending; the query handler sorts
                // the GIS list before passing it here.
                if (gisIndexList.BinarySearch(i) < 0)
                {
                    queryGraphicPlusGISAndWithout = true;
                    break;
                }
            }

            return queryGraphicPlusGISAndWithout;
        }


        /// <summary>
        /// Gets a list of graphics whether with GIS or without GIS under the picked screen position.
        /// </summary>
        /// <param name="eventArgs">Provides event arguments regarding the queried GIS graphics.</param>
        /// <param name="gisIndexList">Provides the indexes of graphics with GIS.</param>
        /// <param name="graphicsIndexList">Provides the indexes of all established graphics whether with GIS or without GIS.</param>
        /// <returns>Returns a list of a list of graphics whether with GIS or without GIS under the picked screen position.</returns>
        private List<int> GetGraphicsWithGISUnderPickedPosition(GISlocateGFXEventArgs eventArgs, List<int> gisIndexList, List<int> graphicsIndexList)
        {
            // The guards here return null rather than an empty list, so callers must test for
            // null, as the query handler does.
            if (!eventArgs.c.IsValid())
                return null;

            if (eventArgs.gisquerymode < (int)GIS_FindGraphicsMode.mode_Read_ExistingGIS || eventArgs.gisquerymode > (int)GIS_FindGraphicsMode.mode_Edit_AnyDrawn)
                return null;

            if (_intaface.GisMain == null)
            {
                return null;
            }

            List<int> gisUnderPickedPositionList = new List<int>();
            foreach (var i in graphicsIndexList)
            {
                // Keeps the order of graphicsIndexList, for example GIS [2,5,9] and picked [9,3,5]
                // gives [9,5].
                var idx = gisIndexList.BinarySearch(i);
                if (idx >= 0)
                    gisUnderPickedPositionList.Add(gisIndexList[idx]);
            }
            return gisUnderPickedPositionList;
        }
        /// <summary>
        /// Checks if there is any node under the picked position
        /// </summary>
        /// <param name="eventArgs">Holds the picked screen position and determined radius</param>
        /// <returns>True if there exists any Node under the picked position</returns>
        private bool ExistsNodeUnderPickedPosition(GISlocateGFXEventArgs eventArgs)
        {
            bool nodeUnderPickedPosition = false;

            // An invalid coordinate gives false without consulting the store.
            if (eventArgs.c.IsValid())
                nodeUnderPickedPosition = _intaface.Store.CheckForNode(eventArgs.c, eventArgs.RadforScreenPoints);

            return nodeUnderPickedPosition;
        }

        private void _intaface_queryGISProcess(object sender, GISlocateGFXEventArgs e)
        {
            // A null event still clears ContextMenuActive, as every later exit does, except the
            // mode range check below.
            if (e == null)
            {
                _intaface.ContextMenuActive = false;
                return;
            }

            // Only modes from mode_Read_ExistingGIS up to mode_Edit_ExistingGIS are accepted here,
            // which is a narrower upper bound than the helpers use.
            if (e.gisquerymode < (int)GIS_FindGraphicsMode.mode_Read_ExistingGIS || e.gisquerymode > (int)GIS_FindGraphicsMode.mode_Edit_ExistingGIS)
            {
                return;
            }

            if (!e.c.IsValid())
            {
                _intaface.ContextMenuActive = false;
                return;
            }

            List<int> graphics = new List<int>(0);
            // Sets the store manager's layer index from the current code's layer name before any
            // search; the index is left unchanged when there is no current code.
            escode code = _intaface.EscodeWorker.ESCODE_GetCurrentCode();

            if (code != null)
            {
                Model.Instance.StoreManager.LayerIndex = _intaface.Store.GetLayerIndex(code.LayerName);
            }

            // Stays empty when GisMain is null, so the existing-GIS modes then find nothing and
            // end with the select-again toast.
            List<int> tmp_intl = new List<int>(0);
            if (_intaface.GisMain != null)
            {
                tmp_intl = _intaface.GisMain.GIS_GraphicsWithGIS();
                // Sorting is required because GetGraphicsWithGISUnderPickedPosition looks indexes
                // up with BinarySearch.
                tmp_intl.Sort();
            }

            switch (e.gisquerymode)
            {
                case (int)GIS_FindGraphicsMode.mode_Read_ExistingGIS:
                case (int)GIS_FindGraphicsMode.mode_Edit_ExistingGIS:

                    // With no GIS-bearing graphics at all, graphics remains an empty list.
                    if (tmp_intl.Count <= 0)
                        break;

                    List<int> gfxUnderPickedPositionIndexList = GraphicUnderPickedPosition(e);
                    // Filters the graphics under the pick down to those with GIS; this can return
                    // null, which the check below handles.
                    graphics = GetGraphicsWithGISUnderPickedPosition(e, tmp_intl, gfxUnderPickedPositionIndexList);
                    break;
                case (int)GIS_FindGraphicsMode.mode_Edit_If_Node:
                    // These searches fill graphics by reference and also receive the GIS index
                    // list.
                    _intaface.Store.GetNearestPointGraphicsForAnyNonGIS(e.c, ref graphics, e.RadforScreenPoints, tmp_intl);
                    break;
                case (int)GIS_FindGraphicsMode.mode_Edit_If_Linear:
                    _intaface.Store.GetNearestLinearGraphicsForAnyNonGIS(e.c, ref graphics, e.RadforScreenPoints, tmp_intl);
                    break;
                case (int)GIS_FindGraphicsMode.mode_Edit_If_Area:
                    _intaface.Store.GetNearestAreaGraphicsForAnyNonGIS(e.c, ref graphics, e.RadforScreenPoints, tmp_intl);
                    break;
                case (int)GIS_FindGraphicsMode.mode_Edit_AnyDrawn:
                    _intaface.Store.GetNearestGraphicsForAnyNonGIS(e.c, ref graphics, e.RadforScreenPoints, tmp_intl);
                    break;
                default:
                    break;
            }

            // An empty or null result ends the query with a warning toast and releases the context
            // menu.
            if (graphics == null || graphics.Count <= 0)
            {
                _toastManager.ShowToastShort(Resources.GetText(Resource.String.SelectAgain), ToastType.Warning);
                _intaface.ContextMenuActive = false;
                return;
            }

            // Only the first index is range-checked against GFX_ListCount; the full list is still
            // passed to the selection modal.
            var gfxIndex = graphics[0];

            if (gfxIndex >= 0 && gfxIndex < _intaface.Store.GFX_ListCount)
            {
                // The returned graphic data is not used here.
                _intaface.Store.GFX_GetData(gfxIndex);
            }
            else
            {
                // An out-of-range first index gives a mode-specific hint, and any other mode falls
                // back to the generic select-again message.
                switch (e.gisquerymode)
                {
                    case (int)GIS_FindGraphicsMode.mode_Edit_If_Node:
                        _toastManager.ShowToastShort(Resources.GetText(Resource.String.SelectDrawnNode), ToastType.Warning);
                        break;
                    case (int)GIS_FindGraphicsMode.mode_Edit_If_Linear:
                        _toastManager.ShowToastShort(Resources.GetText(Resource.String.SelectDrawnLineOrArc), ToastType.Warning);
                        break;
                    case (int)GIS_FindGraphicsMode.mode_Edit_If_Area:
                        _toastManager.ShowToastShort(Resources.GetText(Resource.String.SelectDrawnArea), ToastType.Warning);
                        break;
                    default:
                        _toastManager.ShowToastShort(Resources.GetText(Resource.String.SelectAgain), ToastType.Warning);
                        break;
                }
                _intaface.ContextMenuActive = false;
                return;
            }
            // Only the two existing-GIS modes open a viewer, editor or modal; the other modes end
            // after loading the graphic data.
            if (e.gisquerymode == (int)GIS_FindGraphicsMode.mode_Read_ExistingGIS)
            {
                if (graphics.Count == 1)
                {
                    ViewExistingGIS(gfxIndex);
                }
                else
                {
                    // Action views are collapsed before the graphic-selection modal is assigned.
                    _mainActivityHelper?.CollapseAllActionViews();
                    _intaface.MBmodal = new MBmodal_GraphicSelect(_intaface, graphics, GFXselfunc.GIS_SHOW, null, null);
                }
            }
            else if (e.gisquerymode == (int)GIS_FindGraphicsMode.mode_Edit_ExistingGIS)
            {
                if (graphics.Count == 1)
                {
                    EditExistingGIS(gfxIndex);
                }
                else
                {
                    _mainActivityHelper?.CollapseAllActionViews();
                    _intaface.MBmodal = new MBmodal_GraphicSelect(_intaface, graphics, GFXselfunc.GIS_EDIT, null, null);
                }
            }

            _intaface.ContextMenuActive = false;
        }

        private void _intaface_AddGISexistingEvent(object sender, MultiPurposeEventArgs e)
        {
            if (e == null)
                return;

            // Any exception in this block is logged through diagnostics with an empty message.
            try
            {
                /// establish SRI for all graphics
                if (!(e.o is escode code))
                    return;

                /// 12.9.2014 call dialog if no SRI modeled
                if (code.GisRecordModel == null)
                {
                    // With no record model on the code, this falls back to the dialog path and
                    // passes the same index and string through.
                    _intaface_AddGISdialogEvent(sender, new MultiPurposeEventArgs(true, e.an_int, e.a_string));
                    return;
                }

                // Builds the GIS record for graphic e.an_int from the code's record model.
                _intaface.GisMain.GIS_AddGISforGraphicfromGISRecord(e.an_int, e.a_string, code.GisRecordModel);

                // remove and give opportunity to search again
                code.GisRecordModel = null;

                // Labels are redrawn so the new GIS record shows on the map.
                RedrawGISLabels();
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, message: "");
            }

            return;
        }

        private void _intaface_AddGISdialogEvent(object sender, MultiPurposeEventArgs e)
        {
            // Needs a non-empty string and a non-negative graphic index, and otherwise does
            // nothing.
            if (e == null || string.IsNullOrEmpty(e.a_string) || e.an_int < 0)
                return;

            AddGIStoExistingGraphic(e.a_string, e.an_int);

            return;
        }

        private void _intaface_GISforIncompleteFeatureEvent(object sender, GeneralSignalPlusEventArgs e)
        {
            if (e == null || e.data == null)
                return;

            try
            {
                // The cast throws when data is not an escode; that exception is caught and logged.
                AddGIStoUnfinishedFeature((escode)e.data);
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, message: "");
            }
        }

        private void OnGisShowExitClicked(object sender, DialogClickEventArgs e)
        {
            // Only logs which dialog button was pressed, at high diagnostic level.
            _diagnostics.CommonDiagnostics(diagTag, $"GisShowExitClicked: {e.Which}", DiagnosticsLevel.High);
        }


        /// <summary>
        /// 3.8.17 on mobil, extend the selected line to where another one ends or starts
        /// </summary>
        /// <param name="sender">the object sending the message</param>
        /// <param name="e">event arguments from extend tool</param>
        private void _intaface_iFeatureExtendProcess(object sender, ESCodeExtendPPEventArgs e)
        {
            // An invalid picked coordinate gives the same warning as a failed search.
            if (e == null)
                return;

            if (!e.c.IsValid())
            {
                _toastManager.ShowToastShort("Nothing suitable found", ToastType.Warning);
                return;
            }

            bool validsearch = false;
            bool extendfromStart = false;
            int foundgraphicindex = -1;
            int intitialgraphicindex = -1;
            int endnode = -1;
            graphics gp;
            List<int> gl;

            gl = new List<int>();

            escode code = _intaface.EscodeWorker.ESCODE_GetCurrentCode();

            if (code != null)
            {
                Model.Instance.StoreManager.LayerIndex = _intaface.Store.GetLayerIndex(code.LayerName);
            }


            // Only the first graphic found is used as the line to extend.
            _intaface.Store.GetNearestGraphics(e.c, ref gl, e.RadforScreenPoints, true, true);

            if (gl.Count > 0)
            {
                foundgraphicindex = gl[0];

                if (foundgraphicindex >= 0 && foundgraphicindex < _intaface.Store.GFX_ListCount)
                {
                    gp = _intaface.Store.GFX_GetData(foundgraphicindex);

                    coord coord_gfx_start = _intaface.Store.coordAtIndex(gp.firstnodeindex);
                    coord coord_gfx_end = _intaface.Store.coordAtIndex(gp.lastnodeindex);
                    // True when the pick is at least as close to the end node as to the start
                    // node, for example start 10 away and end 3 away gives !(10 < 3), which is
                    // true.
                    extendfromStart = !(SolvarixCogo.Distancexy(Parser.Parse(e.c), Parser.Parse(coord_gfx_start)) < SolvarixCogo.Distancexy(Parser.Parse(e.c), Parser.Parse(coord_gfx_end)));

                    // figure out start and end nodeindex while here
                    if (extendfromStart)
                    {
                        // The node kept as the anchor is the one opposite the direction flag, so
                        // extendfromStart uses lastnodeindex.
                        endnode = gp.lastnodeindex;
                    }
                    else
                    {
                        endnode = gp.firstnodeindex;
                    }

                    // The search is valid only when the chosen node index lies within
                    // NODE_FreenodeCount.
                    validsearch = (endnode >= 0 && endnode < _intaface.Store.NODE_FreenodeCount);
                }
            }

            if (validsearch)
            {
                // The found graphic becomes the initial graphic, and foundgraphicindex is reset to
                // -1.
                intitialgraphicindex = foundgraphicindex;
                foundgraphicindex = -1;
            }

            if (validsearch)
            {
                if (extendfromStart)
                {
                    _toastManager.ShowToastShort("Found! Using end node", ToastType.Default);
                }
                else
                {
                    _toastManager.ShowToastShort("Found! Using start node", ToastType.Default);
                }
                // Starts the extend operation with the graphic index, the chosen node and the
                // direction flag.
                _intaface.EscodeWorker.ESCODE_StartExtend(intitialgraphicindex, endnode, extendfromStart);
            }
            else
            {
                _toastManager.ShowToastShort("Nothing suitable found", ToastType.Warning);
            }
        }

        private void ShowTopMessageEvent(object sender, MultiPurposeEventArgs fe)
        {
            // Shows nothing unless a_bool is set.
            if (!fe.a_bool)
                return;

            var topMessage = string.Empty;
            if (fe.a_string != null)
                topMessage = fe.a_string;

            // The toast type defaults to DEBUG unless the event object is a ToastType.
            var formateMessageType = ToastType.DEBUG;
            if (fe.o is ToastType)
                formateMessageType = (ToastType)fe.o;

            _toastManager.ShowToastShort(topMessage, formateMessageType);
        }

        private void VisibilityInactiveFeatureButtons(object sender, MultiPurposeEventArgs e)
        {
            if (Constants.REAdiag1)
                _diagnostics.tpdiagwriteClocked("VisibilityInactiveFeatureButtons");

            // The buttons are refreshed and shown only when the iFeature view is hidden and at
            // least one escode exists; in every other case they are hidden.
            if (!_iFeatureVisible && _intaface.EscodeWorker.Escodes.Count > 0)
            {
                UpdateiFeatureButtons();
                InactiveFeatureVisibility(true);
            }
            else
            {
                InactiveFeatureVisibility(false);
            }
        }

        private void HomeAsUpOnBackHandler(object sender, MultiPurposeEventArgs e)
        {
            // The home-as-up signal is routed through the normal back-button handling.
            OnBackPressed();
        }
    }
}
