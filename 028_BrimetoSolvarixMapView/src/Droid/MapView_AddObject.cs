using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView
    {
        /// <summary>
        /// Only SolvarixNodeText is stored here; any other layer is ignored. A null object adds
        /// nothing.
        /// </summary>
        private void AddVBOElement(SolvarixRenderType layer, VBOBufferObject vboBufferObject)
        {
            if (vboBufferObject == null) return;

            switch (layer)
            {
                case SolvarixRenderType.SolvarixNodeText:
                    lock (this._textBuffers)
                    {
                        // Remove before Add keeps one entry per SolvarixID, so a newer object
                        // replaces the older one and Add cannot throw on a duplicate key.
                        if (this._textBuffers.ContainsKey(vboBufferObject.SolvarixID))
                        {
                            this._textBuffers.Remove(vboBufferObject.SolvarixID);
                        }

                        this._textBuffers.Add(vboBufferObject.SolvarixID, vboBufferObject);
                    }

                    break;
            }
        }

        public void AddObjectToLayer(SolvarixRenderType layer, VBOGraphicObject vboGraphicElement)
        {
            switch (layer)
            {
                case SolvarixRenderType.SolvarixGraphic:
                case SolvarixRenderType.SolvarixNodes:
                case SolvarixRenderType.LoftingGraphic:
                case SolvarixRenderType.GridGraphic:
                case SolvarixRenderType.FixedGraphic:
                case SolvarixRenderType.SlopeGraphic:
                case SolvarixRenderType.ModelGraphic:
                case SolvarixRenderType.CornerGraphicFixed:
                // Every layer not listed below, including the named ones above, falls through to
                // the SolvarixGraphic list, so the layer passed in is not kept for these.
                default:
                    AddSolvarixGraphicsList(SolvarixRenderType.SolvarixGraphic, vboGraphicElement);
                    break;


                case SolvarixRenderType.PointWithGraphic:
                    // This lock is held around AddSolvarixGraphicsList, which takes a second lock on
                    // the list it gets for the layer.
                    lock (this._pointWithGraphicObjects)
                    {
                        this.AddSolvarixGraphicsList(
                            SolvarixRenderType.PointWithGraphic,
                            vboGraphicElement);
                    }

                    break;

                case SolvarixRenderType.FocusGraphic:
                    lock (this._focusGraphicsLock)
                    {
                        this.AddSolvarixGraphicsList(SolvarixRenderType.FocusGraphic, vboGraphicElement);
                    }

                    break;

                case SolvarixRenderType.SolvarixPointBitmaps:
                    lock (this._pointBitmapGraphics)
                    {
                        this.AddSolvarixGraphicsList(SolvarixRenderType.SolvarixPointBitmaps, vboGraphicElement);
                    }

                    break;

                case SolvarixRenderType.FocusGraphicText:
                    lock (this._focusTextGraphics)
                    {
                        this.AddSolvarixGraphicsList(SolvarixRenderType.FocusGraphicText, vboGraphicElement);
                    }

                    break;

                case SolvarixRenderType.StoredStakedPoints:
                    lock (this._storedStakedPointGraphics)
                    {
                        this.AddSolvarixGraphicsList(SolvarixRenderType.StoredStakedPoints, vboGraphicElement);
                    }

                    break;

                case SolvarixRenderType.TemporaryGraphic:
                    lock (this._temporaryGraphics)
                    {
                        this.AddSolvarixGraphicsList(SolvarixRenderType.TemporaryGraphic, vboGraphicElement);
                    }

                    break;

                case SolvarixRenderType.TemporaryNodeMarker:
                    lock (this._temporaryNodeMarkerGraphics)
                    {
                        this.AddSolvarixGraphicsList(SolvarixRenderType.TemporaryNodeMarker, vboGraphicElement);
                    }

                    break;
            }
        }

        /// <summary>
        /// SolvarixGraphic objects are appended with no ID check; every other layer keeps one object
        /// per SolvarixID, and the newer one replaces the older.
        /// </summary>
        private void AddObjectToSolvarixVboList(SolvarixRenderType layer, VBOBufferObject vboElement)
        {
            if (vboElement == null) return;

            if (layer == SolvarixRenderType.SolvarixGraphic)
            {
                lock (this.aeh)
                {
                    this.aeh.Add(vboElement);
                }
            }
            else
            {
                Dictionary<string, VBOBufferObject> vboList = null;

                vboList = this.GetVBOList(layer);

                // An unknown layer has no list, so the call returns without setting _verticesChanged.
                if (vboList == null) return;

                // Lock and add/replace element in VBO list.
                lock (vboList)
                {
                    if (vboList.ContainsKey(vboElement.SolvarixID))
                    {
                        // A replaced node's graphic is deleted before its entry is dropped, so its
                        // old buffer data does not remain.
                        if (layer == SolvarixRenderType.SolvarixNodes)
                        {
                            var node = vboList[vboElement.SolvarixID] as VBONodeObject;
                            this.DeleteSolvarixGraphic(SolvarixRenderType.SolvarixNodes, node);
                        }

                        vboList.Remove(vboElement.SolvarixID);
                    }

                    vboList.Add(vboElement.SolvarixID, vboElement);
                }
            }

            // _verticesChanged is set only after a successful add.
            this._verticesChanged = true;
        }

        /// <summary>
        /// Adds or replaces a graphic object by SolvarixID. Empty IDs get a prefixed counter ID
        /// first, e.g. the third focus object gets "F3". Failures are reported, not thrown.
        /// </summary>
        private void AddSolvarixGraphicsList(SolvarixRenderType layer, VBOGraphicObject vboGraphicElement)
        {
            if (vboGraphicElement == null) return;

            var vboGraphicElementList1 = this.GetSolvarixGraphicElementList(
                layer,
                layer == SolvarixRenderType.FocusGraphic);

            if (vboGraphicElementList1 == null) return;

            try
            {
                // Set the Solvarix ID

                if (vboGraphicElement.SolvarixID == string.Empty)
                {
                    // Layers not listed here keep the empty ID, so all of their unnamed objects
                    // share one key and each new one replaces the last.
                    switch (layer)
                    {
                        case SolvarixRenderType.FocusGraphic:
                        case SolvarixRenderType.FocusGraphicText:
                        case SolvarixRenderType.StakeFixedGraphics:
                            // FocusGraphic, FocusGraphicText and StakeFixedGraphics share afu, so
                            // their IDs never collide with each other.
                            this.afu++;
                            vboGraphicElement.SolvarixID = "F" + this.afu.ToString();
                            break;
                        case SolvarixRenderType.TemporaryGraphic:
                        case SolvarixRenderType.TemporaryNodeMarker:
                            this._lastTemporaryId++;
                            vboGraphicElement.SolvarixID = "T" + this._lastTemporaryId.ToString();
                            break;


                        case SolvarixRenderType.StoredStakedPoints:
                            this.afv++;
                            vboGraphicElement.SolvarixID = "S" + this.afv.ToString();
                            break;
                    }
                }

                // Add the element to the renderer list

                lock (vboGraphicElementList1)
                {
                    if (vboGraphicElementList1.ContainsKey(vboGraphicElement.SolvarixID))
                    {
                        vboGraphicElementList1.Remove(vboGraphicElement.SolvarixID);
                    }

                    vboGraphicElementList1.Add(vboGraphicElement.SolvarixID, vboGraphicElement);
                }

                this._verticesChanged = true;
            }
            catch (System.Exception ex)
            {
                this.RaiseOnMapViewError(ex, -1);
                this._mapDiagnostics.MapDiagnostics(ex, "AddObjectToSolvarixVBOList failed. Rendertype: " + layer.ToString());
            }

        }

        /// <summary>
        /// Unlike AddSolvarixGraphicsList, an existing entry with this ID is kept and the new object
        /// is dropped.
        /// </summary>
        private void AddSolvarixGraphicIfMissing(SolvarixRenderType layer, VBOGraphicObject vboGraphicElement, string solvarixId)
        {
            Dictionary<string, VBOGraphicObject> vboGraphicElementList = null;

            vboGraphicElementList = this.GetSolvarixGraphicElementList(layer, false);

            if (vboGraphicElementList == null) return;

            lock (vboGraphicElementList)
            {
                if (!vboGraphicElementList.ContainsKey(solvarixId) && vboGraphicElement != null)
                {
                    vboGraphicElementList.Add(solvarixId, vboGraphicElement);
                }
            }
        }
    }
}
