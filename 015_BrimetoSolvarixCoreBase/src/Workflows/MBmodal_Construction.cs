/*
 * Drives an interactive modal for building construction geometry on the map: parallel, normal and
 * oblique lines, bearing lines, one-, two- and three-point circles, and points. Picking a type
 * calls StartConstruction to reset state, and RequestPoint then arms one of three snap slots.
 * send_coord_handler stores each snapped coordinate, rebuilds the point list with CollectPoints
 * and, once enough points exist, builds a preview object in _drawConstruction. Keypad callbacks
 * change the offset, radius or bearing and redraw that preview, and mouse taps cycle its side or
 * quadrant when flipping is ready. Back handling and the choice-alert callbacks discard the active
 * points or all stored constructions and close the modal; ClearHandlers unhooks the two events the
 * constructor subscribes.
 */
using System.Collections;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Tools.ConstructRec;
using Kolor = System.Drawing.Color;

namespace Brimeto.Solvarix.Core.Base.Workflows
{
    public partial class MBmodal_Construction : MBmodal_Parent
    {
        readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _diag;
        private readonly ITranslationManager _translationManager;
        private readonly INavigationManager _navigationManager;

        /// <summary>
        /// Slot (1 to 3) of the point being requested when a snap result arrives, or 0 while no
        /// slot is pending.
        /// </summary>
        protected int nodenumb;
        /// <summary>
        /// When true, the construction is fixed by an extra picked point (thirdcoord) instead of
        /// the typed offset, angle or radius. SetThirdPointMode and SetKeepParallel each turn the
        /// other flag off, so it and keepparallel are not left both true by them.
        /// </summary>
        private bool thirdpointmode = false;
        /// <summary>
        /// Passed to the normal and oblique constructors; while set, UpdateFlipState keeps flipping
        /// off for those two types.
        /// </summary>
        private bool keepparallel = false;
        /// <summary>
        /// Whether the current type allows side flipping at all; StartConstruction sets it for
        /// parallel, normal, oblique and two-point circles.
        /// </summary>
        private bool flipenabled = false;
        /// <summary>
        /// Whether a tap would flip right now; UpdateFlipState recomputes it from the captured
        /// points, mode flags and offset.
        /// </summary>
        private bool flipready = false;
        /// <summary>
        /// Set by RequestCoordinate and EnableRequestCoord; cleared once a construction is drawn
        /// from snapped points or a nearest construction is looked up for deletion.
        /// </summary>
        public bool requestcoord = false;
        public bool hasdata = false;

        /// <summary>
        /// Active construction type; contype.none means no type is chosen yet, and back handling,
        /// button rebuilding, flip readiness and drawing all branch on it.
        /// </summary>
        private contype _constype;
        /// <summary>
        /// Flip taps since the last ResetPoints; its parity picks the side for parallel, normal and
        /// two-point circles, and its value modulo 4 picks the oblique quadrant.
        /// </summary>
        int mouseupcount = 0;
        /// <summary>
        /// Preview object built by _drawConstruction; ClearCurrentConstruction stops it and sets
        /// the field back to null.
        /// </summary>
        ConstructRec current_Construction;
        /// <summary>
        /// Typed offset distance; a value of 0 keeps flipping off for parallel, normal and oblique.
        /// </summary>
        private double offset;
        /// <summary>
        /// Angle used by oblique and bearing constructions; BearingTake stores a converted value,
        /// RadialGaonOffsetTake the raw entry.
        /// </summary>
        private double bearing;
        /// <summary>
        /// Snapped coordinates for slots 1 to 3, filled with copyfrom in send_coord_handler; the
        /// matching coordbool flag says whether each slot holds a value.
        /// </summary>
        coord refcoord;
        coord secondcoord;
        coord thirdcoord;
        bool refcoordbool = false;
        bool secondcoordbool = false;
        bool thirdcoordbool = false;
        /// <summary>
        /// Pending-request flags: RequestPoint sets one to mark which slot the next snap result
        /// belongs to, and any snap result clears them.
        /// </summary>
        private bool pointrefbool = false;
        private bool pointsecbool = false;
        bool pointthirdbool = false;
        /// <summary>
        /// Captured coordinates in slot order, rebuilt by CollectPoints and read by index in
        /// _drawConstruction.
        /// </summary>
        ArrayList points = new ArrayList();
        /// <summary>
        /// Circle radius, starting at 1; _CircleForDistanceTake changes it, and ShowFocus draws it
        /// whenever it is above 0.
        /// </summary>
        double radius = 1;

        public MBmodal_Construction(ISolvarix iface)
            : base (iface)
        {
            _diag = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            _translationManager = DependencyManager.Get<ITranslationManager>();
            _navigationManager = DependencyManager.Get<INavigationManager>();
            _diag.CommonDiagnostics("Construction: start", DiagnosticsLevel.Informational);
            SetMyFunction(toolboxtypes.Construct, toolboxcategory.construct);
            // Both handlers are removed again in ClearHandlers, so they stop firing once the modal
            // is torn down.
            Intface.SendCoords += send_coord_handler;
            Intface.MouseDownEvent += OnMouseDownEvent;
            // ClearConstructions, DiscardActiveConstruction and HandleBack set this back to false
            // when they close the modal.
            Intface.EscodeWorker.ConstructionActive = true;

            DisplayButtons();
            ShowConstructionGraphic(true);
        }

        public override string Name => _translationManager.GetTranslationFromId("_modalName3");

        /// <summary>
        /// Removes every stored construction, hides the construction graphic, closes the modal and
        /// marks construction as inactive.
        /// </summary>
        private void ClearConstructions()
        {
            Store.CNST_ClearList();
            Intface.RedrawMap(RedrawMapMode.RedrawModel);
            ShowConstructionGraphic(false);
            Close(true);
            Intface.EscodeWorker.ConstructionActive = false;
        }

