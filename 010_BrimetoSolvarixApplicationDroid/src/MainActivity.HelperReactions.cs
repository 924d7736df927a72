using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Application.Droid
{
    public partial class MainActivity
    {
        public partial class MainActivityHelper
        {
            /// <summary>
            /// The GNSS measure button. The point number and code are checked first; when the
            /// check raises an alert, its handler (PointNumberWarning_GNSSSave) takes the point
            /// once the number is accepted.
            /// </summary>
            public void ReactGNSS(object sender, M_buttonbarfunc funct)
            {
                _diagnostics.CommonEvent($"ReactGNSS: {funct}");
                if (!_activity.PointNumberAndCode(true, PointNumberAlertID.GNSS, sender))
                    return;

                _intaface.ReactGNSSButton();
            }

            /// <summary>
            /// Method buttons (codes 100 to 149 and the photo button): each opens the engine's
            /// workflow for the method; snap and free-node toggle their mode with the latch state.
            /// </summary>
            public void ReactMETHOD(object sender, M_buttonbarfunc funct, bool latched)
            {
                _diagnostics.CommonEvent($"ReactMETHOD: {funct}");
                switch (funct)
                {
                    case M_buttonbarfunc.M_SNAP:
                        _intaface.SnapMapPoints = !latched;
                        _intaface.Send_LatchButton_Event(M_buttonbarfunc.M_SNAP, _intaface.SnapMapPoints);
                        break;
                    case M_buttonbarfunc.M_FREE:
                        _intaface.SetFreeNodes = !latched;
                        _intaface.Send_LatchButton_Event(M_buttonbarfunc.M_FREE, _intaface.SetFreeNodes);
                        break;
                    case M_buttonbarfunc.M_BILAT:
                    case M_buttonbarfunc.M_BILAT_GPS:
                    case M_buttonbarfunc.M_BILAT_LAST:
                    case M_buttonbarfunc.M_BILAT_SNAP:
                        _intaface.respond_menu_bilatnode();
                        break;
                    case M_buttonbarfunc.M_ENTERDATA:
                        _intaface.respond_menu_enterdatanode();
                        break;
                    case M_buttonbarfunc.M_CHAINOFF:
                        _intaface.respond_menu_chainnode();
                        break;
                    case M_buttonbarfunc.M_CONSTRUCTION:
                        _intaface.respond_menu_constrStart();
                        break;
                    case M_buttonbarfunc.M_EXTENDHZ:
                        _intaface.respond_menu_extend(false);
                        break;
                    case M_buttonbarfunc.M_EXTENDSLOPE:
                        _intaface.respond_menu_extend(true);
                        break;
                    case M_buttonbarfunc.M_EDIT_REPLACE:
                        _intaface.respond_menu_replacegraphic();
                        break;
                    case M_buttonbarfunc.M_MOVE_NODE:
                        _intaface.respond_menu_movenode();
                        break;
                    case M_buttonbarfunc.M_SPLIT_ATNODE:
                        _intaface.respond_menu_splitline();
                        break;
                    // The base station's configuration, whose start button starts the base.
                    case M_buttonbarfunc.M_BaseConfiguration:
                        if (_intaface.MBmodal == null)
                            _intaface.MBmodal = new Brimeto.Solvarix.Core.Base.Workflows.MBmodal_BaseConfiguration(_intaface);
                        break;
                    default:
                        _activity.NotImplementedToast();
                        break;
                }
            }

            /// <summary>
            /// Starts the engine's extend workflow (MBmodal_Extend): slope distance when true,
            /// horizontal distance when false, as M_EXTENDSLOPE and M_EXTENDHZ do.
            /// </summary>
            public void SetExtendMode(bool slope)
            {
                _intaface.respond_menu_extend(slope);
            }

            /// <summary>
            /// The stakeout top bar (codes 869 to 899) is handed to the engine's stakeout with the
            /// map size, keeping auto-scroll as the map has it.
            /// </summary>
            public void ReactSTAKEOUT(object sender, M_buttonbarfunc funct, bool latched)
            {
                _diagnostics.CommonEvent($"ReactSTAKEOUT: {funct}");
                _intaface.respond_menu_stakeout(funct, MapSize, _activity.GNSSAutoscroll);
            }

            /// <summary>
            /// Total-station buttons (codes 50 to 99) are passed to the engine on the UI loop, after
            /// the click has finished.
            /// </summary>
            public void DelayedReactTOTSTN(object sender, M_buttonbarfunc funct)
            {
                _diagnostics.CommonEvent($"DelayedReactTOTSTN: {funct}");
                Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() => _intaface.BroadcastMainButtonEvent(funct));
            }
        }
    }
}
