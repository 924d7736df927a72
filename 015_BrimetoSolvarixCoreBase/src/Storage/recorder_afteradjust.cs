/*
 * Records a graphic added after an adjustment, so that it can be written to a survey stream, read
 * back and replayed onto the store. Either constructor clears thedata and passes the element to
 * ProcessGraphic, the first from a live object and the second from a kind byte plus the reader.
 * SaveItem writes indexval, a kind byte and the element data in the order the reading constructor
 * consumes them. Replay searches the store's graphics list, newest first, for the graphic whose id
 * and node coordinates equal the one held in st.WRAP.Mem_RecGFX. It then rebuilds a concrete
 * graphic of the recorded kind from the recorded nodes and swaps it in at that position. It
 * returns true only when such a graphic was found and the recorded data had enough nodes for its
 * kind.
 */
using System;
using System.Collections.Generic;

using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    //<summary>
    //gfx added after adjustment call
    //</summary>
    public class recorder_afteradjust : recorderitem
    {
        //<summary>
        //new graphic added - called to create a new recorder item in survey storage - after adjustment with real id value
        //used only before first save of new file
        //</summary>
        public recorder_afteradjust(object theData, int indexVal, store st)
        {
            // The kind tag is fixed before ProcessGraphic runs, and thedata is cleared so that
            // within the constructor only ProcessGraphic can supply the held element; if it stores
            // nothing, Description falls back to the base text and Replay returns false.
            itemtype = recorderitemtype.gfx_afteradjust;
            thedata = null;
            indexval = indexVal;

            // indexval is already set, so the description built next carries it; for example
            // indexVal 7 gives "PostAdjust gfx:7".
            ProcessGraphic(theData, st);
            description = "PostAdjust gfx:"+indexval.ToString();
        }

        /// <summary>
        /// Reads a record back from a survey stream; base(sr) runs first, matching base.SaveItem
        /// running first in SaveItem. The fields that follow are read in the order SaveItem writes
        /// them: indexval as an integer, then a kind byte that is passed with the reader to
        /// ProcessGraphic.
        /// </summary>
        public recorder_afteradjust(surveyreader sr)
            : base(sr)
        {
            itemtype = recorderitemtype.gfx_afteradjust;
            thedata = null;
            indexval = sr.ReadInteger();

            //this also sets the replayhandled flag
            ProcessGraphic(sr.ReadByte(), sr);

            description = "PostAdjust gfx:" + indexval.ToString();
        }

        /// <summary>
        /// Gives the graphic kind's name when an element is held, and otherwise defers to the base
        /// Description.
        /// </summary>
        public override string Description
        {
            get
            {
                // This is a direct cast, so a null thedata passes through as null, but a held
                // object that is not a rec_gfx would throw InvalidCastException.
                rec_gfx drec = (rec_gfx)thedata;
                if (drec == null)
                {
                    return base.Description;
                }
                return "PostAdjust gfx " + SolvarixString.getgfxname(drec.MyType);
            }
        }

        /// <summary>
        /// Appends this record's fields after the common part written by base.SaveItem. The layout
        /// is integer indexval, one kind byte, then the element's own data, and it must stay in
        /// step with the stream-reading constructor or later records would be read from the wrong
        /// offsets.
        /// </summary>
        public override void SaveItem(surveywriter sw)
        {
            base.SaveItem(sw);
            //then additional save data
            sw.Write(indexval);
            rec_gfx save = (rec_gfx)thedata;
            if (save != null)
            {
                // The kind byte precedes the element data, matching the reader, which reads that
                // byte before handing the stream to ProcessGraphic.
                sw.Write(graphicconv.ToByte(save.MyType));
                save.WriteAllData(sw);
            }
            else
            {
                // Without a held element a kind byte is still written (Rcd, a kind for which no
                // element data is read back), so the reader stays in step with the next record.
                sw.Write(graphicconv.ToByte(GraphicType.Rcd));
            }
        }

        //<summary>
        //Important search for graphic being replayed
        //</summary>
        public override bool Replay(ISolvarix pm, store st)
        {
            bool result = false;
            // Constants.ReplayDiag turns on a trace line marking that this record was replayed.
            bool diag = Constants.ReplayDiag;
            // The element is cast once to the common base type. Each case below casts thedata
            // again to the subtype matching MyType, which assumes ProcessGraphic stored that
            // subtype; any other subtype would throw InvalidCastException.
            rec_gfx data = (rec_gfx)thedata;

            if (diag)
            {
                tempdiag("**recorder_afteradjust --HANDLED--");
            }

            //for some reason the same graphic is added twice - we need to secret second attempt for updating
            result = false;
            // index keeps the list position of the found graphic and is only used once result is
            // true.
            int index = -1;

            // With no held element nothing is searched or replaced, and Replay returns false.
            if (data != null)
            {
                // The layer index is resolved from the recorded layer name and index, and it is
                // passed to every graphic built below.
                int layindex = GetBestLayIndex(data.layername, data.layerindex, st);
                // The search compares against the graphic held in st.WRAP.Mem_RecGFX, not against
                // the recorded data. It runs only when that held graphic exists and has the same
                // kind as the recorded one.
                if (st.WRAP.Mem_RecGFX != null && st.WRAP.Mem_RecGFX.MyType == data.MyType)
                {
                    // The scan runs from the last list entry down to 0 and stops after the first
                    // hit, so the highest-index match wins; for example, with 10 entries and
                    // matches at 3 and 8, index becomes 8.
                    int i = st.WRAP.GFX_ListCount - 1;
                    while (!result && i >= 0)
                    {
                        graphics g = st.WRAP.GFX_GetData(i);
                        // Null list entries are skipped.
                        if (g != null)
                        {
                            // A candidate must carry the held graphic's id, converted with
                            // graphicconv.ToGraphic, and the same node count, which also keeps the
                            // per-node indexing below in range for both lists.
                            if (g.id == graphicconv.ToGraphic(st.WRAP.Mem_RecGFX.id)
                                && g.nodes.Count == st.WRAP.Mem_RecGFX.nodes.Count)
                            {
                                // match is set to true when a node differs, so a false value after
                                // the loop means every node agreed; the loop does not stop at the
                                // first difference.
                                bool match = false;
                                for (int jj = 0; jj < g.nodes.Count; jj++)
                                {
                                    int nodr = g.nodes[jj];
                                    // Each node entry is an index into the store's coordinates,
                                    // and that coordinate is compared by position and type with
                                    // the held graphic's node at the same place.
                                    coord c = st.coordAtIndex(nodr);
                                    
                                    if (!c.IdenticalCoordAndType(st.WRAP.Mem_RecGFX.nodes[jj].c.AsCoord))
                                    {
                                        match = true;
                                    }
                                }
                                // When all nodes are identical, the position is recorded and the
                                // while loop ends.
                                if (!match)
                                {
                                    result = true;
                                    index = i;
                                }
                            }
                        }
                        i--;
                    }
                }

                
                // A replacement is built only when a matching graphic was found. Each case below
                // either calls DirectReplaceGraphic at index and returns true, or breaks to the
                // final return false without replacing anything when the recorded nodes are too
                // few.
                if (result)
                {
                    //create the graphic (copied ntext.ReplayGfx
                    IGraphicWrapper g = DependencyManager.Get<IGraphicsFactory>().GetGraphicWrapper(data.MyType);

                    // The wrapper for the recorded kind is passed into each concrete constructor.
                    // Node references come from GetNodeRefs on the recorded node list, and the
                    // minimum count differs per kind.
                    switch (data.MyType)
                    {
                        // A polymix is rebuilt from its element list rather than from the
                        // top-level nodes, and an empty element list leaves this case without a
                        // replacement.
                        case GraphicType.GraphPolyMix:
                            {
                                rec_gfxpolymix extra2 = (rec_gfxpolymix)thedata;
                                List<int> refs3 = GetNodeRefs(data.nodes, st);
                                if (extra2.pmelist.Count > 0)
                                {
                                    List<polymixelement> el_list = new List<polymixelement>(extra2.pmelist.Count);
                                    // Null elements, and elements whose nodes resolve to an empty
                                    // list, are dropped.
                                    foreach (compact_polymixelement item in extra2.pmelist)
                                    {
                                        if (item != null)
                                        {
                                            List<int> _nodes = GetNodeRefs(item.nodelist, st);
                                            if (_nodes.Count > 0)
                                            {
                                                // Polygon and polyline types are kept as they are;
                                                // any other type byte becomes a point element.
                                                PolymixType _type = polymixtypeconv.FromByte(item.pmtype);
                                                if (_type == PolymixType.polymix_polygon)
                                                {
                                                    el_list.Add(new polymixelement(PolymixType.polymix_polygon, _nodes));
                                                }
                                                else if (_type == PolymixType.POLYMIX_POLYLINE)
                                                {
                                                    el_list.Add(new polymixelement(PolymixType.POLYMIX_POLYLINE, _nodes));
                                                }
                                                else
                                                {
                                                    el_list.Add(new polymixelement(PolymixType.polymix_point, _nodes));
                                                }
                                            }
                                        }
                                    }
                                    // If every element was dropped, nothing is replaced and the
                                    // case breaks.
                                    if (el_list.Count > 0)
                                    {
                                        graphicspolymix saveData = new graphicspolymix(g, el_list, layindex, data.lineStyleIndex, data.areaStyleIndex);
                                        st.DirectReplaceGraphic(index, saveData);
                                        return true;
                                    }
                                }
                                break;
                            }


                        // Needs at least two node references. The first two and the recorded
                        // rheight define the rectangle, and any further references are ignored.
                        case GraphicType.GraphRect2:
                            {
                                rec_gfxrect2 extra4 = (rec_gfxrect2)thedata;
                                List<int> refs5 = GetNodeRefs(data.nodes, st);
                                if (refs5.Count > 1)
                                {
                                    graphicsrect2 saveData = new graphicsrect2(g, refs5[0], refs5[1], extra4.rheight, layindex, data.lineStyleIndex, data.areaStyleIndex);
                                    st.DirectReplaceGraphic(index, saveData);
                                    return true;
                                }

                            }
                            break;
                        // Needs at least three references and uses the first three; no
                        // kind-specific record data is read.
                        case GraphicType.GraphRect3:
                            {
                                List<int> refs5 = GetNodeRefs(data.nodes, st);
                                if (refs5.Count > 2)
                                {
                                    graphicsrect3 saveData = new graphicsrect3(g, refs5[0], refs5[1], refs5[2], layindex, data.lineStyleIndex, data.areaStyleIndex);
                                    st.DirectReplaceGraphic(index, saveData);
                                    return true;
                                }
                            }
                            break;
                        // Needs at least two references. All of them become the polyline's nodes,
                        // and the recorded fillme flag is copied over.
                        case GraphicType.GraphPolyPolyline:
                            {
                                rec_gfxpolyline extra5 = (rec_gfxpolyline)thedata;
                                List<int> refs6 = GetNodeRefs(data.nodes, st);
                                if (refs6.Count > 1)
                                {
                                    graphicspolyline saveData = new graphicspolyline(g, refs6, layindex, data.lineStyleIndex, data.areaStyleIndex);
                                    saveData.fillme = extra5.fillme;
                                    st.DirectReplaceGraphic(index, saveData);
                                    return true;
                                }
                            }
                            break;
                        // A guideline is built the same way as a polyline, from rec_gfxpolyline
                        // data with at least two references.
                        case GraphicType.graphic_guideline:
                            {
                                rec_gfxpolyline extra6 = (rec_gfxpolyline)thedata;
                                List<int> refs7 = GetNodeRefs(data.nodes, st);
                                if (refs7.Count > 1)
                                {
                                    graphicspolyline saveData = new graphicspolyline(g, refs7, layindex, data.lineStyleIndex, data.areaStyleIndex);
                                    saveData.fillme = extra6.fillme;
                                    st.DirectReplaceGraphic(index, saveData);
                                    return true;
                                }
                            }
                            break;
                        // Needs one reference, and the first one is used as the point's location.
                        case GraphicType.GraphPoint:
                            {
                                rec_gfxpoint extra7 = (rec_gfxpoint)thedata;
                                List<int> refs8 = GetNodeRefs(data.nodes, st);
                                if (refs8.Count > 0)
                                {
                                    // The point style is looked up by name first. If the name is
                                    // absent, the stored pointindex is used when it lies between 0
                                    // and Count-1, otherwise style 0. For example, with 3 styles
                                    // and no name hit, pointindex 2 gives 2 and pointindex 5 gives
                                    // 0.
                                    int pi = st.GetIndexOfStylePointDrawModelList(extra7.pointname);
                                    if (pi < 0)
                                    {
                                        if (extra7.pointindex < st.StylePointDrawModelList.Count
                                            && extra7.pointindex >= 0)
                                        {
                                            pi = extra7.pointindex;
                                        }
                                        else
                                        {
                                            pi = 0;
                                        }
                                    }
                                    graphicspoint saveData = new graphicspoint(g, refs8[0], layindex, data.lineStyleIndex, data.areaStyleIndex, pi);
                                    st.DirectReplaceGraphic(index, saveData);
                                    return true;
                                }
                            }
                            break;
                        // Needs at least two references. The recorded spec and pelrec become a
                        // polyrec and a polyelementrec, which are applied through updatepars.
                        case GraphicType.GFX_POLYOBJECT:
                            {
                                rec_gfxpolyobj extra8 = (rec_gfxpolyobj)thedata;
                                List<int> refs9 = GetNodeRefs(data.nodes, st);
                                if (refs9.Count > 1)
                                {
                                    graphicspolyobject saveData = new graphicspolyobject(g, layindex, data.lineStyleIndex, data.areaStyleIndex);
                                    polyrec spec = new polyrec(extra8.spec);
                                    polyelementrec blend = new polyelementrec(extra8.pelrec);
                                    saveData.updatepars(spec, blend, null);
                                    // For each reference, the node is appended, the wrapper's
                                    // updateBoundfromLastnode is called, and the same blend
                                    // instance is added, so nodes and blends end with equal
                                    // counts.
                                    foreach (int item in refs9)
                                    {
                                        saveData.nodes.Add(item);
                                        g.updateBoundfromLastnode();
                                        saveData.blends.Add(blend);
                                    }
                                    st.DirectReplaceGraphic(index, saveData);
                                    return true;
                                }
                            }
                            break;
                        // Needs one reference as the centre, used with the recorded radius.
                        case GraphicType.GraphCircle:
                            {
                                rec_gfxcirc1 extra10 = (rec_gfxcirc1)thedata;
                                List<int> refs11 = GetNodeRefs(data.nodes, st);
                                if (refs11.Count > 0)
                                {
                                    graphicscircle saveData = new graphicscircle(g, refs11[0], extra10.radius, layindex, data.lineStyleIndex, data.areaStyleIndex);
                                    st.DirectReplaceGraphic(index, saveData);
                                    return true;
                                }
                            }
                            break;
                        // Needs at least two references, and only the first two are used.
                        case GraphicType.GraphCircle2:
                            {
                                List<int> refs11 = GetNodeRefs(data.nodes, st);
                                if (refs11.Count > 1)
                                {
                                    graphicscircle2 saveData = new graphicscircle2(g, refs11[0], refs11[1], layindex, data.lineStyleIndex, data.areaStyleIndex);
                                    st.DirectReplaceGraphic(index, saveData);
                                    return true;
                                }
                            }
                            break;
                        // Needs at least three references, and only the first three are used.
                        case GraphicType.GraphCircle3:
                            {
                                List<int> refs11 = GetNodeRefs(data.nodes, st);
                                if (refs11.Count > 2)
                                {
                                    graphicscircle3 saveData = new graphicscircle3(g, refs11[0], refs11[1], refs11[2], layindex, data.lineStyleIndex, data.areaStyleIndex);
                                    st.DirectReplaceGraphic(index, saveData);
                                    return true;
                                }
                            }
                            break;
                        // With two references the recorded bulge is used, and with three the
                        // three-point constructor is used. Four or more references reach default
                        // and lead to return false.
                        case GraphicType.GraphArc:
                            {
                                rec_gfxarc3 extra11 = (rec_gfxarc3)thedata;
                                List<int> refs12 = GetNodeRefs(data.nodes, st);
                                if (refs12.Count > 1)
                                {
                                    switch (refs12.Count)
                                    {
                                        case 2:
                                            {
                                                graphicsarc3 saveData = new graphicsarc3(g, refs12[0], refs12[1], extra11.bulge, layindex, data.lineStyleIndex, data.areaStyleIndex);
                                                st.DirectReplaceGraphic(index, saveData);
                                                return true;
                                            }
                                        case 3:
                                            {
                                                graphicsarc3 saveData = new graphicsarc3(g, refs12[0], refs12[1], refs12[2], layindex, data.lineStyleIndex, data.areaStyleIndex);
                                                st.DirectReplaceGraphic(index, saveData);
                                                return true;
                                            }
                                        default:
                                            break;
                                    }
                                }
                            }
                            break;
                        case GraphicType.GraphSymbol:
                            {
                                rec_gfxsym extra12 = (rec_gfxsym)thedata;
                                List<int> refs13 = GetNodeRefs(data.nodes, st);
                                if (refs13.Count > 0)
                                {
                                    // With exactly one reference, a macrorec is filled from the
                                    // recorded symbol data (alignment, width, height, name,
                                    // rotation) and placed at that node.
                                    if (refs13.Count == 1)
                                    {
                                        macrorec mr = new macrorec();
                                        mr.yalign = extra12.sdata.getYalign;
                                        mr.wd = extra12.sdata.wd;
                                        mr.ht = extra12.sdata.ht;
                                        mr.xalign = extra12.sdata.getXalign;
                                        mr.name = extra12.sdata.name;
                                        mr.rot = extra12.sdata.rot;
                                        graphicssymbol saveData = new graphicssymbol(g, refs13[0], layindex, data.lineStyleIndex, data.areaStyleIndex, mr);
                                        st.DirectReplaceGraphic(index, saveData);
                                        return true;
                                    }
                                    else
                                    {
                                        // With two or more references, only the first two and the
                                        // symbol name are used, and the recorded size, alignment
                                        // and rotation are not passed.
                                        graphicssymbol saveData = new graphicssymbol(g, refs13[0], refs13[1], layindex, data.lineStyleIndex, data.areaStyleIndex, extra12.sdata.name);
                                        st.DirectReplaceGraphic(index, saveData);
                                        return true;
                                    }
                                }
                            }
                            break;
                        // Text needs one reference and takes the recorded textspec.
                        case GraphicType.GraphText:
                            {
                                rec_gfxtext extra13 = (rec_gfxtext)thedata;
                                List<int> refs14 = GetNodeRefs(data.nodes, st);
                                if (refs14.Count > 0)
                                {
                                    graphicstext saveData = new graphicstext(g, refs14[0], layindex, data.lineStyleIndex, data.areaStyleIndex, extra13.textspec);
                                    st.DirectReplaceGraphic(index, saveData);
                                    return true;
                                }
                            }
                            break;
                        // This kind is read from rec_gfxtext data like plain text, but it is built
                        // as a graphicspermstn.
                        case GraphicType.graphic_brimeto_extended_notes:
                            {
                                rec_gfxtext extra13 = (rec_gfxtext)thedata;
                                List<int> refs14 = GetNodeRefs(data.nodes, st);
                                if (refs14.Count > 0)
                                {
                                    graphicspermstn saveData = new graphicspermstn(g, refs14[0], layindex, data.lineStyleIndex, data.areaStyleIndex, extra13.textspec);
                                    st.DirectReplaceGraphic(index, saveData);
                                    return true;
                                }
                            }
                            break;
                        // Any other kind has no rebuild here and leads to return false.
                        default:
                            break;
                    }
                }
            }
            // Reached when no element is held, no matching graphic was found, the kind has no
            // case, or the node count fell short.
            return false;
        }
    }
}
