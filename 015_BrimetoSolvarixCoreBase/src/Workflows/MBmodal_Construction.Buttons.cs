using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model;

namespace Brimeto.Solvarix.Core.Base.Workflows
{
    public partial class MBmodal_Construction
    {
        /// <summary>
        /// How many snapped points the current construction type is made from.
        /// </summary>
        private int pointnumb()
        {
            switch (_constype)
            {
                case contype.parallel:
                case contype.normal:
                case contype.oblique:
                case contype.circle2pt:
                    return 2;
                case contype.circle3pt:
                    return 3;
                case contype.circle1pt:
                case contype.bearing:
                case contype.point:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The bar buttons of each construction step, as the sibling modals take theirs: the type
        /// bar picks a construction, its bar picks points, offsets and angles, OK keeps the drawn
        /// construction and goes back to the type bar.
        /// </summary>
        protected override void BroadcastHandler(object sender, MainButtonEventArgs fe)
        {
            switch (fe.func)
            {
                case M_buttonbarfunc.CN_PARALLEL: ParallelConstructClick(); break;
                case M_buttonbarfunc.CN_PARPERP: NormalConstructClick(); break;
                case M_buttonbarfunc.CN_ANGLED: createoblique(); break;
                case M_buttonbarfunc.CN_BEARING: CreateBearingButtons(); _constype = contype.bearing; StartConstruction(); break;
                case M_buttonbarfunc.CN_CIRCLE: CreateCircleSelectButtons(); break;
                case M_buttonbarfunc.CN_CL_1: CreateCircleOnePointButtons(); circleOnePointConstructClick(); break;
                case M_buttonbarfunc.CN_CL_2: CreateCircleTwoPointButtons(); circleTwoPointConstructClick(); break;
                case M_buttonbarfunc.CN_CL_3: CreateCircleThreePointButtons(); circleThreePointConstructClick(); break;
                case M_buttonbarfunc.CN_NODE1: RequestPoint(1); break;
                case M_buttonbarfunc.CN_NODE2: RequestPoint(2); break;
                case M_buttonbarfunc.CN_NODE3: RequestPoint(3); break;
                case M_buttonbarfunc.CN_PL_THRO:
                case M_buttonbarfunc.CN_PP_THRO: SetThirdPointMode(!thirdpointmode); break;
                case M_buttonbarfunc.CN_PL_OFFSET: ParallelOffSetCommand(); break;
                case M_buttonbarfunc.CN_PP_OFFSET: _normalOffsetCommand(); break;
                case M_buttonbarfunc.CN_AN_OFFSET: _obliqueOffsetCommand(); break;
                case M_buttonbarfunc.CN_AN_ANGLED: RadialGaonOffset(); break;
                case M_buttonbarfunc.CN_BR_ANGLE: _bearingButtonCommand(); break;
                case M_buttonbarfunc.CN_CL_RAD: _circForDisCommand(); break;
                case M_buttonbarfunc.GL_Latch_parallel_ok: SetKeepParallel(!keepparallel); break;
                case M_buttonbarfunc.CN_OK:
                    // The drawn construction stays in the store's list; only the modal lets go of it.
                    // Where it meets the constructions kept before, construction nodes are stored.
                    StoreIntersections();
                    current_Construction = null;
                    ShowFocusGraphic(false);
                    ResetPoints();
                    DisplayButtons();
                    Intface.RedrawMap(RedrawMapMode.RedrawModel);
                    break;
                case M_buttonbarfunc.CN_EXIT: HandleBack(); break;
            }
        }

        /// <summary>
        /// Each point where the current construction meets another construction of the store's
        /// list goes through the point number check to be stored as a construction node
        /// (StoreConstruction), as the other collect workflows hand on their points.
        /// </summary>
        private void StoreIntersections()
        {
            if (current_Construction == null) return;
            for (int index = 0; Store.CNST_GetData(index) is object con; index++)
            {
                if (!ReferenceEquals(con, current_Construction)) continue;
                foreach (object cross in Store.CNST_GetIntersectionsWithCurrent(index))
                    Intface.SendPNRCodeCheck(PointNumberAlertID.Construction, cross);
                return;
            }
        }

        /// <summary>
        /// The choice of construction type (the coordinates bar), with no type chosen yet.
        /// </summary>
        private void DisplayButtons()
        {
            _constype = contype.none;

            List<M_buttonbarfunc> buttonsMenuList = Intface.prepare_MB_List(
                M_buttonbarfunc.CN_PARALLEL, M_buttonbarfunc.CN_PARPERP,
                M_buttonbarfunc.CN_ANGLED, M_buttonbarfunc.CN_BEARING,
                M_buttonbarfunc.CN_CIRCLE, M_buttonbarfunc.CN_EXIT);

            Intface.SendMainModalEvent("", buttonsMenuList, M_buttonbarfunc.none, false, EntryMode);
        }

        private void CreateCircleThreePointButtons()
        {
            List<M_buttonbarfunc> buttonsMenuList;
            _constype = contype.circle3pt;

            buttonsMenuList = Intface.prepare_MB_List(
                M_buttonbarfunc.CN_NODE1, M_buttonbarfunc.CN_NODE2,
                M_buttonbarfunc.CN_NODE3, M_buttonbarfunc.Empty,
                M_buttonbarfunc.GL_Latch_parallel_ok, M_buttonbarfunc.CN_OK);

            Intface.SendMainModalEvent("", buttonsMenuList, M_buttonbarfunc.none, false, EntryMode, MainButtonCollectSubMode.ConstructCircle2);
        }
    }
}
