/*
 * Records the removal of a graphic at an index and, when replayed, rebuilds that graphic from its
 * stored record and adds it to the store. Both constructors clear thedata and pass their source to
 * ProcessGraphic: one passes an object together with the store, the other a byte read from a
 * surveyreader along with the reader. Description and Replay both work from whatever record
 * thedata then holds. Replay resolves the record's layer and node references against the store and
 * picks a branch by rec.MyType. Each branch checks there are enough nodes for that shape, builds
 * the matching graphics object and adds it with AddGraphicWithoutGIS_Silent, so Replay returns
 * true only when a graphic was added.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.DependencyInjection;


namespace Brimeto.Solvarix.Core.Base.Storage
{
    /// <summary>
    /// Instances are built either from live data and the store, or from a saved stream through
    /// surveyreader; both paths set itemtype to gfx_remove.
    /// </summary>
    public class recorder_remove_gfx : recorderitem
    {

        public recorder_remove_gfx(object theData, int indexVal, store st)
        {
            itemtype = recorderitemtype.gfx_remove;

            indexval = indexVal;

            // thedata is cleared before ProcessGraphic runs, so if ProcessGraphic leaves no record
            // here, Replay returns false and Description falls back to the base text.
            thedata = null;

            ProcessGraphic(theData, st);
            description = "Remove gfx:" + indexval.ToString();
        }

        public recorder_remove_gfx(surveyreader sr) : base(sr)
        {
            itemtype = recorderitemtype.gfx_remove;

            // After whatever base(sr) consumes, the stream must hold the integer index before the
            // byte read below, since the two reads happen in this order.
            indexval = sr.ReadInteger();

            thedata = null;

            // The byte is read here and handed to ProcessGraphic along with the same reader.
            ProcessGraphic(sr.ReadByte(), sr);
            description = "Remove graphic:" + indexval.ToString();
        }

        /// <summary>
        /// An entry whose record is null (no graphic, or one ProcessGraphic does not convert) gives
        /// only its index, as in "Remove gfx:3".
        /// </summary>
        public override string Description
        {
            get
            {
                // A null thedata casts to a null rec_gfx, while a non-null value of any other type
                // throws InvalidCastException.
                rec_gfx rec = (rec_gfx)thedata;
                if (rec == null)
                {
                    return base.Description;
                }
                // The name comes from the record id mapped through graphicconv.ToGraphic, so an
                // index of 3 yields "Remove " plus that name, then ": 3".
                return "Remove " + SolvarixString.getgfxname(graphicconv.ToGraphic(rec.id)) + ": " + indexval.ToString();
            }
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            // Diagnostic tracing is switched by Constants.ReplayDiag and has no effect on the
            // result.
            Boolean diag = Constants.ReplayDiag;

            if (diag)
                tempdiag("**recorder_remove_gfx --HANDLED--");

            rec_gfx rec = (rec_gfx)thedata;
            // Without a record there is nothing to rebuild, so the replay reports failure.
            if (rec == null)
                return false;

            // The layer is resolved from both the stored layer name and the stored layer index.
            int layerindex = GetBestLayIndex(rec.layername, rec.layerindex, st);
            int linestyleIndex = rec.lineStyleIndex;
            int areastyleIndex = rec.areaStyleIndex;

            // The wrapper is created from rec.MyType before the switch, so it exists even when a
            // branch later returns false for too few nodes.
            Brimeto.Solvarix.Core.Model.Interfaces.IGraphicWrapper newGraphic = DependencyManager.Get<IGraphicsFactory>().GetGraphicWrapper(rec.MyType);
            switch (rec.MyType)
            {
                // Needs at least one node and uses only the first; thedata must also be a
                // rec_gfxtext, or the cast throws.
                case GraphicType.GraphPermStn:
                    rec_gfxtext rgf = (rec_gfxtext)thedata;
                    List<int> pindices = GetNodeRefs(rec.nodes, st);
                    if (pindices.Count > 0)
                    {
                        graphicspermstn gp = new graphicspermstn(newGraphic, pindices[0], layerindex, linestyleIndex, areastyleIndex, rgf.textspec);
                        st.AddGraphicWithoutGIS_Silent(gp);
                        return true;
                    }
                    break;

                case GraphicType.GraphPoint:
                    rec_gfxpoint rgxp = (rec_gfxpoint)thedata;
                    List<int> pindices2 = GetNodeRefs(rec.nodes, st);
                    if (pindices2.Count > 0)
                    {
                        // The point display is looked up by name first. If the name is not found,
                        // the stored pointindex is used when it lies in [0, Count). For example,
                        // an unknown name with pointindex 5 and 3 draw models gives display 0.
                        int display = st.GetIndexOfStylePointDrawModelList(rgxp.pointname);
                        if (display < 0)
                        {
                            if (rgxp.pointindex < st.StylePointDrawModelList.Count && rgxp.pointindex >= 0)
                            {
                                display = rgxp.pointindex;
                            }
                            else
                            {
                                display = 0;
                            }
                        }
                        graphicspoint gp = new graphicspoint(newGraphic, pindices2[0], layerindex, linestyleIndex, areastyleIndex,
                                                             display);
                        st.AddGraphicWithoutGIS_Silent(gp);
                        return true;
                    }
                    break;

                case GraphicType.GFX_POLYOBJECT:
                    rec_gfxpolyobj rgxpo = (rec_gfxpolyobj)thedata;
                    List<int> pindices3 = GetNodeRefs(rec.nodes, st);
                    // A poly object needs at least two nodes; with one or none the branch falls
                    // through to false.
                    if (pindices3.Count > 1)
                    {
                        graphicspolyobject gp = new graphicspolyobject(newGraphic, layerindex, linestyleIndex, areastyleIndex);
                        polyrec sr = new polyrec(rgxpo.spec);
                        polyelementrec ser = new polyelementrec(rgxpo.pelrec);
                        gp.updatepars(sr, ser, null);
                        // Each node is added, then the wrapper's bound is updated from that last
                        // node, and the same polyelementrec instance is appended to blends, so
                        // nodes and blends grow in step.
                        foreach (int i in pindices3)
                        {
                            gp.nodes.Add(i);
                            newGraphic.updateBoundfromLastnode();
                            gp.blends.Add(ser);
                        }
                        st.AddGraphicWithoutGIS_Silent(gp);
                        return true;
                    }
                    break;

                case GraphicType.GraphCircle:
                    rec_gfxcirc1 gc = (rec_gfxcirc1)thedata;
                    List<int> indices = GetNodeRefs(rec.nodes, st);
                    if (indices.Count > 0)
                    {
                        graphicscircle c = new graphicscircle(newGraphic, indices[0], gc.radius, layerindex, linestyleIndex, areastyleIndex);
                        st.AddGraphicWithoutGIS_Silent(c);
                        return true;
                    }
                    break;

                // Needs two nodes and takes no subtype data, so thedata is not cast here.
                case GraphicType.GraphCircle2:
                    List<int> indices2 = GetNodeRefs(rec.nodes, st);
                    if (indices2.Count > 1)
                    {
                        graphicscircle2 c = new graphicscircle2(newGraphic, indices2[0], indices2[1], layerindex, linestyleIndex, areastyleIndex);
                        st.AddGraphicWithoutGIS_Silent(c);
                        return true;
                    }
                    break;

                // Needs three nodes and, like GraphCircle2, reads nothing beyond the common
                // record.
                case GraphicType.GraphCircle3:
                    List<int> indices3 = GetNodeRefs(rec.nodes, st);
                    if (indices3.Count > 2)
                    {
                        graphicscircle3 c = new graphicscircle3(newGraphic, indices3[0], indices3[1], indices3[2], layerindex, linestyleIndex, areastyleIndex);
                        st.AddGraphicWithoutGIS_Silent(c);
                        return true;
                    }
                    break;

                case GraphicType.GraphArc:
                    rec_gfxarc3 gf = (rec_gfxarc3)thedata;
                    List<int> indices4 = GetNodeRefs(rec.nodes, st);
                    // An arc needs at least two nodes. Two nodes build it with the stored bulge,
                    // and three build it through all three points. Four or more match no inner
                    // case, so the method returns false.
                    if (indices4.Count > 1)
                    {
                        switch (indices4.Count)
                        {
                            case 2:
                                graphicsarc3 c = new graphicsarc3(newGraphic, indices4[0], indices4[1], gf.bulge, layerindex, linestyleIndex, areastyleIndex);
                                st.AddGraphicWithoutGIS_Silent(c);
                                return true;

                            case 3:
                                graphicsarc3 c1 = new graphicsarc3(newGraphic, indices4[0], indices4[1], indices4[2], layerindex, linestyleIndex, areastyleIndex);
                                st.AddGraphicWithoutGIS_Silent(c1);
                                return true;
                        }
                    }
                    break;

                case GraphicType.GraphSymbol:
                    rec_gfxsym rgfs = (rec_gfxsym)thedata;
                    List<int> indices5 = GetNodeRefs(rec.nodes, st);
                    if (indices5.Count > 0)
                    {
                        // A single node builds the symbol from a macrorec filled with alignment,
                        // size, rotation and name. Two or more nodes use only the first two
                        // together with the symbol name.
                        if (indices5.Count == 1)
                        {
                            macrorec amacro = new macrorec();
                            amacro.xalign = rgfs.sdata.getXalign;
                            amacro.ht = rgfs.sdata.ht;
                            amacro.wd = rgfs.sdata.wd;
                            amacro.rot = rgfs.sdata.rot;
                            amacro.yalign = rgfs.sdata.getYalign;
                            amacro.name = rgfs.sdata.name;
                            graphicssymbol gs = new graphicssymbol(newGraphic, indices5[0], layerindex, linestyleIndex, areastyleIndex, amacro);
                            st.AddGraphicWithoutGIS_Silent(gs);
                            return true;
                        }
                        else
                        {
                            graphicssymbol gs = new graphicssymbol(newGraphic, indices5[0], indices5[1], layerindex, linestyleIndex, areastyleIndex, rgfs.sdata.name);
                            st.AddGraphicWithoutGIS_Silent(gs);
                            return true;
                        }
                    }
                    break;

                // Needs at least one node and uses the first, with the text spec taken from a
                // rec_gfxtext.
                case GraphicType.GraphText:
                    rec_gfxtext rgft = (rec_gfxtext)thedata;
                    List<int> indices6 = GetNodeRefs(rec.nodes, st);
                    if (indices6.Count > 0)
                    {
                        graphicstext gst = new graphicstext(newGraphic, indices6[0], layerindex, linestyleIndex, areastyleIndex, rgft.textspec);
                        st.AddGraphicWithoutGIS_Silent(gst);
                        return true;
                    }
                    break;

                case GraphicType.GraphPolyMix:
                    rec_gfxpolymix rgpm = (rec_gfxpolymix)thedata;
                    List<int> indices11 = GetNodeRefs(rec.nodes, st);
                    // An empty element list skips straight to false, whatever GetNodeRefs returned
                    // above.
                    if (rgpm.pmelist.Count > 0)
                    {
                        List<polymixelement> pml = new List<polymixelement>(rgpm.pmelist.Count);
                        foreach (compact_polymixelement cpm in rgpm.pmelist)
                        {
                            // Null elements and elements whose node list resolves to nothing are
                            // dropped, not replayed.
                            if (cpm != null)
                            {

                                List<int> elementIndices = GetNodeRefs(cpm.nodelist, st);
                                if (elementIndices.Count > 0)
                                {

                                    // POLY0 and POLY1 keep their type, and any other converted
                                    // value becomes PolymixType.line.
                                    switch (polymixtypeconv.FromByte(cpm.pmtype))
                                    {
                                        case PolymixType.POLY0:
                                            pml.Add(new polymixelement(PolymixType.POLY0, elementIndices));
                                            break;
                                        case PolymixType.POLY1:
                                            pml.Add(new polymixelement(PolymixType.POLY1, elementIndices));
                                            break;
                                        default:
                                            pml.Add(new polymixelement(PolymixType.line, elementIndices));
                                            break;
                                    }
                                }
                            }
                        }
                        // If every element was dropped, no graphic is added and the method returns
                        // false.
                        if (pml.Count > 0)
                        {
                            graphicspolymix rm = new graphicspolymix(newGraphic, pml, layerindex, linestyleIndex, areastyleIndex);
                            st.AddGraphicWithoutGIS_Silent(rm);
                            return true;
                        }
                    }
                    break;

                // Needs two nodes plus the stored rectangle height from a rec_gfxrect2.
                case GraphicType.GraphRect2:
                    rec_gfxrect2 rer = (rec_gfxrect2)thedata;
                    List<int> indices7 = GetNodeRefs(rec.nodes, st);
                    if (indices7.Count > 1)
                    {
                        graphicsrect2 gr = new graphicsrect2(newGraphic, indices7[0], indices7[1], rer.rheight, layerindex, linestyleIndex, areastyleIndex);
                        st.AddGraphicWithoutGIS_Silent(gr);
                        return true;
                    }
                    break;

                // Needs three nodes and takes no subtype data.
                case GraphicType.GraphRect3:
                    List<int> indices8 = GetNodeRefs(rec.nodes, st);
                    if (indices8.Count > 2)
                    {
                        graphicsrect3 gr = new graphicsrect3(newGraphic, indices8[0], indices8[1], indices8[2], layerindex, linestyleIndex, areastyleIndex);
                        st.AddGraphicWithoutGIS_Silent(gr);
                        return true;
                    }
                    break;

                // Polygon and POLYLINE3 both rebuild a graphicspolyline from all resolved nodes
                // (at least two) and copy the stored fill flag.
                case GraphicType.Polygon:
                    rec_gfxpolyline rgpg = (rec_gfxpolyline)thedata;
                    List<int> indices9 = GetNodeRefs(rec.nodes, st);
                    if (indices9.Count > 1)
                    {
                        graphicspolyline gl = new graphicspolyline(newGraphic, indices9, layerindex, linestyleIndex, areastyleIndex);
                        gl.fillme = rgpg.fillme;
                        st.AddGraphicWithoutGIS_Silent(gl);
                        return true;
                    }
                    break;

                case GraphicType.POLYLINE3:
                    rec_gfxpolyline rgpl = (rec_gfxpolyline)thedata;
                    List<int> indices10 = GetNodeRefs(rec.nodes, st);
                    if (indices10.Count > 1)
                    {
                        graphicspolyline gl = new graphicspolyline(newGraphic, indices10, layerindex, linestyleIndex, areastyleIndex);
                        gl.fillme = rgpl.fillme;
                        st.AddGraphicWithoutGIS_Silent(gl);
                        return true;
                    }
                    break;
            }
            // Reached when rec.MyType matches no case or the chosen case had too few nodes.
            return false;
        }
    }
}
