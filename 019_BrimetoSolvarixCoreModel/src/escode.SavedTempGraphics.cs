/*
 * Builds polyline graphics from lists of stored indices and keeps them in the interface's list of
 * last saved temporary elements, paired by position with a parallel list of escode indices.
 * FillTemporayGraphicToEditGraphics looks up the layer and styles once and hands each non-empty
 * trace to SetFixedGraphicToSavedTempGraphic. That method appends the graphic and its escode index
 * together and then requests a map redraw. RemoveSavedTempGraphic removes one matching position
 * from both lists, so the two lists have to stay the same length and in step.
 */
using Brimeto.Solvarix.Core.Model.Escode;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.Storage.Results;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.TypesAndEnums;
using System;
using System.Collections.Generic;
using System.Linq;


using Newtonsoft.Json;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model
{
    #region escode
    /// <summary>
    /// escode encapsulate a escode number (standartised fieldbook code) and its related graphic top operate it
    /// </summary>
    public partial class escode
    {
        #region construction
        #endregion
        #region public method

        public void FillTemporayGraphicToEditGraphics(List<int> fixedtrace, List<int> fixedtrace2, List<List<int>> fixedtraceX, int escodeIndex = -1)
        {
            int linestyleIndex = default, areastyleIndex = default;
            int layerIndex = intface.Store.GetLayerIndex(definition.LayerName);

            areastyleIndex = intface.Store.GetAreaStyleModelFromString(this.definition.AreaStyleName);
            if (fixedtrace != null)
            {
                // The line style is looked up only when fixedtrace is non-null. If fixedtrace is
                // null, graphics from fixedtrace2 and fixedtraceX get the default line style index
                // 0.
                linestyleIndex = intface.Store.GetLineStyleModelFromString(this.definition.StyleName);
                if (fixedtrace.Count > 0)
                    SetFixedGraphicToSavedTempGraphic(fixedtrace, layerIndex, linestyleIndex, areastyleIndex, escodeIndex);
            }

            if (fixedtrace2 != null)
                if (fixedtrace2.Count > 0)
                    SetFixedGraphicToSavedTempGraphic(fixedtrace2, layerIndex, linestyleIndex, areastyleIndex, escodeIndex);

            if (fixedtraceX != null)
                if (fixedtraceX.Count > 0)
                {
                    // Empty inner traces are skipped, so each remaining trace produces its own
                    // graphic with the same layer, styles and escode index.
                    foreach (var tr in fixedtraceX.Where(F => F.Count > 0))
                        SetFixedGraphicToSavedTempGraphic(tr, layerIndex, linestyleIndex, areastyleIndex, escodeIndex);
                }
        }
        private graphicspolyline CreateSaveTempGraphicFixed(List<int> idxlist, int layerIndex, int lineStyleIndex, int areaStyleIndex)
        {            
            return new graphicspolyline(graphicFactory.GetGraphicWrapper(GraphicType.GraphPolyPolyline), idxlist, layerIndex, lineStyleIndex, areaStyleIndex);
        }
        /// <summary>
        /// The caller's idxlist is passed on to the new graphic and may be changed here.
        /// </summary>
        public void SetFixedGraphicToSavedTempGraphic(List<int> idxlist, int layerIndex, int lineStyleIndex, int areaStyleIndex,int escodeIndex)
        {
            int idxcount = idxlist.Count;


            // A single index is repeated so the polyline gets two entries. For example, [7]
            // becomes [7, 7].
            if (idxcount == 1)
            {
                var fixedgraphic = idxlist[0];
                idxlist.Add(fixedgraphic);
            }

            var nline = CreateSaveTempGraphicFixed(idxlist, layerIndex, lineStyleIndex, areaStyleIndex);


            // Both additions are made under one lock so that position n in each list refers to the
            // same graphic.
            lock (intface.LastSavedTemporaryElements)
            {
                intface.LastSavedTemporaryEscodeIndics.Add(escodeIndex);
                intface.LastSavedTemporaryElements.Add(nline);
            }

            // These values are set before the redraw that reloads indexes from the store and
            // redraws the selected temporary graphics.
            intface.CurrentGraphicID = Int32.MaxValue;
            intface.IsNodeIndex = !(true);
            intface.RedrawMap(TypesAndEnums.RedrawMapMode.ReloadIndexesFromStoreRedrawSelectedTempGraphics);
        }
        
        public void RemoveSavedTempGraphic(int escodeIndex)
        {
            if(intface.LastSavedTemporaryElements!=null)
                if (intface.LastSavedTemporaryElements.Count > 0)
                {
                    // Only the first entry with this escode index is removed. Later entries with
                    // the same index, such as several traces added by one fill call, remain.
                    var idx = FindIndexForEscodeIndex(escodeIndex);
                    if (idx > -1)
                    {
                        // Each list is bounds-checked on its own before removal.
                        if (idx <= intface.LastSavedTemporaryEscodeIndics.Count - 1)
                            intface.LastSavedTemporaryEscodeIndics.RemoveAt(idx);
                        if (idx <= intface.LastSavedTemporaryElements.Count - 1)
                            intface.LastSavedTemporaryElements.RemoveAt(idx);
                    }
                }
        }
        /// <summary>
        /// Uses a linear search and returns the first matching position, or -1 if there is none.
        /// </summary>
        private int FindIndexForEscodeIndex(int escodeIndex)
        {
            int index = -1;
            for (int n = 0; n <= intface.LastSavedTemporaryEscodeIndics.Count - 1; n++)
            {
                if (intface.LastSavedTemporaryEscodeIndics[n] == escodeIndex)
                {
                    index = n;
                    break;
                }
            }

            return index;
        }
        #endregion
        #region private mtehods
        #endregion
    }
    #endregion
}
