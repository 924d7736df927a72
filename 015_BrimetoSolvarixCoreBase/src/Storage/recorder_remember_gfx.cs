/*
 * Records a finished graphic so that replay can rebuild it as an in-memory object rather than a
 * model entry. Both constructors hand their input to ProcessGraphic, which is expected to leave a
 * rec_gfx record in thedata: the live data plus the store, or a byte from a survey stream plus the
 * reader. Replay reads that record and resolves its stored nodes to node references in the store
 * through GetNodeRefs. It then picks a graphic class by the record's MyType. The rebuilt graphic
 * is left in st.WRAP.MemGFX and the record in st.WRAP.Mem_RecGFX, so later steps must read them
 * from the wrapper.
 */
using System;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Model.Interfaces;
using TypesAndEnums = Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Model.Storage;
using System.Collections.Generic;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    /// <summary>
    /// Store a copy of a graphic item that has been ended.
    /// this allows us to reconstruct it exactly as it was originally drawn.
    /// This is important for points etc where they are moved/changed and
    /// removed and replaced quite a bit.
    /// Any calls to start a graphic with the ids should NOT actually add nodes to the model!
    /// </summary>
    public class recorder_remember_gfx : recorderitem
    {
        /// <summary>
        /// thedata is cleared before ProcessGraphic runs, so it stays null unless ProcessGraphic
        /// sets it. In that case Description and Replay both take their no-record paths.
        /// </summary>
        public recorder_remember_gfx(object theData, int indexVal, store st)
        {
            itemtype = recorderitemtype.gfx_remember;
            indexval = indexVal; //which index for reference.
            thedata = null;
            ProcessGraphic(theData, st);
            description = "Remember gfx:" + indexVal.ToString();
        }

        /// <summary>
        /// The reads run in a fixed order that must match what wrote the stream: first the base
        /// part through base(sr), then the index integer, then one byte. That byte goes to
        /// ProcessGraphic together with the reader, which reads the rest.
        /// </summary>
        public recorder_remember_gfx(surveyreader sr) : base(sr)
        {
            itemtype = recorderitemtype.gfx_remember;
            indexval = sr.ReadInteger();
            thedata = null;
            ProcessGraphic(sr.ReadByte(), sr);
            description = "Remember gfx:" + indexval.ToString();
        }

        /// <summary>
        /// Once a record is held, the text names the graphic by its recorded type. Without a record
        /// it defers to base.Description.
        /// </summary>
        public override string Description
        {
            get
            {
                // thedata must be null or a rec_gfx; any other type makes this cast throw
                // InvalidCastException.
                rec_gfx gfx = (rec_gfx)thedata;
                if (gfx == null)
                {
                    return base.Description;
                }
                return "Remember " + Brimeto.Solvarix.Tools.SolvarixString.getgfxname(gfx.MyType);
            }
        }

        /// <summary>
        /// Replay rebuilds the graphic into st.WRAP.MemGFX and does not add it to the model.
        /// Returns true only when a graphic was built. Returns false when no graphic record is held,
        /// for an unhandled type, or when too few node references resolve.
        /// </summary>
        public override bool Replay(ISolvarix pm, store st)
        {
            if (Model.Constants.ReplayDiag)
                tempdiag("**recorder_remember_gfx --HANDLED--");
            // Each case below casts thedata again, to the subtype that matches MyType. A record
            // whose runtime type does not match its MyType throws InvalidCastException there.
            rec_gfx gfxdat = (rec_gfx)thedata;
			
            if (gfxdat != null)
            {
                // The layer and style indices are used exactly as recorded.
                // recorder_adjtxt_gfx.Replay differs here: it resolves the layer through
                // GetBestLayIndex, by name.
                int layindex = gfxdat.layerindex;
                int plindex = gfxdat.lineStyleIndex;
                int pnindex = gfxdat.areaStyleIndex;
	            // The record is put into the wrapper before dispatch. It therefore stays set even
	            // when no graphic is built and Replay returns false.
	            st.WRAP.Mem_RecGFX = gfxdat;
                // One wrapper, made by the factory for the recorded type, is passed to whichever
                // constructor runs below.
                IGraphicWrapper graph = DependencyInjection.DependencyManager.Get<IGraphicsFactory>().GetGraphicWrapper(gfxdat.MyType); ;
                switch (gfxdat.MyType)
                {
                    // A single resolved node reference is enough here; only the first one is used.
                    case GraphicType.GraphPoint:
                        {
                            rec_gfxpoint gdat = (rec_gfxpoint)thedata;
                            List<int> nlist = GetNodeRefs(gfxdat.nodes, st);
                            if (nlist.Count > 0)
                            {
                                // The draw style is looked up by point name first. If that fails,
                                // pointindex is used when it lies inside StylePointDrawModelList,
                                // otherwise 0. For example, with 5 entries a pointindex of 3 gives
                                // 3, while 7 or -1 gives 0.
                                int lineStyleIndex = st.GetIndexOfStylePointDrawModelList(gdat.pointname);
                                if (lineStyleIndex < 0)
                                {
                                    //set this as a default drawing for this point; currently using the same index as pointindex.
                                    if (gdat.pointindex < st.StylePointDrawModelList.Count && gdat.pointindex >= 0)
                                        lineStyleIndex = gdat.pointindex;
                                    else
                                        lineStyleIndex = 0;
                                }
                                // lineStyleIndex is passed as its own argument, separately from
                                // plindex.
                                graphicspoint gr = new graphicspoint(graph, nlist[0], layindex, plindex, pnindex, lineStyleIndex);
                                st.WRAP.MemGFX =  gr;
                                return true;
                            }
                        }
                        break;


                    // A polyline needs at least two resolved references. All of them are passed on
                    // in order, and fillme is copied from the record.
                    case GraphicType.GraphPolyPolyline:
                        {
                            rec_gfxpolyline gdat = (rec_gfxpolyline)thedata;
                            List<int> nlist = GetNodeRefs(gfxdat.nodes, st);
                            if (nlist.Count > 1)
                            {
                                graphicspolyline gr = new graphicspolyline(graph, nlist, layindex, plindex, pnindex);
                                gr.fillme = gdat.fillme;
                                st.WRAP.MemGFX =   gr;
                                return true;
                            }
                        }
                        break;


                    // A polygon uses the same rec_gfxpolyline record and graphicspolyline class as
                    // a polyline. Only the wrapper differs, since it was requested for the polygon
                    // type.
                    case GraphicType.gfxpolygon:
                        {
                            rec_gfxpolyline gdat = (rec_gfxpolyline)thedata;
                            List<int> nlist = GetNodeRefs(gfxdat.nodes, st);
                            if (nlist.Count > 1)
                            {
                                graphicspolyline gr = new graphicspolyline(graph, nlist, layindex, plindex, pnindex);
                                gr.fillme = gdat.fillme;
                                st.WRAP.MemGFX = gr;
                                return true;
                            }
                        }
                        break;


                    // A polyobject needs at least two resolved references. Its parameters are set
                    // through updatepars before any node is added.
                    case GraphicType.GFX_POLYOBJECT:
                        {
                            rec_gfxpolyobj gdat = (rec_gfxpolyobj)thedata;
                            List<int> nlist = GetNodeRefs(gfxdat.nodes, st);
                            if (nlist.Count > 1)
                            {
                                graphicspolyobject gr = new graphicspolyobject(graph, layindex, plindex, pnindex);
                                // New polyrec and polyelementrec values are built from the stored
                                // spec and pelrec rather than used directly.
                                Core.Model.TypesAndEnums.polyrec gd = new Core.Model.TypesAndEnums.polyrec(gdat.spec);
                                Core.Model.TypesAndEnums.polyelementrec pelrec = new Core.Model.TypesAndEnums.polyelementrec(gdat.pelrec);
                                gr.updatepars(gd, pelrec, null);
                                // blends gets one entry for every node added, so nodes and blends
                                // grow to the same length.
                                foreach (int a in nlist)
                                {
                                    gr.nodes.Add(a); graph.updateBoundfromLastnode();
                                    gr.blends.Add(pelrec);
                                }
                                st.WRAP.MemGFX = gr;
                                return true;
                            }
                        }
                        break;
					
                    // This takes one node plus the recorded radius; extra references are ignored.
                    case GraphicType.GraphCircle:
                        {
                            rec_gfxcirc1 gdat = (rec_gfxcirc1)thedata;
                            List<int> nlist = GetNodeRefs(gfxdat.nodes, st);
                            if (nlist.Count > 0)
                            {
                                graphicscircle gr = new graphicscircle(graph, nlist[0], gdat.radius, layindex, plindex, pnindex);
                                st.WRAP.MemGFX =  gr;
                                return true;
                            }
                        }
                        break;


                    // Circle2 needs two resolved references and Circle3 below needs three. Any
                    // references beyond those are ignored.
                    case GraphicType.GraphCircle2:
                        {
                            List<int> nlist = GetNodeRefs(gfxdat.nodes, st);
                            if (nlist.Count > 1)
                            {
                                graphicscircle2 gr = new graphicscircle2(graph, nlist[0], nlist[1], layindex, plindex, pnindex);
                                st.WRAP.MemGFX = gr;
                                return true;
                            }
                        }
                        break;


                    case GraphicType.GraphCircle3:
                        {
                            List<int> nlist = GetNodeRefs(gfxdat.nodes, st);
                            if (nlist.Count > 2)
                            {
                                graphicscircle3 gr = new graphicscircle3(graph, nlist[0], nlist[1], nlist[2], layindex, plindex, pnindex);
                                st.WRAP.MemGFX = gr;
                                return true;
                            }
                        }
                        break;

                    // The arc form is chosen by the number of resolved references. Two references
                    // build the arc from both nodes plus the stored bulge, and three build it from
                    // three nodes. Four or more match no inner case, so control reaches the outer
                    // break and Replay returns false.
                    case GraphicType.GraphArc:
                        {
                            rec_gfxarc3 gdat = (rec_gfxarc3)thedata;
                            List<int> nlist = GetNodeRefs(gfxdat.nodes, st);
                            if (nlist.Count > 1)
                            {
                                int ncnt = nlist.Count;
                                switch (ncnt)
                                {
                                    case 2:
                                        {
                                            graphicsarc3 gr = new graphicsarc3(graph, nlist[0], nlist[1], gdat.bulge, layindex, plindex, pnindex);
                                            st.WRAP.MemGFX = gr;
                                            return true;
                                        }
                                    case 3:
                                        {
                                            graphicsarc3 gr = new graphicsarc3(graph, nlist[0], nlist[1], nlist[2], layindex, plindex, pnindex);
                                            st.WRAP.MemGFX = gr;
                                            return true;
                                        }
                                }
                            }
                        }
                        break;

                    // With exactly one reference, the stored name, ht, wd, rot and both alignments
                    // are copied into a macrorec. With two or more, only the first two references
                    // and the name are passed, so the other symbol settings are not applied.
                    case GraphicType.GraphSymbol:
                        {
                            rec_gfxsym gdat = (rec_gfxsym)thedata;
                            List<int> nlist = GetNodeRefs(gfxdat.nodes, st);
                            if (nlist.Count > 0)
                            {
                                if (nlist.Count == 1)
                                {
                                    var msp = new Core.Model.TypesAndEnums.macrorec();
                                    msp.name = gdat.sdata.name;
                                    msp.ht = gdat.sdata.ht;
                                    msp.wd = gdat.sdata.wd;
                                    msp.rot = gdat.sdata.rot;
                                    msp.xalign = gdat.sdata.getXalign;
                                    msp.yalign = gdat.sdata.getYalign;
                                    graphicssymbol gr = new graphicssymbol(graph, nlist[0], layindex, plindex, pnindex, msp);
                                    st.WRAP.MemGFX = gr;
                                    return true;
                                }
                                else
                                {
                                    graphicssymbol gr = new graphicssymbol(graph, nlist[0],nlist[1], layindex, plindex, pnindex,gdat.sdata.name);
									st.WRAP.MemGFX =gr;
                                    return true;
                                }
                            }
                        }
                        break;

                    // A text graphic is rebuilt from its first resolved reference and the stored
                    // textspec.
                    case GraphicType.GraphText:
                        {
                            rec_gfxtext gdat = (rec_gfxtext)thedata;
                            List<int> nlist = GetNodeRefs(gfxdat.nodes, st);
                            if (nlist.Count > 0)
                            {
                                graphicstext gr = new graphicstext(graph, nlist[0], layindex, plindex, pnindex, gdat.textspec);
                                st.WRAP.MemGFX =  gr;
                                return true;
                            }
                        }
                        break;

                    // A permanent station is read from the same rec_gfxtext record type as text,
                    // so its textspec is what the station graphic receives.
                    case GraphicType.GraphPermStn:
                        {
                            rec_gfxtext gdat = (rec_gfxtext)thedata;
                            List<int> nlist = GetNodeRefs(gfxdat.nodes, st);
                            if (nlist.Count > 0)
                            {
                                graphicspermstn gr = new graphicspermstn(graph, nlist[0], layindex, plindex, pnindex, gdat.textspec);
                                st.WRAP.MemGFX = gr;
                                return true;
                            }
                        }
                        break;


                    case GraphicType.GraphPolyMix:
                        {
                            rec_gfxpolymix gdat = (rec_gfxpolymix)thedata;
                            GetNodeRefs(gfxdat.nodes,st);
                            // Each element resolves its own nodelist. Null elements and elements
                            // whose nodes resolve to no references are skipped.
                            if (gdat.pmelist.Count > 0)
                            {
                                List<Core.Model.TypesAndEnums.polymixelement> pmlist = new List<Core.Model.TypesAndEnums.polymixelement>(gdat.pmelist.Count);
                                foreach (compact_polymixelement cp in gdat.pmelist)
                                {
                                    if (cp != null)
                                    {
                                        List<int> noderefs = GetNodeRefs(cp.nodelist, st);
                                        if (noderefs.Count > 0)
                                        {
                                            // Any pmtype byte that converts to neither line nor
                                            // Arc becomes a Vertex element.
                                            PolymixType pmt = Core.Model.TypesAndEnums.polymixtypeconv.FromByte(cp.pmtype);
                                            switch (pmt)
                                            {
                                                case PolymixType.line:
                                                    pmlist.Add(new Core.Model.TypesAndEnums.polymixelement(PolymixType.line, noderefs));
                                                    break;
                                                case PolymixType.Arc:
                                                    pmlist.Add(new Core.Model.TypesAndEnums.polymixelement(PolymixType.Arc, noderefs));
                                                    break;
                                                default:
                                                    pmlist.Add(new Core.Model.TypesAndEnums.polymixelement(PolymixType.Vertex, noderefs));
                                                    break;
                                            }
                                        }
                                    }
                                }
                                // The polymix is built only if at least one element survived. For
                                // example, three stored elements, one null and one resolving no
                                // references, give a one-element polymix; if all are skipped,
                                // Replay returns false.
                                if (pmlist.Count > 0)
                                {
                                    graphicspolymix gr = new graphicspolymix(graph, pmlist, layindex, plindex, pnindex);
                                    st.WRAP.MemGFX = gr;
                                    return true;
                                }
                            }
                        }
                        break;

                    // rect2 needs two resolved references plus the stored rheight; extra
                    // references are ignored.
                    case GraphicType.GraphRect2:
                        {
                            rec_gfxrect2 gdat = (rec_gfxrect2)thedata;
                            List<int> nlist = GetNodeRefs(gfxdat.nodes, st);
                            if (nlist.Count > 1)
                            {
                                graphicsrect2 gr = new graphicsrect2(graph, nlist[0], nlist[1], gdat.rheight, layindex, plindex, pnindex);
                                st.WRAP.MemGFX =  gr;
                                return true;
                            }
                        }
                        break;

                    case GraphicType.GraphRect3:
                        {
                            //no compact rec for rect3 – just use nodes
                            List<int> nlist = GetNodeRefs(gfxdat.nodes, st);
                            // rect3 needs three resolved references and is built from the nodes
                            // alone.
                            if (nlist.Count > 2)
                            {
                                graphicsrect3 gr = new graphicsrect3(graph, nlist[0], nlist[1], nlist[2], layindex, plindex, pnindex);
                                st.WRAP.MemGFX = gr;
                                return true;
                            }
                        }
                        break;
                }
            }

            // Reached without a graphic record, for an unhandled type or when too few node references
            // resolved.
            return false;
        }
    }
}
