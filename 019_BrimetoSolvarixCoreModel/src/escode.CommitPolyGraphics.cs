/*
 * Turns the points placed during an interactive drawing session into stored graphics. Each point's
 * Graphic tag in ThePointsList decides how many of the following points it uses and which shape is
 * built: rectangles, circles, arcs, polylines or curve poly objects. A shape is added to the store
 * directly, handed to a dialog through a general signal when its size is not yet valid, or, when
 * usepolymix is set, collected as polymix elements that are merged into one mixed graphic at the
 * end. When extend_gfx and extend_node point at an existing poly object or polymix, the new nodes
 * are joined onto it and the stored graphic is replaced at the same index. Afterwards the
 * extension and node state is reset and the resulting graphic is selected and redrawn.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Models;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model {
  public partial class escode {
    /// <summary>
    /// closeEscodeAutomatic is passed on to REA_AddGraphicWithOrWithoutGIS and also stops the final
    /// selection and redraw.
    /// </summary>
    public void commitpolygraphics(bool willHaveDimensionDialog, bool closeEscodeAutomatic = false)
    {
      // Set only when the curve path replaces an existing poly object in place; it picks the
      // lighter redraw mode at the end.
      bool replacedInPlace = false;
      AllowRedo = false;
      // True only during the first loop pass, so the first polyline or curve takes its nodes from
      // index 0. Later passes start two points back, e.g. after an arc at 0..2, a polyline point
      // at 3 gives count 4 and start 2, joining onto the arc's end.
      bool termAtEnd = true;
      // Collects polymix elements from every segment when usepolymix is set; they become a single
      // mixed graphic after the loop.
      List<polymixelement> pmlist = new List<polymixelement>();
      List<int> tempints = new List<int>();
      try
      {        
        // Resolved once from the definition and applied to every graphic created below.
        int layindex = store.GetLayerIndex(definition.LayerName);        
        int lstyleindex = store.GetLineStyleModelFromString(definition.StyleName);        
        int astyleindex = store.GetAreaStyleModelFromString(definition.AreaStyleName);        
        int count = 0;                
        // A single point has no temporary preview to discard.
        if (PointsPlaced > 1)
        {
          // Removes this escode's temporary preview entry before the real graphics are stored;
          // other types in the switch keep their preview.
          lock (intface.LastSavedTemporaryElements)
          {
            switch (ThePointsList[0].Graphic)
            {
              case EscodeType.PolyLine:
              case EscodeType.Curve:
              case EscodeType.POINTE_arc_3p:
              case EscodeType.Circle1:
              case EscodeType.Circle2:
              case EscodeType.Circle3:
              case EscodeType.POINTE_craft_side:
              case EscodeType.Rectangle2:
              case EscodeType.Rectangle3:
                if (intface.LastSavedTemporaryElements != null && intface.LastSavedTemporaryElements.Count > 0)
                {
                  // A result of -1 means this escode has no saved preview entry.
                  int index = FindIndexForEscodeIndex(intface.EscodeWorker.EscodeIndex);
                  if (index > -1)
                  {
                    // The index list and the element list are parallel, and each is bounds-checked
                    // on its own before removal.
                    if (index <= intface.LastSavedTemporaryEscodeIndics.Count - 1)
                      intface.LastSavedTemporaryEscodeIndics.RemoveAt(index);
                    if (index <= intface.LastSavedTemporaryElements.Count - 1)
                      intface.LastSavedTemporaryElements.RemoveAt(index);
                  }
                }
                break;
            }
          }
        }
        // Stops one short of the last point, so every segment has at least one following point; a
        // trailing point after an arc is handled after the loop.
        while (count < PointsPlaced - 1)
        {
          // count now points past p, and each case advances it further by the points it consumes.
          escodepoint p = ThePointsList[count++];
          EscodeType gfx = p.Graphic;
          switch (gfx)
          {
            case EscodeType.Rectangle2:
              {
                #region POINTE_rectfull_RadiusBySettings
                // The second rectangle corner is consumed here.
                escodepoint p2 = ThePointsList[count++];

                // With a valid height the rectangle is stored at once; otherwise a dialog is asked
                // to supply it.
                if (RectHeightValid)
                {
                  graphicsrect2 gr = new graphicsrect2(graphicFactory.GetGraphicWrapper(GraphicType.GFX_RECTANGLE), p.NodeIndex, p2.NodeIndex, RectangleHeight, layindex, lstyleindex, astyleindex);
                  intface.Send_ESCodeEnding_Event();
                  PreviousGFXindex = store.REA_AddGraphicWithOrWithoutGIS(gr, this, closeEscodeAutomatic);
                }
                else
                {
                  // Placeholder value in the height position until the dialog fills it in.
                  double defaultradi = 0.001;
                  graphicsrect2 gr = new graphicsrect2(graphicFactory.GetGraphicWrapper(GraphicType.GFX_RECTANGLE), p.NodeIndex, p2.NodeIndex, defaultradi, layindex, lstyleindex, astyleindex);
                  // The GIS name is signalled before the dialog request so the dialog has it when
                  // it opens.
                  if (GISname != null && GISname != "")
                  {
                    if (GISname != "")
                      intface.SendGeneralSignalPlus(this, GeneralSignalPlus.Escode_SetGISnameForDialog, GISname);
                  }
                  // The rectangle is not stored here; the dialog side receives the prepared
                  // graphic.
                  intface.SendGeneralSignalPlus(this, GeneralSignalPlus.Escode_CreateAskRect2, gr);
                }
                break;
                #endregion
              }
            case EscodeType.Rectangle3:
              {
                #region POINTE_rect_smart
                // A smart rectangle uses three points: p plus the next two.
                escodepoint nd1 = ThePointsList[count++];
                escodepoint nd2 = ThePointsList[count++];
                graphicsrect3 gr = new graphicsrect3(graphicFactory.GetGraphicWrapper(GraphicType.GFX_SMART_RECTANGLE), p.NodeIndex, nd1.NodeIndex, nd2.NodeIndex, layindex, lstyleindex, astyleindex);
                intface.Send_ESCodeEnding_Event(Name);
                PreviousGFXindex = store.REA_AddGraphicWithOrWithoutGIS(gr, this, closeEscodeAutomatic);
                break;
                #endregion
              }
            case EscodeType.Circle1:
              {
                #region POINTE_circle_any_RadiusBySettings
                // Same split as the rectangle: a valid radius is stored, otherwise a 1.0
                // placeholder circle goes to a dialog.
                if (CircleRadValid)
                {
                  graphicscircle gc = new graphicscircle(graphicFactory.GetGraphicWrapper(GraphicType.GraphCircle), p.NodeIndex, CircleRadius, layindex, lstyleindex, astyleindex);
                  intface.Send_ESCodeEnding_Event(Name);
                  PreviousGFXindex = store.REA_AddGraphicWithOrWithoutGIS(gc, this, closeEscodeAutomatic);
                }
                else
                {
                  graphicscircle gc = new graphicscircle(graphicFactory.GetGraphicWrapper(GraphicType.GraphCircle), p.NodeIndex, 1.0, layindex, lstyleindex, astyleindex);
                  intface.SendGeneralSignalPlus(this, GeneralSignalPlus.Escode_CreateAskCircle1, gc);
                }
                break;
                #endregion
              }
            case EscodeType.Circle2:
              {
                #region POINTE_circle_Radiusp2p
                // A two-point circle consumes one extra point.
                escodepoint p2 = ThePointsList[count++];
                graphicscircle2 gc = new graphicscircle2(graphicFactory.GetGraphicWrapper(GraphicType.GraphCircle2), p.NodeIndex, p2.NodeIndex, layindex, lstyleindex, astyleindex);
                intface.Send_ESCodeEnding_Event(Name);
                PreviousGFXindex = store.REA_AddGraphicWithOrWithoutGIS(gc, this, closeEscodeAutomatic);
                break;
                #endregion
              }
            case EscodeType.Circle3:
              {
                #region POINTE_circle_Radius3p
                // A three-point circle consumes two extra points.
                escodepoint p2 = ThePointsList[count++];
                escodepoint p3 = ThePointsList[count++];
                graphicscircle3 gc = new graphicscircle3(graphicFactory.GetGraphicWrapper(GraphicType.GraphCircle3), p.NodeIndex, p2.NodeIndex, p3.NodeIndex, layindex, lstyleindex, astyleindex);
                intface.Send_ESCodeEnding_Event(Name);
                PreviousGFXindex = store.REA_AddGraphicWithOrWithoutGIS(gc, this, closeEscodeAutomatic);
                break;
                #endregion
              }
            case EscodeType.POINTE_arc_3p:
              {
                #region POINTE_arc_3p
                escodepoint p2 = ThePointsList[count++];
                escodepoint p3 = ThePointsList[count++];
                // In polymix mode the arc becomes one element of the later mixed graphic instead
                // of its own graphic.
                if (usepolymix)
                {
                  tempints.Clear();
                  tempints.Add(p.NodeIndex);
                  tempints.Add(p2.NodeIndex);
                  tempints.Add(p3.NodeIndex);
                  polymixelement polymc = new polymixelement(PolymixType.POLYMIX_ARC, tempints);
                  pmlist.Add(polymc);
                }
                else
                {
                  graphicsarc3 gc = new graphicsarc3(graphicFactory.GetGraphicWrapper(GraphicType.GraphArc), p.NodeIndex, p2.NodeIndex, p3.NodeIndex, layindex, lstyleindex, astyleindex);
                  intface.Send_ESCodeEnding_Event(Name);
                  PreviousGFXindex = store.REA_AddGraphicWithOrWithoutGIS(gc, this, closeEscodeAutomatic);

                }
                break;
                #endregion

              }
            case EscodeType.POINTE_craft_side:
              {
                #region POINTE_craft_side
                // After count++ for p, count - 1 is p, so count - 2 is the point before it, and
                // the arc starts where the previous segment ended. Example: p at index 4 gives
                // count 5, p0 at 3, p2 at 5 and count 6.
                escodepoint p0 = ThePointsList[count - 2];
                escodepoint p2 = ThePointsList[count++];
                if (usepolymix)
                {
                  tempints.Clear();
                  tempints.Add(p0.NodeIndex);
                  tempints.Add(p.NodeIndex);
                  tempints.Add(p2.NodeIndex);
                  polymixelement polymc = new polymixelement(PolymixType.POLYMIX_ARC, tempints);
                  pmlist.Add(polymc);
                }
                else
                {
                  graphicsarc3 gc = new graphicsarc3(graphicFactory.GetGraphicWrapper(GraphicType.GraphArc), p0.NodeIndex, p.NodeIndex, p2.NodeIndex, layindex, lstyleindex, astyleindex);
                  intface.Send_ESCodeEnding_Event();
                  PreviousGFXindex = store.REA_AddGraphicWithOrWithoutGIS(gc, this, closeEscodeAutomatic);
                }
                break;
                #endregion
              }
            case EscodeType.PolyLine:
              {
                #region POINTE_polyline
                //find last polyline pointe, if any

                int last = count;
                // Scans to the first point whose tag is not PolyLine; that point closes the
                // polyline as its last node.
                for (; last < PointsPlaced; last++) if (ThePointsList[last].Graphic != EscodeType.PolyLine) break;
                // If the run reaches the end, the last placed point is the end node.
                if (last >= PointsPlaced) last = PointsPlaced - 1;
                // Leaves a craft_side point to its own case. Example: with craft_side at k, last
                // becomes k-1, count becomes k, and that case then reads index k-1 as its start,
                // so the arc continues from the polyline's end.
                if (ThePointsList[last].Graphic == EscodeType.POINTE_craft_side)
                  last--;
                List<int> nl = new List<int>();
                int start = 0;
                if (!termAtEnd)
                {
                  start = count - 2;
                }
                // Inclusive of last, so the closing point is part of the polyline.
                for (int i = start; i <= last; i++)
                {
                  nl.Add(ThePointsList[i].NodeIndex);
                }
                if (usepolymix)
                {
                  // Splits the run into two-node segments, e.g. nodes 7,8,9 give (7,8) and (8,9);
                  // adjacent segments are merged again when the polymix is built.
                  for (int i = 0; i < nl.Count - 1; i++)
                  {
                    List<int> templine = new List<int>(2);
                    templine.Add(nl[i]);
                    templine.Add(nl[i + 1]);
                    polymixelement polymc = new polymixelement(PolymixType.POLYMIX_POLYLINE, templine);
                    pmlist.Add(polymc);
                  }
                }
                else
                {
                  graphicspolyline pline = new graphicspolyline(graphicFactory.GetGraphicWrapper(GraphicType.GraphPolyPolyline), nl, layindex, lstyleindex, astyleindex);
                  intface.Send_ESCodeEnding_Event();
                  PreviousGFXindex = store.REA_AddGraphicWithOrWithoutGIS(pline, this, closeEscodeAutomatic);
                }
                // Resumes after the closing node.
                count = last + 1;
                break;
                #endregion
              }
            case EscodeType.Curve:
              {
                #region POINTE_morphpoly
                // Same scan as the polyline, but without the craft_side step-back.
                int last = count;
                for (; last < PointsPlaced; last++) if (ThePointsList[last].Graphic != EscodeType.Curve) break;
                if (last >= PointsPlaced) last = PointsPlaced - 1;
                List<int> nl = new List<int>();
                int start = 0;
                if (!termAtEnd)
                {
                  start = count - 2;
                }
                for (int i = start; i <= last; i++)
                {
                  nl.Add(ThePointsList[i].NodeIndex);
                }

                bool extendedpolyobject = false;
                // Extension is attempted only when both the target graphic and node indices are
                // inside the store's ranges.
                if (extend_gfx >= 0 && extend_gfx < store.GraphicCount && extend_node >= 0 && extend_node < store.NodeCount)
                {
                  graphics trygr = store.GFX_GetData(extend_gfx);
                  graphicspolyobject gpo = null;
                  // Only a poly object target is extended here; otherwise a new poly object is
                  // created below.
                  if (trygr != null && trygr.id == GraphicType.GFX_POLYOBJECT)
                  {
                    gpo = (graphicspolyobject)trygr;
                    extendedpolyobject = true;
                    List<int> nl2 = new List<int>();
                    foreach (int i in trygr.nodes) nl2.Add(i);
                    // Reversed when extending from the start, so the joined end is always the tail
                    // of nl2.
                    if (!extend_isend) nl2.Reverse();
                    // Drops the closing duplicate from the new nodes; closure is re-added once
                    // after merging.
                    if (CloseOnEnd && nl[0] == nl[nl.Count - 1])
                    {
                      nl.RemoveAt(nl.Count - 1);
                    }
                    // A node equal to the current tail is skipped so the join node is not doubled,
                    // e.g. old 1,2,3 and new 3,4 give 1,2,3,4.
                    foreach (int i in nl)
                    {
                      if (nl2.Count > 0)
                      {
                        if (i != nl2[nl2.Count - 1])
                          nl2.Add(i);
                      }
                      else
                        nl2.Add(i);
                    }
                    if (CloseOnEnd) nl2.Add(nl2[0]);
                    graphicspolyobject gpoold = gpo;
                    IGraphicWrapper gpowrapper = graphicFactory.GetGraphicWrapper(GraphicType.GFX_POLYOBJECT);
                    // A fresh poly object replaces the old one but takes over its spec and blend
                    // settings.
                    gpo = new graphicspolyobject(gpowrapper, layindex, lstyleindex, astyleindex);
                    gpo.updatepars(gpoold.spec, gpoold.pelrec, null);
                    gpo.LayerIndex = layindex;
                    gpo.LineStyleIndex = lstyleindex;
                    gpo.AreaStyleIndex = astyleindex;
                    foreach (int i in nl2)
                    {
                      gpo.nodes.Add(i);
                      // Every node, old or new, gets the old object's pelrec as its blend.
                      gpo.blends.Add(gpoold.pelrec);
                    }
                    if (CloseOnEnd) gpo.spec.mode = PolyMode.MODE_CLOSED;
                    intface.Send_ESCodeEnding_Event();
                    // The wrapper must hold the new object before bounds are computed from its
                    // nodes.
                    gpowrapper.GraphicElement = gpo;
                    gpowrapper.calcBoundsFromNodes();

                    // Stored at the same index, so PreviousGFXindex stays extend_gfx.
                    store.ReplaceGraphic(gpo, extend_gfx);
                    PreviousGFXindex = extend_gfx;
                    replacedInPlace = true;
                  }
                }
                if (extendedpolyobject)
                {
                  // Ends the loop; after an extension no further points are turned into graphics.
                  count = PointsPlaced;
                }
                else
                {
                  // New poly object: open or closed from CloseOnEnd, with blend values taken from
                  // the store manager's settings.
                  polyrec spec = new polyrec();
                  polyelementrec blend = new polyelementrec();
                  if (!CloseOnEnd)
                  {
                    spec.mode = PolyMode.MODE_OPEN;
                  }
                  else
                  {
                    spec.mode = PolyMode.MODE_CLOSED;
                  }
                  spec.align = PolyAlign.ALIGNLEFT;
                  spec.leftoffset = 0;
                  spec.rightoffset = 0;
                  spec.leftvertoffset = 0;
                  spec.rightvertoffset = 0;
                  blend.scale = Model.Instance.StoreManager.blendelementscale;
                  blend.autoradius = Model.Instance.StoreManager.blendautoradius;
                  blend.elementsize = Model.Instance.StoreManager.arcelementsize;
                  blend.radius = Model.Instance.StoreManager.blendarcradius;
                  blend.style = PolyelementStyle.POLYSTYLE_CIRCLE;
                  IGraphicWrapper gpowrapper = graphicFactory.GetGraphicWrapper(GraphicType.GFX_POLYOBJECT);
                  graphicspolyobject gpo = new graphicspolyobject(gpowrapper, layindex, lstyleindex, astyleindex);
                  gpo.updatepars(spec, blend, null);
                  gpo.LayerIndex = layindex;
                  gpo.LineStyleIndex = lstyleindex;
                  gpo.AreaStyleIndex = astyleindex;
                  foreach (int i in nl)
                  {
                    gpo.nodes.Add(i);
                    // Bounds grow node by node as each node is appended.
                    gpowrapper.GraphicElement = gpo;
                    gpowrapper.updateBoundfromLastnode();
                    gpo.blends.Add(blend);
                  }
                  intface.Send_ESCodeEnding_Event();
                  PreviousGFXindex = store.REA_AddGraphicWithOrWithoutGIS(gpo, this, closeEscodeAutomatic);
                  // count = last, not last + 1, so the curve's closing point becomes p of the next
                  // pass when it is before PointsPlaced - 1.
                  count = last;
                }
                break;
                #endregion
              }
          }
          // From here on, polyline and curve runs start at count - 2.
          termAtEnd = false;
        }
        // The loop never takes the last point as p, so a final line after an arc is added here
        // from the arc's end to the last point.
        if (PointsPlaced > 1)
        {
          int indx = PointsPlaced - 1;
          EscodeType graph = ThePointsList[indx].Graphic;
          // Example: tags arc, arc, arc, PolyLine at indices 0..3 give a line from node 2 to node
          // 3.
          if (graph == EscodeType.PolyLine)
          {
            EscodeType graph2 = ThePointsList[indx - 1].Graphic;
            if (graph2 == EscodeType.POINTE_craft_side || graph2 == EscodeType.POINTE_arc_3p)
            {
              List<int> nl = new List<int>(2);
              nl.Add(ThePointsList[indx - 1].NodeIndex);
              nl.Add(ThePointsList[indx].NodeIndex);
              if (usepolymix)
              {
                polymixelement polymc = new polymixelement(PolymixType.POLYMIX_POLYLINE, nl);
                pmlist.Add(polymc);
              }
              else
              {
                // Outside polymix mode this segment goes through REA_AddGraphicWithoutGIS, which
                // is not given closeEscodeAutomatic.
                graphicspolyline pline = new graphicspolyline(graphicFactory.GetGraphicWrapper(GraphicType.GFX_POLYOBJECT_GFX18), nl, layindex, lstyleindex, astyleindex);
                intface.Send_ESCodeEnding_Event();
                PreviousGFXindex = store.REA_AddGraphicWithoutGIS(pline);
              }
            }
          }
          else if (graph == EscodeType.POINTE_craft_line)
          {
            // Same trailing line when the last point is a craft_line.
            EscodeType graph2 = ThePointsList[indx - 1].Graphic;
            if (graph2 == EscodeType.POINTE_craft_side || graph2 == EscodeType.POINTE_arc_3p)
            {
              List<int> nl = new List<int>(2);
              nl.Add(ThePointsList[indx - 1].NodeIndex);
              nl.Add(ThePointsList[indx].NodeIndex);
              if (usepolymix)
              {
                polymixelement polymc = new polymixelement(PolymixType.POLYMIX_POLYLINE, nl);
                pmlist.Add(polymc);
              }
              else
              {
                graphicspolyline pline = new graphicspolyline(graphicFactory.GetGraphicWrapper(GraphicType.GFX_POLYOBJECT_GFX18), nl, layindex, lstyleindex, astyleindex);
                intface.Send_ESCodeEnding_Event();
                PreviousGFXindex = store.REA_AddGraphicWithoutGIS(pline);
              }
            }
          }
        }
        // All polymix elements are either merged into an existing polymix or turned into a new
        // one.
        if (pmlist.Count > 0)
        {
          bool done = false;
          if (extend_gfx >= 0 && extend_gfx < store.GraphicCount && extend_node >= 0 && extend_node < store.NodeCount)
          {
            graphics trygr = store.GFX_GetData(extend_gfx);
            // Only a polymix target can absorb the elements; otherwise done stays false and a new
            // polymix is added.
            if (trygr != null && trygr.id == GraphicType.GraphPolyMix)
            {
              done = true;
              intface.Send_ESCodeEnding_Event();
              graphicspolymix gpmix = (graphicspolymix)trygr;
              List<polymixelement> pmlistneedle = new List<polymixelement>();

              // The extended end must be at the tail of the existing chain, so extending from the
              // start reverses both the element order and each element's node order.
              if (extend_isend)
              {
                foreach (polymixelement pm in gpmix.pmelist)
                  pmlistneedle.Add(pm);
              }
              else
              {
                for (int i = gpmix.pmelist.Count - 1; i >= 0; i--)
                {
                  polymixelement pm = gpmix.pmelist[i];
                  List<int> tl = new List<int>();
                  for (int j = pm.nodelist.Count - 1; j >= 0; j--)
                    tl.Add(pm.nodelist[j]);
                  pmlistneedle.Add(new polymixelement(pm.pmtype, tl));
                }
              }
              // Closing replaces the last node of the last new element with the chain's first
              // node, so the figure returns to its start.
              if (extend_close)
              {
                int orinode = pmlistneedle[0].nodelist[0];
                polymixelement po = pmlist[pmlist.Count - 1];
                List<int> newpolyl = new List<int>(po.nodelist.Count);
                for (int i = 0; i < po.nodelist.Count - 1; i++)
                  newpolyl.Add(po.nodelist[i]);
                newpolyl.Add(orinode);
                polymixelement poly = new polymixelement(pmlist[pmlist.Count - 1].pmtype, newpolyl);
                pmlist.RemoveAt(pmlist.Count - 1);
                pmlist.Add(poly);
              }
              // New elements are appended after the existing ones.
              foreach (polymixelement pm in pmlist)
                pmlistneedle.Add(pm);

              // Merges runs of connected polyline elements into one, e.g. L(1,2), L(2,3),
              // A(3,4,5), L(5,6) become L(1,2,3), A(3,4,5), L(5,6); arcs pass through unchanged.
              List<polymixelement> newlist = new List<polymixelement>();
              bool needstarted = false;
              polymixelement nezz = null;
              for (int i = 0; i < pmlistneedle.Count; i++)
              {
                polymixelement actual = pmlistneedle[i];
                if (needstarted)
                {
                  if (actual.pmtype == PolymixType.POLYMIX_POLYLINE)
                  {
                    // Nodes are appended only when this polyline starts where the open run ends;
                    // otherwise the run is closed and a new one begins.
                    if (nezz.nodelist[nezz.nodelist.Count - 1] == actual.nodelist[0])
                    {
                      for (int j = 1; j < actual.nodelist.Count; j++)
                        nezz.nodelist.Add(actual.nodelist[j]);
                    }
                    else
                    {
                      newlist.Add(nezz);
                      nezz = new polymixelement(actual.pmtype, actual.nodelist);
                    }
                  }
                  else
                  {
                    // A non-polyline element ends the open run, and both are emitted in order.
                    needstarted = false;
                    newlist.Add(nezz);
                    newlist.Add(actual);
                  }
                }
                else
                {
                  if ((actual.pmtype == PolymixType.POLYMIX_POLYLINE) && (needstarted == false))
                  {
                    nezz = new polymixelement(actual.pmtype, actual.nodelist);
                    needstarted = true;
                  }
                  else
                  {
                    newlist.Add(actual);
                  }
                }
              }
              // Emits the run still open after the last element.
              if (needstarted)
              {
                newlist.Add(nezz);
              }
              // The node list is rebuilt from the merged elements, skipping a node equal to the
              // previous one so shared endpoints appear once.
              gpmix.pmelist.Clear();
              gpmix.nodes.Clear();
              foreach (polymixelement pm in newlist)
              {
                gpmix.pmelist.Add(pm);
                foreach (int i in pm.nodelist)
                {
                  if (gpmix.nodes.Count > 0)
                  {
                    if (i != gpmix.nodes[gpmix.nodes.Count - 1])
                      gpmix.nodes.Add(i);
                  }
                  else
                    gpmix.nodes.Add(i);
                }
              }

              // Bounds are recomputed after the node list changes and before the graphic is stored
              // again.
              graphicFactory.GetGraphicWrapper(gpmix).calcBoundsFromNodes();
              store.ReplaceGraphic(gpmix, extend_gfx);
              PreviousGFXindex = extend_gfx;
            }

          }
          if (!done)
          {
            graphicspolymix pline = new graphicspolymix(graphicFactory.GetGraphicWrapper(GraphicType.GraphPolyMix), pmlist, layindex, lstyleindex, astyleindex);
            intface.Send_ESCodeEnding_Event();
            PreviousGFXindex = store.REA_AddGraphicWithOrWithoutGIS(pline, this, closeEscodeAutomatic);
          }
        }
        else if (PointsPlaced == 1)
        {
          //only one pointe must be circle any otherwise it is not supported
          escodepoint p = ThePointsList[count];
          // With one point only a circle around it can be built; any other type is reported and
          // nothing is stored.
          if (p.Graphic == EscodeType.Circle1)
          {
            if (CircleRadValid)
            {
              double radipx = CircleRadius;
              graphicscircle gc = new graphicscircle(graphicFactory.GetGraphicWrapper(GraphicType.GraphCircle), p.NodeIndex, radipx, layindex, lstyleindex, astyleindex);
              intface.Send_ESCodeEnding_Event();
              PreviousGFXindex = store.REA_AddGraphicWithOrWithoutGIS(gc, this, closeEscodeAutomatic);
            }
            else
            {
              graphicscircle gc = new graphicscircle(graphicFactory.GetGraphicWrapper(GraphicType.GraphCircle), p.NodeIndex, 1.0, layindex, lstyleindex, astyleindex);
              if (GISname != null && GISname != "")
              {
                if (GISname != "")
                  intface.SendGeneralSignalPlus(this, GeneralSignalPlus.Escode_SetGISnameForDialog, GISname);
              }
              intface.SendGeneralSignalPlus(this, GeneralSignalPlus.Escode_CreateAskCircle1, gc);
            }

          }
          else
          {
            // Returns before the reset below, so the placed point and extension state remain.
            intface.Messx_Simple(GetTrlText("_messx8"), GetTrlText("_Notavail"));
            return;
          }
        }
        // Clears the extension target so the next drawing starts fresh.
        extend_gfx = -1;
        extend_node = -1;
        extend_isend = true;
        ClearNodeIndices();
        Started = false;
        // A craft_side needs a preceding point, so the next drawing starts as a three-point arc.
        if (CurrentGraphic == EscodeType.POINTE_craft_side)
          CurrentGraphic = EscodeType.POINTE_arc_3p;
        // Recomputed for the possibly changed CurrentGraphic.
        RemainingNodes = GetRemainingNodesforGFx(CurrentGraphic);
        // Selects the last created or replaced graphic and redraws, unless the escode closes
        // automatically.
        if (PreviousGFXindex > -1 && !closeEscodeAutomatic )
        {
          intface.CurrentGraphicID = PreviousGFXindex;
          intface.IsNodeIndex = false;
          // An in-place replacement uses the redraw mode for a changed graphic; a new graphic uses
          // a full redraw.
          if (replacedInPlace)
            intface.RedrawMap(RedrawMapMode.RedrawAfterChangingButWhenNotErasing);
          else
            intface.RedrawMap(RedrawMapMode.Redraw);
        }
      }
      catch (Exception e)
      {
        // Any exception skips the rest, including the state reset, and is passed to diagnostics.
        diagnostics.CommonDiagnostics(e);
      }
    }
  }
}
