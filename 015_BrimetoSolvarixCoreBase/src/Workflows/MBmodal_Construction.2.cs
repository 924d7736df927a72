using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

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
        /// The choice of construction type (the coordinates bar), with no type chosen yet.
        /// </summary>
        private void DisplayButtons()
        {
            _constype = contype.none;

            List<M_buttonbarfunc> buttonsMenuList = Intface.prepare_MB_List(
                M_buttonbarfunc.m_Coordinates_Parallel, M_buttonbarfunc.m_Coordinates_Perp,
                M_buttonbarfunc.m_Coordinates_Ang, M_buttonbarfunc.m_Coordinates_Bearings,
                M_buttonbarfunc.m_Coordinates_Circle1_Polar, M_buttonbarfunc.mbf_Cancel2);

            Intface.SendMainModalEvent("", buttonsMenuList, M_buttonbarfunc.none, false, EntryMode);
        }

        private void CreateCircleThreePointButtons()
        {
            List<M_buttonbarfunc> buttonsMenuList;
            _constype = contype.circle3pt;

            buttonsMenuList = Intface.prepare_MB_List(
                M_buttonbarfunc.GL_Beg_of_act_con, M_buttonbarfunc.GL_End_of_act_con,
                M_buttonbarfunc.GL_Latch_3rd_point, M_buttonbarfunc.Empty,
                M_buttonbarfunc.GL_Latch_parallel_ok, M_buttonbarfunc.GL_Latch_OK);

            Intface.SendMainModalEvent("", buttonsMenuList, M_buttonbarfunc.none, false, EntryMode, MainButtonCollectSubMode.ConstructCircle2);
        }
    }
}
