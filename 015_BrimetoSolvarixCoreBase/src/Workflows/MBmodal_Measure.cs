/*
 * Runs an interactive two-point measuring tool: the reference button starts picking a first point
 * and the focus-lock button starts picking a second, and each pick arrives through
 * send_coord_handler as a picker_frame coordinate message. Each accepted pick is stored, made into
 * a store node and drawn as a labelled red focus marker. Once both points are set, the horizontal
 * distance and bearing between them are sent as a MeasureResults signal, with the distance
 * optionally reduced for the map projection. The picking flags tie the button handlers to the
 * coordinate handler: a Start method sets one flag, and the handler uses it and then clears all of
 * them.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using System.Collections.Generic;
using Kolor = System.Drawing.Color;

using SolvarixUnits = Brimeto.Solvarix.Mathematics.SolvarixUnits;
namespace Brimeto.Solvarix.Core.Base.Workflows
    {

    public partial class MBmodal_Measure : MBmodal_Parent
        {
        private readonly IDiagnostics.IDiagnostics _diagnostics;

        public MBmodal_Measure(ISolvarix iface)
            : base(iface)
            {
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
            _translationManager = DependencyManager.Get<ITranslationManager>();
            SetUp();
            }

        private ICoordinateSystemManager _coordinateSystemManager;
        private ITranslationManager _translationManager;
        /// <summary>
        /// Button layout reused by ReCreateButtons; SetUp builds it, and ReCreateButtons builds it
        /// again only when it is null or empty.
        /// </summary>
        private List<M_buttonbarfunc> _buttonBarFuncs;

        // start existing point

        public MBmodal_Measure(ISolvarix iface, int nodeIdx)
            : base(iface)
            {
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            // start existing point

            _coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
            _translationManager = DependencyManager.Get<ITranslationManager>();

            _diagnostics.CommonDiagnostics("Measure: start", DiagnosticsLevel.Information);

            SetUp();
            // Puts the tool into first-point picking with the button latched, like StartFirstPoint
            // but without asking for node snaps, so the handler call below takes the given node as
            // point 1.
            Intface.Send_LatchButton_Event(M_buttonbarfunc.ID_MEAS_REF, true);
            _pickingFirstPoint = true;
            _pickingSecondPoint = false;
            _pickingNode = false;

            List<int> nodeIndices = new List<int>();
            nodeIndices.Add(nodeIdx);

            freenode node = Intface.Store.GetAnyFreenode(nodeIdx);
            List<coord> coords = new List<coord>();
            coords.Add(node.c);
            // Feeds the node's coordinate straight to the pick handler as a picker_frame message.
            // It is accepted only if its type is non-negative, and the handler then clears the
            // picking flags as it does after a real pick.
            this.send_coord_handler (this, new SendCoordsEventArgs (messageid.picker_frame, ref coords, ref nodeIndices));
            }

        public override string Name
            {
            get
                {
                return _translationManager.GetTranslationFromId ("Picker_ID.Button3");
                }
            }

        /// <summary>
        /// Set only after a pick that was not flagged duplicate; these two flags drive the focus
        /// markers, the button latches and whether a measurement can be shown.
        /// </summary>
        private bool _firstPointSet;

        private bool _secondPointSet;

        private bool _keepPoints;

        /// <summary>
        /// Together with _keepPoints, chooses which result routine runs after a pick;
        /// StartSecondPoint clears it.
        /// </summary>
        private bool _firstPointOnly;

        private coord _firstPoint;

        private coord _secondPoint;

        private coord _lastPoint;

        private graphics _graphic;

        private bool _isDuplicate;

        /// <summary>
        /// Plain xy distance written by CheckDuplicatePoints when the points do not coincide;
        /// ShowMeasureResults computes its own.
        /// </summary>
        private double _distance;

        private int _firstNodeIndex;

        private int _secondNodeIndex;

        /// <summary>
        /// The Start methods set at most one of these picking flags, and send_coord_handler clears
        /// all three after every coordinate message, so one button press accepts one pick.
        /// </summary>
        private bool _pickingFirstPoint;

        private bool _pickingSecondPoint;

        private bool _pickingNode;

        private bool _enabled = true;

        public override bool Recalculate()
            {
            return false;
            }

        protected override void BroadcastHandler(object sender, MainButtonEventArgs fe)
            {
            M_buttonbarfunc m_buttonbarfunc = fe.func;
            // Buttons not listed are ignored; Back closes the tool before MBmodalEventDone is
            // signalled.
            switch (m_buttonbarfunc)
                {
                case M_buttonbarfunc.back:
                    HandleBack();
                    Intface.SendGeneralSignal(this, GeneralSignal.MBmodalEventDone);
                    break;

                case M_buttonbarfunc.ID_MEAS_REF:
                    StartFirstPoint();
                    break;

                case M_buttonbarfunc.focuslock:
                    StartSecondPoint();
                    break;
                }
            }

        public override bool HandleBack()
        {
        // Closes with true, turns the focus graphic off and always reports the back press as
        // handled.
        bool close = true;
        Close(close);
                    Intface.SendFocusGraphic(false);
        return true;
            }

        protected override void ClearHandlers()
            {
            // Removal works with new delegate instances because delegates compare equal by target
            // and method, matching the subscriptions made in SetUp.
            Intface.SendCoords -= new System.EventHandler<SendCoordsEventArgs>(this.send_coord_handler);
            Intface.MouseDownEvent -= new System.EventHandler<MouseCoordEventArgs>(this.OnMouseDown);
            }

        protected override void CancelProcesses()
            {
            // Search mode is ended only if a pick was under way. With the flags cleared, a later
            // coordinate message stores no point and the store is sent Request_Null.
            if (_pickingFirstPoint || _pickingSecondPoint)
                {
                Intface.Store.endsearchmode (this);
                }

            _pickingFirstPoint = false;
            _pickingSecondPoint = false;
            Intface.Store.cancelallselections();
            ClearFocus();
            }

        public override void CleanPrematureSearchExit()
            {
            Intface.Store.endsearchmode (this);
            Intface.Store.endsearchmode (this);
            }

        public override void RedrawFocusGraphics()
            {
            // Redraws the markers, then chooses the result routine in the same order as
            // send_coord_handler: first-point-only, then kept points, else the two-point
            // measurement.
            DrawFocus();

            if (_firstPointSet && _firstPointOnly)
                {
                ShowFirstPointResult();
                return;
                }

            if (_firstPointSet && _keepPoints)
                {
                ShowKeptPointsResult();
                return;
                }

            ShowMeasureResults();
            }

        public override void ReCreateButtons()
            {
            if (_buttonBarFuncs == null || _buttonBarFuncs.Count == 0)
                {
                _buttonBarFuncs = Intface.prepare_MB_List(M_buttonbarfunc.ID_MEAS_REF, M_buttonbarfunc.focuslock, M_buttonbarfunc.back);
                }

            Intface.SendMainModalEvent("", _buttonBarFuncs, M_buttonbarfunc.drapeontopo, false, EntryMode);
            Intface.SendFocusGraphic(true);
            // The latches mirror which points are already set, so a rebuilt bar shows the current
            // state.
            Intface.Send_LatchButton_Event(M_buttonbarfunc.ID_MEAS_REF, _firstPointSet);
            Intface.Send_LatchButton_Event(M_buttonbarfunc.focuslock, _secondPointSet);
            RedrawFocusGraphics();
            }

        private void StartFirstPoint()
            {
            // Closes the search of any earlier pick before starting this one.
            EndSearch();
            Intface.Send_LatchButton_Event(M_buttonbarfunc.ID_MEAS_REF, true);
            _pickingFirstPoint = true;
            _pickingSecondPoint = false;
            _pickingNode = false;
            // Asks for snapping to nodes while picking; send_coord_handler or EndSearch switch
            // back to grid snapping.
            Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.RequestSnaps, new RequestSnapEventArgs(messageid.picker_frame, snapPointMode.SnapToNode));
            Intface.Store.Request_Node_in_Circle(false);
            }

        private void StartSecondPoint()
            {
            EndSearch();
            Intface.Send_LatchButton_Event(M_buttonbarfunc.focuslock, true);
            _pickingFirstPoint = false;
            _pickingSecondPoint = true;
            _pickingNode = false;
            // Clearing this lets the result after the second pick come from the kept-points or
            // measure routine instead of the first-point one.
            _firstPointOnly = false;
            Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.RequestSnaps, new RequestSnapEventArgs(messageid.picker_frame, snapPointMode.SnapToNode));
            Intface.Store.Request_Node_in_Circle(false);
            }

        private void ResetTool()
        {
        }

        /// <summary>
        /// Joins the map events that ClearHandlers lets go of and shows the bar, as ReCreateButtons
        /// does.
        /// </summary>
        private void SetUp()
            {
            SetMyFunction(toolboxtypes.idmeasure, toolboxcategory.measuretool);
            Intface.SendCoords += new System.EventHandler<SendCoordsEventArgs>(this.send_coord_handler);
            Intface.MouseDownEvent += new System.EventHandler<MouseCoordEventArgs>(this.OnMouseDown);
            _buttonBarFuncs = Intface.prepare_MB_List(M_buttonbarfunc.ID_MEAS_REF, M_buttonbarfunc.focuslock, M_buttonbarfunc.back);
            Intface.SendMainModalEvent("", _buttonBarFuncs, M_buttonbarfunc.drapeontopo, false, EntryMode);
            Intface.SendFocusGraphic(true);
            }

        private void OnMouseDown(object mo, MouseCoordEventArgs mp)
            {
            // Mouse downs redraw the markers only once at least one point exists.
            if (this._firstPointSet || _secondPointSet)
                {
                this.UpdateFocus();
                }
            }

        public void send_coord_handler(object sender, SendCoordsEventArgs e)
            {
            // An open pick search is closed and snapping returned to grid as soon as any message
            // arrives; with no pick under way the store is sent Request_Null instead.
            if (this._pickingFirstPoint || (this._pickingSecondPoint || this._pickingNode))
                {
                Intface.Store.endsearchmode(this);
                Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.RequestSnaps, new RequestSnapEventArgs(messageid.graphic_snap, snapPointMode.SnapToGrid));
                }
            else
                {
                this.Intface.Store.Request_Null();
                }

            if (e.list.Count > 0)
                {
                coord _coord = e.list[0];
                // Only the first coordinate is used, and only from picker_frame messages with a
                // non-negative type. Other messages store nothing but still clear the picking
                // flags below.
                if (e.messID == messageid.picker_frame && ((int)_coord.type) >= 0)
                    {
                    if (this._pickingFirstPoint)
                        {
                        this._firstPoint = new coord(_coord.x, _coord.y, _coord.z, _coord.type);
                        // The picked coordinate is made into a store node and its index kept for
                        // the point.
                        this._firstNodeIndex = this.Store.EnsureNodeExists(this._firstPoint);

                        this._isDuplicate = this.CheckDuplicatePoints();
                        // On a duplicate the coordinate and node index stay stored, but the set
                        // flag becomes false even if the point had been set before.
                        this._firstPointSet = !this._isDuplicate;
                        }
                    else
                    if (_pickingSecondPoint)
                        {
                        this._secondPoint = new coord(_coord.x, _coord.y, _coord.z, _coord.type);
                        this._secondNodeIndex = this.Store.EnsureNodeExists(this._secondPoint);
                        this._isDuplicate = this.CheckDuplicatePoints();

                        this._secondPointSet = !this._isDuplicate;
                        }

                    this.UpdateFocus();
                    if (this._firstPointSet && this._firstPointOnly)
                        {
                        this.ShowFirstPointResult();
                        }
                    else
                    if (this._firstPointSet && this._keepPoints)
                        {
                        this.ShowKeptPointsResult();
                        }
                    else
                        {
                        this.ShowMeasureResults();
                        }
                    }
                }
            else
                {
                // An empty list shows a translated message. The button of the point being picked
                // is unlatched only if that point was never set, so a failed re-pick keeps the
                // earlier latch.
                Intface.SendTopMessageStripEvent(this._translationManager.GetTranslationFromId ("_tbds_Mess14") + "\n" + this._translationManager.GetTranslationFromId ("_tbds_Mess15"), true, 1000, false);
                if (_pickingFirstPoint && this._firstPointSet == false)
                    {
                    Intface.Send_LatchButton_Event(M_buttonbarfunc.ID_MEAS_REF, false);
                    }
                else
                if (_pickingSecondPoint && this._secondPointSet == false)
                    {
                    Intface.Send_LatchButton_Event(M_buttonbarfunc.focuslock, false);
                    }
                }

            // Cleared in every case, so each button press handles exactly one coordinate message.
            _pickingFirstPoint = false;
            _pickingSecondPoint = false;
            _pickingNode = false;
            }

        private void EndSearch()
            {
            // Same closing step as in send_coord_handler, except that _pickingNode is not checked
            // here.
            if (_pickingFirstPoint || _pickingSecondPoint)
                {
                Intface.Store.endsearchmode (this);
                Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.RequestSnaps, new RequestSnapEventArgs(messageid.graphic_snap, snapPointMode.SnapToGrid));
                }
            }

        private void ClearFocus()
            {
            // Drops selections and the focus markers and redraws the map in kill mode.
            Intface.Store.cancelallselections();
            Store.killfocus();
            Intface.RedrawMap(RedrawMapMode.kill);
            }

        private bool CheckDuplicatePoints()
            {
            // No comparison is made unless both picking flags are set at once. Then coincident xy
            // points show a warning and count as a duplicate; otherwise the xy distance is stored,
            // e.g. (0,0) and (3,4) give 5.
            if (!_pickingFirstPoint || !_pickingSecondPoint)
                {
                return false;
                }

            if (Mathematics.SolvarixMath.coincidentxy (Parser.Parse(this._firstPoint), Parser.Parse(this._secondPoint)))
                {
                Intface.SendTopMessageStripEvent (this._translationManager.GetTranslationFromId ("_BilatMess3") + "\n" + this._translationManager.GetTranslationFromId ("_BilatMess4"), true, 2000, true);
                return true;
                }

            this._distance = Mathematics.SolvarixMath.sqrt(Mathematics.SolvarixMath.sqr(this._firstPoint.x - this._secondPoint.x) + Mathematics.SolvarixMath.sqr(this._firstPoint.y - this._secondPoint.y));
            return false;
            }

        private void DrawFocus()
            {
            Store.newfocus(35);
            // Each branch adds two entries and one more invalid entry follows, so the focus holds
            // three. For example, with only point 2 set it holds point 2 labelled "2" and then two
            // invalid red entries.
            if (!this._firstPointSet && !this._secondPointSet)
                {
                Store.addtofocus(coord.Invalid);
                Store.addtofocus(coord.Invalid);
                }
            else
            if (this._firstPointSet && !this._secondPointSet)
                {
                Store.addtofocus(this._firstPoint, Kolor.Red, "1");
                Store.addtofocus(coord.Invalid, Kolor.Red);
                }
            else
            if (!this._firstPointSet && this._secondPointSet)
                {
                Store.addtofocus(this._secondPoint, Kolor.Red, "2");
                Store.addtofocus(coord.Invalid, Kolor.Red);
                }
            else
            if (this._firstPointSet && this._secondPointSet)
                {
                Store.addtofocus(this._firstPoint, Kolor.Red, "1");
                Store.addtofocus(this._secondPoint, Kolor.Red, "2");
                }

            Store.addtofocus(coord.Invalid, Kolor.Red);
            // Resets the node-index flag and the current graphic id before a partial redraw.
            Intface.IsNodeIndex = false;
            Intface.CurrentGraphicID = -1;
            Intface.RedrawMap (RedrawMapMode.Partial);
            }

        private void UpdateFocus()
            {
            this.DrawFocus();
            }

        private void Refresh()
            {
            }

        private void ShowMeasureResults()
            {
            // Nothing is sent until both points are set.
            if (!this._firstPointSet || !this._secondPointSet)
                {
                return;
                }

            this._lastPoint = new coord(this._secondPoint);
            double distance = SolvarixCogo.SquareOfDistancexy(Parser.Parse (this._firstPoint), Parser.Parse(this._secondPoint));
            // The squared xy distance is rooted only when positive, so coincident points give 0;
            // e.g. (1,1) to (4,5) gives 25, then 5.
            if (distance > 0d)
                {
                distance = System.Math.Sqrt(distance);
                }

            // The bearing comes back in degrees and is converted to radians for both the reduction
            // and the result.
            double bearing = SolvarixCogo.ErikBearing(Parser.Parse (this._firstPoint), Parser.Parse(this._secondPoint));

            if (_coordinateSystemManager.projectionreduction)
                {
                // The reduction uses the midpoints of L and E. E values of 500 and 700 give 600,
                // which becomes a distance from the central meridian in km using the coordinate
                // system's false easting and zone origin scale.
                double midL = (this._firstPoint.L + this._secondPoint.L) / 2.0;
                double midE = (this._firstPoint.E + this._secondPoint.E) / 2.0;
                midE = tollim.GetDistanceToCentralMeridianKm(midE, this.Intface.CoordinateSystem.FalseEasting, this.Intface.CoordinateSystem.ZoneOriginScale);
                distance = tollim.ProjectionReductionInverse (_coordinateSystemManager.projectionreductionType, distance, midE, midL, SolvarixUnits.DegreesToRadians (bearing));
                }

            // The struct starts at its default and only distance and bearing, in radians, are set
            // before it is sent.
            MeasureDisplay _measureDisplay = default(MeasureDisplay);
            _measureDisplay.distance = distance;
            _measureDisplay.bearing = SolvarixUnits.DegreesToRadians (bearing);
            this.Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.MeasureResults, _measureDisplay);
            }

        private void ShowFirstPointResult()
            {
            }

        private void ShowKeptPointsResult()
            {
            }
        }
    }
