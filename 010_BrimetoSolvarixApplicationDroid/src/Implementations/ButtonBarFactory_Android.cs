/*
 * Turns each button-bar function value into the caption shown on its button, reading localized
 * strings from the Android resources of the activity the application currently holds. The class
 * plugs into the shared ButtonBarFactory base and only supplies the platform text lookup by
 * overriding GetStringId. That lookup is one switch: many values share a caption, a few captions
 * join a resource string with fixed text, some are fixed English literals, and any unlisted value
 * yields an empty string. A current activity with Resources must exist before any call, or the
 * method throws.
 */
using System;
using Android.Content.Res;
using AndroidX.Fragment.App;
using Loc = Brimeto.Solvarix.Application.Droid.Resource.String;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Base.ButtonBar;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Interfaces;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
    /// <summary>
    /// Android side of the button-bar factory: it adds no state of its own, so everything it knows
    /// about the bar comes from the base class, and its only job here is caption text.
    /// </summary>
    public class ButtonBarFactory_Android : ButtonBarFactory
    {
        /// <summary>
        /// Passes both dependencies straight to the base constructor and does nothing else, so any
        /// setup the factory needs happens in ButtonBarFactory.
        /// </summary>
        public ButtonBarFactory_Android(ISolvarix solvarix, IVersionInfo versionInfo) : base(solvarix, versionInfo)
        {
        }

        /// <summary>
        /// Despite the name, the return value is the resolved caption text, not a resource id: each
        /// case calls Resources.GetString on a generated Loc constant, so the result follows the
        /// language and configuration of the current activity at the time of the call. Because the
        /// text is looked up anew on every call, a later call after a locale change returns the new
        /// text, at the cost of one resource lookup per button.
        /// </summary>
        public override string GetStringId(M_buttonbarfunc buttonBarFunction)
        {
            // The activity is read from a static on the application each time rather than held in
            // a field, so the factory uses whichever activity is current when the caption is
            // requested.
            var activity = SolvarixApplication.CurrentActivity;
            // The null-conditional makes a missing activity and an activity without Resources end
            // up as the same null, handled by the single check below.
            var resources = activity?.Resources;

            // This check runs before the switch, so even values that map to a hard-coded literal
            // or to the empty default throw when no resources are reachable.
            if (resources == null)
            {
                // Thrown explicitly so the failure surfaces here with a message, instead of as a
                // bare null dereference on the first GetString call.
                throw new NullReferenceException("Activity and Resources must be set");
            }
            // C# forbids repeating a case label, so each enum value maps to exactly one caption;
            // stacked labels share one string. Values not listed fall through to the default at
            // the bottom.
            switch (buttonBarFunction)
            {
                // The three sound-related functions share the Beep caption, so changing that one
                // resource renames all three buttons.
                case M_buttonbarfunc.M_sound:
                case M_buttonbarfunc.M_observation:
                case M_buttonbarfunc.M_beep:
                    return resources.GetString(Loc.Beep);
                // Both GNSS functions, the plain one and the map status-bar one, show the same
                // gnss text.
                case M_buttonbarfunc.GNSS:
                case M_buttonbarfunc.M_gnss_map_statusbar:
                    return resources.GetString(Loc.gnss);

                // The main (home) bar and the collect bar: their captions are the app's _H_ strings
                // named after the modes (S_ home, M_ method) and the edit strings.
                case M_buttonbarfunc.S_CONTROL:
                    return resources.GetString(Loc._H_Scontrol);
                // The plain and the 123 collect variants get the same caption, so code that must
                // tell them apart has to use the enum value, not the text.
                case M_buttonbarfunc.S_COLLECT:
                case M_buttonbarfunc.S_COLLECT123:
                    return resources.GetString(Loc._H_Scollect);
                case M_buttonbarfunc.S_STAKEOUT:
                    return resources.GetString(Loc._H_Sstakeout);
                // Listen is captioned with the connect string, not a listen string.
                case M_buttonbarfunc.mbf_Listen:
                    return resources.GetString(Loc.connect);
                case M_buttonbarfunc.S_QUERYID:
                    return resources.GetString(Loc._H_Sid);
                case M_buttonbarfunc.M_SNAP:
                    return resources.GetString(Loc._H_Msnap);
                case M_buttonbarfunc.M_FREE:
                    return resources.GetString(Loc._H_Mfree);
                // The chain-and-offset mode uses the _H_Mchain resource; the enum name and the
                // resource name differ.
                case M_buttonbarfunc.M_CHAINOFF:
                    return resources.GetString(Loc._H_Mchain);
                case M_buttonbarfunc.M_EXTENDHZ:
                    return resources.GetString(Loc._H_MextH);
                case M_buttonbarfunc.M_BILAT:
                    return resources.GetString(Loc._H_Mbilat);
                // Construction mode takes the plain construct string, not one of the _H_ strings
                // used by the surrounding modes.
                case M_buttonbarfunc.M_CONSTRUCTION:
                    return resources.GetString(Loc.construct);
                case M_buttonbarfunc.M_ENTERDATA:
                    return resources.GetString(Loc._H_Mdata);
                // The edit-mode captions reuse the edit_ strings; the same edit_movenode and
                // edit_splitline texts appear again further down for the latch and execute
                // buttons.
                case M_buttonbarfunc.M_EDIT_REPLACE:
                    return resources.GetString(Loc.edit_replace);
                case M_buttonbarfunc.M_MOVE_NODE:
                    return resources.GetString(Loc.edit_movenode);
                case M_buttonbarfunc.M_SPLIT_ATNODE:
                    return resources.GetString(Loc.edit_splitline);
                // The two base-configuration functions are kept apart: one uses _Base and the
                // start variant uses _BaseStart.
                case M_buttonbarfunc.M_BaseConfiguration:
                    return resources.GetString(Loc._Base);
                case M_buttonbarfunc.BaseConfigurationStart:
                    return resources.GetString(Loc._BaseStart);

                // The construction bars' buttons (modal bars the workflows send without texts).
                case M_buttonbarfunc.CN_PARALLEL:
                    // Parallel, perpendicular, angled and bearing each take the matching _G_
                    // string; the circle entries after them switch to _H_ strings.
                    return resources.GetString(Loc._G_para);
                case M_buttonbarfunc.CN_PARPERP:
                    return resources.GetString(Loc._G_perp);
                case M_buttonbarfunc.CN_ANGLED:
                    return resources.GetString(Loc._G_angle);
                case M_buttonbarfunc.CN_BEARING:
                    return resources.GetString(Loc._G_bearing);
                case M_buttonbarfunc.CN_CIRCLE:
                    return resources.GetString(Loc._H_Ccirc);
                // The three circle-through-points steps and the radius entry each have their own
                // _H_ string, so a bar built from them shows four distinct labels.
                case M_buttonbarfunc.CN_CL_1:
                    return resources.GetString(Loc._H_Ccirc1);
                case M_buttonbarfunc.CN_CL_2:
                    return resources.GetString(Loc._H_Ccirc2);
                case M_buttonbarfunc.CN_CL_3:
                    return resources.GetString(Loc._H_Ccirc3);
                case M_buttonbarfunc.CN_CL_RAD:
                    return resources.GetString(Loc._H_Crad);
                // The through option of the parallel, perpendicular and angled constructions
                // shares one caption; the midpoint entry below does the same for perpendicular and
                // angled.
                case M_buttonbarfunc.CN_PL_THRO:
                case M_buttonbarfunc.CN_PP_THRO:
                case M_buttonbarfunc.CN_AN_THRO:
                    return resources.GetString(Loc._G_thro);
                case M_buttonbarfunc.CN_PP_MID:
                case M_buttonbarfunc.CN_AN_MID:
                    return resources.GetString(Loc._G_middle);
                // The first-reference caption is shared across constructions, chain, bilateration,
                // the ID measurement reference and the extend cut-node-line state, so all of these
                // buttons read the same.
                case M_buttonbarfunc.CN_NODE1:
                case M_buttonbarfunc.CH_NODE1:
                case M_buttonbarfunc.BI_NODE1:
                case M_buttonbarfunc.ID_MEAS_REF:
                case M_buttonbarfunc.EXTEND_cutNodeLineActive:
                    return resources.GetString(Loc._G_ref1);
                // Same pattern for the second reference, which also covers focuslock and the
                // extend cut-node state; only the construction bar has a third reference.
                case M_buttonbarfunc.CN_NODE2:
                case M_buttonbarfunc.CH_NODE2:
                case M_buttonbarfunc.BI_NODE2:
                case M_buttonbarfunc.focuslock:
                case M_buttonbarfunc.EXTEND_cutNodeActive:
                    return resources.GetString(Loc._G_ref2);
                case M_buttonbarfunc.CN_NODE3:
                    return resources.GetString(Loc._G_ref3);
                // Every exit-type function, including change station, shows the one _G_exit text.
                case M_buttonbarfunc.CN_EXIT:
                case M_buttonbarfunc.BI_EXIT:
                case M_buttonbarfunc.CH_EXIT:
                case M_buttonbarfunc.ED_EXIT:
                case M_buttonbarfunc.CHANGE_STATION:
                    return resources.GetString(Loc._G_exit);
                // The edit bars' buttons (move node, chain and offset, bilateration, extend, split line).
                case M_buttonbarfunc.CH_OFFSET:
                // The chain offset and the three construction offsets use _gl_Offset; the road and
                // beam offsets further down use the separate Offset resource.
                case M_buttonbarfunc.CN_PL_OFFSET:
                case M_buttonbarfunc.CN_PP_OFFSET:
                case M_buttonbarfunc.CN_AN_OFFSET:
                    return resources.GetString(Loc._gl_Offset);
                // The angle inputs of the angled and bearing constructions use the same Angle
                // string that M_angle uses below.
                case M_buttonbarfunc.CN_AN_ANGLED:
                case M_buttonbarfunc.CN_BR_ANGLE:
                    return resources.GetString(Loc.Angle);
                // Creating in chain or bilateration and latching an added node all show the accept
                // caption.
                case M_buttonbarfunc.CH_CREATE:
                case M_buttonbarfunc.BI_CREATE:
                case M_buttonbarfunc.ADDNODE_latch:
                    return resources.GetString(Loc._gl_Accept);
                // The on/off latch for the extend cut-node line is labelled with the length
                // caption.
                case M_buttonbarfunc.EXTEND_cutNodeLine_latch_on_off:
                    return resources.GetString(Loc._gl_Length);
                // This latch reuses the edit_movenode caption of the move-node mode above, and the
                // split-line execute case does the same with edit_splitline.
                case M_buttonbarfunc.MOVENODE_latch:
                    return resources.GetString(Loc.edit_movenode);
                case M_buttonbarfunc.M_selectelement_linesplit:
                    return resources.GetString(Loc.edit_selectline);
                case M_buttonbarfunc.M_splitline_execute:
                    return resources.GetString(Loc.edit_splitline);
                // Cancel and OK here use _Cancel and ok; done, next and previous further down use
                // their own resources.
                case M_buttonbarfunc.Cancel:
                    return resources.GetString(Loc._Cancel);
                case M_buttonbarfunc.CN_OK:
                    return resources.GetString(Loc.ok);
                case M_buttonbarfunc.CH_CHAIN:
                    return resources.GetString(Loc._G_chain);
                case M_buttonbarfunc.BI_DIST1:
                    return resources.GetString(Loc._H_Bd1);
                case M_buttonbarfunc.BI_DIST2:
                    return resources.GetString(Loc._H_Bd2);
                case M_buttonbarfunc.EX_DIST:
                    return resources.GetString(Loc._H_Edist);
                case M_buttonbarfunc.ED_ENL:
                    return resources.GetString(Loc._G_enl);
                case M_buttonbarfunc.ED_DMS:
                    return resources.GetString(Loc._G_dms);
                case M_buttonbarfunc.ED_DEC:
                    return resources.GetString(Loc._G_decimal);
                case M_buttonbarfunc.ED_TO_LOCAL:
                    return resources.GetString(Loc._G_local);

                // Settings functions from three sources share one caption; the cases that follow
                // map each general menu function to a single resource.
                case M_buttonbarfunc.M_settings:
                case M_buttonbarfunc.M_osc_settings:
                case M_buttonbarfunc.M_sc_settings:
                    return resources.GetString(Loc.Settings);
                case M_buttonbarfunc.M_storage:
                    return resources.GetString(Loc.Storage);
                case M_buttonbarfunc.M_export:
                    return resources.GetString(Loc.Export);
                case M_buttonbarfunc.M_error:
                    return resources.GetString(Loc.Error);
                case M_buttonbarfunc.M_alert:
                    return resources.GetString(Loc.Alert);
                case M_buttonbarfunc.M_success:
                    return resources.GetString(Loc.Success);
                case M_buttonbarfunc.M_geid:
                    return resources.GetString(Loc.geid);
                case M_buttonbarfunc.Edit:
                    return resources.GetString(Loc.Edit);
                case M_buttonbarfunc.M_confirm:
                    return resources.GetString(Loc.Confirm);
                case M_buttonbarfunc.M_trafficview:
                    // This caption is composed of the fixed prefix "GNSS " plus the traffic
                    // resource. Only the second part is localized, so with a traffic string of
                    // "traffic" the button reads "GNSS traffic", and the prefix stays the same in
                    // every language.
                    return "GNSS " + resources.GetString(Loc.traffic);
                case M_buttonbarfunc.M_vibration:
                    return resources.GetString(Loc.Vibration);
                case M_buttonbarfunc.M_module:
                    return resources.GetString(Loc.Module);
                case M_buttonbarfunc.M_light_background:
                    return resources.GetString(Loc.light_background);
                case M_buttonbarfunc.M_dark_background:
                    return resources.GetString(Loc.dark_background);
                case M_buttonbarfunc.M_satellite_background:
                    return resources.GetString(Loc.satellite);
                case M_buttonbarfunc.M_no_background:
                    return resources.GetString(Loc.no_background);
                case M_buttonbarfunc.M_action:
                    return resources.GetString(Loc.Action);
                case M_buttonbarfunc.M_edit_job:
                    return resources.GetString(Loc.Edit_active_job);

                // The radio entry uses the radio choice title resource, and both foot variants
                // share the Feet caption, so the two cannot be told apart by text.
                case M_buttonbarfunc.M_radio:
                    return resources.GetString(Loc.Radio_choice_title);
                case M_buttonbarfunc.M_meter:
                    return resources.GetString(Loc.Meter);
                case M_buttonbarfunc.M_foot:
                case M_buttonbarfunc.M_us_foot:
                    return resources.GetString(Loc.Feet);
                case M_buttonbarfunc.M_add:
                    return resources.GetString(Loc.add);
                case M_buttonbarfunc.done:
                    return resources.GetString(Loc.done);
                case M_buttonbarfunc.Next:
                    return resources.GetString(Loc.next);
                case M_buttonbarfunc.Previous:
                // Previous, back and page back all show the previous caption.
                case M_buttonbarfunc.back:
                case M_buttonbarfunc.M_page_back:
                    return resources.GetString(Loc.previous);
                case M_buttonbarfunc.M_finish:
                    return resources.GetString(Loc.finish);
                case M_buttonbarfunc.M_opacity:
                    return resources.GetString(Loc.Opacity);
                // Each opacity step is the Opacity_value string plus a space and a fixed
                // percentage: with a resource value of "Opacity", M_opacity_30 gives "Opacity
                // 30%". The percentage suffix is not localized, and the eleven steps run from 0 to
                // 100 in tens.
                case M_buttonbarfunc.M_opacity_0:
                    return resources.GetString(Loc.Opacity_value) + " 0%";
                case M_buttonbarfunc.M_opacity_10:
                    return resources.GetString(Loc.Opacity_value) + " 10%";
                case M_buttonbarfunc.M_opacity_20:
                    return resources.GetString(Loc.Opacity_value) + " 20%";
                case M_buttonbarfunc.M_opacity_30:
                    return resources.GetString(Loc.Opacity_value) + " 30%";
                case M_buttonbarfunc.M_opacity_40:
                    return resources.GetString(Loc.Opacity_value) + " 40%";
                case M_buttonbarfunc.M_opacity_50:
                    return resources.GetString(Loc.Opacity_value) + " 50%";
                case M_buttonbarfunc.M_opacity_60:
                    return resources.GetString(Loc.Opacity_value) + " 60%";
                case M_buttonbarfunc.M_opacity_70:
                    return resources.GetString(Loc.Opacity_value) + " 70%";
                case M_buttonbarfunc.M_opacity_80:
                    return resources.GetString(Loc.Opacity_value) + " 80%";
                case M_buttonbarfunc.M_opacity_90:
                    return resources.GetString(Loc.Opacity_value) + " 90%";
                case M_buttonbarfunc.M_opacity_100:
                    return resources.GetString(Loc.Opacity_value) + " 100%";
                case M_buttonbarfunc.M_test:
                    return resources.GetString(Loc.TestUI);

                // Every north-reference toggle for azimuth, bearing and map orientation across the
                // listed views shows the one North caption.
                case M_buttonbarfunc.M_tsa_az_north:
                case M_buttonbarfunc.M_tsb_az_north:
                case M_buttonbarfunc.M_tsa_bearing_north:
                case M_buttonbarfunc.M_tsb_bearing_north:
                case M_buttonbarfunc.M_uac_bearing_north:
                case M_buttonbarfunc.M_osc_bearing_north:
                case M_buttonbarfunc.M_pam_bearing_north:
                case M_buttonbarfunc.M_sxa_desktop_bearing_north:
                case M_buttonbarfunc.M_mpta_desktop_bearing_north:
                case M_buttonbarfunc.M_surveylines_bearing_north:
                case M_buttonbarfunc.M_sc_continue_bearing_north:
                case M_buttonbarfunc.M_fieldGuidance_bearing_north:
                case M_buttonbarfunc.M_mapview_map_azimuth_north:
                    return resources.GetString(Loc.North);

                // The north-distance inputs of the listed views share North_Distance; the block
                // after it does the same for east with East_Distance over the same set of views.
                case M_buttonbarfunc.M_tsa_n:
                case M_buttonbarfunc.M_tsb_n:
                case M_buttonbarfunc.M_pam_n:
                case M_buttonbarfunc.M_sxa_n:
                case M_buttonbarfunc.M_oca_n:
                case M_buttonbarfunc.M_mpta_n:
                case M_buttonbarfunc.M_sc_n:
                case M_buttonbarfunc.M_split_n:
                    return resources.GetString(Loc.North_Distance);
                case M_buttonbarfunc.M_tsa_e:
                case M_buttonbarfunc.M_tsb_e:
                case M_buttonbarfunc.M_pam_e:
                case M_buttonbarfunc.M_sxa_e:
                case M_buttonbarfunc.M_oca_e:
                case M_buttonbarfunc.M_mpta_e:
                case M_buttonbarfunc.M_sc_e:
                case M_buttonbarfunc.M_split_e:
                    return resources.GetString(Loc.East_Distance);
                // Height is mapped only for the pam view.
                case M_buttonbarfunc.M_pam_height:
                    return resources.GetString(Loc.Height);

                // Bearing inputs of the survey views and of the cogo intersection, distance-cut
                // and angle-3 functions all read Bearing; M_tsb_az is grouped here with the
                // bearings, while the az_north toggles above go to North.
                case M_buttonbarfunc.M_tsb_az:
                case M_buttonbarfunc.M_tsa_bearing:
                case M_buttonbarfunc.M_tsb_bearing:
                case M_buttonbarfunc.M_uac_bearing:
                case M_buttonbarfunc.M_pam_bearing:
                case M_buttonbarfunc.M_mpta_bearing:
                case M_buttonbarfunc.M_sc_continue_bearing:
                case M_buttonbarfunc.Cogo_intersectionAngle_Direction:
                case M_buttonbarfunc.CG_AC_Intersection_Direction:
                case M_buttonbarfunc.CG_DistCut_Direction:
                case M_buttonbarfunc.Cogo_intAngles_Angle3:
                case M_buttonbarfunc.M_surveylines_bearing:
                    return resources.GetString(Loc.Bearing);

                // M_angle uses Angle while M_angle_right further down uses AngleRight; M_azimuth
                // below uses the Azimuth_Description resource.
                case M_buttonbarfunc.M_angle:
                    return resources.GetString(Loc.Angle);
                case M_buttonbarfunc.M_distance:
                    return resources.GetString(Loc.Distance_type);
                // Tape up is shared with its survey-view variant; tape down has only one value.
                case M_buttonbarfunc.M_tape_up:
                case M_buttonbarfunc.M_surveyview_tape_up:
                    return resources.GetString(Loc.Tape_up);
                case M_buttonbarfunc.M_tape_down:
                    return resources.GetString(Loc.Tape_down);
                case M_buttonbarfunc.M_nail:
                    return resources.GetString(Loc.nail);
                case M_buttonbarfunc.M_pen:
                    return resources.GetString(Loc.pen);
                case M_buttonbarfunc.M_azimuth:
                    return resources.GetString(Loc.Azimuth_Description);

                // The offset and osc right buttons share Right; left and center each pair an
                // offset value with a road value.
                case M_buttonbarfunc.M_offset_right:
                case M_buttonbarfunc.M_osc_right:
                    return resources.GetString(Loc.Right);
                case M_buttonbarfunc.M_offset_left:
                case M_buttonbarfunc.M_road_left:
                    return resources.GetString(Loc.Left);
                case M_buttonbarfunc.M_offset_center:
                case M_buttonbarfunc.M_road_center:
                    return resources.GetString(Loc.Center);

                // Road and floor-beam inputs follow; the station cases gather station fields from
                // road, beam, oca and survey view into one Station caption.
                case M_buttonbarfunc.M_road_axis:
                    return resources.GetString(Loc.Axis);
                case M_buttonbarfunc.M_road_fixture:
                    return resources.GetString(Loc.Road_Fixture);
                case M_buttonbarfunc.M_road_manhole:
                    return resources.GetString(Loc.road_manhole);
                case M_buttonbarfunc.M_road_fixture_station:
                case M_buttonbarfunc.M_road_manhole_station:
                case M_buttonbarfunc.M_finish_beam_station:
                case M_buttonbarfunc.M_oca_station:
                case M_buttonbarfunc.M_oca_station_end:
                case M_buttonbarfunc.M_oca_station_start:
                case M_buttonbarfunc.M_surveyview_station:
                    return resources.GetString(Loc.Station);
                // Road, beam and oca offsets use Offset, a different resource from the _gl_Offset
                // used by the construction bars.
                case M_buttonbarfunc.M_road_fixture_offset:
                case M_buttonbarfunc.M_road_manhole_offset:
                case M_buttonbarfunc.M_finish_beam_offset:
                case M_buttonbarfunc.M_oca_offset:
                    return resources.GetString(Loc.Offset);
                case M_buttonbarfunc.M_road_manhole_depth:
                case M_buttonbarfunc.M_finish_beam_depth:
                    return resources.GetString(Loc.Depth);
                // Three beam-job values share Floor_beam_job and two beam-point values share
                // Floor_beam_points; the remaining beam dimensions each have their own resource.
                case M_buttonbarfunc.M_finish_beam_job:
                case M_buttonbarfunc.M_beam_job:
                case M_buttonbarfunc.M_oca_beam_job:
                    return resources.GetString(Loc.Floor_beam_job);
                case M_buttonbarfunc.M_finish_beam_point:
                case M_buttonbarfunc.M_beam_point:
                    return resources.GetString(Loc.Floor_beam_points);
                case M_buttonbarfunc.M_finish_beam_width:
                    return resources.GetString(Loc.Width);
                case M_buttonbarfunc.M_finish_beam_thickness:
                    return resources.GetString(Loc.Thickness);
                case M_buttonbarfunc.M_finish_beam_length:
                    return resources.GetString(Loc.Length);
                case M_buttonbarfunc.M_finish_beam_spacing:
                    return resources.GetString(Loc.Spacing);
                case M_buttonbarfunc.M_finish_beam_overhang:
                    return resources.GetString(Loc.Overhang);

                // Store and measure buttons from the various workflows collapse onto two captions,
                // Store and Measure.
                case M_buttonbarfunc.M_pam_store:
                case M_buttonbarfunc.M_oca_store:
                case M_buttonbarfunc.M_circle_store:
                case M_buttonbarfunc.M_line_store:
                case M_buttonbarfunc.M_offsetmedian_store:
                    return resources.GetString(Loc.Store);
                case M_buttonbarfunc.M_pam_measure:
                case M_buttonbarfunc.M_osc_measure:
                case M_buttonbarfunc.M_sxa_measure:
                case M_buttonbarfunc.M_mpta_measure:
                case M_buttonbarfunc.M_circle_measure:
                case M_buttonbarfunc.M_line_measure:
                case M_buttonbarfunc.M_split_measure:
                case M_buttonbarfunc.M_mapview_measure:
                    return resources.GetString(Loc.Measure);

                // Each sea-condition value is paired with its survey-view counterpart, so both
                // places show the same word.
                case M_buttonbarfunc.M_surge:
                case M_buttonbarfunc.M_surveyview_surge:
                    return resources.GetString(Loc.surge);
                case M_buttonbarfunc.M_swell:
                case M_buttonbarfunc.M_surveyview_swell:
                    return resources.GetString(Loc.swell);
                case M_buttonbarfunc.M_tide:
                case M_buttonbarfunc.M_surveyview_tide:
                    return resources.GetString(Loc.tide);
                case M_buttonbarfunc.M_sea_level:
                case M_buttonbarfunc.M_surveyview_sea_level:
                    return resources.GetString(Loc.sea_level);
                // Built from two resources joined by a space: with "Elevation" and "surge" the
                // caption is "Elevation surge", and both parts follow the current language.
                case M_buttonbarfunc.M_elevation_with_surge:
                    return resources.GetString(Loc.Elevation) + " " + resources.GetString(Loc.surge);

                // Point inputs of several tools share Point; the radius case after Circle joins
                // circle, arc and curve radius under Radius.
                case M_buttonbarfunc.M_mpta_point:
                case M_buttonbarfunc.M_circle_point1:
                case M_buttonbarfunc.M_circle_point2:
                case M_buttonbarfunc.M_line_point:
                case M_buttonbarfunc.M_sc_point:
                    return resources.GetString(Loc.Point);
                case M_buttonbarfunc.M_circle:
                    return resources.GetString(Loc.Circle);
                case M_buttonbarfunc.M_circle_radius:
                case M_buttonbarfunc.M_arc_radius:
                case M_buttonbarfunc.M_curve_radius:
                    return resources.GetString(Loc.Radius);
                case M_buttonbarfunc.M_line_start:
                    return resources.GetString(Loc.Line_start);
                case M_buttonbarfunc.M_line_end:
                    return resources.GetString(Loc.Line_end);
                // Plain, parallel and perpendicular line functions all display Line, with no hint
                // of the variant.
                case M_buttonbarfunc.M_line:
                case M_buttonbarfunc.M_line_parallel:
                case M_buttonbarfunc.M_line_perpendicular:
                    return resources.GetString(Loc.Line);

                // These split captions are fixed English literals, not resources, so they stay the
                // same whatever language the device uses.
                case M_buttonbarfunc.M_split_ref_angle:
                    return "Ref. Angle";
                case M_buttonbarfunc.M_split_ratio:
                    return "Split ratio";
                case M_buttonbarfunc.M_split_calculate:
                    return "Calculate";
                case M_buttonbarfunc.M_split_go_back:
                    return "Go Back";
                case M_buttonbarfunc.M_split_results:
                    return "Results";

                // The cogo intersection angle values and M_angle_right share AngleRight; the
                // matching distance values share DistanceRight.
                case M_buttonbarfunc.Cogo_intersectionAngle:
                case M_buttonbarfunc.CG_AC_Intersection_Angle:
                case M_buttonbarfunc.M_angle_right:
                    return resources.GetString(Loc.AngleRight);
                case M_buttonbarfunc.Cogo_intersectionAngle_Distance:
                case M_buttonbarfunc.CG_AC_Intersection_Distance:
                case M_buttonbarfunc.CG_DistCut_Distance:
                    return resources.GetString(Loc.DistanceRight);
                // The cogo angle and distance-cut captions are again literal strings that bypass
                // localization; both distance-cut distances show the same "Distance".
                case M_buttonbarfunc.CG_Angles_Angle1:
                    return "Node 1";
                case M_buttonbarfunc.CG_Angles_Angle2:
                    return "Node 2";
                case M_buttonbarfunc.CG_Angles_Angle3:
                    return "Node 3";
                case M_buttonbarfunc.CG_Angles_Dimensions:
                    return "Dim.?";
                case M_buttonbarfunc.CG_DistCut_Reference:
                    return "Reference";
                case M_buttonbarfunc.Cogo_intAngles_Angle1:
                    return "Angle 1";
                case M_buttonbarfunc.Cogo_intAngles_Angle2:
                    return "Angle 2";
                case M_buttonbarfunc.Cogo_intDistCut_D1:
                case M_buttonbarfunc.Cogo_intDistCut_D2:
                    return "Distance";

                // The remaining cases go back to resource lookups, except M_target, which returns
                // a fixed literal.
                case M_buttonbarfunc.zero:
                    return resources.GetString(Loc.Zero);
                case M_buttonbarfunc.M_difference:
                    return resources.GetString(Loc.Difference);
                case M_buttonbarfunc.M_source_sxa:
                    return resources.GetString(Loc.sxa);
                case M_buttonbarfunc.M_pam_select_target:
                    return resources.GetString(Loc.pam_select_target);
                // Returned as a literal, so it is the same in every language.
                case M_buttonbarfunc.M_target:
                    return "Ziel";
                case M_buttonbarfunc.M_help:
                    return resources.GetString(Loc.Help);
                case M_buttonbarfunc.Offsetmedian_Overview_Tolerances:
                    return resources.GetString(Loc.Tolerances);
                // Full join and its close variant share one caption; sign-in and sign-out use the
                // signin and signout strings.
                case M_buttonbarfunc.M_full_join:
                case M_buttonbarfunc.M_full_join_close:
                    return resources.GetString(Loc.Full_join);
                case M_buttonbarfunc.SignIn:
                    return resources.GetString(Loc.signin);
                case M_buttonbarfunc.M_sign_out:
                    return resources.GetString(Loc.signout);
                case M_buttonbarfunc.M_confirm_delete:
                    return resources.GetString(Loc.Confirm_delete);
                // Any function not listed yields an empty string rather than an exception, so the
                // caller receives empty text for an unmapped value.
                default:
                    return "";
            }
        }
    }
}
