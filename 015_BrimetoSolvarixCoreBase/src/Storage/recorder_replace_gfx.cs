/*
 * Records and replays one edit that swaps the graphic at a given index for a newly built one, and
 * writes and reads that edit in the survey log. One constructor captures a live edit from data
 * plus the store, and the other rebuilds it from a surveyreader in the order SaveItem writes it:
 * index, type byte, then the graphic's own data. Replay resolves the recorded layer, styles and
 * node references against the current store. It then builds a graphic of the recorded type and
 * passes it to GFX_ReplaceData at the same index. A cached graphic in st.WRAP (Mem_RecGFX and
 * MemGFX) is shared across replays and gates whether any replacement is tried at all.
 */
using System.Collections.Generic;

using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Base.Workflows;


using SolvaRixMemGraphics = Brimeto.Solvarix.Core.Model.Storage.graphics;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    /// <summary>
    /// Replace Graphic with new parametrically created graphic
    /// </summary>
    public class recorder_replace_gfx : recorderitem
    {

        /// <summary>
        /// Builds the record for a live replacement of graphic indexVal, with st available to
        /// ProcessGraphic while it turns theData into recorded form.
        /// </summary>
        public recorder_replace_gfx(object theData, int indexVal, store st) : base(recorderitemtype.gfx_replace, theData, indexVal)
        {
            itemtype = recorderitemtype.gfx_replace;

            indexval = indexVal;

            // Resetting thedata to null drops whatever the base constructor kept, so if
            // ProcessGraphic leaves it unset, SaveItem writes the Rcd placeholder and Replay
            // returns false.
            thedata = null;

            ProcessGraphic(theData, st);

            // This sets the description field, whose text differs from the Description property
            // below: for index 4 it gives "Replace gfx:4" where the property gives "Replace
            // Graphic [4]".
            description = "Replace gfx:" + indexval;
        }

        /// <summary>
        /// Rebuilds the record from a log stream and must read in the same order SaveItem writes
        /// after base.SaveItem: the integer index first, then the graphic type byte.
        /// </summary>
        public recorder_replace_gfx(surveyreader sr)
        {
            itemtype = recorderitemtype.gfx_replace;

            indexval = sr.ReadInteger();

            // The type byte is read before the rest, so the ProcessGraphic overload can choose
            // which graphic data, if any, to read next from sr.
            ProcessGraphic(sr.ReadByte(), sr);
        }

        /// <summary>
        /// Shown text for this record, for example "Replace Graphic [12]" when indexval is 12.
        /// </summary>
        public override string Description
        {
            get
            {
                return ("Replace Graphic [" + indexval + "]"); 
            }
        }

        /// <summary>
        /// Log layout after the base fields is the target index, then one graphic type byte, then
        /// the graphic's own data when a graphic was recorded; the reading constructor depends on
        /// this order.
        /// </summary>
        public override void SaveItem(surveywriter sw)
        {
            base.SaveItem(sw);

            sw.Write(indexval);

            if (thedata != null)
            {
                // thedata is held as a rec_gfx, and its MyType decides which type byte is written
                // and therefore how the data is read back.
                rec_gfx g = (rec_gfx)thedata;

                sw.Write(graphicconv.ToByte(g.MyType));
                g.WriteAllData(sw);
            }
            else
            {
                // Without a recorded graphic a type byte is still written (Rcd, a type for which
                // no graphic data is read back), so the following log items read in step.
                sw.Write(graphicconv.ToByte(GraphicType.Rcd));
            }

        }

        /// <summary>
        /// Returns true only when a graphic was rebuilt and handed to GFX_ReplaceData; every early
        /// exit or unmatched case ends in false.
        /// </summary>
        public override bool Replay(ISolvarix pm, store st)
        {

            // When the global replay diagnostic flag is on, each replay of this item is traced.
            bool diag = Constants.ReplayDiag;

            if (diag)
            {
                tempdiag("**recorder_replace_gfx --HANDLED--");
            }

            // With no recorded graphic there is nothing to rebuild, so the item reports that it
            // did not replay.
            if (thedata == null)
            {
                return false;
            }

            rec_gfx r = (rec_gfx)thedata;

            // Layer and style indexes are resolved once, before the type switch, and every branch
            // passes the same three values to its graphic constructor.
            int layiind = GetBestLayIndex(r.layername, r.layerindex, st);
            int lineindex = r.lineStyleIndex;
            int areaindex = r.areaStyleIndex;

            if ((r != null))
            {

                // cache check
                bool matchgood = false;

                // newg is reused for two lookups of the current graphic at indexval: once to fill
                // an empty cache and once to compare against it.
                SolvaRixMemGraphics newg;

                // The cache in st.WRAP is filled only when empty, from the graphic now at
                // indexval; if no graphic is found there, the cache stays empty and Replay ends
                // with false.
                if (st.WRAP.Mem_RecGFX == null)
                {
                    newg = st.WRAP.GFX_GetData(indexval);

                    if (newg != null)
                    {
                        // Mem_RecGFX is set to a fresh rec_gfx that acts only as a non-null filled
                        // marker here, while MemGFX keeps the actual graphic used for the checks
                        // below.
                        st.WRAP.Mem_RecGFX = new rec_gfx();
                        st.WRAP.MemGFX = newg;
                    }
                }

                // Replacement is tried only when the recorded type equals the cached graphic's
                // type; for example, a recorded circle against a cached polyline returns false.
                if (st.WRAP.Mem_RecGFX != null && r.MyType == st.WRAP.MemGFX.id)
                {
                    newg = st.WRAP.GFX_GetData(indexval);

                    // The graphic now at indexval must have as many nodes as the cached one; right
                    // after the cache is filled these are the same lookup, so the check passes
                    // whenever that graphic exists.
                    if (newg != null && newg.nodes.Count == st.WRAP.MemGFX.nodes.Count)
                    {
                        matchgood = true;
                    }

                    if (matchgood)
                    {



                        // A wrapper for the cached type is taken from the dependency manager and
                        // passed into every new graphic built below.
                        IGraphicWrapper g = DependencyManager.Get<IGraphicsFactory>().GetGraphicWrapper(st.WRAP.MemGFX.id);

                        // Each branch resolves the recorded nodes, needs a minimum node count,
                        // builds the graphic and replaces indexval; when too few nodes remain it
                        // breaks out and Replay returns false.
                        switch (st.WRAP.MemGFX.id)
                        {
                            case GraphicType.None:
                                break;
                            case GraphicType.GraphPoint:
                                // A point needs at least one resolved node, and only the first is
                                // used.
                                var rg = (rec_gfxpoint)r;
                                List<int> p = GetNodeRefs(r.nodes, st);
                                if (p.Count > 0)
                                {
                                    // The point style is looked up by name first; if the name is
                                    // missing, the recorded index is used when it fits the current
                                    // list, otherwise style 0. Example: name not found, recorded
                                    // index 5, list of 3 styles gives 0.
                                    var pointIndex = st.GetIndexOfStylePointDrawModelList(rg.pointname);
                                    if (pointIndex < 0)
                                    {
                                        if (rg.pointindex < st.StylePointDrawModelList.Count && rg.pointindex >= 0)
                                        {
                                            pointIndex = rg.pointindex;
                                        }
                                        else
                                        {
                                            pointIndex = 0;
                                        }
                                    }

                                    var pg = new graphicspoint(g, p[0], layiind, lineindex, areaindex, pointIndex);
                                    st.WRAP.GFX_ReplaceData(pg, indexval, st);
                                    return true;
                                }
                                break;
                            case GraphicType.GraphPolyPolyline:
                                // A poly-polyline needs at least two nodes and takes the whole
                                // resolved list; the recorded fill flag is copied onto the new
                                // graphic.
                                var rgg = (rec_gfxpolyline)r;
                                List<int> pp = GetNodeRefs(r.nodes, st);
                                if (pp.Count > 1)
                                {

                                    var gfxp = new graphicspolyline(g, pp, layiind, lineindex, areaindex);
                                    gfxp.fillme = rgg.fillme;
                                    st.WRAP.GFX_ReplaceData(gfxp, indexval, st);
                                    return true;

                                }
                                break;
                            case GraphicType.GraphRect3:
                                List<int> rec3nodes = GetNodeRefs(r.nodes, st);
                                // Rect3 and Circle3 below both need at least three nodes and use
                                // only the first three in order.
                                if (rec3nodes.Count > 2)
                                {

                                    var gfxp = new graphicsrect3(g, rec3nodes[0], rec3nodes[1], rec3nodes[2], layiind, lineindex, areaindex);

                                    st.WRAP.GFX_ReplaceData(gfxp, indexval, st);
                                    return true;
                                }
                                break;
                            case GraphicType.GraphCircle3:
                                List<int> circ3nodes = GetNodeRefs(r.nodes, st);
                                if (circ3nodes.Count > 2)
                                {

                                    var gfxp = new graphicscircle3(g, circ3nodes[0], circ3nodes[1], circ3nodes[2], layiind
                                        , lineindex, areaindex);

                                    st.WRAP.GFX_ReplaceData(gfxp, indexval, st);
                                    return true;

                                }
                                break;
                            case GraphicType.POLYLINE3:
                                // POLYLINE3 is rebuilt as an ordinary graphicspolyline, with the
                                // same two-node minimum and fill flag as the poly-polyline case.
                                var pl3 = (rec_gfxpolyline)r;
                                List<int> pl3nodes = GetNodeRefs(r.nodes, st);
                                if (pl3nodes.Count > 1)
                                {

                                    var gfxp = new graphicspolyline(g, pl3nodes, layiind, lineindex, areaindex);
                                    gfxp.fillme = pl3.fillme;
                                    st.WRAP.GFX_ReplaceData(gfxp, indexval, st);
                                    return true;

                                }
                                break;
                            case GraphicType.GFX_POLYOBJECT:
                                var rpol = (rec_gfxpolyobj)r;
                                List<int> pnodes = GetNodeRefs(r.nodes, st);
                                if (pnodes.Count > 1)
                                {
                                    // A poly object is created empty, given its parameters from
                                    // the recorded spec and element record, then filled node by
                                    // node.
                                    var s = new graphicspolyobject( g, layiind, lineindex, areaindex);

                                    polyrec pr = new polyrec(rpol.spec);
                                    polyelementrec per = new polyelementrec(rpol.pelrec);
                                    s.updatepars(pr, per, null);


                                    // Each node is followed by one blend entry, so nodes and
                                    // blends grow in step; every entry is the same polyelementrec
                                    // instance built above.
                                    foreach (int n in pnodes)
                                    {
                                        s.nodes.Add(n);
                                        g.updateBoundfromLastnode();
                                        s.blends.Add(per);
                                    }
                                    st.WRAP.GFX_ReplaceData(s, indexval, st);
                                    return true;

                                }
                                break;
                            case GraphicType.GraphCircle:
                                {

                                    // A single-centre circle needs one node; its size comes from
                                    // the recorded radius, not from a second node.
                                    var rgcirc = (rec_gfxcirc1)r;
                                    List<int> cnodes = GetNodeRefs(r.nodes, st);
                                    if (cnodes.Count > 0)
                                    {

                                        graphicscircle c = new graphicscircle(g, cnodes[0], rgcirc.radius, layiind, lineindex, areaindex);
                                        st.WRAP.GFX_ReplaceData(c, indexval, st);
                                        return true;
                                    }
                                }
                                break;
                            case GraphicType.GraphCircle2:
                                {
                                    // A two-node circle needs at least two nodes and uses the
                                    // first two.
                                    var cnodes = GetNodeRefs(r.nodes, st);


                                    if (cnodes.Count > 1)
                                    {
                                        graphicscircle2 d = new graphicscircle2(g, cnodes[0], cnodes[1], layiind, lineindex, areaindex);

                                        st.WRAP.GFX_ReplaceData(d, indexval, st);

                                        return true;
                                    }
                                }
                                break;
                            case GraphicType.GraphArc:
                                {

                                    var rgarc = (rec_gfxarc3)r;
                                    List<int> cnodes = GetNodeRefs(r.nodes, st);
                                    if (cnodes.Count > 1)
                                    {
                                        // Arcs are rebuilt from exactly two nodes with the
                                        // recorded bulge, or from three nodes as a three-point
                                        // arc; four or more nodes match neither case and Replay
                                        // returns false.
                                        switch (cnodes.Count)
                                        {
                                            case 2:
                                                {

                                                    graphicsarc3 c = new graphicsarc3(g, cnodes[0], cnodes[1], rgarc.bulge, layiind, lineindex, areaindex);
                                                    st.WRAP.GFX_ReplaceData(c, indexval, st);
                                                    return true;

                                                }
                                            case 3:
                                                {

                                                    graphicsarc3 c = new graphicsarc3(g, cnodes[0], cnodes[1], cnodes[2], layiind, lineindex, areaindex);
                                                    st.WRAP.GFX_ReplaceData(c, indexval, st);
                                                    return true;

                                                }
                                        }
                                    }
                                }
                                break;
                            case GraphicType.GraphSymbol:
                                var rgs = (rec_gfxsym)r;
                                List<int> pnodess = GetNodeRefs(r.nodes, st);

                                if (pnodess.Count > 0)
                                {

                                    // With one node the symbol is rebuilt from a macrorec holding
                                    // the recorded height, width, name, alignment and rotation.
                                    if (pnodess.Count == 1)
                                    {
                                        macrorec m = new macrorec();

                                        m.ht = rgs.sdata.ht;
                                        m.wd = rgs.sdata.wd;
                                        m.name = rgs.sdata.name;
                                        m.xalign = rgs.sdata.getXalign;




                                        m.rot = rgs.sdata.rot;


                                        m.yalign = rgs.sdata.getYalign;

                                        var gs = new graphicssymbol(g, pnodess[0], layiind, lineindex, areaindex, m);
                                        st.WRAP.GFX_ReplaceData(gs, indexval, st);

                                        return true;
                                    }
                                    else
                                    {

                                        // With two or more nodes the two-node symbol constructor
                                        // takes only the first two nodes and the recorded name;
                                        // size, rotation and alignment are not passed.
                                        var gs = new graphicssymbol(g, pnodess[0], pnodess[1], layiind, lineindex, areaindex, rgs.sdata.name);
                                        st.WRAP.GFX_ReplaceData(gs, indexval, st);

                                        return true;
                                    }

                                }
                                break;
                            case GraphicType.GraphPermStn:
                            case GraphicType.GraphText:
                                // Permanent stations and text share one recorded form, and the
                                // inner switch on the same type picks which graphic to build from
                                // its first node and text spec.
                                var rgt = (rec_gfxtext)r;
                                List<int> nodesGfxText;
                                switch (st.WRAP.MemGFX.id)
                                {
                                    case GraphicType.GraphPermStn:
                                        nodesGfxText = GetNodeRefs(r.nodes, st);
                                        if (nodesGfxText.Count > 0)
                                        {

                                            var gfxp = new graphicspermstn(g, nodesGfxText[0], layiind, lineindex, areaindex, rgt.textspec);
                                            st.WRAP.GFX_ReplaceData(gfxp, indexval, st);
                                            return true;
                                        }
                                        break;
                                    case GraphicType.GraphText:
                                        nodesGfxText = GetNodeRefs(r.nodes, st);
                                        if (nodesGfxText.Count > 0)
                                        {

                                            var gfxp = new graphicstext(g, nodesGfxText[0], layiind, lineindex, areaindex, rgt.textspec);
                                            st.WRAP.GFX_ReplaceData(gfxp, indexval, st);
                                            return true;
                                        }
                                        break;
                                }

                                break;
                            case GraphicType.GraphRect2:
                                // A two-node rectangle takes its height from the recorded rheight,
                                // and uses the first two nodes as the other dimension.
                                var rec2 = (rec_gfxrect2)r;
                                List<int> rec2nodes = GetNodeRefs(r.nodes, st);
                                if (rec2nodes.Count > 1)
                                {

                                    var gfxp = new graphicsrect2(g, rec2nodes[0], rec2nodes[1], rec2.rheight, layiind, lineindex, areaindex);

                                    st.WRAP.GFX_ReplaceData(gfxp, indexval, st);
                                    return true;

                                }
                                break;
                            case GraphicType.GraphPolyMix:
                                var pmx = (rec_gfxpolymix)r;
                                List<int> pmNodes = GetNodeRefs(r.nodes, st);
                                // A poly-mix depends on its recorded element list, not on the
                                // top-level nodes; each element resolves its own node list.
                                if (pmx.pmelist.Count > 0)
                                {
                                    var pmlist = new List<polymixelement>(pmx.pmelist.Count);

                                    foreach (compact_polymixelement cpx in pmx.pmelist)
                                    {
                                        // Null elements, and elements whose nodes resolve to an
                                        // empty list, are dropped rather than failing the replay.
                                        if (cpx != null)
                                        {
                                            var cnodes = GetNodeRefs(cpx.nodelist, st);

                                            if (cnodes.Count > 0)
                                            {

                                                // The stored type byte is mapped back to a
                                                // PolymixType; lpoly and ppoly are kept as they are,
                                                // and any other value becomes apoly.
                                                PolymixType pt = polymixtypeconv.FromByte(cpx.pmtype);

                                                if (pt == PolymixType.lpoly)
                                                {
                                                    pmlist.Add(new polymixelement(PolymixType.lpoly, cnodes));
                                                }
                                                else if (pt == PolymixType.ppoly)
                                                {
                                                    pmlist.Add(new polymixelement(PolymixType.ppoly, cnodes));
                                                }
                                                else
                                                {
                                                    pmlist.Add(new polymixelement(PolymixType.apoly, cnodes));
                                                }


                                            }
                                        }
                                    }
                                    // If every element was dropped, no replacement is made and
                                    // Replay returns false.
                                    if (pmlist.Count > 0)
                                    {
                                        var gfxp = new graphicspolymix(g, pmlist, layiind, lineindex, areaindex);

                                        st.WRAP.GFX_ReplaceData(gfxp, indexval, st);
                                        return true;
                                    }

                                }
                                break;
                        }

                    }
                }
            }
            // Reached when no graphic was found, the type or node count did not match the cache,
            // the type has no case, or too few nodes were resolved.
            return false;
        }

    }
}