        /// <summary>
        /// Runs after the user confirms discarding the current construction's points. With no type
        /// chosen it closes the modal the way ClearConstructions does. For circle types it drops
        /// the points and returns to the circle-choice bar, and for other types it returns to the
        /// main construction bar. A model redraw ends every case.
        /// </summary>
        private void DiscardActiveConstruction()
        {
            if (_constype == contype.none)
            {
                Store.CNST_ClearList();
                Intface.RedrawMap(RedrawMapMode.RedrawModel);
                ShowConstructionGraphic(false);
                Close(true);
                Intface.EscodeWorker.ConstructionActive = false;
            }
            else if (_constype == contype.circle1pt || _constype == contype.circle2pt || _constype == contype.circle3pt)
            {
                ShowFocusGraphic(false);
                ResetPoints();
                CreateCircleSelectButtons();
            }
            else
            {
                ShowFocusGraphic(false);
                ResetPoints();
                DisplayButtons();
            }

            Intface.RedrawMap(RedrawMapMode.RedrawModel);
        }

        /// <summary>
        /// This modal has nothing to recalculate, so the answer is always false.
        /// </summary>
        public override bool Recalculate()
        {
            return false;
        }

        /// <summary>
        /// Handles back in stages and always reports it as handled. With no type chosen and stored
        /// constructions present, it asks before discarding them all. If the current type has
        /// captured points, it asks before discarding those. Otherwise it steps back at once. Each
        /// alert acts only through its callback, so the method returns straight after showing one.
        /// </summary>
        public override bool HandleBack()
        {
            bool activepoints = false;
            switch (_constype)
            {
                case contype.none:
                {
                    if (Store.CNST_HasSome())
                    {
                        _navigationManager.ShowChoiceAlert(_translationManager.GetTranslationFromId("_modalName3"),
                            _translationManager.GetTranslationFromId("_ConActive"), new List<string>()
                            {
                                _translationManager.GetTranslationFromId("_gl_Discard"),
                                _translationManager.GetTranslationFromId("_Cancel")
                            }, _deleteConstructionsCommand, null);
                        return true;
                    }
                    break;
                }
                // Each case checks only the slots that type uses. Types not listed, such as
                // circleselect or point, leave activepoints false and step back straight away.
                case contype.parallel:
                case contype.normal:
                case contype.circle3pt:
                    activepoints = refcoordbool || secondcoordbool || thirdcoordbool;
                    break;
                case contype.oblique:
                case contype.circle2pt:
                    activepoints = refcoordbool || secondcoordbool;
                    break;
                case contype.circle1pt:
                case contype.bearing:
                    activepoints = refcoordbool;
                    break;
            }

            if (activepoints)
            {
                _navigationManager.ShowChoiceAlert(_translationManager.GetTranslationFromId("_modalName3"),
                    _translationManager.GetTranslationFromId("_ConSubActive"), new List<string>()
                    {
                        _translationManager.GetTranslationFromId("_gl_Discard"),
                        _translationManager.GetTranslationFromId("_Cancel")
                    }, _discardActiveCommand, null);
                return true;
            }

            // Mirrors the branches of DiscardActiveConstruction, but only the none branch redraws
            // here, and with ClearActive.
            if (_constype == contype.none)
            {
                Store.CNST_ClearList();
                Intface.RedrawMap(RedrawMapMode.ClearActive);
                ShowConstructionGraphic(false);
                Close(true);
                Intface.EscodeWorker.ConstructionActive = false;
            }
            else if (_constype == contype.circle1pt || _constype == contype.circle2pt || _constype == contype.circle3pt)
            {
                ShowFocusGraphic(false);
                ResetPoints();
                CreateCircleSelectButtons();
            }
            else
            {
                ShowFocusGraphic(false);
                ResetPoints();
                DisplayButtons();
            }

            return true;
        }

        /// <summary>
        /// Closing is never blocked by this modal.
        /// </summary>
        protected override bool CanClose()
        {
            return true;
        }

        protected override void HideInterface()
        {
        }

        protected override void ShowInterface()
        {
        }

        protected override void ClearInterface()
        {
        }

        /// <summary>
        /// Undoes the two subscriptions made in the constructor.
        /// </summary>
        protected override void ClearHandlers()
        {
            Intface.SendCoords -= send_coord_handler;
            Intface.MouseDownEvent -= OnMouseDownEvent;
        }

        /// <summary>
        /// Drops the captured points and the preview, cancels any selection in the store and clears
        /// active drawing; the modal itself stays open.
        /// </summary>
        protected override void CancelProcesses()
        {
            ResetPoints();
            ClearCurrentConstruction(false);
            Intface.Store.cancelallselections();
            Intface.RedrawMap(RedrawMapMode.ClearActive);
        }

        protected override void CleanupResources()
        {
        }

        /// <summary>
        /// Rebuilds the bar for the current type and re-latches the node buttons from the
        /// captured-coordinate flags, so a redisplayed bar shows which points are already set. none
        /// and circleselect build no bar here.
        /// </summary>
        public override void ReCreateButtons()
        {
            switch (_constype)
            {
                case contype.parallel:
                    CreateConstNormParrButtons();
                    break;
                case contype.bearing:
                    CreateBearingButtons();
                    break;
                case contype.normal:
                    CreateNormalButtons();
                    break;
                case contype.oblique:
                    CreateObliqueButtons();
                    break;
                case contype.circle1pt:
                    CreateCircleOnePointButtons();
                    break;
                case contype.circle2pt:
                    CreateCircleTwoPointButtons();
                    break;
                case contype.circle3pt:
                    CreateCircleThreePointButtons();
                    break;
            }

            // These range tests depend on the declared order of contype. The node-2 test leaves
            // out circle1pt, whose bar has no CN_NODE2 button.
            if (_constype >= contype.parallel && _constype <= contype.bearing)
                Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE1, refcoordbool);

