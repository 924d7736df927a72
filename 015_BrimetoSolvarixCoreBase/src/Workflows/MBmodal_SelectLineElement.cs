/*
 * A modal workflow where the user picks one segment of a line graphic and then asks for that
 * segment to be split. The parameterless constructor starts selection at once: it latches the
 * select button and requests line snapping. Clicks arrive through the SendCoords event. A single
 * hit fills _instructOBJ with the two node indices of the nearest segment. Several hits hand off
 * to a graphic-select modal, whose callback builds a new instance of this class carrying the
 * chosen state. The execute button sends the split signal only once a graphic and a valid segment
 * are held.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Model;
using Kolor = System.Drawing.Color;

#pragma warning disable CS0618
#pragma warning disable IDE0037

namespace Brimeto.Solvarix.Core.Base.Workflows
{
    using TypesAndEnums = Brimeto.Solvarix.Core.Model.TypesAndEnums;

    public class MBmodal_SelectLineElement : MBmodal_Parent
    {
        private readonly IDiagnostics.IDiagnostics diagnostics;

        private readonly ITranslationManager translationManager;

        private readonly INotificationManager notificationManager;

        /// <summary>
        /// Null means selection mode is inactive, and Intface_SendCoords then ignores clicks. Only
        /// HandleElementSplit sets it, so an instance made by the second constructor ignores clicks
        /// until the select button is pressed again.
        /// </summary>
        private TypesAndEnums.M_buttonbarfunc? _startType;

        /// <summary>
        /// Holds the chosen segment's start and end node indices and graphic; its Valid flag gates
        /// execution and the button latch.
        /// </summary>
        private LineSplitType _instructOBJ;

        /// <summary>
        /// -1 means no usable graphic is chosen; it is reset to -1 whenever _instructOBJ ends up
        /// invalid.
        /// </summary>
        private int _graphicIndex = -1;

        public MBmodal_SelectLineElement(Model.Interfaces.ISolvarix intface)
            : base(intface)
        {
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            translationManager = DependencyManager.Get<ITranslationManager>();
            notificationManager = DependencyManager.Get<INotificationManager>();
            _instructOBJ = new LineSplitType();
            ConfigureID();
            // Starts selection mode immediately. EndLineSplit inside it returns early here because
            // _startType is still null.
            HandleElementSplit(TypesAndEnums.M_buttonbarfunc.M_selectelement_linesplit);
        }

        /// <summary>
        /// Rebuilds the modal after the graphic-select modal finishes, taking the segment and
        /// graphic chosen there; the button stays latched only when gfxID is not -1.
        /// </summary>
        public MBmodal_SelectLineElement(Model.Interfaces.ISolvarix intface, LineSplitType type, int gfxID)
            : base(intface)
        {
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            ConfigureID();
            GraphicIndex = gfxID;
            translationManager = DependencyManager.Get<ITranslationManager>();
            _instructOBJ = LineSplitType.Clone(type);
            notificationManager = DependencyManager.Get<INotificationManager>();
            Intface.Send_LatchButton_Event(TypesAndEnums.M_buttonbarfunc.M_selectelement_linesplit, GraphicIndex > -1);
        }

        /// <summary>
        /// Configures the element ID of this object
        /// </summary>
        private void ConfigureID()
        {
            // The SendCoords subscription made here is removed in ClearHandlers.
            SetMyFunction(TypesAndEnums.toolboxtypes.intersection, TypesAndEnums.toolboxcategory.Workflows);
            Intface.SendCoords += Intface_SendCoords;
            SendModalUI();
            Intface.SendFocusGraphic(true);
        }

        private int GraphicIndex
        {
            get { return _graphicIndex; }
            set { _graphicIndex = value; }
        }

        /// <summary>
        /// Sends the ui model
        /// </summary>
        private void SendModalUI()
        {
            // Offers three buttons (select segment, execute split and Base), all routed through
            // Intface_ModalButtonClicked.
            var mainModalEventArgs = new MainModalEventArgs
            {
                message = "",
                buts = Intface.prepare_MB_List(
                TypesAndEnums.M_buttonbarfunc.M_selectelement_linesplit,
                TypesAndEnums.M_buttonbarfunc.M_splitline_execute,
                TypesAndEnums.M_buttonbarfunc.Base),
                latchme = (TypesAndEnums.M_buttonbarfunc)0,
                topstripaction = false,
                restoremode = EntryMode
            };
            Intface.SendMainModalEvent(mainModalEventArgs);
        }

        /// <summary>
        /// Clears all handlers
        /// </summary>
        protected override void ClearHandlers()
        {
            Intface.SendCoords -= Intface_SendCoords;
        }

        /// <summary>
        /// builds any necessary graphic elements after a snap occurs
        /// </summary>
        /// <returns></returns>
        public override bool Recalculate()
        {
            // Nothing is rebuilt after a snap, so this always reports false.
            return false;
        }

        /// <summary>
        /// handles the back button
        /// </summary>
        /// <returns></returns>
        public override bool HandleBack()
        {
            Intface_ModalCompleted();
            return true;
        }

        /// <summary>
        /// Method for when the back button is pressed, which closes the modal
        /// and undoes the focus graphics
        /// </summary>
        private void Intface_ModalCompleted()
        {
            // Closes the modal first, then switches off focus graphics; the Base button takes this
            // same path.
            Close(true);
            Intface.SendFocusGraphic(false);
        }

        private void Intface_SendCoords(object sender, SendCoordsEventArgs e)
        {
            // Clicks that arrive before the select button is active are dropped.
            if (!_startType.HasValue)
            {
                return;
            }

            // -1 means the click hit no graphic. The select button is unlatched only when no valid
            // segment is held, so an earlier good selection keeps its latch.
            if (e.graphicindex == -1)
            {
                notificationManager.SendSolvarixNotification(
                    this.translationManager.GetTranslationFromId("_messx51"), TypesAndEnums.ToastType.Neutral);

                if (!_instructOBJ.Valid)
                {
                    Intface.Send_LatchButton_Event(TypesAndEnums.M_buttonbarfunc.M_selectelement_linesplit, false);
                }

                return;
            }

            // Ends the search and returns snapping to cursor mode before any selection is
            // processed, so later clicks stop selecting.
            Store.endsearchmode(this);
            Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.id_fOCUSMODE_GRAPHIC, new RequestSnapEventArgs(TypesAndEnums.messageid.invalid, TypesAndEnums.snapPointMode.cursor));

            //if the user selects more than one graphic, let them choose one of them
            if (e.glist.Count > 1)
            {
                // This modal is closed and replaced. The callback below builds a new instance from
                // this one's _instructOBJ and GraphicIndex. If idx is out of range, the new modal
                // simply receives the previous state.
                Intface_ModalCompleted();
                Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.id_clearimagemenu, null);
                Intface.MBmodal = new MBmodal_GraphicSelect(Intface, e.glist, GFXselfunc.selectheads, (idx, shift) =>
                {
                    if (idx >= 0 && idx < e.glist.Count)
                    {
                        GraphicIndex = e.glist[idx];

                        // SetInstructObj returns without change when the index or list is
                        // unusable, so a prior segment can survive here.
                        SetInstructObj(e.list, ref _instructOBJ, GraphicIndex);

                        if (!_instructOBJ.Valid)
                        {
                            GraphicIndex = -1;
                        }
                    }

                    Intface.MBmodal = new MBmodal_SelectLineElement(Intface, _instructOBJ, GraphicIndex);
                    Intface.MBmodal.RedrawFocusGraphics();
                }, null);
            }
            else
            {
                // Single-hit path: the segment is resolved in place and the modal stays open.
                GraphicIndex = e.graphicindex;

                SetInstructObj(e.list, ref _instructOBJ, GraphicIndex);

                if (!_instructOBJ.Valid)
                {
                    GraphicIndex = -1;
                }

                // Latches the select button only when a valid segment was found.
                Intface.Send_LatchButton_Event(TypesAndEnums.M_buttonbarfunc.M_selectelement_linesplit, GraphicIndex > -1);

                RedrawFocus();
            }
        }

        protected override void BroadcastHandler(object sender, MainButtonEventArgs e)
        {
            // Every main-button press is routed to the switch in Intface_ModalButtonClicked.
            Intface_ModalButtonClicked(e.func);
        }

        protected override void CancelProcesses()
        {
            // The search is ended only if one was started. Selections and focus are cleared either
            // way, followed by a full redraw.
            if (_startType.HasValue)
            {
                Store.endsearchmode(this);
            }

            _startType = null;

            Store.cancelallselections();
            Store.killfocus();
            Intface.RedrawMap(TypesAndEnums.RedrawMapMode.RedrawAll);
        }

        public override void RedrawFocusGraphics()
        {
            RedrawFocus();
        }
        
        /// <summary>
        /// Method for when a main modal button is clicked.
        /// If it is the done button, it goes through our checks and executes
        /// If it is the split button, it lets the user select a line.
        /// </summary>
        /// <param name="value">The function value of the button</param>
        private void Intface_ModalButtonClicked(TypesAndEnums.M_buttonbarfunc value)
        {
            // Button values not listed below are ignored.
            switch (value)
            {
                case TypesAndEnums.M_buttonbarfunc.Base:
                    Intface_ModalCompleted();
                    break;

                case TypesAndEnums.M_buttonbarfunc.M_splitline_execute:
                    HandleExecuteSplit(value);
                    break;

                case TypesAndEnums.M_buttonbarfunc.M_selectelement_linesplit:
                    HandleElementSplit(value);
                    break;
            }
        }

        /// <summary>
        /// Method for when the done button is pressed
        /// It sends out a general signal, which will be handled to split the line
        /// </summary>
        /// <param name="buttonValue">The function value of the button</param>
        private void HandleExecuteSplit(TypesAndEnums.M_buttonbarfunc buttonValue)
        {
            // If we have an index to start the line load search, and we have a valid instruct OBJ
            if (GraphicIndex > -1 &&
                _instructOBJ != null &&
                _instructOBJ.Valid)
            {
                // Closes before signalling, then passes a clone of _instructOBJ with id_SPLITLINE;
                // whatever handles that signal performs the split.
                Intface_ModalCompleted();
                Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.id_SPLITLINE, LineSplitType.Clone(_instructOBJ));
                return;
            }

            //send notification
            notificationManager.SendSolvarixNotification(
                this.translationManager.GetTranslationFromId("_err026"), TypesAndEnums.ToastType.Neutral);
        }

        //Method for when the select line split button is pressed
        private void HandleElementSplit(TypesAndEnums.M_buttonbarfunc buttonValue)
        {
            // Tears down any active search before starting a new one, so repeated presses do not
            // stack search modes.
            EndLineSplit();

            Intface.SendNotification(this.translationManager.GetTranslationFromId("select_lineElem_notification"), TypesAndEnums.ToastType.Info);

            _startType = buttonValue;

            // Requests line snapping, whereas EndLineSplit and the coordinate handler switch back
            // to cursor snapping.
            Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.id_fOCUSMODE_GRAPHIC, new RequestSnapEventArgs(TypesAndEnums.messageid.cursor, TypesAndEnums.snapPointMode.line));
            Intface.Send_LatchButton_Event(buttonValue, true);
        }

        /// <summary>
        /// Ends the line split by turning off the search mode,
        /// the focus graphics and modifying the left buttons that are used
        /// </summary>
        private void EndLineSplit()
        {
            if (!_startType.HasValue)
            {
                return;
            }

            // Unlatches only when a graphic was held, matching the latch set in
            // Intface_SendCoords.
            if (GraphicIndex > -1)
            {
                Intface.Send_LatchButton_Event(TypesAndEnums.M_buttonbarfunc.M_selectelement_linesplit, false);
            }

            // Store.endsearchmode is called only past the _startType check, so calling this with
            // no active search does nothing.
            Store.endsearchmode(this);
            Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.id_fOCUSMODE_GRAPHIC, new RequestSnapEventArgs(TypesAndEnums.messageid.cursor, TypesAndEnums.snapPointMode.cursor));
        }

        /// <summary>
        /// redraws the focus graphics
        /// </summary>
        private void RedrawFocus()
        {
            Model.Interfaces.IStore store = Store;

            // Starts a new focus set before the markers are added; the argument is passed through
            // unchanged.
            store.newfocus(51);

            // Every call adds two red markers, labelled 1 (start node) and 2 (end node). A missing
            // index gets an invalid coordinate, so both labels are still set.
            if (_instructOBJ is not null && _instructOBJ.StartNodeIndex > -1)
            {
                Store.addtofocus(Intface.Store.coordAtIndex(_instructOBJ.StartNodeIndex), Kolor.Red, "1");
            }
            else
            {
                Store.addtofocus(TypesAndEnums.coord.Invalid, Kolor.Red, "1");
            }

            if (_instructOBJ is not null && _instructOBJ.EndNodeIndex > -1)
            {
                Store.addtofocus(Intface.Store.coordAtIndex(_instructOBJ.EndNodeIndex), Kolor.Red, "2");
            }
            else
            {
                Store.addtofocus(TypesAndEnums.coord.Invalid, Kolor.Red, "2");
            }

            // Clears the current graphic and node flag before refreshing the map.
            Intface.IsNodeIndex = false;
            Intface.CurrentGraphicID = -1;
            Intface.RedrawMap(TypesAndEnums.RedrawMapMode.Refresh);
        }

        private void SetInstructObj(List<TypesAndEnums.coord> list, ref LineSplitType instructobj, int startgraphic)
        {
            try
            {
                if (startgraphic < 0 || startgraphic >= Intface.Store.GFX_ListCount)
                {
                    return;
                }

                if (list.Count < 1)
                {
                    return;
                }

                instructobj = new LineSplitType();
                Model.Storage.graphics gb = Intface.Store.GFX_GetData(startgraphic);
                // Runs at most once because the update sets graphics to null; the breaks act as
                // early exits to the Valid check.
                for (Model.Storage.graphics graphics = gb; graphics != null; graphics = null)
                {
                    // A segment needs at least two nodes.
                    if (graphics.nodes.Count < 2)
                    {
                        break;
                    }

                    // use the probe point location for proximity
                    CoordinateModel pp = list[0].Parse();
                    var nodeCoords = new List<CoordinateModel>();
                    foreach (var idx in graphics.nodes)
                    {
                        nodeCoords.Add(Intface.Store.coordAtIndex(idx).Parse());
                    }

                    // Returns the index of the segment closest to the probe point; negative means
                    // none was found.
                    var intformed = SolvarixCogo.GetSegmentWithShortestDistance(nodeCoords, pp);

                    // no good or empty list
                    if (intformed < 0)
                    {
                        break;
                    }

                    // The index must leave room for intformed + 1 in the node list.
                    if (intformed >= graphics.nodes.Count - 1)
                    {
                        break;
                    }

                    CoordinateModel node1, node2;
                    node1 = nodeCoords[intformed]; // Get the first coordinate in the line string segment
                    node2 = nodeCoords[intformed + 1]; // Get the second coordinate in the line string segment
                    // Zero-length segments, where both nodes share the same x and y, are rejected.
                    if (SolvarixMath.coincidentxy(node1, node2))
                    {
                        break;
                    }

                    instructobj.StartNodeIndex = graphics.nodes[intformed];
                    instructobj.EndNodeIndex = graphics.nodes[intformed + 1];
                    instructobj.GFXindices = new List<int>() { startgraphic };
                }

                // Any path that leaves the object invalid, including a graphic with no nodes,
                // produces this notification.
                if (!instructobj.Valid)
                {
                    this.notificationManager.SendSolvarixNotification(
                        this.translationManager.GetTranslationFromId("_err028"), TypesAndEnums.ToastType.Neutral);
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged rather than rethrown, so instructobj may be left in its
                // fresh state.
                diagnostics.CommonDiagnostics(e, "select line elements");
            }
        }
    }
}
