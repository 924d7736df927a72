/*
 * Turns the points collected in ThePointsList into one finished graphic object and closes the
 * drawing sequence. createpolygraphics reads each point's Graphic kind and builds a rectangle,
 * circle, arc, polyline or blend polyobject from the points' node indices. When usepolymix is set,
 * it instead gathers line and arc pieces into polymix elements and builds one graphicspolymix from
 * them after the loop. A path that returns a graphic sends an ending event (or, for a multi-point
 * circle without a radius, a signal asking for one) and calls CleanUp; a path that builds nothing
 * resets the sequence state and redraws the map. cleanend recomputes the remaining node count and
 * reports completion, sending a change event first when the placed-point count differs from its
 * remembered value.
 */
namespace Brimeto.Solvarix.Core.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Brimeto.Solvarix.Storage.Core.Types;
    using Brimeto.Solvarix.Core.Model;
    using Brimeto.Solvarix.Core.Model.Interfaces;
    using Brimeto.Solvarix.Core.Model.TypesAndEnums;
    using Brimeto.Solvarix.Core.Model.Storage;
    using Brimeto.Solvarix.IDiagnostics;
    using Brimeto.Solvarix.IDiagnostics.Types;

    public partial class escode
    {
        /// <summary>
        /// Returns the first graphic a branch completes, or null when nothing is built, when a lone
        /// point is not a circle, or when an exception is caught and logged. Several branches need
        /// more points than the loop guard checks; a read past the list end lands in the catch and
        /// yields null.
        /// </summary>
        public graphics createpolygraphics()
        {
            int             lineStyle = 0;
            int             i = 0;
            double          newcrad;
            escodepoint     Pn;
            escodepoint     Pc;
            escodepoint     Pn2;
            int             mixindex;
            int             areaStyle;

            // Stays true until the loop passes its first element; PolyLine and BLEND use it to
            // start their node run at index 0 instead of at the point before the current one.
            bool first = true;
            // Ordered pieces for the graphicspolymix built after the loop; filled only when
            // usepolymix is true.
            List<polymixelement> polymix_elements = new List<polymixelement>();
            // One scratch list shared by both arc cases; it is cleared before each arc's three
            // nodes are added.
            List<int> polyline_mixnodes = new List<int>();  // element of type "line" or "arc"

            // Cleared before the try, so it stays false even when building fails.
            AllowRedo = false;
            try
            {
                int layerindex = store.GetLayerIndex(definition.LayerName);

                // The switch has only a default arm, so every style name goes through
                // GetLineStyleModelFromString.
                switch (definition.StyleName)
                {
                    default:
                        lineStyle = store.GetLineStyleModelFromString(definition.StyleName);
                        break;
                }

                areaStyle = store.GetAreaStyleModelFromString(definition.AreaStyleName);

                // Two or more points run the shape loop; a single point can still become a circle
                // in the else branch, and an empty list builds nothing.
                if (ThePointsList.Count > 1)
                {
                    // There is no increment here: each case advances i by the number of points it
                    // consumes. The loop stops once fewer than two points remain unread, so a
                    // trailing lone point is handled after the loop.
                    for (i = 0; i < ThePointsList.Count - 1;)
                    {
                        // The first unread point is consumed, and its Graphic kind chooses which
                        // shape the following points belong to.
                        escodepoint     P1   = ThePointsList[i++];
                        EscodeType gt   = P1.Graphic;

                        switch (gt)
                        {
                            case EscodeType.SQUARE:
                                // The second point is the opposite end of the rectangle's base
                                // line.
                                escodepoint P2 = ThePointsList[i++];
                                if (RectHeightValid == true)
                                {
                                    // RectangleHeight is used only when RectHeightValid is set.
                                    graphicsrect2 R = new graphicsrect2(graphicFactory.GetGraphicWrapper(GraphicType.GraphRect2),
                                        P1.NodeIndex, P2.NodeIndex, RectangleHeight, layerindex, lineStyle, areaStyle);
                                    intface.Send_ESCodeEnding_Event();
                                    CleanUp();
                                    return R;
                                }
                                else
                                {
                                    double hei = 0.001; // the height can't be zero, so just set to a small amount
                                    graphicsrect2 R = new graphicsrect2(graphicFactory.GetGraphicWrapper(GraphicType.GraphRect2),
                                        P1.NodeIndex, P2.NodeIndex, hei, layerindex, lineStyle, areaStyle);
                                    intface.Send_ESCodeEnding_Event();
                                    CleanUp();
                                    return R;
                                }

                            case EscodeType.SQUARE3:
                                {
                                    // Pc and Pn are the second and third corners, so a three-point
                                    // rectangle consumes three points in all.
                                    Pc = ThePointsList[i++];
                                    Pn = ThePointsList[i++];
                                    graphicsrect3 R = new graphicsrect3(graphicFactory.GetGraphicWrapper(GraphicType.GraphRect3),
                                        P1.NodeIndex, Pc.NodeIndex, Pn.NodeIndex, layerindex, lineStyle, areaStyle);
                                    intface.Send_ESCodeEnding_Event();
                                    CleanUp();
                                    return R;
                                }

                            case EscodeType.Circle:
                                // A known radius builds the circle at once; otherwise a radius-1
                                // circle is returned together with a signal that asks for the
                                // radius.
                                if (CircleRadValid == true)
                                {
                                    graphicscircle C = new graphicscircle(graphicFactory.GetGraphicWrapper(GraphicType.GraphCircle),
                                        P1.NodeIndex, CircleRadius, layerindex, lineStyle, areaStyle);
                                    intface.Send_ESCodeEnding_Event();
                                    CleanUp();
                                    return C;
                                }
                                else
                                {
                                    // This branch sends Escode_CreateAskCircle1 carrying D instead
                                    // of the ending event.
                                    graphicscircle D = new graphicscircle(graphicFactory.GetGraphicWrapper(GraphicType.GraphCircle),
                                        P1.NodeIndex, 1, layerindex, lineStyle, areaStyle);
                                    intface.SendGeneralSignalPlus(this, GeneralSignalPlus.Escode_CreateAskCircle1, D);
                                    CleanUp();
                                    return D;
                                }


                            case EscodeType.Circle2:
                                Pn = ThePointsList[i++]; // second node
                                graphicscircle2 C2 = new graphicscircle2(graphicFactory.GetGraphicWrapper(GraphicType.GraphCircle2),
                                    P1.NodeIndex, Pn.NodeIndex, layerindex, lineStyle, areaStyle);
                                intface.Send_ESCodeEnding_Event();
                                CleanUp();
                                return C2;

                            case EscodeType.Circle3:
                                {
                                    Pn = ThePointsList[i++];    // second node
                                    Pn2 = ThePointsList[i++];   // third node
                                    graphicscircle3 C3 = new graphicscircle3(graphicFactory.GetGraphicWrapper(GraphicType.GraphCircle3), P1.NodeIndex,
                                        Pn.NodeIndex, Pn2.NodeIndex, layerindex, lineStyle, areaStyle);
                                    intface.Send_ESCodeEnding_Event();
                                    CleanUp();
                                    return C3;
                                }

                            case EscodeType.ARC3:
                                // An ARC3 consumes three points: P1 as the start, then Pn and Pn2.
                                Pn = ThePointsList[i++];    // second node
                                Pn2 = ThePointsList[i++];   // third node

                                if (usepolymix == true)
                                {
                                    polyline_mixnodes.Clear();
                                    polyline_mixnodes.Add(P1.NodeIndex);
                                    polyline_mixnodes.Add(Pn.NodeIndex);
                                    polyline_mixnodes.Add(Pn2.NodeIndex);

                                    // INST2 pieces carry the three arc nodes; INST1 pieces, built
                                    // for lines, carry two.
                                    polymixelement pme = new polymixelement(PolymixType.INST2, polyline_mixnodes);
                                    polymix_elements.Add(pme);
                                }
                                else
                                {
                                    graphicsarc3 A3 = new graphicsarc3(graphicFactory.GetGraphicWrapper(GraphicType.GraphArc), P1.NodeIndex, Pn.NodeIndex,
                                        Pn2.NodeIndex, layerindex, lineStyle, areaStyle);
                                    intface.Send_ESCodeEnding_Event();
                                    CleanUp();
                                    return A3;
                                }
                                break;

                            case EscodeType.PAST_ARC3:
                                // retrieve the existing end node of the last node
                                Pn = ThePointsList[i - 2];
                                // i already points past P1, so i - 2 is the point read before P1,
                                // the end of the previous segment. For points [PolyLine0,
                                // PolyLine1, PAST_ARC3 2, X3], P1 is index 2, Pn is index 1 and
                                // Pn2 is index 3, giving an arc from node 1 through node 2 to node
                                // 3.
                                Pn2 = ThePointsList[i++];   // end point
                                Pc = P1;                    // middle point

                                if (usepolymix == true)
                                {
                                    polyline_mixnodes.Clear();
                                    polyline_mixnodes.Add(Pn.NodeIndex);
                                    polyline_mixnodes.Add(Pc.NodeIndex);
                                    polyline_mixnodes.Add(Pn2.NodeIndex);

                                    polymixelement pme = new polymixelement(PolymixType.INST2, polyline_mixnodes);
                                    polymix_elements.Add(pme);
                                }
                                else
                                {
                                    graphicsarc3 A = new graphicsarc3(graphicFactory.GetGraphicWrapper(GraphicType.GraphArc), Pn.NodeIndex, Pc.NodeIndex,
                                        Pn2.NodeIndex, layerindex, lineStyle, areaStyle);
                                    intface.Send_ESCodeEnding_Event();
                                    CleanUp();
                                    return A;
                                }
                                break;

                            case EscodeType.PolyLine:
                                {
                                    // Scans forward over consecutive PolyLine points; nextindex
                                    // stops at the first point of another kind, or at Count.
                                    int nextindex = i;
                                    for (; nextindex < ThePointsList.Count; nextindex++)
                                    {
                                        if (ThePointsList[nextindex].Graphic != EscodeType.PolyLine)
                                            break;
                                    }
                                    // Clamps the run end to the last index so the node loop below
                                    // cannot read past the list.
                                    if (nextindex >= ThePointsList.Count)
                                        nextindex = ThePointsList.Count - 1;
                                    // A following PAST_ARC3 needs the polyline's last point as its
                                    // start. For [PolyLine0, PolyLine1, PAST_ARC3 2, X3], the scan
                                    // stops at 2 and steps back to 1, so the polyline takes nodes
                                    // 0..1 and the arc case then reads index 1 through i - 2.
                                    if (ThePointsList[nextindex].Graphic == EscodeType.PAST_ARC3)
                                        nextindex--;

                                    List<int> mixnodes = new List<int>();

                                    int starti = 0;
                                    // After the first element the run starts at the point before
                                    // P1, so it joins the end of the previous segment.
                                    if (first == false)
                                    {
                                        starti = (i - 2);
                                    }

                                    // The end index is inclusive: the point at nextindex becomes
                                    // the last node of the polyline.
                                    for (int nindex = starti; nindex <= nextindex; nindex++)
                                    {
                                        mixnodes.Add(ThePointsList[nindex].NodeIndex);
                                    }

                                    if (usepolymix == true)
                                    {
                                        // Consecutive node pairs become two-node INST1 pieces; 4
                                        // nodes give 3 pieces.
                                        for (mixindex = 0; (mixindex + 1) < mixnodes.Count; mixindex++)
                                        {
                                            List<int> mixn = new List<int>(2);
                                            mixn.Add(mixnodes[mixindex]);
                                            mixn.Add(mixnodes[mixindex + 1]);
                                            polymixelement pme = new polymixelement(PolymixType.INST1, mixn);
                                            polymix_elements.Add(pme);
                                        }
                                    }
                                    else
                                    {
                                        graphicspolyline PL = new graphicspolyline(
                                                                    graphicFactory.GetGraphicWrapper(GraphicType.GraphPolyPolyline),
                                                                    mixnodes, layerindex, lineStyle, areaStyle);
                                        intface.Send_ESCodeEnding_Event();
                                        CleanUp();
                                        return PL;
                                    }

                                    // Reading resumes after the run's last node.
                                    i = nextindex + 1;
                                }
                                break;

                            case EscodeType.BLEND:
                                {
                                    // This is the same forward scan as PolyLine, but without the
                                    // PAST_ARC3 step back.
                                    int nextindex = i;
                                    for (; nextindex < ThePointsList.Count; nextindex++)
                                    {
                                        if (ThePointsList[nextindex].Graphic != EscodeType.BLEND)
                                            break;
                                    }
                                    if (nextindex >= ThePointsList.Count)
                                        nextindex = ThePointsList.Count - 1;

                                    List<int> mixnodes = new List<int>();

                                    int starti = 0;
                                    if (first == false)
                                    {
                                        starti = (i - 2);
                                    }

                                    for (int nindex = starti; nindex <= nextindex; nindex++)
                                    {
                                        mixnodes.Add(ThePointsList[nindex].NodeIndex);
                                    }

                                    polyrec polyr = new polyrec();
                                    polyelementrec polyelr = new polyelementrec();

                                    // CloseOnEnd selects a closed polyobject; otherwise it is
                                    // bounded.
                                    if (CloseOnEnd == true)
                                        polyr.mode = PolyMode.CLOSED;
                                    else
                                        polyr.mode = PolyMode.BOUNDED;

                                    polyr.align = PolyAlign.Centered;
                                    polyr.leftoffset = 0;
                                    polyr.leftvertoffset = 0;
                                    polyr.rightoffset = 0;
                                    polyr.rightvertoffset = 0;
                                    // Element size, arc radius, scale and auto-radius come from
                                    // the StoreManager settings, so blends follow those values.
                                    polyelr.elementsize = Model.Instance.StoreManager.arcelementsize;
                                    polyelr.radius = Model.Instance.StoreManager.blendarcradius;
                                    polyelr.scale = Model.Instance.StoreManager.blendelementscale;
                                    polyelr.style = PolyelementStyle.Half;
                                    polyelr.autoradius = Model.Instance.StoreManager.blendautoradius;

                                    IGraphicWrapper wrapper = graphicFactory.GetGraphicWrapper(GraphicType.GFX_POLYOBJECT);
                                    graphicspolyobject pol = new graphicspolyobject(wrapper, layerindex, lineStyle, areaStyle);
                                    // Parameters are set before any node is added to the
                                    // polyobject.
                                    pol.updatepars(polyr, polyelr, null);

                                    // Each node adds one blends entry with the same settings
                                    // object, keeping nodes and blends the same length; the
                                    // wrapper bound is updated after each node.
                                    foreach (int poi in mixnodes)
                                    {
                                        pol.nodes.Add(poi);
                                        wrapper.updateBoundfromLastnode();
                                        pol.blends.Add(polyelr);
                                    }

                                    intface.Send_ESCodeEnding_Event();
                                    // BLEND always returns here, whether or not usepolymix is set.
                                    i = nextindex;
                                    CleanUp();
                                    return pol;
                                }
                        }

                        // This line is reached only by cases that break rather than return, and by
                        // point kinds with no case; those consume only P1.
                        first = false;
                    }

                    int polcount;
                    EscodeType gt2;
                    if (ThePointsList.Count > 1)
                    {
                        // polcount is the index of the last point.
                        polcount = (ThePointsList.Count - 1);
                        gt2 = ThePointsList[polcount].Graphic;

                        // A final PolyLine point after an arc becomes a two-node segment from the
                        // point before it to the last point, either as an INST1 piece or as a
                        // returned polyline.
                        if (gt2 == EscodeType.PolyLine)
                        {
                            EscodeType gt1 = ThePointsList[(polcount - 1)].Graphic;
                            if ((gt1 == EscodeType.ARC3) || (gt1 == EscodeType.PAST_ARC3))
                            {
                                List<int> mixn = new List<int>(2);
                                mixn.Add(ThePointsList[(polcount - 1)].NodeIndex);
                                mixn.Add(ThePointsList[(polcount)].NodeIndex);

                                if (usepolymix == true)
                                {
                                    polymixelement pme = new polymixelement(PolymixType.INST1, mixn);
                                    polymix_elements.Add(pme);
                                }
                                else
                                {
                                    graphicspolyline gpl = new graphicspolyline(
                                        graphicFactory.GetGraphicWrapper(GraphicType.GraphPolyPolyline),
                                        mixn, layerindex, lineStyle, areaStyle);
                                    intface.Send_ESCodeEnding_Event();
                                    CleanUp();
                                    return gpl;
                                }
                            }

                        }
                        else if (gt2 == EscodeType.TAPE)
                        {
                            // A final TAPE point after an arc is handled exactly like a final
                            // PolyLine point.
                            EscodeType gt1 = ThePointsList[(polcount - 1)].Graphic;
                            if ((gt1 == EscodeType.ARC3) || (gt1 == EscodeType.PAST_ARC3))
                            {
                                List<int> mixn = new List<int>(2);
                                mixn.Add(ThePointsList[(polcount - 1)].NodeIndex);
                                mixn.Add(ThePointsList[(polcount)].NodeIndex);

                                if (usepolymix == true)
                                {
                                    polymixelement pme = new polymixelement(PolymixType.INST1, mixn);
                                    polymix_elements.Add(pme);
                                }
                                else
                                {
                                    graphicspolyline gpl = new graphicspolyline(
                                        graphicFactory.GetGraphicWrapper(GraphicType.GraphPolyPolyline),
                                        mixn, layerindex, lineStyle, areaStyle);
                                    intface.Send_ESCodeEnding_Event();
                                    CleanUp();
                                    return gpl;
                                }
                            }
                        }
                    }

                    // The polymix is built only when the loop or the trailing check added at least
                    // one piece.
                    if (polymix_elements.Count > 0)
                    {
                        if (usepolymix == true)
                        {
                            graphicspolymix gpm = new graphicspolymix(graphicFactory.GetGraphicWrapper(GraphicType.GraphPolyMix),
                                polymix_elements, layerindex, lineStyle, areaStyle);
                            intface.Send_ESCodeEnding_Event();
                            CleanUp();
                            return gpm;
                        }
                    }
                }
                else
                {
                    // With exactly one point, i is still 0, so P is the only point.
                    if (ThePointsList.Count == 1)
                    {
                        escodepoint P = ThePointsList[i];
                        if (P.Graphic == EscodeType.Circle)
                        {
                            if (CircleRadValid == true)
                            {
                                graphicscircle C = new graphicscircle(graphicFactory.GetGraphicWrapper(GraphicType.GraphCircle),
                                    P.NodeIndex, CircleRadius, layerindex, lineStyle, areaStyle);
                                intface.Send_ESCodeEnding_Event();
                                CleanUp();
                                return C;
                            }
                            else
                            {
                                // The radius is asked for directly here; zero or a negative answer
                                // builds nothing, and the code falls through to the reset below.
                                newcrad = this.GetCircleRadFromUser();
                                if (newcrad > 0.0)
                                {
                                    graphicscircle C = new graphicscircle(graphicFactory.GetGraphicWrapper(GraphicType.GraphCircle),
                                        P.NodeIndex, newcrad, layerindex, lineStyle, areaStyle);
                                    intface.Send_ESCodeEnding_Event();
                                    CleanUp();
                                    return C;
                                }

                            }
                        }
                        else
                        {
                            // Any other kind of single point shows a message and returns null
                            // before the reset block, so the points list and Started are left
                            // unchanged.
                            intface.Messx_Simple(GetTrlText("_messx8"), GetTrlText("_Notavail"));
                            return null;
                        }
                    }
                }

                // Reached when no branch above returned a graphic: the extend markers are cleared
                // and the point list is emptied.
                extend_gfx = -1;
                extend_node = -1;
                extend_isend = true;
                ThePointsList.Clear();
                Started = false;
                // A pending PAST_ARC3 becomes ARC3, so the next sequence starts as a full
                // three-point arc, and RemainingNodes is counted for that kind.
                if (CurrentGraphic == EscodeType.PAST_ARC3) CurrentGraphic = EscodeType.ARC3;
                RemainingNodes = GetRemainingNodesforGFx(CurrentGraphic);
                intface.RedrawMap(RedrawMapMode.Full);
            }

            catch (Exception Ex)
            {
                // The exception is logged as non-critical and not rethrown; the method then
                // returns null.
                diagnostics.CommonDiagnostics(Ex, "Replace.createpolygraphics", DiagnosticsLevel.NonCritical);
            }

            return null;
        }

        /// <summary>
        /// Ends an escode run: recomputes the nodes still needed for CurrentGraphic and reports
        /// completion to the interface.
        /// </summary>
        public void cleanend()
        {
            RemainingNodes = GetRemainingNodesforGFx(CurrentGraphic);

            // The change event is sent only when PointsPlaced differs from its remembered copy
            // Mem_PointsPlaced.
            if (PointsPlaced != Mem_PointsPlaced)
            {
                intface.Send_ESChange_Event();
            }

            // The Complete record event is sent every time, with Name and -1.
            intface.Send_ESrecord_Event(escoderecordtype.Complete, Name, -1);
            return;
        }
    }
}
