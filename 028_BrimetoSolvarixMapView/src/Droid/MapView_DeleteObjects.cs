/*
 * Removes node and point-bitmap graphics from the map by integer index, and can blank a node's
 * buffer slots so it draws nothing. An index becomes an ID by prefix: "N" plus the index for node
 * buffers, "G" plus the index for point bitmaps. RemoveNodeFromMap first deletes the node entries,
 * then the bitmap entries through DeleteSolvarixGraphicsOverIndics, and then redraws each
 * normal-graphic index one by one. Some paths set Render to true so the view is drawn again.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView
    {
        public void RemoveNodeFromMap(List<int> fixedGraphicList, List<int> normalGraphicList, List<int> nodeList)
        {
            if (nodeList != null)
            {
                // Nodes go first with useGraphics off. The fixed list is then handled as point
                // bitmaps.
                this.DeleteSolvarixGraphicsOverIndics(nodeList, false, false);
                this.DeleteSolvarixGraphicsOverIndics(fixedGraphicList, true, false);

                if (normalGraphicList.Count > 0)
                {
                    // Normal graphics are not deleted here. Each index is redrawn on its own.
                    foreach (int index in normalGraphicList)
                    {
                        this.RedrawSpecificElement(false, index, false);
                    }
                }
            }
        }

        public void DeleteSolvarixGraphicsOverIndics(
            List<int> indexList,
            bool useGraphics = false,
            bool reduceObjectCounter = false)
        {
            if (indexList != null)
            {
                var solvarixId = string.Empty;

                // An empty list returns at once, and Render is left unchanged.
                if (indexList.Count < 1) return;

                foreach (int index in indexList)
                {
                    if (index < 0)
                    {
                        continue;
                    }

                    // With useGraphics on, the method returns at the first non-negative index. It
                    // either deletes that one bitmap or, if no "G" entry exists, does a full
                    // redraw with point bitmaps. Later indices are not visited and Render is not
                    // set.
                    if (useGraphics)
                    {
                        solvarixId = "G" + index.ToString();
                        if (this._pointBitmapGraphics != null)
                        {
                            if (this._pointBitmapGraphics.ContainsKey(solvarixId))
                            {
                                this.DeleteSolvarixGraphic(SolvarixRenderType.SolvarixPointBitmaps, solvarixId, false);
                                return;
                            }
                        }

                        this.RedrawMap(RedrawMapMode.FullWithPointBitmaps);
                        return;
                    }

                    solvarixId = "N" + index.ToString();

                    // An index with no "N" entry is skipped, so the counter below only falls for
                    // nodes that were found.
                    if (this._nodeBuffers.ContainsKey(solvarixId) == false) continue;

                    lock (this._nodeBuffers)
                    {
                        var node = this._nodeBuffers[solvarixId] as VBONodeObject;

                        if (node != null)
                        {
                            // The node's graphic is deleted before its entry leaves _nodeBuffers.
                            this.DeleteSolvarixGraphic(SolvarixRenderType.SolvarixNodes, node);
                            node = null;
                        }

                        this._nodeBuffers.Remove(solvarixId);
                    }

                    if (reduceObjectCounter)
                    {
                        // _drawnNodeCount goes down by one for each node actually removed.
                        this._drawnNodeCount--;
                    }
                }
            }

            // This is reached when indexList is null or the loop runs to the end, but not after an
            // early return.
            this.Render = true;
        }

        /// <summary>
        /// Zeroes the buffer ranges of a node so it draws nothing. Only SolvarixNodes objects that
        /// have a ListIndex other than -1 are changed.
        /// </summary>
        private void DeleteSpecificElement(SolvarixRenderType type, VBOBufferObject vboBufferObject)
        {
            int controlCounter;
            int indexCounter;
            int verticesCounter;
            int colorCounter;
            int indexListCounter;
            int pickCounter;

            // Delete the buffer object from VBO
            if (vboBufferObject.ListIndex == -1) return;

            if (type != SolvarixRenderType.SolvarixNodes) return;

            // The pick list may be null. Every other list must be present, or nothing is changed.
            this.GetGraphicObjectModifier(type, out var vl, out var cl, out var pl, out var nl, out var il);

            if (vl == null || cl == null || nl == null || il == null) return;

            // All four offsets start from ListIndex with strides of 12, 8, 6 and 12 per segment.
            // For example, ListIndex 24 and ObjectLength 2 zero vertices 24–47, colors 24–39 and
            // indices 24–35.
            for (controlCounter = 0; controlCounter < vboBufferObject.ObjectLength; controlCounter++)
            {
                verticesCounter = vboBufferObject.ListIndex + (controlCounter * 12);

                for (indexCounter = 0; indexCounter < 12; indexCounter++)
                {
                    vl[verticesCounter + indexCounter] = 0f;
                }

                colorCounter = vboBufferObject.ListIndex + (controlCounter * 8);

                for (indexCounter = 0; indexCounter < 8; indexCounter++)
                {
                    cl[colorCounter + indexCounter] = 0f;
                }

                indexListCounter = vboBufferObject.ListIndex + (controlCounter * 6);

                for (indexCounter = 0; indexCounter < 6; indexCounter++)
                {
                    il[indexListCounter + indexCounter] = 0;
                }

                // When there is no pick list, only the pick step is skipped. The other buffers are
                // still zeroed.
                if (pl == null) continue;

                pickCounter = vboBufferObject.ListIndex + (controlCounter * 12);

                for (indexCounter = 0; indexCounter < 12; indexCounter++)
                {
                    // Pick slots are set to -1 rather than 0.
                    pl[pickCounter + indexCounter] = -1f;
                }
            }
        }
    }
}
