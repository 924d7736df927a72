/*
 * Provides the base for recorded items: each holds a type, a payload object, an index and a
 * description, and saves itself by writing its type byte. Subclasses write their own fields after
 * calling the base SaveItem, and a matching reading constructor reads them back. Replay in the
 * base applies nothing and returns false, so each subclass that can be replayed overrides it. The
 * protected helpers work in both directions. ProcessGraphic turns a live graphic into a record
 * that carries layer and style names, or reads such a record back by its type byte. GetNodeRefs,
 * GetBestLayIndex and the GIS lookups map saved references back onto a store during replay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Storage.Core.Types;
using GraphicType = Brimeto.Solvarix.Storage.Core.Types.GraphicType;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    /// <summary>
    /// itemtype decides the byte written first by SaveItem, and thedata holds whatever payload the
    /// subclass records.
    /// </summary>
    public class recorderitem
    {
        /// <summary>
        /// Resolved from the dependency manager once for each instance; both tempdiag and the error
        /// logging in ProcessGraphic use it.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();

        protected recorderitemtype itemtype;
        /// <summary>
        /// The payload type depends on the item: a string for session start, or a rec_* record
        /// object once ProcessGraphic has converted or read a graphic.
        /// </summary>
        protected object thedata;
        /// <summary>
        /// Stays -1 unless the three-argument constructor supplies a value.
        /// </summary>
        protected int indexval = -1;
        /// <summary>
        /// Keeps "None" unless a subclass assigns it; Description returns this value unless
        /// overridden.
        /// </summary>
        protected string description = "None";

        public recorderitem()
        {
        }

        /// <summary>
        /// Reads nothing from the reader and leaves itemtype at its default, so a derived reading
        /// constructor must set its own type and read its own fields after this call.
        /// </summary>
        public recorderitem(surveyreader sr)
        {

        }

        /// <summary>
        /// The values are stored as given, without checks.
        /// </summary>
        public recorderitem(recorderitemtype itemType, object theData, int indexVal)
        {
            itemtype = itemType;
            indexval = indexVal;
            thedata = theData;
        }
        /// <summary>
        /// Node references of a saved graphic as node indices of the store: references without a
        /// node (negative index) and indices the store does not hold (any more) are left out, so
        /// the list may be shorter than the saved one.
        /// </summary>
        protected List<int> GetNodeRefs(List<compact_gfxnoderef> noderefs, store st)
        {
            // Capacity follows the saved count; a null list gives an empty list with capacity 0.
            List<int> ret = new List<int>(noderefs == null ? 0 : noderefs.Count);
            // A null store also yields an empty list, because no index can be checked against it.
            if (noderefs == null || st == null)
            {
                return ret;
            }
            foreach (compact_gfxnoderef noderef in noderefs)
            {
                // The upper bound is NODE_FreenodeCount. Example: with a count of 10, saved
                // indices 3, -1 and 10 give the list [3].
                if (noderef != null && noderef.nindex >= 0 && noderef.nindex < st.NODE_FreenodeCount)
                {
                    ret.Add(noderef.nindex);
                }
            }
            return ret;
        }

        /// <summary>
        /// The layer a replayed graphic goes on: the layer of the saved name, else the saved index
        /// while the store has a layer there, else a layer made under the saved name; 0 when no
        /// name was saved.
        /// </summary>
        protected int GetBestLayIndex(string layername, int layerindex, store st)
        {
            if (!string.IsNullOrEmpty(layername))
            {
                // A negative result means no layer has that name, so the saved index is tried
                // next.
                int index = st.LayerExists(layername);
                if (index >= 0)
                {
                    return index;
                }
            }
            // Example: the name "Walls" is not found and the saved index is 2. A store with 5
            // layers returns 2, while a store with 2 layers falls through to
            // GetLayerIndex("Walls").
            if (st.LayerModelList != null && layerindex >= 0 && layerindex < st.LayerModelList.Count)
            {
                return layerindex;
            }
            // st must not be null here, because LayerModelList is read on it whether or not a name
            // was given.
            return string.IsNullOrEmpty(layername) ? 0 : st.GetLayerIndex(layername);
        }

        public recorderitemtype MyType
        {
            get
            {
                return (itemtype);
            }
        }

        /// <summary>
        /// This byte is the first thing every item writes, so its value is what identifies the item
        /// type in the stream.
        /// </summary>
        public byte MyTypeByte
        {
            get
            {
                return ((byte)itemtype);
            }
        }

        /// <summary>
        /// With ReplayDiag on, the type name is traced with a "~~" prefix. pointdata_changenode and
        /// any type not listed trace nothing. Overrides call this first so that the type byte comes
        /// before their own fields.
        /// </summary>
        public virtual void SaveItem(surveywriter sw)
        {
            if (Constants.ReplayDiag)
            {
                switch (MyType)
                {
                    case recorderitemtype.none:
                        tempdiag("~~none");
                        break;
                    case recorderitemtype.sessionstart:
                        tempdiag("~~sessionstart");
                        break;
                    case recorderitemtype.sessionend:
                        tempdiag("~~sessionend");
                        break;
                    case recorderitemtype.importstart:
                        tempdiag("~~importstart");
                        break;
                    case recorderitemtype.importend:
                        tempdiag("~~importend");
                        break;
                    case recorderitemtype.processstart:
                        tempdiag("~~processstart");
                        break;
                    case recorderitemtype.processend:
                        tempdiag("~~processend");
                        break;
                    case recorderitemtype.configpack:
                        tempdiag("~~configpack");
                        break;
                    case recorderitemtype.configpack_update:
                        tempdiag("~~configpack_update");
                        break;
                    case recorderitemtype.pointdata_update:
                        tempdiag("~~pointdata_update");
                        break;

                    case recorderitemtype.node_add:
                        tempdiag("~~node_add");
                        break;
                    case recorderitemtype.node_remove:
                        tempdiag("~~node_remove");
                        break;
                    case recorderitemtype.node_replace:
                        tempdiag("~~node_replace");
                        break;
                    case recorderitemtype.node_deletelist:
                        tempdiag("~~node_deletelist");
                        break;

                    case recorderitemtype.gfx_add:
                        tempdiag("~~gfx_add");
                        break;
                    case recorderitemtype.gfx_remove:
                        tempdiag("~~gfx_remove");
                        break;
                    case recorderitemtype.gfx_replace:
                        tempdiag("~~gfx_replace");
                        break;
                    case recorderitemtype.gfx_remember:
                        tempdiag("~~gfx_remember");
                        break;
                    case recorderitemtype.gfx_textadjust:
                        tempdiag("~~gfx_textadjust");
                        break;
                    case recorderitemtype.gfx_afteradjust:
                        tempdiag("~~gfx_afteradjust");
                        break;

                    case recorderitemtype.extra_add:
                        tempdiag("~~extra_add");
                        break;
                    case recorderitemtype.extra_remove:
                        tempdiag("~~extra_remove");
                        break;
                    case recorderitemtype.extra_replace:
                        tempdiag("~~extra_replace");
                        break;

                    case recorderitemtype.gis_add:
                        tempdiag("~~gis_add");
                        break;

                    case recorderitemtype.construct_add:
                        tempdiag("~~construct_add");
                        break;
                    case recorderitemtype.construct_remove:
                        tempdiag("~~construct_remove");
                        break;
                    case recorderitemtype.construct_replace:
                        tempdiag("~~construct_replace");
                        break;
                    case recorderitemtype.gistable_add:
                        tempdiag("~~gistable_add");
                        break;
                    case recorderitemtype.gis_replace:
                        tempdiag("~~gis_replace");
                        break;
                    case recorderitemtype.gis_remove:
                        tempdiag("~~gis_remove");
                        break;
                    case recorderitemtype.verify_add:
                        tempdiag("~~verify_add");
                        break;
                    case recorderitemtype.verify_remove:
                        tempdiag("~~verify_remove");
                        break;
                    case recorderitemtype.verify_replace:
                        tempdiag("~~verify_replace");
                        break;
                    case recorderitemtype.calib_add:
                        tempdiag("~~calib_add");
                        break;
                    case recorderitemtype.calib_remove:
                        tempdiag("~~calib_remove");
                        break;
                    case recorderitemtype.calib_replace:
                        tempdiag("~~calib_replace");
                        break;
                    case recorderitemtype.pointdata_changenode:
                        break;
                    default:
                        break;
                }
            }
            // Written whether or not the diagnostic trace is on.
            sw.Write(MyTypeByte);
        }

        public virtual string Description => description;

        protected void tempdiag(string ss)
        {
            // A null message is dropped rather than passed to the diagnostics writer.
            if (ss != null)
            {
                diagnostics.tpdiagwrite(ss);
            }
        }

        /// <summary>
        /// Base behaviour for types that cannot be replayed: nothing is applied to the store, and
        /// false reports that.
        /// </summary>
        public virtual bool Replay(ISolvarix pm, store st)
        {
            if (Constants.ReplayDiag)
            {
                tempdiag("**recorderitem UNHANDLED");
            }


            return false;
        }

        /// <summary>
        /// Replaces thedata with a record form of the live graphic. The layer index is stored as a
        /// layer name taken from the store, so that replay can resolve it by name through
        /// GetBestLayIndex. A null argument does nothing. A payload that is not a graphics object
        /// fails the cast, is logged, and leaves thedata unchanged.
        /// </summary>
        protected void ProcessGraphic(object theData, store st)
        {
            if (theData != null)
            {
                try
                {
                    string layername;
                    int PointModelCount;
                    rec_gfxpoint theRecGfxPoint;
                    GraphicType id;
                    graphics gfx = (graphics)theData;
                    id = gfx.id;

                    switch (id)
                    {
                        case GraphicType.GraphPoint:
                            {
                                graphicspoint sgp = (graphicspoint)theData;

                                layername = st.GetLayerName(gfx.LayerIndex);
                                PointModelCount = st.StylePointDrawModelList.Count;
                                // An out-of-range style index is set to 0 before the name lookup.
                                // Example: with 4 point styles, index 7 becomes 0 and the first
                                // style's name is recorded. With no styles at all, the lookup
                                // still throws and is logged by the catch.
                                if (sgp.pointindex < 0 || sgp.pointindex >= PointModelCount)
                                {
                                    sgp.pointindex = 0;
                                }
                                string pntname = st.StylePointDrawModelList[sgp.pointindex].Name;
                                theRecGfxPoint = new rec_gfxpoint(sgp, layername, pntname);
                                thedata = theRecGfxPoint;
                            }
                            break;
                        case GraphicType.unpolyline:
                            {
                                rec_gfxpolyline rex = new rec_gfxpolyline((graphicsline)theData, st.GetLayerName(gfx.LayerIndex));
                                thedata = rex;
                            }
                            break;
                        case GraphicType.GraphPolyPolyline:
                            {
                                rec_gfxpolyline rex = new rec_gfxpolyline((graphicspolyline)theData, st.GetLayerName(gfx.LayerIndex));
                                thedata = rex;
                            }
                            break;
                        case GraphicType.GFX_POLYOBJECT:
                            {
                                rec_gfxpolyobj rgp = new rec_gfxpolyobj((graphicspolyobject)theData, st.GetLayerName(gfx.LayerIndex));
                                thedata = rgp;
                            }
                            break;
                        case GraphicType.GraphCircle:
                            {
                                rec_gfxcirc1 rgc = new rec_gfxcirc1((graphicscircle)theData, st.GetLayerName(gfx.LayerIndex));
                                thedata = rgc;
                            }
                            break;
                        case GraphicType.GraphCircle2:
                            {
                                rec_gfx rgg = new rec_gfx((graphicscircle2)theData, st.GetLayerName(gfx.LayerIndex));
                                thedata = rgg;
                            }
                            break;
                        case GraphicType.GraphCircle3:
                            {
                                rec_gfx rgg = new rec_gfx((graphicscircle3)theData, st.GetLayerName(gfx.LayerIndex));
                                thedata = rgg;
                            }
                            break;
                        case GraphicType.GraphArc:
                            {
                                rec_gfxarc3 rga = new rec_gfxarc3((graphicsarc3)theData, st.GetLayerName(gfx.LayerIndex));
                                thedata = rga;
                            }
                            break;
                        case GraphicType.GraphPermStn:
                            {
                                // A permanent station is recorded with the same text record type
                                // that GraphText uses.
                                rec_gfxtext rgpm = new rec_gfxtext((graphicspermstn)theData, st.GetLayerName(gfx.LayerIndex));
                                thedata = rgpm;
                            }
                            break;

                        default:
                            // Types whose numeric value is above 21 go through the second switch.
                            // Below that, only symbolref is handled. Any other type leaves thedata
                            // at its previous value, which is not necessarily the graphic passed
                            // in.
                            if ((int)id > 21)
                            {
                                switch (id)
                                {
                                    case GraphicType.GraphText:
                                        {
                                            rec_gfxtext rgt = new rec_gfxtext((graphicstext)theData, st.GetLayerName(gfx.LayerIndex));
                                            thedata = rgt;
                                        }
                                        break;
                                    case GraphicType.GraphPolyMix:
                                        {
                                            // Unlike the other record types, the polymix record
                                            // also receives the store.
                                            rec_gfxpolymix rgm = new rec_gfxpolymix((graphicspolymix)theData, st.GetLayerName(gfx.LayerIndex), st);
                                            thedata = rgm;
                                        }
                                        break;
                                    case GraphicType.GraphRect2:
                                        {
                                            rec_gfxrect2 rgr = new rec_gfxrect2((graphicsrect2)theData, st.GetLayerName(gfx.LayerIndex));
                                            thedata = rgr;
                                        }
                                        break;
                                    case GraphicType.GraphRect3:
                                        {
                                            rec_gfx rgg = new rec_gfx((graphicsrect3)theData, st.GetLayerName(gfx.LayerIndex));
                                            thedata = rgg;
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                if (id == GraphicType.symbolref)
                                {
                                    rec_gfxsym rgs = new rec_gfxsym((graphicssymbol)theData, st.GetLayerName(gfx.LayerIndex));
                                    thedata = rgs;
                                }
                            }

                            break;
                    }
                }
                catch (Exception x)
                {
                    // Failed casts and lookups are logged as errors and swallowed, so the caller
                    // cannot tell that thedata was not replaced.
                    diagnostics.CommonDiagnostics(x, "", DiagnosticsLevel.Error);
                }

            }
        }

        /// <summary>
        /// The reading counterpart of the overload above: it maps the type byte to a graphic type
        /// and lets the matching record constructor read its fields from sr. The type-to-record
        /// mapping must stay the same in both overloads, or saved records will not read back. For a
        /// type with no case, nothing is read from sr and thedata is left as it was.
        /// </summary>
        protected void ProcessGraphic(byte gfxtyp, surveyreader sr)
        {

            // This conversion sits outside the try, so an exception from it reaches the caller
            // instead of being logged.
            GraphicType id = graphicconv.ToGraphic(gfxtyp);
            try
            {
                switch (id)
                {
                    case GraphicType.GraphPoint:
                        {
                            thedata = new rec_gfxpoint(id, sr);
                        }
                        break;
                    case GraphicType.unpolyline:
                        {
                            thedata = new rec_gfxpolyline(id, sr);
                        }
                        break;
                    case GraphicType.GraphPolyPolyline:
                        {
                            thedata = new rec_gfxpolyline(id, sr);
                        }
                        break;
                    case GraphicType.GFX_POLYOBJECT:
                        {
                            thedata = new rec_gfxpolyobj(id, sr);
                        }
                        break;
                    case GraphicType.GraphCircle:
                        {
                            thedata = new rec_gfxcirc1(id, sr);
                        }
                        break;
                    case GraphicType.GraphCircle2:
                        {
                            thedata = new rec_gfx(id, sr);
                        }
                        break;
                    case GraphicType.GraphCircle3:
                        {
                            thedata = new rec_gfx(id, sr);
                        }
                        break;
                    case GraphicType.GraphArc:
                        {
                            thedata = new rec_gfxarc3(id, sr);
                        }
                        break;
                    case GraphicType.GraphPermStn:
                        {
                            thedata = new rec_gfxtext(id, sr);
                        }
                        break;

                    default:




                        // The same split above 21 as in the writing overload, so that each type is
                        // read by the record class that wrote it.
                        if ((int)id > 21)
                        {

                            {
                                switch (id)
                                {
                                    case GraphicType.GraphText:
                                        {
                                            thedata = new rec_gfxtext(id, sr);
                                        }
                                        break;
                                    case GraphicType.GraphPolyMix:
                                        {
                                            thedata = new rec_gfxpolymix(id, sr);
                                        }
                                        break;
                                    case GraphicType.GraphRect2:
                                        {
                                            thedata = new rec_gfxrect2(id, sr);
                                        }
                                        break;
                                    case GraphicType.GraphRect3:
                                        {
                                            thedata = new rec_gfx(id, sr);
                                        }
                                        break;
                                }
                            }
                        }
                        else
                        {
                            if (id == GraphicType.symbolref)
                            {
                                {
                                    thedata = new rec_gfxsym(id, sr);
                                }
                            }
                        }

                        break;
                }
            }
            catch (Exception x)
            {
                // Read failures are logged and swallowed; sr is left wherever the failing
                // constructor stopped.
                diagnostics.CommonDiagnostics(x, "", DiagnosticsLevel.Error);
            }

        }

        /// <summary>
        /// Returns the index of the matching GIS data model, or -1. A non-empty graphic id list
        /// must match element by element in the same order, so [4,7] does not match a model holding
        /// [7,4]. An empty list falls back to a case-insensitive comparison of the guid. A null
        /// list, or a store without a GIS model list, gives -1 even when a guid is given.
        /// </summary>
        protected int FindGisRecordModel(store st, string solvarixGuid, List<int> graphicIdList)
        {
            if (null != st.GisDataModelList)
            {
                if (null != graphicIdList)
                {
                    if (graphicIdList.Count > 0)
                    {
                        return st.GisDataModelList.FindIndex(pe => pe.SolvarixGraphicIdList.SequenceEqual(graphicIdList));
                    }
                    return st.GisDataModelList.FindIndex(pe => pe.SolvarixGuid.Equals(solvarixGuid, StringComparison.InvariantCultureIgnoreCase));
                }
            }
            return -1;
        }
        /// <summary>
        /// Returns true only if the first definition with exactly this name has the geometry type
        /// "non spatial", compared without regard to case. A table with no definition counts as not
        /// non-spatial.
        /// </summary>
        protected bool IsNonSpatialTable(IStore st, string tableName)
        {
            // look up non spatial
            GisDefinitionModel gisDefModel = st.GisDefinitionModelList.FirstOrDefault(pg => pg.Name.Equals(tableName));
            if (gisDefModel != null && gisDefModel.GeometryType.Equals("non spatial", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }
    }
}