            if (_constype >= contype.parallel && _constype <= contype.bearing && _constype != contype.circle1pt)
                Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE2, secondcoordbool);

            if (_constype == contype.circle3pt)
                Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE3, thirdcoordbool);
        }

        /// <summary>
        /// A tap that is not a zoom or pan flips the preview when flipping is enabled and ready:
        /// the counter advances and _drawConstruction rebuilds it. Example: mouseupcount 0 gives
        /// side true; one tap makes it 1 and side false; an oblique preview cycles quadrant 0, 1,
        /// 2, 3 and back to 0.
        /// </summary>
        private void OnMouseDownEvent(object o, MouseCoordEventArgs e)
        {
            if (flipenabled && flipready && !e.zoompanop)
            {
                mouseupcount = mouseupcount + 1;
                _drawConstruction(true);
            }

            // Readiness is recomputed after every mouse-down, whether it flipped or not.
            UpdateFlipState();
        }

        /// <summary>
        /// Receives snap results. A result counts only when RequestPoint left a slot pending;
        /// otherwise the store's request is reset and nothing else happens. A non-empty result
        /// fills the pending slot, or removes the nearest construction for delete messages. An
        /// empty result shows a message and unlatches the pending node button. Once enough points
        /// exist, the preview is drawn and the request ends.
        /// </summary>
        public void send_coord_handler(object sender, SendCoordsEventArgs e)
        {
            if (!pointrefbool && !pointsecbool && !pointthirdbool)
            {
                pointrefbool = false;
                pointsecbool = false;
                pointthirdbool = false;
                Intface.Store.Request_Null();
                return;
            }

            // If several pending flags are set, the later test wins, so slot 3 beats 2 and 2 beats
            // 1.
            nodenumb = 0;
            if (pointrefbool)
            {
                nodenumb = 1;
            }
            if (pointsecbool)
            {
                nodenumb = 2;
            }
            if (pointthirdbool)
            {
                nodenumb = 3;
            }

            // Before the result is used, search mode ends and snapping switches back to construct
            // with node-and-line mode, on both branches below.
            Intface.Store.endsearchmode(this);
            Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.RequestSnap,
                new RequestSnapEventArgs(messageid.construct, snapPointMode.NODE_and_LINE));

            if (e.list.Count > 0)
            {
                // Pending flags are cleared before the result is applied; the slot number is
                // already saved in nodenumb.
                pointrefbool = false;
                pointsecbool = false;
                pointthirdbool = false;

                // Only the first coordinate of the result is used.
                coord snapped = e.list[0];
                messageid _mess = e.messID;
                // Node and line snaps both fill a slot. A message of any other kind, apart from
                // the delete ones, stores nothing but still reaches the point-count check below.
                if (_mess == messageid.constructnode || _mess == messageid.constructline)
                {
                    switch (nodenumb)
                    {
                        case 1:
                            refcoord.copyfrom(snapped);
                            refcoordbool = true;
                            break;
                        case 2:
                            secondcoord.copyfrom(snapped);
                            secondcoordbool = true;
                            break;
                        case 3:
                            thirdcoord.copyfrom(snapped);
                            thirdcoordbool = true;
                            break;
                    }

                    // CollectPoints rebuilds the list that the point-count check below and
                    // _drawConstruction read, so it must come before them.
                    CollectPoints();
                    ShowFocus();
                    Intface.RedrawMap(RedrawMapMode.Redraw);

                    if (_constype >= contype.parallel && _constype <= contype.bearing)
                        Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE1, refcoordbool);

                    if (_constype >= contype.parallel && _constype <= contype.bearing && _constype != contype.circle1pt)
                        Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE2, secondcoordbool);

                    if (_constype == contype.circle3pt)
                        Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE3, thirdcoordbool);

                    if (_constype == contype.circle3pt)
                        Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE3, thirdcoordbool);

                    // Flipping can become ready as soon as the second point exists.
                    UpdateFlipState();
                }
                else if (_mess == messageid.deleteconstruct || _mess == messageid.deleteconstructline)
                {
                    // Delete snaps remove the stored construction nearest the snapped point and
                    // stop here, skipping the draw step.
                    RemoveNearestConstruction(snapped);
                    return;
                }
            }
            else
            {
                // Empty result: a message strip is shown. The pending flags are still set at this
                // point, so the pending slot's button is unlatched unless that slot already holds
                // an earlier coordinate.
                Intface.SendTopMessageStripEvent(
                    _translationManager.GetTranslationFromId("_tbds_Mess14") + "\n" +
                    _translationManager.GetTranslationFromId("_tbds_Mess15"), true, 1000, false);

                if (pointrefbool && !refcoordbool)
                    Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE1, false);
                else if (pointsecbool && !secondcoordbool)
                    Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE2, false);
                else if (pointthirdbool && !thirdcoordbool)
                    Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE3, false);

                pointrefbool = false;
                pointsecbool = false;
                pointthirdbool = false;
                return;
            }

            // pointnumb() is the number of points the current type needs. Once the list holds that
            // many, the preview is built and both the store's request and requestcoord are
            // cleared.
            if (points.Count >= pointnumb())
            {
                _drawConstruction(true);
                Intface.Store.Request_Null();
                requestcoord = false;
            }

            // Parallel and normal also re-sync both node buttons here.
            switch (_constype)
            {
                case contype.parallel:
                    ParallelLatchButtons();
                    break;
                case contype.normal:
                    NormalLatchButtons();
                    break;
            }
        }

        /// <summary>
        /// Starting a type turns third-point mode off before StartConstruction resets points,
        /// offset and bearing.
        /// </summary>
        private void ParallelConstructClick()
        {
            CreateConstNormParrButtons();
            thirdpointmode = false;
            _constype = contype.parallel;
            StartConstruction();
        }

        /// <summary>
        /// Every bar builder passes six slots to prepare_MB_List, padding unused ones with
        /// M_buttonbarfunc.Empty, and adds its own MainButtonCollectSubMode.
        /// </summary>
        private void CreateConstNormParrButtons()
        {
            List<M_buttonbarfunc> buttonsMenuList;

            buttonsMenuList = Intface.prepare_MB_List(
                M_buttonbarfunc.CN_NODE1, M_buttonbarfunc.CN_NODE2,
                M_buttonbarfunc.CN_PL_OFFSET, M_buttonbarfunc.CN_PL_THRO,
                M_buttonbarfunc.GL_Latch_parallel_ok, M_buttonbarfunc.CN_OK);

            Intface.SendMainModalEvent("", buttonsMenuList, M_buttonbarfunc.none, false, EntryMode, MainButtonCollectSubMode.ConstructNormParral);
        }

        private void NormalConstructClick()
        {
            CreateNormalButtons();
            thirdpointmode = false;
            _constype = contype.normal;
            StartConstruction();
        }

        /// <summary>
        /// Same layout as the parallel bar, but with the CN_PP_ buttons and the ConstructNormal
        /// sub-mode.
        /// </summary>
        private void CreateNormalButtons()
        {
            List<M_buttonbarfunc> buttonsMenuList;

            buttonsMenuList = Intface.prepare_MB_List(
                M_buttonbarfunc.CN_NODE1, M_buttonbarfunc.CN_NODE2,
                M_buttonbarfunc.CN_PP_OFFSET, M_buttonbarfunc.CN_PP_THRO,
                M_buttonbarfunc.GL_Latch_parallel_ok, M_buttonbarfunc.CN_OK);

            Intface.SendMainModalEvent("", buttonsMenuList, M_buttonbarfunc.none, false, EntryMode, MainButtonCollectSubMode.ConstructNormal);
        }

        private void createoblique()
        {
            CreateObliqueButtons();
            thirdpointmode = false;
            _constype = contype.oblique;
            StartConstruction();
        }

        private void CreateObliqueButtons()
        {
            List<M_buttonbarfunc> buttonsMenuList;

            buttonsMenuList = Intface.prepare_MB_List(
                M_buttonbarfunc.CN_NODE1, M_buttonbarfunc.CN_NODE2,
                M_buttonbarfunc.CN_AN_OFFSET, M_buttonbarfunc.CN_AN_ANGLED,
                M_buttonbarfunc.GL_Latch_parallel_ok, M_buttonbarfunc.CN_OK);

            Intface.SendMainModalEvent("", buttonsMenuList, M_buttonbarfunc.none, false, EntryMode, MainButtonCollectSubMode.ConstructOblique);
        }

        /// <summary>
        /// Builds exactly the same list and sub-mode as CreateObliqueButtons.
        /// </summary>
        private void CreateObliqueProjectButtons()
        {
            List<M_buttonbarfunc> buttonsMenuList;

            buttonsMenuList = Intface.prepare_MB_List(
                M_buttonbarfunc.CN_NODE1, M_buttonbarfunc.CN_NODE2,
                M_buttonbarfunc.CN_AN_OFFSET, M_buttonbarfunc.CN_AN_ANGLED,
                M_buttonbarfunc.GL_Latch_parallel_ok, M_buttonbarfunc.CN_OK);

            Intface.SendMainModalEvent("", buttonsMenuList, M_buttonbarfunc.none, false, EntryMode, MainButtonCollectSubMode.ConstructOblique);
        }

        /// <summary>
        /// The bearing bar has a single node button next to the angle button.
        /// </summary>
        private void CreateBearingButtons()
        {
            List<M_buttonbarfunc> buttonsMenuList;

            buttonsMenuList = Intface.prepare_MB_List(
                M_buttonbarfunc.CN_NODE1, M_buttonbarfunc.CN_BR_ANGLE,
                M_buttonbarfunc.Empty, M_buttonbarfunc.Empty,
                M_buttonbarfunc.GL_Latch_parallel_ok, M_buttonbarfunc.CN_OK);

            Intface.SendMainModalEvent("", buttonsMenuList, M_buttonbarfunc.none, false, EntryMode, MainButtonCollectSubMode.ConstructBearing);
        }

        /// <summary>
        /// Also sets _constype to circleselect, so back handling finds no active points and
        /// ReCreateButtons builds nothing for this state.
        /// </summary>
        private void CreateCircleSelectButtons()
        {
            List<M_buttonbarfunc> buttonsMenuList;
            _constype = contype.circleselect;

            buttonsMenuList = Intface.prepare_MB_List(
                M_buttonbarfunc.CN_CL_1, M_buttonbarfunc.CN_CL_2,
                M_buttonbarfunc.CN_CL_3, M_buttonbarfunc.Empty,
                M_buttonbarfunc.Empty, M_buttonbarfunc.CN_OK);

            Intface.SendMainModalEvent("", buttonsMenuList, M_buttonbarfunc.none, false, EntryMode, MainButtonCollectSubMode.ConstructCircleSelect);
        }

        /// <summary>
        /// Circle builders set _constype themselves, so calling one also switches the active type.
        /// </summary>
        private void CreateCircleOnePointButtons()
        {
            List<M_buttonbarfunc> buttonsMenuList;
            _constype = contype.circle1pt;

            buttonsMenuList = Intface.prepare_MB_List(
                M_buttonbarfunc.CN_NODE1, M_buttonbarfunc.CN_CL_RAD,
                M_buttonbarfunc.Empty, M_buttonbarfunc.Empty,
                M_buttonbarfunc.GL_Latch_parallel_ok, M_buttonbarfunc.CN_OK);

            Intface.SendMainModalEvent("", buttonsMenuList, M_buttonbarfunc.none, false, EntryMode, MainButtonCollectSubMode.ConstructCircle1);
        }

        private void CreateCircleTwoPointButtons()
        {
            List<M_buttonbarfunc> buttonsMenuList;
            _constype = contype.circle2pt;

            buttonsMenuList = Intface.prepare_MB_List(
                M_buttonbarfunc.CN_NODE1, M_buttonbarfunc.CN_NODE2,
                M_buttonbarfunc.CN_CL_RAD, M_buttonbarfunc.Empty,
                M_buttonbarfunc.GL_Latch_parallel_ok, M_buttonbarfunc.CN_OK);

            Intface.SendMainModalEvent("", buttonsMenuList, M_buttonbarfunc.none, false, EntryMode, MainButtonCollectSubMode.ConstructCircle2);
        }

        /// <summary>
        /// The three latch helpers are identical: each mirrors refcoordbool and secondcoordbool
        /// onto the two node buttons.
        /// </summary>
        private void ParallelLatchButtons()
        {
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE1, refcoordbool);
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE2, secondcoordbool);
        }

        private void NormalLatchButtons()
        {
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE1, refcoordbool);
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE2, secondcoordbool);
        }

        private void ObliqueLatchButtons()
        {
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE1, refcoordbool);
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE2, secondcoordbool);
        }

        /// <summary>
        /// Circle starts build no bar here; they only set the type and reset state.
        /// </summary>
        private void circleOnePointConstructClick()
        {
            thirdpointmode = false;
            _constype = contype.circle1pt;
            StartConstruction();
        }

        private void circleTwoPointConstructClick()
        {
            thirdpointmode = false;
            _constype = contype.circle2pt;
            StartConstruction();
        }

        private void circleThreePointConstructClick()
        {
            thirdpointmode = false;
            _constype = contype.circle3pt;
            StartConstruction();
        }

        /// <summary>
        /// Decides whether the next tap flips the preview. A two-point circle is ready once both
        /// points exist. Parallel, normal and oblique also need no third point, third-point mode
        /// off and a non-zero offset. Normal and oblique additionally need keepparallel off. Every
        /// other type is never ready. Example: a parallel line with both points and offset 0 stays
        /// unready until an offset is typed.
        /// </summary>
        private void UpdateFlipState()
        {
            switch (_constype)
            {
                case contype.circle2pt:
                    flipready = refcoordbool && secondcoordbool;
                    break;
                case contype.normal:
                case contype.oblique:
                    flipready = refcoordbool && secondcoordbool && !thirdcoordbool && !thirdpointmode && !keepparallel && offset != 0;
                    break;
                case contype.parallel:
                    flipready = refcoordbool && secondcoordbool && !thirdcoordbool && !thirdpointmode && offset != 0;
                    break;
                default:
                    flipready = false;
                    break;
            }
        }

        private void SetBearing(double value)
        {
            bearing = value;
        }

        /// <summary>
        /// Unlike ClearOffset, this also drops flip readiness.
        /// </summary>
        private void ResetOffset()
        {
            offset = 0;
            flipready = false;
        }

        private void ClearOffset()
        {
            offset = 0;
        }

        /// <summary>
        /// Circle types start from an offset of 1.
        /// </summary>
        private void DefaultOffset()
        {
            offset = 1;
        }

        /// <summary>
        /// Resets points, offset, bearing and flip flags and starts a fresh focus, then applies
        /// per-type defaults. Parallel and normal allow flipping with offset 0, and oblique does
        /// the same with bearing 0. One-point circles get offset 1, two-point circles offset 1 plus
        /// flipping, and bearing lines a bearing of 90. Actual flipping still waits until
        /// UpdateFlipState finds enough points.
        /// </summary>
        private void StartConstruction()
        {
            ResetPoints();
            ResetOffset();
            SetBearing(0);
            flipenabled = false;
            flipready = false;
            Store.killfocus();
            Store.newfocus(39);

            switch (_constype)
            {
                case contype.parallel:
                case contype.normal:
                    ResetOffset();
                    flipenabled = true;
                    break;
                case contype.oblique:
                    ClearOffset();
                    flipenabled = true;
                    SetBearing(0);
                    break;
                case contype.circle1pt:
                    DefaultOffset();
                    break;
                case contype.circle2pt:
                    DefaultOffset();
                    flipenabled = true;
                    break;
                case contype.bearing:
                    SetBearing(90);
                    break;
            }
        }

        /// <summary>
        /// Arms one slot for the next snap. Any earlier pending request is ended first and all
        /// pending flags cleared, then the chosen flag is set and its button latched before
        /// node-only snapping is requested. A node other than 1, 2 or 3 returns after the reset,
        /// leaving nothing pending.
        /// </summary>
        private void RequestPoint(int node)
        {
            StopPointRequest();
            pointrefbool = false;
            pointthirdbool = false;
            pointsecbool = false;

            switch (node)
            {
                case 1:
                    pointrefbool = true;
                    Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE1, true);
                    break;
                case 2:
                    pointsecbool = true;
                    Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE2, true);
                    break;
                case 3:
                    pointthirdbool = true;
                    Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_NODE3, true);
                    break;
                default:
                    return;
            }

            Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.RequestSnap,
                new RequestSnapEventArgs(messageid.constructnode, snapPointMode.NODE_only));
            Intface.Store.Request_Node_in_Circle(false);
        }

        /// <summary>
        /// Opens the distance keypad seeded with the current radius; the radius button stays
        /// latched until the callback runs.
        /// </summary>
        private void _circForDisCommand()
        {
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_CL_RAD, true);

            Intface.KeypadDistance(_translationManager.GetTranslationFromId("_H_Crad"), radius.ToString(),
                Brimeto.Solvarix.Core.Model.Model.Instance.UnitManager.distanceunit, true, true, true, _CircleForDistanceTake);
        }

        /// <summary>
        /// The button is unlatched whatever the result. On OK, a value that cannot be cast to
        /// double leaves radius unchanged, and the preview is then redrawn with the current radius.
        /// </summary>
        private void _CircleForDistanceTake(DialogResult type, object value)
        {
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_CL_RAD, false);
            if (type == DialogResult.OK)
            {
                try
                {
                    radius = (double)value;
                }
                catch
                {
                }

                CollectPoints();
                ShowFocus();
                Intface.RedrawMap(RedrawMapMode.Redraw);
                _drawConstruction(true);
                UpdateFlipState();
            }
        }

        private void ParallelOffSetCommand()
        {
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_PL_OFFSET, true);

            Intface.KeypadDistance(_translationManager.GetTranslationFromId("_gl_Offset"),
                offset.ToString(),
                Brimeto.Solvarix.Core.Model.Model.Instance.UnitManager.distanceunit, true, true, true, ParallelOffSetTake);
        }

        /// <summary>
        /// Same pattern as the radius callback, except that a value that cannot be cast sets offset
        /// to 0, which also keeps flipping off.
        /// </summary>
        private void ParallelOffSetTake(DialogResult type, object value)
        {
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_PL_OFFSET, false);
            if (type == DialogResult.OK)
            {
                try
                {
                    offset = (double)value;
                }
                catch
                {
                    offset = 0;
                }

                CollectPoints();
                ShowFocus();
                Intface.RedrawMap(RedrawMapMode.Redraw);
                _drawConstruction(true);
                UpdateFlipState();
                ParallelLatchButtons();
            }
        }

        private void _normalOffsetCommand()
        {
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_PP_OFFSET, true);

            Intface.KeypadDistance(_translationManager.GetTranslationFromId("_gl_Offset"),
                offset.ToString(),
                Brimeto.Solvarix.Core.Model.Model.Instance.UnitManager.distanceunit, true, true, true, normalOffsetTake);
        }

        /// <summary>
        /// Normal-line counterpart of ParallelOffSetTake; only the latch helper called at the end
        /// differs.
        /// </summary>
        private void normalOffsetTake(DialogResult type, object value)
        {
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_PP_OFFSET, false);
            if (type == DialogResult.OK)
            {
                try
                {
                    offset = (double)value;
                }
                catch
                {
                    offset = 0;
                }

                CollectPoints();
                ShowFocus();
                Intface.RedrawMap(RedrawMapMode.Redraw);
                _drawConstruction(true);
                UpdateFlipState();
                NormalLatchButtons();
            }
        }

        private void _obliqueOffsetCommand()
        {
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_AN_OFFSET, true);

            Intface.KeypadDistance(_translationManager.GetTranslationFromId("_gl_Offset"),
                offset.ToString(),
                Brimeto.Solvarix.Core.Model.Model.Instance.UnitManager.distanceunit, true, true, true, obliqueOffsetTake);
        }

        /// <summary>
        /// Oblique counterpart of the offset callbacks.
        /// </summary>
        private void obliqueOffsetTake(DialogResult type, object value)
        {
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_AN_OFFSET, false);
            if (type == DialogResult.OK)
            {
                try
                {
                    offset = (double)value;
                }
                catch
                {
                    offset = 0;
                }

                CollectPoints();
                ShowFocus();
                Intface.RedrawMap(RedrawMapMode.Redraw);
                _drawConstruction(true);
                UpdateFlipState();
                ObliqueLatchButtons();
            }
        }

        /// <summary>
        /// Opens the angle keypad with an empty default; the callback stores the entry as the
        /// oblique bearing without conversion.
        /// </summary>
        private void RadialGaonOffset()
        {
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_AN_ANGLED, true);

            Intface.KeypadAngle(_translationManager.GetTranslationFromId("_G_angle"), string.Empty,
                Brimeto.Solvarix.Core.Model.Model.Instance.UnitManager.angleunit, true, RadialGaonOffsetTake);
        }

        /// <summary>
        /// A value that cannot be cast sets bearing to 0 before the preview is redrawn.
        /// </summary>
        private void RadialGaonOffsetTake(DialogResult type, object value)
        {
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_AN_ANGLED, false);
            if (type == DialogResult.OK)
            {
                try
                {
                    bearing = (double)value;
                }
                catch
                {
                    bearing = 0;
                }

                CollectPoints();
                ShowFocus();
                Intface.RedrawMap(RedrawMapMode.Redraw);
                _drawConstruction(true);
                UpdateFlipState();
                ObliqueLatchButtons();
            }
        }

        private void _bearingButtonCommand()
        {
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_BR_ANGLE, true);

            Intface.KeypadAngle(_translationManager.GetTranslationFromId("_G_angle"), string.Empty,
                Brimeto.Solvarix.Core.Model.Model.Instance.UnitManager.angleunit, true, BearingTake);
        }

        /// <summary>
        /// Converts the entered angle before storing it: negate, subtract 90, then wrap into the
        /// range from 0 up to but not including 360. Example: 30 becomes -30, then -120, then 240;
        /// 0 becomes 270; 270 becomes -360 and wraps to 0. A value that cannot be cast leaves
        /// bearing unchanged.
        /// </summary>
        private void BearingTake(DialogResult type, object value)
        {
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CN_BR_ANGLE, false);
            if (type == DialogResult.OK)
            {
                try
                {
                    double angle = (double)value;
                    angle = -angle;
                    angle -= 90d;
                    while (angle >= 360d) angle -= 360d;
                    while (angle < 0d) angle += 360d;
                    bearing = angle;
                }
                catch
                {
                }

                CollectPoints();
                ShowFocus();
                Intface.RedrawMap(RedrawMapMode.Redraw);
                _drawConstruction(true);
                UpdateFlipState();
            }
        }

        /// <summary>
        /// Marks a coordinate as requested, drops flip readiness, shows the given message and calls
        /// Request_Node_in_Circle with true, where RequestPoint passes false.
        /// </summary>
        private void RequestCoordinate(string message)
        {
            requestcoord = true;
            flipready = false;
            Intface.SendTopMessageStripEvent(message, true, 2000, false);
            Intface.Store.Request_Node_in_Circle(true);
        }

        /// <summary>
        /// Stops the preview's flashing and forgets it, redrawing straight after when redraw is
        /// true; does nothing when no preview exists.
        /// </summary>
        private void ClearCurrentConstruction(bool redraw)
        {
            if (current_Construction != null)
            {
                current_Construction.flashstop(Intface);
                if (redraw) Intface.RedrawMap(RedrawMapMode.Redraw);
                current_Construction = null;
            }
        }

        /// <summary>
        /// Rebuilds the preview from the current points. It first removes any old preview, so each
        /// call constructs a fresh object from the points, offset, radius, bearing and flip
        /// counter. Nothing is drawn until the list holds pointnumb() points, or one more in
        /// third-point mode. Example: a type needing 2 points returns early in third-point mode
        /// until points holds 3.
        /// </summary>
        private void _drawConstruction(bool redraw)
        {
            double distance = 0;
            double angle = 0;
            bool side = false;
            int quadrant = 0;

            ClearCurrentConstruction(redraw);
            if (points.Count < pointnumb()) return;
            if (points.Count < 1 + pointnumb() && thirdpointmode) return;

            switch (_constype)
            {
                case contype.parallel:
                {
                    if (thirdpointmode)
                    {
                        if (current_Construction == null)
                            current_Construction = new ConstructParallel(Store, (coord)points[0], (coord)points[1], (coord)points[2], false, 0d);
                    }
                    else
                    {
                        distance = offset;
                        // Even flip counts give side true and odd counts give false.
                        side = mouseupcount % 2 == 0;
                        if (current_Construction == null)
                            current_Construction = new ConstructParallel(Store, (coord)points[0], (coord)points[1], distance, side, false);
                    }
                    current_Construction.NonFlash(Intface);
                    break;
                }
                case contype.normal:
                {
                    if (thirdpointmode)
                    {
                        if (current_Construction == null)
                            current_Construction = new ConstructNormal(Store, (coord)points[0], (coord)points[1], (coord)points[2]);
                    }
                    else
                    {
                        distance = offset;
                        side = mouseupcount % 2 == 0;
                        if (current_Construction == null)
                            current_Construction = new ConstructNormal(Store, (coord)points[0], (coord)points[1], distance, side, keepparallel);
                    }
                    current_Construction.NonFlash(Intface);
                    break;
                }
                case contype.oblique:
                {
                    // Oblique has four positions, mouseupcount modulo 4, returning to 0 after four
                    // taps.
                    quadrant = mouseupcount % 4;
                    if (thirdpointmode)
                    {
                        // In third-point mode distance is still 0 here, because only the other
                        // branch assigns offset to it.
                        if (current_Construction == null)
                            current_Construction = new ConstructOblique(Store, (coord)points[0], (coord)points[1], (coord)points[2], distance, keepparallel);
                    }
                    else
                    {
                        distance = offset;
                        angle = bearing;
                        if (current_Construction == null)
                            current_Construction = new ConstructOblique(Store, (coord)points[0], (coord)points[1], distance, quadrant, keepparallel, angle, false);
                    }
                    current_Construction.NonFlash(Intface);
                    break;
                }
                case contype.circle1pt:
                {
                    if (thirdpointmode)
                    {
                        if (current_Construction == null)
                            current_Construction = new ConstructCircle1(Store, (coord)points[0], (coord)points[1]);
                    }
                    else
                    {
                        distance = radius;
                        if (current_Construction == null)
                            current_Construction = new ConstructCircle1(Store, (coord)points[0], distance);
                    }
                    current_Construction.NonFlash(Intface);
                    break;
                }
                // Two-point circles always use radius and the flip side; third-point mode is not
                // consulted.
                case contype.circle2pt:
                {
                    distance = offset;
                    side = mouseupcount % 2 == 0;
                    if (current_Construction == null)
                        current_Construction = new ConstructCircle2(Store, (coord)points[0], (coord)points[1], radius, side);
                    current_Construction.NonFlash(Intface);
                    break;
                }
                case contype.circle3pt:
                {
                    if (current_Construction == null)
                        current_Construction = new ConstructCircle3(Store, (coord)points[0], (coord)points[1], (coord)points[2]);
                    current_Construction.NonFlash(Intface);
                    break;
                }
                case contype.bearing:
                {
                    if (thirdpointmode)
                    {
                        if (current_Construction == null)
                            current_Construction = new ConstructBearing(Store, (coord)points[0], (coord)points[1]);
                    }
                    else
                    {
                        angle = bearing;
                        if (current_Construction == null)
                            current_Construction = new ConstructBearing(Store, (coord)points[0], angle);
                    }
                    current_Construction.NonFlash(Intface);
                    break;
                }
                case contype.point:
                {
                    if (current_Construction == null)
                        current_Construction = new ConstructPoint(Store, (coord)points[0]);
                    current_Construction.NonFlash(Intface);
                    break;
                }
            }

            // This final redraw shows the new preview; ClearCurrentConstruction may already have
            // redrawn once at the start.
            Intface.RedrawMap(RedrawMapMode.Redraw);
        }

        private void EnableRequestCoord()
        {
            requestcoord = true;
        }

        /// <summary>
        /// Rebuilds points in slot order from up to pointnumb() slots, skipping any slot not yet
        /// captured, so indices shift when an earlier slot is empty. In third-point mode a captured
        /// thirdcoord is appended after them. Example: two needed slots both set, plus third-point
        /// mode with thirdcoord, gives [refcoord, secondcoord, thirdcoord], and the third-point
        /// constructors read thirdcoord as points[2].
        /// </summary>
        private void CollectPoints()
        {
            points.Clear();
            switch (pointnumb())
            {
                case 1:
                    if (refcoordbool) points.Add(refcoord);
                    break;
                case 2:
                    if (refcoordbool) points.Add(refcoord);
                    if (secondcoordbool) points.Add(secondcoord);
                    break;
                case 3:
                    if (refcoordbool) points.Add(refcoord);
                    if (secondcoordbool) points.Add(secondcoord);
                    if (thirdcoordbool) points.Add(thirdcoord);
                    break;
            }

            if (thirdpointmode && thirdcoordbool)
                points.Add(thirdcoord);
        }

        /// <summary>
        /// Redraws the focus markers from scratch: a red marker labelled 1, 2 or 3 for each
        /// captured slot, plus the radius circle whenever radius is above 0, as it is from the
        /// start.
        /// </summary>
        private void ShowFocus()
        {
            Store.fokusClear();
            if (refcoordbool) Store.addtofocus(refcoord, Kolor.Red, "1");
            if (secondcoordbool) Store.addtofocus(secondcoord, Kolor.Red, "2");
            if (thirdcoordbool) Store.addtofocus(thirdcoord, Kolor.Red, "3");
            if (radius > 0d)
            {
                Store.addCircRadtofocus(radius);
            }
        }

        /// <summary>
        /// Handles delete snaps. requestcoord is cleared even when no construction is found.
        /// Otherwise the nearest construction stops flashing and is removed from the store, then
        /// the request ends and the active drawing is cleared.
        /// </summary>
        private void RemoveNearestConstruction(coord position)
        {
            ConstructRec nearest = (ConstructRec)Store.GetNearestConstruct(position);
            requestcoord = false;
            if (nearest == null) return;

            nearest.NonFlash(Intface);
            nearest.flashstop(Intface);
            Store.RemoveConstruct(nearest);
            Intface.Store.Request_Null();
            Intface.RedrawMap(RedrawMapMode.ClearActive);
        }

        /// <summary>
        /// Switches third-point mode and forgets any third point already taken; turning the mode on
        /// also turns keepparallel off. If the mode is now on and the base points are complete, the
        /// typed value is reset per type and slot 3 is requested, so the next snap fills
        /// thirdcoord.
        /// </summary>
        private void SetThirdPointMode(bool value)
        {
            thirdcoordbool = false;
            thirdpointmode = value;
            if (thirdpointmode && keepparallel)
                keepparallel = false;

            CollectPoints();
            Intface.RedrawMap(RedrawMapMode.Redraw);
            // thirdcoordbool was just cleared, so the count reaches pointnumb() only when every
            // counted base slot is captured.
            if (points.Count != pointnumb()) return;
            if (!thirdpointmode) return;

            switch (_constype)
            {
                case contype.parallel:
                case contype.normal:
                    ResetOffset();
                    break;
                case contype.oblique:
                    ClearOffset();
                    break;
                case contype.circle1pt:
                case contype.circle2pt:
                    DefaultOffset();
                    break;
                case contype.bearing:
                    SetBearing(90);
                    break;
            }

            RequestPoint(3);
        }

        /// <summary>
        /// Setting keepparallel turns third-point mode off, then the preview is rebuilt with the
        /// new flag.
        /// </summary>
        private void SetKeepParallel(bool value)
        {
            keepparallel = value;
            if (keepparallel && thirdpointmode)
                thirdpointmode = false;

            _drawConstruction(true);
        }

        /// <summary>
        /// Forgets the captured coordinates, the flip counter, the point list, the focus markers
        /// and the preview, with one redraw. The pending request flags such as pointrefbool are
        /// left as they are.
        /// </summary>
        private void ResetPoints()
        {
            mouseupcount = 0;
            refcoordbool = false;
            secondcoordbool = false;
            thirdcoordbool = false;
            points.Clear();
            Store.killfocus();
            ClearCurrentConstruction(true);
        }

        /// <summary>
        /// Showing or hiding the construction graphic always hides the focus graphic as well.
        /// </summary>
        private void ShowConstructionGraphic(bool show)
        {
            Intface.SendConstructionGraphic(show);
            Intface.SendFocusGraphic(false);
        }

        private void ShowFocusGraphic(bool show)
        {
            Intface.SendFocusGraphic(show);
        }

        /// <summary>
        /// Acts only while a slot is pending: it ends the store's search and switches snapping back
        /// to construct with node-and-line mode, the same reset send_coord_handler does when a
        /// result arrives.
        /// </summary>
        private void StopPointRequest()
        {
            if (pointrefbool || pointsecbool || pointthirdbool)
            {
                Intface.Store.endsearchmode(this);
                Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.RequestSnap,
                    new RequestSnapEventArgs(messageid.construct, snapPointMode.NODE_and_LINE));
            }
        }

        /// <summary>
        /// Choice-alert callback: index 1 clears all constructions and closes the modal, and any
        /// other index leaves things as they are.
        /// </summary>
        private void _deleteConstructionsCommand(int i)
        {
            if (i != 1) return;
            ClearConstructions();
        }

        /// <summary>
        /// Same index check, but it discards only the current construction's points.
        /// </summary>
        private void _discardActiveCommand(int i)
        {
            if (i != 1) return;
            DiscardActiveConstruction();
        }
    }
}
