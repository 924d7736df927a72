/*
 * Builds the layout of configurable buttons for two button bars, persists it, and maps button
 * functions to image ids. The two bars are a main bar and a collect bar that sits under
 * mbf_SurveyNewPoint. LoadConfigurableButtons takes a bar's fixed function list and drops
 * functions that lack a key, text id or image id. It then asks config which slot each remaining
 * function is stored in. SaveConfigurableButtons writes the positions back as one config entry per
 * slot, named by the bar key plus the slot number, and UpgradeButtonBarConfiguration chains Load,
 * a position adjustment and Save for installs coming from older versions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Base.Interfaces;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Core.Base.ButtonBar
{
    /// <summary>
    /// Abstract so that a derived class supplies the text ids through GetStringId. The function
    /// lists, key lookup, position logic, image mapping and config reads and writes all live here
    /// and are shared by every derived class.
    /// </summary>
    public abstract class ButtonBarFactory : IButtonBarFactory
    {
        /// <summary>
        /// Used for the upgrade guard, for the GNSS unit's collection mode, and for SatCount, which
        /// GetImageId may overwrite.
        /// </summary>
        private readonly ISolvarix _solvarix;
        /// <summary>
        /// Used only to compare the previous version string against fixed version thresholds during
        /// the upgrade.
        /// </summary>
        private readonly IVersionInfo _versionInfo;

        /// <inheritdoc />
        public abstract string GetStringId(M_buttonbarfunc buttonBarFunction);

        /// <summary>
        /// Fixed order of the main bar, padded to twelve entries with mbf_Undefined, which
        /// GetButtonBarFunctions filters out. After filtering, five functions remain,
        /// mbf_GNSSController at index 0 through mbf_QueryFeatures at index 4, and each index is
        /// that function's default slot. Membership in this array, padding included, makes GetKey
        /// return "H_but".
        /// </summary>
        private readonly M_buttonbarfunc[] _mainButtonBarFunctions = { M_buttonbarfunc.mbf_GNSSController, M_buttonbarfunc.mbf_SurveyNewPoint, M_buttonbarfunc.S_STAKEOUT, M_buttonbarfunc.mbf_Listen, M_buttonbarfunc.mbf_QueryFeatures, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined };
        private readonly M_buttonbarfunc[] _mainNumberedButtonBarFunctions = { M_buttonbarfunc.mbf_GNSSController, M_buttonbarfunc.mbf_SurveyNewPointNumbered, M_buttonbarfunc.S_STAKEOUT, M_buttonbarfunc.mbf_Listen, M_buttonbarfunc.mbf_QueryFeatures, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined };
        private readonly M_buttonbarfunc[] _surveyConnectButtonBarFunctions = { M_buttonbarfunc.GNSS, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined };
        /// <summary>
        /// Fixed order of the collect bar. All twelve entries are defined, so after filtering GNSS
        /// holds default slot 0 and M_BaseConfiguration holds slot 11, all under the key "C_but".
        /// </summary>
        private readonly M_buttonbarfunc[] _collectButtonBarFunctions = { M_buttonbarfunc.GNSS, M_buttonbarfunc.M_SNAP, M_buttonbarfunc.M_FREE, M_buttonbarfunc.M_CHAINOFF, M_buttonbarfunc.M_EXTENDHZ, M_buttonbarfunc.M_BILAT, M_buttonbarfunc.M_CONSTRUCTION, M_buttonbarfunc.M_ENTERDATA, M_buttonbarfunc.M_EDIT_REPLACE, M_buttonbarfunc.M_MOVE_NODE, M_buttonbarfunc.M_SPLIT_ATNODE, M_buttonbarfunc.M_BaseConfiguration };
        private readonly M_buttonbarfunc[] _stakeOutLinesButtonBarFunctions = { M_buttonbarfunc.mbf_StakeOutLinesOffsetNode, M_buttonbarfunc.GNSS, M_buttonbarfunc.mbf_StakeOutConnectPointOnVerticalMonitor, M_buttonbarfunc.mbf_FreeHandLine2, M_buttonbarfunc.mbf_NavigateTo, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined };
        private readonly M_buttonbarfunc[] _stakeOutLinesTotalStationButtonBarFunctions = { M_buttonbarfunc.mbf_StakeOutLinesOffsetNode, M_buttonbarfunc.mbf_TotalStation, M_buttonbarfunc.mbf_StakeOutConnectPointOnVerticalMonitor, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined };
        private readonly M_buttonbarfunc[] _coordinatesButtonBarFunctions = { M_buttonbarfunc.CN_PARALLEL, M_buttonbarfunc.CN_PARPERP, M_buttonbarfunc.CN_ANGLED, M_buttonbarfunc.CN_BEARING, M_buttonbarfunc.CN_CIRCLE, M_buttonbarfunc.CN_EXIT, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined };
        private readonly M_buttonbarfunc[] _gridAreasButtonBarFunctions = { M_buttonbarfunc.mbf_OpenGridAreasSoil, M_buttonbarfunc.mbf_OpenGridAreasPlants, M_buttonbarfunc.mbf_OpenGridAreasOk, M_buttonbarfunc.mbf_OpenGridAreasCancel, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined, M_buttonbarfunc.mbf_Undefined };

        /// <summary>
        /// Stores both dependencies as given, without checks. The upgrade and GetImageId
        /// dereference _solvarix, so it has to be set before those are called.
        /// </summary>
        public ButtonBarFactory(ISolvarix solvarix, IVersionInfo versionInfo)
        {
            _solvarix = solvarix;
            _versionInfo = versionInfo;
        }

        /// <inheritdoc />
        public void UpgradeButtonBarConfiguration(string previousVersion)
        {
            // The carry-over is skipped entirely when IsInDraroVanNrw reports true, so those
            // installations keep their stored layouts untouched.
            if (_solvarix.IsInVeKosNrw()) return;

            // With no previous version there is nothing to carry over, so config is neither read
            // nor written.
            if (string.IsNullOrEmpty(previousVersion)) return;

            // A negative CompareVersions result is taken to mean the previous version is older
            // than the threshold. The two blocks are independent, so an install older than both
            // thresholds runs the collect-bar step first and then the main-bar step.
            if (_versionInfo.CompareVersions(previousVersion, "11.4.0.2106") < 0)
            {
                var parentButtonBarFunction = M_buttonbarfunc.mbf_SurveyNewPoint;
                // Loads the collect bar with its key "C_but". The indexes 8, 9 and 10 below refer
                // to the model list, which matches the function order only if no earlier function
                // was skipped for a missing text or image id. The list must hold at least eleven
                // models, or the indexing throws ArgumentOutOfRangeException.
                var buttonConfigurationModels = LoadConfigurableButtons(parentButtonBarFunction);
                // save old positions of following button(s)
                if (buttonConfigurationModels.All(x => x.Postition != 8))
                    buttonConfigurationModels[8].Postition = 8; // assign same pos
                // Each check runs only when no model already occupies that slot, so a slot the
                // user filled is never taken over. For example, suppose stored slot 9 exists but
                // holds 0, and no entry holds M_MOVE_NODE. CalculateNewPosition then gave that
                // model -1, and here it is put back at 9.
                if (buttonConfigurationModels.All(x => x.Postition != 9))
                    buttonConfigurationModels[9].Postition = 9;
                if (buttonConfigurationModels.All(x => x.Postition != 10))
                    buttonConfigurationModels[10].Postition = 10;
                // Save rewrites every collect slot under "C_but", including the untouched ones,
                // and writes 0 where no model sits.
                SaveConfigurableButtons(parentButtonBarFunction, buttonConfigurationModels);
            }

            // Same pattern for the main bar, but only slot 3 is restored. The model list must hold
            // at least four entries.
            if (_versionInfo.CompareVersions(previousVersion, "11.7.0.2416") < 0)
            {
                var buttonConfigurationModels = LoadConfigurableButtons();
                // save old positions of following button(s)
                if (buttonConfigurationModels.All(x => x.Postition != 3))
                    buttonConfigurationModels[3].Postition = 3; // assign same pos

                // A null parent selects the main bar. Its key comes from its first function,
                // mbf_GNSSController, which gives "H_but".
                SaveConfigurableButtons(null, buttonConfigurationModels);
            }
        }

        /// <inheritdoc />
        public List<ButtonConfigurationModel> LoadConfigurableButtons(M_buttonbarfunc? parentButtonBarFunction = null)
        {
            // A null parent gives the main bar and mbf_SurveyNewPoint gives the collect bar. Any
            // other parent makes this method return null, so callers must handle a null list as
            // well as an empty one.
            var buttonBarFunctions = GetButtonBarFunctions(parentButtonBarFunction);
            if (buttonBarFunctions == null) return null;
            var result = new List<ButtonConfigurationModel>();
            // i counts the filtered functions, skipped ones included. A function dropped below
            // therefore still uses up its index, and later functions keep their default slot. For
            // example, if S_STAKEOUT had no text id, mbf_Listen would still get default 3, not 2.
            for (var i = 0; i < buttonBarFunctions.Count; i++)
            {
                var buttonBarFunction = buttonBarFunctions[i];
                var key = GetKey(buttonBarFunction);
                if (string.IsNullOrEmpty(key)) continue;
                // Text comes from the derived class. An empty or null id keeps the button out of
                // the result and so out of any later save.
                var textId = GetStringId(buttonBarFunction);
                if (string.IsNullOrEmpty(textId)) continue;
                // Goes through the public GetImageId, so each load can also reset SatCount as a
                // side effect.
                var image = GetImageId(buttonBarFunction);
                if (string.IsNullOrEmpty(image)) continue;
                // The position may be -1 when the function is stored nowhere and its default slot
                // is taken. SaveConfigurableButtons never writes such a model.
                var newPos = CalculateNewPosition(i, buttonBarFunction, key);
                result.Add(new ButtonConfigurationModel
                {
                    MButtonBarFunction = buttonBarFunction,
                    Key = key,
                    Text = textId,
                    Image = image,
                    Postition = newPos
                });
            }

            // Never null once a function list exists. It is empty when every function was skipped.
            return result;
        }

        /// <inheritdoc />
        public void SaveConfigurableButtons(M_buttonbarfunc? parentButtonBarFunction, List<ButtonConfigurationModel> buttonConfigurationModels)
        {
            // The key comes from the bar's first function: "H_but" for the main bar, "C_but" for
            // the collect bar. The parent must be null or mbf_SurveyNewPoint, because any other
            // value gives a null list, and FirstOrDefault throws ArgumentNullException on a null
            // source.
            var key = GetKey(GetButtonBarFunctions(parentButtonBarFunction).FirstOrDefault());
            // Every slot from 0 to maxMainButtons - 1 is written, so the stored layout is fully
            // replaced. Models with position -1, or a position at or above the maximum, are simply
            // left out.
            for (var i = 0; i < Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.maxMainButtons; i++)
            {
                // If two models share a position, the first one in the list wins and the other is
                // not stored.
                var item = buttonConfigurationModels.FirstOrDefault(x => x.Postition == i);
                var value = 0;
                // Empty slots are stored as 0. For example, models at 0 (GNSS) and 2 (M_SNAP) give
                // C_but0 = (int)GNSS, C_but1 = 0, C_but2 = (int)M_SNAP, and 0 in every later slot.
                if (item != null) value = (int)item.MButtonBarFunction;
                config.UpdateEntry(key + i, value);
            }
        }

        /// <summary>
        /// Gets the button bar functions.
        /// </summary>
        /// <param name="parentButtonBarFunction">The parent button bar function.</param>
        /// <returns></returns>
        private List<M_buttonbarfunc> GetButtonBarFunctions(M_buttonbarfunc? parentButtonBarFunction = null)
        {
            // A new filtered list is built on each call, so callers may modify it without touching
            // the fixed arrays.
            if (!parentButtonBarFunction.HasValue)
                return _mainButtonBarFunctions.Where(x => x != M_buttonbarfunc.mbf_Undefined).ToList();
            // mbf_SurveyNewPoint is the only parent with a sub-bar. Every other value falls
            // through to the null return.
            switch (parentButtonBarFunction)
            {
                case M_buttonbarfunc.mbf_SurveyNewPoint:
                    return _collectButtonBarFunctions.Where(x => x != M_buttonbarfunc.mbf_Undefined).ToList();
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Calculates the new position.
        /// </summary>
        /// <param name="currentPosition">The current position.</param>
        /// <param name="buttonBarFunction">The button bar function.</param>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        private int CalculateNewPosition(int currentPosition, M_buttonbarfunc buttonBarFunction, string key)
        {
            // All slots are searched first, so a function the user moved is found wherever it was
            // saved. For example, if M_SNAP (default 1 under "C_but") is stored in C_but5, this
            // returns 5.
            for (var i = 0; i < Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.maxMainButtons; i++)
            {
                //if it already has a (new) assigned position
                var entryName = key + i;
                var currentValue = 0;
                // FindEntry reports whether the entry exists and fills currentValue through ref.
                // An entry holding 0 also counts as found.
                var entryFound = config.FindEntry(entryName, ref currentValue);
                if (entryFound)
                {
                    // The stored int is cast back to the enum. Only an exact match claims the
                    // slot.
                    if ((M_buttonbarfunc)currentValue == buttonBarFunction)
                    {
                        return i;
                    }
                }
            }

            // The function is stored nowhere. If its default slot already has an entry, that slot
            // belongs to another function or was saved empty, so -1 marks the function as
            // unplaced. After any save every slot exists, so this is the usual result for
            // functions the user removed.
            int tmpValue = 0;
            if (config.FindEntry(key + currentPosition, ref tmpValue)) return -1;

            // The default slot has no entry at all, for example before the first save, so the
            // function keeps its list index.
            return currentPosition;
        }

        /// <summary>
        /// A null key makes LoadConfigurableButtons skip the function. The mbf_Undefined padding in
        /// the main array means mbf_Undefined itself yields "H_but".
        /// </summary>
        private string GetKey(M_buttonbarfunc buttonBarFunction)
        {
            // Main is checked before collect. GNSS appears only in the collect list,
            // so it maps to "C_but". A function in both lists would get "H_but".
            if (_mainButtonBarFunctions.Contains(buttonBarFunction)) return "H_but";
            if (_collectButtonBarFunctions.Contains(buttonBarFunction)) return "C_but";
            return null;
        }

        /// <inheritdoc />
        public string GetImageId(M_buttonbarfunc buttonBarFunction)
        {
            // mode is null when there is no GNSS unit or it reports no mode, and the GNSS image
            // then falls back to "M_GPSOFF".
            var mode = _solvarix.GNSSUnit?.Mode;
            // SatCount is reset from -2 to 0 only while a collection mode is available. The write
            // happens on every image lookup that meets this condition, not only for the GNSS
            // button.
            if (mode.HasValue && _solvarix.SatCount == -2)
            {
                _solvarix.SatCount = 0;
            }
            // SurveyCollectionMode is read fresh on each call, so the collect button's image
            // follows the current mode.
            return GetImageId(buttonBarFunction, mode, Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.SurveyCollectionMode);
        }

        /// <summary>
        /// Pure lookup with no side effects. The live values are passed in by the public overload,
        /// and unknown functions give null.
        /// </summary>
        private string GetImageId(M_buttonbarfunc buttonBarFunction,
            CollectionMode? mode, MainButtonMode surveyCollectionMode)
        {
            // mbf_Undefined and any function without a case give null. LoadConfigurableButtons
            // treats null as "do not show this button".
            switch (buttonBarFunction)
            {
                case M_buttonbarfunc.mbf_Undefined:
                    return null;
                case M_buttonbarfunc.GNSS:
                    // Without a collection mode the GNSS button shows its off image, whatever else
                    // is set.
                    if (!mode.HasValue) return "M_GPSOFF";
                    switch (mode.Value)
                    {
                        case CollectionMode.Avg:
                            return "GNP_CM_AVG";
                        case CollectionMode.Dist:
                            return "GNP_CM_DIST";
                        case CollectionMode.Time:
                            return "GNP_CM_TIME";
                        case CollectionMode.Tilt:
                            return "GNP_CM_TILT";
                        case CollectionMode.TiltCompensate:
                            return "GNP_CM_TILTCOMP";
                        // Any CollectionMode not listed above, including values added later, shows
                        // the single-measurement image.
                        default:
                            return "GNP_CM_SINGLE";
                    }
                case M_buttonbarfunc.mbf_TotalStation:
                    return "M_TS";
                case M_buttonbarfunc.mbf_TotalStationConnect:
                    return "M_TSCON";
                // Several functions share one image id in this switch. The image only tells which
                // picture to draw, not which function runs.
                case M_buttonbarfunc.mbf_TankMapCreation:
                case M_buttonbarfunc.mbf_TankCalibration:
                    return "M_CALNODE";
                case M_buttonbarfunc.mbf_TankGridView:
                    return "R_HVD";
                case M_buttonbarfunc.m_Tablet_Point_Record:
                    return "M_TS_PR_SAVE";
                case M_buttonbarfunc.m_Monitor_Link_Meas:
                    return "M_TS_LK_MEAS";
                case M_buttonbarfunc.m_Tablet_Story_Meas:
                    return "M_TS_PR_SAVE";
                case M_buttonbarfunc.m_Monitor_Dist_Meas:
                    return "M_TS_DR_MEAS";
                case M_buttonbarfunc.m_Tablet_Point_Meas:
                    return "M_TS_PR_MEAS";
                case M_buttonbarfunc.m_Monitor_Dist_Wait:
                    return "M_TS_DR_WAIT";
                case M_buttonbarfunc.m_Tablet_Point_Wait:
                    return "M_TS_PR_WAIT";
                case M_buttonbarfunc.m_Monitor_Link_Wait:
                    return "M_TS_LK_WAIT";
                case M_buttonbarfunc.m_Ext_Hidden_Pt2:
                    return "M_TS_HIDDENPOINT2";
                case M_buttonbarfunc.m_Ext_Hidden_Pt3:
                    return "M_TS_HIDDENPOINT3";
                case M_buttonbarfunc.M_EDIT_REPLACE:
                    return "E_REPLACE";
                case M_buttonbarfunc.M_MOVE_NODE:
                    return "E_MOVENODE";
                case M_buttonbarfunc.M_SPLIT_ATNODE:
                    return "E_SPLATNODE";
                case M_buttonbarfunc.M_BaseConfiguration:
                    return "M_BASE";
                case M_buttonbarfunc.SR_TOGGLE:
                    return "M_TOGGLE";
                case M_buttonbarfunc.m_Edit_ToggleGray:
                    return "M_TOGGLEGREY";
                case M_buttonbarfunc.M_SNAP:
                case M_buttonbarfunc.mbf_BssSnap:
                case M_buttonbarfunc.mbf_MeasureSnap:
                    return "M_SNAP";
                case M_buttonbarfunc.m_Locate_GPSBlock:
                case M_buttonbarfunc.m_Locate_GPS:
                    return "M_GPSX";
                case M_buttonbarfunc.m_Locate_ModeNormal:
                    return "M_NORMAL";
                case M_buttonbarfunc.mbf_Undraw:
                    return "M_DELETE_BLUE";
                case M_buttonbarfunc.M_EXTENDHZ:
                    return "M_EXTENDH";
                case M_buttonbarfunc.m_Locate_ModeV:
                    return "M_EXTENDS";
                case M_buttonbarfunc.m_Locate_ModeWalk:
                    return "M_WALK";
                case M_buttonbarfunc.M_FREE:
                    return "M_FREE";
                case M_buttonbarfunc.mbf_Northack:
                    return "M_NorthArrow";
                case M_buttonbarfunc.m_PolOffset:
                    return "M_POLAR";
                case M_buttonbarfunc.m_PolOffset_Snap:
                    return "M_POLAR_SNAPFIRE";
                case M_buttonbarfunc.m_PolOffset_GPS:
                    return "M_POLAR_GPSFIRE";
                case M_buttonbarfunc.m_PolOffset_LastPt:
                    return "M_POLAR_LASTFIRE";
                case M_buttonbarfunc.M_BILAT:
                    return "M_BILAT";
                case M_buttonbarfunc.M_BILAT_SNAP:
                    return "M_BILAT_SNAPFIRE";
                case M_buttonbarfunc.M_BILAT_GPS:
                    return "M_BILAT_GPSFIRE";
                case M_buttonbarfunc.m_BiLat_LastPt:
                    return "M_BILAT_LASTFIRE";
                case M_buttonbarfunc.M_ENTERDATA:
                    return "M_ENTERDATA";
                case M_buttonbarfunc.M_CHAINOFF:
                    return "M_CHAIN";
                case M_buttonbarfunc.M_CONSTRUCTION:
                    return "M_CONSTR";
                case M_buttonbarfunc.mbf_FreeHandLine:
                    return "M_FREEHAND";
                case M_buttonbarfunc.mbf_Monitor:
                    return "M_WORKSPACE";
                case M_buttonbarfunc.m_Advanced_Setup:
                    return "M_SETUP";
                case M_buttonbarfunc.mbf_GNSSController:
                    return "M_Control";
                case M_buttonbarfunc.mbf_SurveyNewPoint:
                    // Photo mode swaps in the photo variant of the collect image. Every other
                    // MainButtonMode uses the plain one.
                    return surveyCollectionMode == MainButtonMode.Photo ? "M_COLLECTP" : "M_COLLECT";
                case M_buttonbarfunc.mbf_SurveyNewPointNumbered:
                    return "M_COLLECT123";
                case M_buttonbarfunc.S_STAKEOUT:
                    return "M_STAKEOUT";
                case M_buttonbarfunc.mbf_Listen:
                case M_buttonbarfunc.mbf_Connect:
                    return "GNP_CONNECT";
                case M_buttonbarfunc.mbf_EditPoint:
                    return "M_EDIT";
                case M_buttonbarfunc.mbf_QueryFeatures:
                case M_buttonbarfunc.mbf_HeightQuery:
                    return "M_QUERYID";
                case M_buttonbarfunc.mbf_OpenSettingsView:
                case M_buttonbarfunc.mbf_PositioningSettings:
                    return "M_SETTINGS";
                case M_buttonbarfunc.mbf_GPKGExport:
                    return "M_EXPORT";
                case M_buttonbarfunc.mbf_OpenFileExplorer:
                    return "M_MAPS";
                case M_buttonbarfunc.mbf_positioningDebugCockpitBtn:
                    return "T_EYE";
                case M_buttonbarfunc.mbf_acadShareBtn:
                    return "S_ACADSHARE_IDLE";
                case M_buttonbarfunc.mbf_acadSharePreparingUpload:
                    return "AC_SHARE_SAVING";
                case M_buttonbarfunc.mbf_acadSharePreparingForExport:
                    return "AC_SHARE_EXPORTING";
                // Each error state reuses the upload image of the same percentage, and the quota
                // error reuses the 0 image. An upload button and an error button at one level
                // therefore look the same.
                case M_buttonbarfunc.mbf_acadShareUpload0Btn:
                    return "AC_SHARE_UPLOAD_0";
                case M_buttonbarfunc.mbf_acadShareError0Btn:
                    return "AC_SHARE_UPLOAD_0";
                case M_buttonbarfunc.mbf_acadShareUpload20Btn:
                    return "AC_SHARE_UPLOAD_20";
                case M_buttonbarfunc.mbf_acadShareError20Btn:
                    return "AC_SHARE_UPLOAD_20";
                case M_buttonbarfunc.mbf_acadShareUpload40Btn:
                    return "AC_SHARE_UPLOAD_40";
                case M_buttonbarfunc.mbf_acadShareError40Btn:
                    return "AC_SHARE_UPLOAD_40";
                case M_buttonbarfunc.mbf_acadShareUpload60Btn:
                    return "AC_SHARE_UPLOAD_60";
                case M_buttonbarfunc.mbf_acadShareError60Btn:
                    return "AC_SHARE_UPLOAD_60";
                case M_buttonbarfunc.mbf_acadShareUpload80Btn:
                    return "AC_SHARE_UPLOAD_80";
                case M_buttonbarfunc.mbf_acadShareError80Btn:
                    return "AC_SHARE_UPLOAD_80";
                case M_buttonbarfunc.mbf_acadShareUpload100Btn:
                    return "AC_SHARE_UPLOAD_100";
                case M_buttonbarfunc.mbf_acadShareError100Btn:
                    return "AC_SHARE_UPLOAD_100";
                case M_buttonbarfunc.mbf_acadShareErrorQuotaBtn:
                    return "AC_SHARE_UPLOAD_0";
                case M_buttonbarfunc.mbf_GNSSControllerCalculator:
                case M_buttonbarfunc.mbf_HeightCalculator:
                    return "M_CALC";
                case M_buttonbarfunc.mbf_More:
                    return "M_MORE";
                case M_buttonbarfunc.mbf_Back:
                    return "M_BACK";
                case M_buttonbarfunc.mbf_StakeOutLines:
                    return "STAKEOUT_LINE_NODEOFFSET";
                // Every first-node selector across tools maps to "SP_NODE1", and the next group
                // maps to "SP_NODE2".
                case M_buttonbarfunc.m_Polygon_Node:
                case M_buttonbarfunc.m_BiLat_Node1:
                case M_buttonbarfunc.mbf_CorridorOffsetNode1:
                case M_buttonbarfunc.m_PolOffset_Node:
                case M_buttonbarfunc.mbf_StakeOutLinesNode1:
                case M_buttonbarfunc.mbf_PositioningNode1:
                case M_buttonbarfunc.mbf_HeightNode1:
                case M_buttonbarfunc.mbf_MeasureNode1:
                    return "SP_NODE1";
                case M_buttonbarfunc.m_Polygon_MidPt:
                case M_buttonbarfunc.m_BiLat_Node2:
                case M_buttonbarfunc.mbf_CorridorOffsetNode2:
                case M_buttonbarfunc.mbf_StakeOutLinesNode2:
                case M_buttonbarfunc.mbf_PositioningNode2:
                case M_buttonbarfunc.mbf_HeightNode2:
                case M_buttonbarfunc.mbf_MeasureNode2:
                    return "SP_NODE2";
                case M_buttonbarfunc.m_Polygon_LinePt:
                    return "SP_NODE3";
                case M_buttonbarfunc.m_Combine_Erase:
                    return "CN_ERASE";
                case M_buttonbarfunc.m_Store_OK:
                    return "M_OK";
                case M_buttonbarfunc.mbf_TransformAreaShowAll:
                    return "TA_MOVE";
                case M_buttonbarfunc.mbf_TransformAreaShowResize:
                    return "TA_RESIZE";
                case M_buttonbarfunc.mbf_TransformAreaShowRotate:
                    return "TA_ROTATE";
                case M_buttonbarfunc.mbf_TransformAreaShowEdit:
                    return "TA_EDIT";
                case M_buttonbarfunc.mbf_StakeOutAreaWorkCenterMove:
                    return "SA_MOVE";
                case M_buttonbarfunc.mbf_StakeOutAreaWorkCenterHeight:
                    return "SA_HEIGHT";
                case M_buttonbarfunc.mbf_StakeOutAreaWorkCenterWidth:
                    return "SA_WIDTH";
                case M_buttonbarfunc.mbf_StakeOutAreaWorkCenterResize:
                    return "SA_RESIZE";
                case M_buttonbarfunc.mbf_StakeOutAreaWorkCenterRotate:
                    return "SA_ROTATE";
                case M_buttonbarfunc.mbf_EdgeOffsetPolarHorz:
                    return "PO_HORZ";
                case M_buttonbarfunc.mbf_EdgeOffsetPolarVert:
                case M_buttonbarfunc.mbf_HeightVertical:
                    return "PO_VERT";
                case M_buttonbarfunc.mbf_EdgeOffsetAreaGridSettings:
                    return "EX_DIST";
                case M_buttonbarfunc.m_PolOffset_Dist:
                    return "PO_DIST";
                case M_buttonbarfunc.m_BiLat_Dist1:
                    return "BI_DIST1";
                case M_buttonbarfunc.m_BiLat_Dist2:
                    return "BI_DIST2";
                case M_buttonbarfunc.mbf_CorridorOffset:
                case M_buttonbarfunc.mbf_StakeOutCorridorOffset:
                    return "CO_OFFSET";
                case M_buttonbarfunc.mbf_StakoutLinesOffsetChain:
                    return "SO_CHAIN";
                case M_buttonbarfunc.mbf_CorridorOffsetChain:
                case M_buttonbarfunc.mbf_StakeOutCorridorOffsetChain:
                    return "CO_CHAIN";
                case M_buttonbarfunc.mbf_StakoutLinesOffsetReport:
                    return "SO_OFFSET";
                case M_buttonbarfunc.mbf_DatumEllipsoidEnlarge:
                case M_buttonbarfunc.mbf_BssEnlarge:
                    return "DE_ENL";
                case M_buttonbarfunc.mbf_DatumEllipsoidDMS:
                    return "DE_DMS";
                case M_buttonbarfunc.mbf_DatumEllipsoidDecimal:
                    return "DE_DECIMAL";
                case M_buttonbarfunc.mbf_LocalToWGS84:
                    return "DE_TO_WGS84";
                case M_buttonbarfunc.mbf_WGS84ToLocal:
                    return "DE_TO_LOCAL";
                case M_buttonbarfunc.mbf_WGS84ToLocalDMS:
                    return "DE_LOCAL_DMS";
                case M_buttonbarfunc.mbf_WGS84ToLocalDecimal:
                    return "DE_LOCAL_DECIMAL";
                case M_buttonbarfunc.CN_PARALLEL:
                    return "CN_PARALLEL";
                case M_buttonbarfunc.m_Coordinates_Parallel_Offset:
                case M_buttonbarfunc.mbf_StakeOutLinesParallelOffset:
                case M_buttonbarfunc.mbf_TransformAreaParallelOffset:
                    return "CN_PARALLELOFFSET";
                case M_buttonbarfunc.m_Coordinates_Parallel_Thro:
                case M_buttonbarfunc.mbf_StakeOutLinesParallelThro:
                    return "CN_PARALLELTHRO";
                case M_buttonbarfunc.CN_PARPERP:
                    return "CN_PARALLELPERP";
                case M_buttonbarfunc.m_Coordinates_Perp_Offset:
                    return "CN_PARALLELPERPOFF";
                case M_buttonbarfunc.m_Coordinates_Perp_Thro:
                    return "CN_PARALLELPERPTHRO";
                case M_buttonbarfunc.m_Coordinates_Perp_Mid:
                    return "CN_PARALLELPERPMID";
                case M_buttonbarfunc.CN_ANGLED:
                    return "CN_ANGLED";
                case M_buttonbarfunc.m_Coordinates_Ang_Offset:
                case M_buttonbarfunc.mbf_StakeOutLinesAngledOffset:
                    return "CN_ANGLEDOFFSET";
                case M_buttonbarfunc.m_Coordinates_Ang_Angle:
                case M_buttonbarfunc.mbf_StakeOutLinesAngledAngle:
                    return "CN_ANGLEDANGLE";
                case M_buttonbarfunc.m_Coordinates_Ang_Thro:
                    return "CN_ANGLEDTHROUGH";
                case M_buttonbarfunc.m_Coordinates_Ang_Mid:
                    return "CN_ANGLEDMIDDLE";
                case M_buttonbarfunc.CN_BEARING:
                    return "CN_BEARING";
                case M_buttonbarfunc.mbf_CoordsBearingsAngle:
                    return "CN_BEARINGANGLE";
                case M_buttonbarfunc.m_Coordinates_Area_New:
                    return "SA_LABELAREA";
                case M_buttonbarfunc.m_Coordinates_LineLabel:
                    return "SA_LABELLINE";
                case M_buttonbarfunc.m_Coordinates_Area_Split:
                    return "SA_SPLITAREA";
                case M_buttonbarfunc.CN_CIRCLE:
                    return "CN_CIRCLE1";
                case M_buttonbarfunc.m_Code_Circle1_Polar:
                    return "CN_CIRCLE1";
                case M_buttonbarfunc.m_Coordinates_Circle2_Polar:
                    return "CN_CIRCLE2";
                case M_buttonbarfunc.m_Coordinates_Circle3_Polar:
                    return "CN_CIRCLE3";
                case M_buttonbarfunc.mbf_CoordsCircleRadiusEntry:
                    return "CN_CIRCLERAD";
                // Confirm buttons from many tools share "M_OK". mbf_Ok5 and several later cases
                // return it separately.
                case M_buttonbarfunc.mbf_Done:
                case M_buttonbarfunc.mbf_Ok4:
                case M_buttonbarfunc.mbf_TransformAreaOk:
                case M_buttonbarfunc.m_BiLat_Ok:
                case M_buttonbarfunc.mbf_CorridorOffsetOk:
                case M_buttonbarfunc.m_PolOffset_Ok:
                case M_buttonbarfunc.mbf_DatumEllipsoidOk:
                case M_buttonbarfunc.mbf_BssOk:
                case M_buttonbarfunc.m_TankGridView_Ok:
                case M_buttonbarfunc.mbf_RevolveOk:
                case M_buttonbarfunc.mbf_BackgroundGpxExportOk:
                case M_buttonbarfunc.mbf_StakeOutAreaWorkCenterOk:
                case M_buttonbarfunc.mbf_MeasureOk:
                case M_buttonbarfunc.mbf_TransformAreaEditOk:
                case M_buttonbarfunc.m_Edit_Ok:
                case M_buttonbarfunc.mbf_OpenGridAreasOk:
                    return "M_OK";
                case M_buttonbarfunc.mbf_Ok5:
                    return "M_OK";
                // Exit and cancel buttons from many tools share "M_Cancel". Some later cancel
                // cases return "M_CANCEL" instead, so the two ids differ in case.
                case M_buttonbarfunc.CN_EXIT:
                case M_buttonbarfunc.mbf_Cancel3:
                case M_buttonbarfunc.mbf_Cancel4:
                case M_buttonbarfunc.mbf_Cancel5:
                case M_buttonbarfunc.m_BiLat_Cancel:
                case M_buttonbarfunc.mbf_CorridorOffsetCancel:
                case M_buttonbarfunc.m_PolOffset_Cancel:
                case M_buttonbarfunc.mbf_DatumEllipsoidCancel:
                case M_buttonbarfunc.mbf_BssCancel:
                case M_buttonbarfunc.mbf_DataLoggerCancel:
                case M_buttonbarfunc.m_TankGridView_Cancel:
                case M_buttonbarfunc.mbf_RevolveCancel:
                case M_buttonbarfunc.m_Coordinates_Area_Cancel:
                case M_buttonbarfunc.mbf_HeightCancel:
                case M_buttonbarfunc.mbf_BackgroundGpxExportCancel:
                case M_buttonbarfunc.mbf_MeasureCancel:
                case M_buttonbarfunc.mbf_OpenGridAreasCancel:
                    return "M_Cancel";
                case M_buttonbarfunc.mbf_BssCMR:
                    return "BSS_CMR";
                case M_buttonbarfunc.mbf_BssCMRp:
                    return "BSS_CMRP";
                case M_buttonbarfunc.mbf_BssRTCM:
                    return "BSS_RTCM";
                case M_buttonbarfunc.mbf_BssLeica:
                    return "BSS_LEICA";
                case M_buttonbarfunc.mbf_StakeOutLinesOffsetLeft:
                    return "SO_LEFT";
                case M_buttonbarfunc.mbf_StakeOutLinesOffsetRight:
                    return "SO_RIGHT";
                case M_buttonbarfunc.mbf_StakeOutLinesOffsetIn:
                    return "SO_IN";
                case M_buttonbarfunc.mbf_StakeOutLinesOffsetOut:
                    return "SO_OUT";
                case M_buttonbarfunc.mbf_StakeOutLinesOffsetNorth:
                    return "SO_NORTH";
                case M_buttonbarfunc.mbf_StakeOutLinesOffsetSouth:
                    return "SO_SOUTH";
                case M_buttonbarfunc.mbf_StakeOutLinesOffsetEast:
                    return "SO_EAST";
                case M_buttonbarfunc.mbf_StakeOutLinesOffsetWest:
                    return "SO_WEST";
                case M_buttonbarfunc.mbf_StakeOutLinesOffsetUp:
                    return "SO_UP";
                case M_buttonbarfunc.mbf_StakeOutLinesOffsetDown:
                    return "SO_DOWN";
                case M_buttonbarfunc.mbf_StakeOutLinesOffsetX:
                    return "SO_X";
                case M_buttonbarfunc.mbf_StakeOutLinesOffsetDist:
                    return "SO_DIST";
                case M_buttonbarfunc.mbf_StakeOutLinesOffsetAz:
                    return "SO_AZ";
                case M_buttonbarfunc.mbf_StakeOutLinesOffsetNode:
                case M_buttonbarfunc.mbf_StakeOutPointsNode:
                    return "SO_NODE";
                case M_buttonbarfunc.mbf_StakeOutLinesOffsetSOF:
                case M_buttonbarfunc.mbf_NavigateToSOF:
                    return "SO_SOF";
                case M_buttonbarfunc.mbf_FreeHandLine2:
                case M_buttonbarfunc.mbf_StakeOutPointsFreeHandLine:
                    return "FB3_LINE";
                case M_buttonbarfunc.mbf_NavigateTo:
                    return "NAVIGATE_LINE";
                case M_buttonbarfunc.mbf_FreeHandLine3:
                case M_buttonbarfunc.mbf_TransformAreaFreeHand:
                    return "FB3_POLY";
                case M_buttonbarfunc.mbf_StakeOutConnectPointOnVerticalMonitor:
                case M_buttonbarfunc.mbf_StakeOutPointsConnectPointOnVerticalMonitor:
                    return "SC_POINTVER";
                case M_buttonbarfunc.mbf_StakeOutOffsetAreaDesignSelection:
                case M_buttonbarfunc.mbf_StakeOutPointsDesignSelection:
                    return "SO_DTM";
                // This function gets the confirm image rather than an image of its own.
                case M_buttonbarfunc.mbf_StakeOutOffsetAreaDrone:
                    return "M_OK";
                case M_buttonbarfunc.mbf_DataLoggerNode:
                    return "DL_NODE";
                case M_buttonbarfunc.mbf_DataLoggerRNode:
                    return "DL_RNODE";
                case M_buttonbarfunc.mbf_DataLoggerFNode:
                    return "DL_FNODE";
                case M_buttonbarfunc.mbf_DataLoggerGfx:
                    return "DL_GFX";
                case M_buttonbarfunc.mbf_DataLoggerRGfx:
                    return "DL_RGFX";
                case M_buttonbarfunc.mbf_DataLoggerFGfx:
                    return "DL_FGFX";
                case M_buttonbarfunc.mbf_DataLoggerGis:
                    return "DL_GIS";
                case M_buttonbarfunc.m_TankGridView_Hv:
                    return "R_HV";
                case M_buttonbarfunc.m_TankGridView_Hvd:
                    return "R_HVD";
                case M_buttonbarfunc.m_TankGridView_Bad:
                    return "R_BAD";
                case M_buttonbarfunc.m_TankGridView_Good:
                    return "R_GOOD";
                case M_buttonbarfunc.m_TankGridView_Unused:
                    return "R_UNCALC";
                case M_buttonbarfunc.m_TankGridView_Snap:
                    return "R_SNAP";
                case M_buttonbarfunc.mbf_StakeOutAntennaStartPoint:
                    return "TV_START";
                case M_buttonbarfunc.mbf_StakeOutAntennaEndPoint:
                    return "TV_END";
                case M_buttonbarfunc.mbf_RevolveSettings:
                    return "M_SETTINGS";
                case M_buttonbarfunc.mbf_TankGridBadWC:
                    return "R_BAD";
                case M_buttonbarfunc.mbf_TankGridOkWC:
                    return "R_GOOD";
                // The reset-style functions in this area share "R_UNCALC" with
                // m_TankGridView_Unused.
                case M_buttonbarfunc.mbf_TankGridResetWC:
                    return "R_UNCALC";
                case M_buttonbarfunc.mbf_BackgroundGpxExportStatus:
                    return "STS_L";
                case M_buttonbarfunc.mbf_BackgroundGpxExportReset:
                    return "R_UNCALC";
                case M_buttonbarfunc.mbf_MapSnap:
                    return "M_SNAP";
                case M_buttonbarfunc.mbf_MapEditLong:
                    return "ID_EDIT";
                case M_buttonbarfunc.mbf_MapInfoLong:
                    return "M_INFO";
                case M_buttonbarfunc.mbf_MapCancel:
                    return "M_CANCEL";
                case M_buttonbarfunc.mbf_StakeOutLinesOffsetSOFWithoutSend:
                    return "SO_SOF";
                case M_buttonbarfunc.mbf_WalkStickSlopedDist:
                    return "WK_ADD_DIST";
                case M_buttonbarfunc.mbf_MapPick:
                    return "ID_PICK";
                case M_buttonbarfunc.mbf_MapEdit:
                    return "ID_EDIT";
                case M_buttonbarfunc.mbf_MapInfo:
                    return "M_INFO";
                case M_buttonbarfunc.mbf_MapOk:
                    return "M_OK";
                case M_buttonbarfunc.mbf_Node1:
                    return "SP_NODE1";
                case M_buttonbarfunc.mbf_Node2:
                    return "SP_NODE2";
                case M_buttonbarfunc.mbf_Node3:
                    return "SP_NODE3";
                // Both functions show the blank image.
                case M_buttonbarfunc.mbf_Manual:
                case M_buttonbarfunc.mbf_Blank:
                    return "M_BLANK";
                case M_buttonbarfunc.mbf_TankGridInfo:
                    return "M_INFO";
                case M_buttonbarfunc.mbf_TankGridOK:
                    return "M_OK";
                case M_buttonbarfunc.mbf_TankGridSnap:
                    return "M_SNAP";
                case M_buttonbarfunc.mbf_SetDepthOffset:
                    return "ID_DISTNODE";
                case M_buttonbarfunc.mbf_SetDepthOffsetSoft:
                    return "ID_DISTGFX";
                case M_buttonbarfunc.mbf_SetDepthOffsetAngled:
                    return "ID_ANG1";
                case M_buttonbarfunc.mbf_SetDepthOffsetOk:
                    return "M_OK";
                case M_buttonbarfunc.mbf_PolylineAreaStart:
                    return "PLO_START";
                case M_buttonbarfunc.mbf_PolylineAreaContinue:
                    return "PLO_CONT";
                case M_buttonbarfunc.mbf_PolylineAreaEnd:
                    return "PLO_END";
                case M_buttonbarfunc.mbf_PolylineAreaHorizontal:
                    return "PLO_HORZ";
                case M_buttonbarfunc.mbf_PolylineAreaVertical:
                    return "PLO_VERT";
                case M_buttonbarfunc.mbf_PolylineAreaOk:
                    return "M_OK";
                case M_buttonbarfunc.mbf_PolylineAreaCancel:
                    return "M_CANCEL";
                case M_buttonbarfunc.mbf_WorkCenterSlopedDist:
                    return "WK_ADD_DIST";
                case M_buttonbarfunc.mbf_WorkCenterSave:
                    return "WK_END";
                case M_buttonbarfunc.mbf_WorkCenterClose:
                    return "WK_CLOSE";
                case M_buttonbarfunc.mbf_WorkCenterCancel:
                    return "M_CANCEL";
                case M_buttonbarfunc.mbf_OpenGridAreasSoil:
                    return "GSEL_PREV";
                case M_buttonbarfunc.mbf_OpenGridAreasPlants:
                    return "GSEL_NEXT";
                // Functions without a case, such as the coordinates and stake-out members not
                // listed above, get null and are left out of any loaded layout.
                default:
                    return null;
            }
        }
    }
}
