/*
 * Turns a pen tap into search results for the action in progress, and also maintains the store's
 * list of layers. coresearchfunctions picks a search for each message id: nearest coordinates,
 * elements at a node, or a polygon search. For some actions it keeps only hits on the CAD layers
 * listed in indexList, then usually passes the lists to ProcessSimpleAction, which sends the
 * outcome through iface; a few cases send directly. The coordinate list and found_external travel
 * together by ref and are treated as parallel, so an entry is removed from both at the same
 * position. Node helpers find or add a free node and may report its index to EscodeWorker, while
 * layer helpers look up, append or replace LayerModel entries by name.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;


namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class store: IStore
    {
        /// <summary>
        /// Routes a pen tap to the search behaviour of the given action and passes the result on
        /// through iface. A searchRadius of zero or less is replaced by the application's default
        /// radius in metres.
        /// </summary>
        public void coresearchfunctions(messageid messageID, double searchRadius, double clickEasting, double clickNorthing)
        {
            List<int> found_external = new List<int>(); // list of snap nodes, to be compared to corresponding elements for given CAD layer
            coord clickCoord = new coord(clickEasting, clickNorthing, 0d);   // world coordinates of actual pen marker

            // The search helpers fill worldCoordList and found_external, which are then passed on
            // together; later steps assume position i in one matches position i in the other.
            List<coord> worldCoordList = new List<coord>();

            if (searchRadius <= 0)
                searchRadius = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.searchradiusMeter;

            switch (messageID)
            {
                // do NOT search existing graphics or nodes
                case messageid.windowedge:
                case messageid.windowcorner:
                case messageid.windowmid:
                case messageid.screen_edit_point:
                case messageid.screen_cut_point:
                case messageid.cut_window:
                case messageid.cut_remove:
                case messageid.cut_read:
                case messageid.cut_fill:
                case messageid.addlineedge:
                case messageid.addlinemid:
                case messageid.copy_forward:
                case messageid.copy_reverse:
                case messageid.searchline:
                    // The tap itself is the only coordinate here. Only some of these ids count as
                    // simple in IsSimpleAction; windowedge, windowcorner, screen_edit_point and
                    // screen_cut_point take the other path in ProcessSimpleAction and end in
                    // SendCoordinates with the single tap.
                    worldCoordList.Add(clickCoord);
                    ProcessSimpleAction(ref worldCoordList, ref found_external, messageID, searchRadius);
                    return;

                case messageid.copysingle:
                case messageid.copysingle_legacy:
                    // Collects coordinates of elements at the tapped node; if none is found the
                    // tap itself is sent, so the receiver always gets at least one coordinate.
                    // This path bypasses ProcessSimpleAction and its header-node filter.
                    MoveElementsAtNode(clickCoord, ref worldCoordList, searchRadius, false);
                    if (worldCoordList.Count == 0) worldCoordList.Add(clickCoord);
                    iface.SendCoordinates(ref worldCoordList, ref found_external, messageID);
                    return;
                case messageid.snap_stretch_polygon:
                case messageid.snap_edit_polygon2:
                case messageid.changelinearstring_legacy:
                    // Any exception from the search or the processing is logged at verbose level
                    // and swallowed; the break then ends the method, so nothing may have been sent
                    // through iface.
                    try
                    {
                        GetNearestCoords(clickCoord, ref worldCoordList, ref found_external, searchRadius, false);
                        ProcessSimpleAction(ref worldCoordList, ref found_external, messageID, searchRadius);
                    }
                    catch (Exception e)
                    {
                        diagnostics.CommonDiagnostics(e, "", DiagnosticsLevel.Verbose);
                    }
                    break;
                case messageid.snap_edit_polygon1:
                case messageid.changelinearstring:
                case messageid.backsight_stack:
                case messageid.exporting_nodename:
                case messageid.cyc_external_issnap:
                    GetNearestCoords(clickCoord, ref worldCoordList, ref found_external, searchRadius, false);
                    // With no designated CAD layers (indexList null or empty), every search hit is
                    // discarded, so these actions never snap to an existing node.
                    if (indexList == null || indexList.Count < 1)
                    {
                        found_external.Clear();
                        worldCoordList.Clear();
                    }
                    else
                    {
                        // i advances only when the element is kept, because after a RemoveAt the
                        // next element has shifted into position i. Example: found_external [3, 7,
                        // 5] with indexList [5, 3] drops 7 and leaves [3, 5]. The matching
                        // coordinate is removed only while both lists have the same length.
                        for (int i = 0; i < found_external.Count; )     // keep only elements belonging to a designated CAD layer
                        {
                            bool change = true;
                            foreach (int temp in indexList)
                            {
                                if (found_external[i] == temp)
                                {
                                    change = false;
                                    break;
                                }
                            }
                            if (change)
                            {
                                if (worldCoordList.Count == found_external.Count)  // there are n CabdNodes and n layers
                                    worldCoordList.RemoveAt(i);
                                found_external.RemoveAt(i);
                            }
                            else
                            {
                                i++;
                            }
                        }
                    }
                    // With no hits left, every action in this group except cyc_external_issnap
                    // ends without sending anything. cyc_external_issnap is always forwarded, even
                    // with empty lists, and then reaches SendCoordinates with no coordinates.
                    if (messageID != messageid.cyc_external_issnap && found_external.Count <= 0)            // if something is left after this procedure, then we consider it a snap point
                        break;
                    ProcessSimpleAction(ref worldCoordList, ref found_external, messageID, searchRadius);
                    return;
                    
                case messageid.drawcircle_origin:
                case messageid.drawcircle_second:
                    // Rebuilds the same tap coordinate. Unlike the other nearest-coordinate
                    // searches, GetNearestCoords is called here with its last argument true.
                    clickCoord = new coord(clickEasting, clickNorthing, 0d); // -> coordinate of the pen cursor | we search for coordinates in reference to pen cursor
                    GetNearestCoords(clickCoord, ref worldCoordList, ref found_external, searchRadius, true);
                    ProcessSimpleAction(ref worldCoordList, ref found_external, messageID, searchRadius);
                    return;
                case messageid.screen_displace_new_origin:
                case messageid.screen_displace_second_point:
                    // This overload of MoveElementsAtNode also fills found_external, unlike the
                    // copysingle call above.
                    MoveElementsAtNode(clickCoord, ref worldCoordList, ref found_external, searchRadius);
                    ProcessSimpleAction(ref worldCoordList, ref found_external, messageID, searchRadius);
                    return;
                case messageid.displace_arecloud_or_polygon:
                    // The polygon search gets false here and true for the _xy variant below;
                    // ProcessSimpleAction skips the header-node filter for both ids.
                    CoreSearchFunctionsForPolygon(clickCoord, false, ref worldCoordList, ref found_external, searchRadius);
                    ProcessSimpleAction(ref worldCoordList, ref found_external, messageID, searchRadius);
                    return;
                case messageid.displace_arecloud_or_polygon_xy:
                    CoreSearchFunctionsForPolygon(clickCoord, true, ref worldCoordList, ref found_external, searchRadius);
                    ProcessSimpleAction(ref worldCoordList, ref found_external, messageID, searchRadius);
                    return;
                case messageid.cyc_external_preview_update_legacy:
                    GetNearestCoords(clickCoord, ref worldCoordList, ref found_external, searchRadius, false);
                    // Sends the nearest-search results as found, without header-node filtering or
                    // snap selection.
                    iface.SendCoordinates(ref worldCoordList, ref found_external, messageID);
                    return;
                // Message ids not listed here produce no output.
                default: return;
            }
        }
        /// <summary>
        /// Names the actions that ProcessSimpleAction resolves by calling GetSnapElement around the
        /// first coordinate, instead of using the search lists.
        /// </summary>
        bool IsSimpleAction(messageid action)
        {
            switch (action)
            {
                case messageid.windowmid:
                case messageid.cut_window:
                case messageid.cut_remove:
                case messageid.cut_read:
                case messageid.cut_fill:
                case messageid.addlineedge:
                case messageid.addlinemid:
                case messageid.copy_forward:
                case messageid.copy_reverse:
                case messageid.searchline:
                    return true;
            }
            return false;
        }

        #region SearchFunction
        /// <summary>
        /// Sends one action's search result through iface. Simple actions look up snap elements
        /// near the first coordinate and send one of three shapes: no snap (index -1), a list of
        /// candidates, or a single index. Other actions first drop header nodes, then send snap
        /// points when more than one coordinate remains, or otherwise the coordinate list. Returns
        /// false only for a simple action with no coordinate; the callers shown ignore the return
        /// value.
        /// </summary>
        bool ProcessSimpleAction(ref List<coord> coords, ref List<int> found_external, messageid messageID, double searchRadius)
        {
            if (IsSimpleAction(messageID))
            {
                if (coords.Count == 0)
                {
                    iface.SendCoordinateAndGraphic(new coord(), -1, messageID, false); // send empty coordinate
                    return false;
                }
                coord clickcoord = coords[0];    // we assume that only the first coordinate is the penmarker, the other coordinates are dummy coords required for action preview

                List<int> snap_elements = new List<int>();
                int index = -1;            
                GetSnapElement(clickcoord, messageID, searchRadius, ref snap_elements);   // get index of nearest snap node for given action

                if (snap_elements.Count == 0)    // no snap node available
                {
                    iface.SendCoordinateAndGraphic(clickcoord, -1, messageID, false); // correct for non-snap actions 
                    return true;
                }

                if (snap_elements.Count > 1)// multiple snap nodes available
                {
                    iface.SendCoordinateAndGraphicList(clickcoord, snap_elements, messageID, false);   // send multiple snapnodes for preview
                    return true;
                }

                /////////// ONLY ONE RELEVANT SNAP NODE AVAILABLE REMAINING /////////////
                if (snap_elements.Count > 0)
                {
                    // The count is exactly one here, since zero and more than one both returned
                    // above.
                    index = snap_elements[0];
                    iface.SendCoordinateAndGraphic(clickcoord, index, messageID, false);
                }
                return true;
            }

            // These four actions keep header nodes in their lists.
            if (messageID != messageid.displace_arecloud_or_polygon
                && messageID != messageid.displace_arecloud_or_polygon_xy
                && messageID != messageid.backsight_stack
                && messageID != messageid.exporting_nodename)
            {
                // found_external and coords are walked in step. A header node is removed from both
                // at position i, and i is not advanced, so the element that moved into i is
                // checked next. Entries for which GetAnyFreenode returns null are kept.
                for (int i = 0; i < found_external.Count; )
                {
                    freenode node = GetAnyFreenode(found_external[i]);
                    if (node != null && node.pointType == PointType.HeaderNode)   // header nodes are no snap nodes
                    {
                        found_external.RemoveAt(i);
                        coords.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }

            // With several coordinates only the element indices are sent as snap points; the
            // coordinate list itself is not passed.
            if (coords.Count > 1)
            {
                iface.SendSnapPoints(messageID, ref found_external);
                return true;
            }
            iface.SendCoordinates(ref coords, ref found_external, messageID);
            return true;
        }

        #endregion

        
        /// <summary>
        /// Adds a node at c without checking for an existing one, unlike EnsureNodeExists, and
        /// without notifying EscodeWorker.
        /// </summary>
        public int AddFreeNodeForced(coord c)
        {
            return Addfreenode(c);
        }


        /// <summary>
        /// Reports the index to EscodeWorker only when it is zero or more, and returns it unchanged
        /// either way, so a negative index passes through without notice.
        /// </summary>
        public int SendIndexForNewNode(int newindex)
        {
            if (newindex >= 0)
            {
                iface.EscodeWorker.NodeIndexEventHandler(newindex);
            }
            return newindex;
        }


        // ensures node at point c, returns index. 
        public int EnsureNodeExistsAndSendIndex(coord c, bool checkOnlyXY = false)
        {
            // The value from NodeExists is passed to WRAP.NODE_GetData, and the index returned and
            // reported is that node's common_index, not the lookup value. When no node matches,
            // one is added, and the index from Addfreenode is reported and returned instead.
            int node_index = NodeExists(c, checkOnlyXY);
            if (node_index >= 0)
            {
                freenode node = (freenode)WRAP.NODE_GetData(node_index, PointType.FreeNode);
                iface.EscodeWorker.NodeIndexEventHandler(node.common_index);
                return node.common_index;
            }
            node_index = Addfreenode(c);

            iface.EscodeWorker.NodeIndexEventHandler(node_index);
            return node_index;
        }

        public int EnsureNodeExists(coord c)
        {
            // Same lookup as EnsureNodeExistsAndSendIndex with a full-coordinate match
            // (checkOnlyXY false), but EscodeWorker is not notified.
            int node_index = NodeExists(c, false);
            if (node_index >= 0)
            {
                freenode node = (freenode)WRAP.NODE_GetData(node_index, PointType.FreeNode);
                return node.common_index;
            }
            return Addfreenode(c);
        }

        public int EnsureNodeExistsNoGraphics(coord c)
        {
            // ensure there are no graphics generated as part of the action.
            Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.suppress_graphics = true;
            // The flag is set only around this call and reset to false afterwards, not restored to
            // whatever value it held before.
            int index = EnsureNodeExists(c);
            Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.suppress_graphics = false;
            return index;
        }

        #region Layer Operations

        public int LayerExists(string layername)
        {
            // Every "@@" is stripped before comparing, so "@@Roads" and "Roads" find the same
            // layer. The comparison uses the current culture and is case-sensitive; -1 means no
            // match.
            string temp = layername.Replace("@@", "");
            int index = LayerModelList.FindIndex(i => string.Compare(i.Name, temp, StringComparison.CurrentCulture) == 0);
            return index;
            
        }
        int AddLayer(LayerModel layerRecord)
        {
            // Defaults to replacing a layer of the same name.
            return AddLayer(layerRecord, true);
        }
        int AddLayer(LayerModel layerRecord, bool replaceExisting)
        {
            // An existing name wins: when replaceExisting is set, the record replaces the old
            // entry in place, and the old index is returned either way. Only a new, non-empty name
            // is appended, at index Count - 1; a null record or an empty name gives -1.
            int layerExistingIndex = LayerExists(layerRecord.Name);
            if (layerExistingIndex >= 0)
            {
                if (replaceExisting)
                    InsertLayer(layerExistingIndex, layerRecord);
                return layerExistingIndex;
            }
            if (layerRecord == null || string.IsNullOrEmpty(layerRecord.Name))
                return -1;
            LayerModelList.Add(layerRecord);
            return LayerModelList.Count - 1;
        }

        /// <summary>
        /// Name-only counterpart of AddLayer. Replacing an existing entry puts in a fresh visible
        /// LayerModel that carries just the name, so the old entry's other settings are not kept.
        /// </summary>
        int AddLayerViaName(string layerName, bool replaceExisting)
        {
            int layerExistingIndex = LayerExists(layerName);
            if (layerExistingIndex >= 0)
            {
                if (replaceExisting)
                    InsertLayerViaName(layerExistingIndex, layerName);
                return layerExistingIndex;
            }
            if (string.IsNullOrEmpty(layerName))
                return -1;
            // layer with given name did not exist, so we explicitly create a new one
            LayerModel layerRecord = new LayerModel() { Name = layerName, Visibility = true };
            LayerModelList.Add(layerRecord);
            return LayerModelList.Count - 1;
        }
        public string GetLayerName(int layindex)
        {
            // Any index outside 0..Count-1 yields the name "default" rather than an error.
            if (layindex < 0 || LayerModelList.Count < (layindex + 1))
            {
                return "default";
            }
            return LayerModelList[layindex].Name;
        }



        public bool GetLayerFrozen(int layindex)
        {
            // An out-of-range index reports the layer as not frozen.
            if (layindex < 0 || LayerModelList.Count < (layindex + 1))
            {
                // layer not found
                return false;
            }
            return LayerModelList[layindex].Frozen;

        }
        public int GetLayerIndex(string layername)
        {
            // An unknown name is not an error: it is logged and added as a new visible layer.
            // Example: "@@Walls" with no such layer is appended as "Walls", and the old Count is
            // returned. An empty stripped name is not added and gives -1 when no layer matches it.
            int layerExistsIndex = LayerExists(layername);
            if (layerExistsIndex >= 0)
            {
                return layerExistsIndex;
            }
            string temp = layername.Replace("@@", "");
            diagnostics.CommonDiagnostics("store", "layer created by name only: " + temp, DiagnosticsLevel.Verbose);
            // create layer since it's not found
            return AddLayerViaName(temp, true);
        }

        /// <summary>
        /// Replaces the entry at layerIndex while keeping its position; removing and then inserting
        /// at the same index leaves every other layer's index unchanged. Returns false for an index
        /// outside the list.
        /// </summary>
        bool InsertLayer(int layerIndex, LayerModel layerRecord)
        {
            if (layerIndex < 0 || layerIndex >= LayerModelList.Count)
            {
                return false;
            }
            LayerModelList.RemoveAt(layerIndex);
            LayerModelList.Insert(layerIndex, layerRecord);
            return true;
        }
        bool InsertLayerViaName(int layerIndex, string layerName)
        {
            LayerModel layerModel = new LayerModel() { Name = layerName, Visibility = true };
            bool success = InsertLayer(layerIndex, layerModel);
            return success;
        }
        public LayerModel GetLayer(int layerindex)
        {
            LayerModel layermodel = null;
            // An out-of-range index falls back to the first layer; null comes back only when the
            // list is empty.
            if (layerindex >= 0 && layerindex < LayerModelList.Count)
            {
                layermodel = LayerModelList[layerindex];
            }
            else if (LayerModelList.Count > 0)
            {
                layermodel = LayerModelList[0];
            }
            return layermodel;
        }
        public TextSpecification GetStyleTextSpecification(int textStyleindex)
        {
            TextSpecification textSpecification = new TextSpecification();
            // The while(true) runs once and each break leaves it, so an index below zero or past
            // the end of StyleModelList gives a default TextSpecification. A valid index must hold
            // a StyleTextModel or the cast throws; the result comes from ObjectClone.Clone of that
            // style's TextSpecification.
            while (true)
            {
                if ((textStyleindex < 0))
                {
                    break;
                }
                if ((StyleModelList.Count <= textStyleindex))
                {
                    break;
                }
                textSpecification = ObjectClone.Clone<TextSpecification>(((StyleTextModel)StyleModelList[textStyleindex]).TextSpecification);

                break;
            }
            return textSpecification;
        }


        #endregion Layer Operations
    }
}
