/*
 * Holds application-wide settings and runtime state, mostly as public fields with built-in
 * defaults. A few properties derive or adjust values: SurveyCollectionMode follows featureCollect,
 * lastfilename rewrites a .pdn extension to .pdt when set, and showPtLevel hides point levels when
 * PtLevelDecimals is negative and asks iSolvarix to redraw the map on a change. The three static
 * path strings are shared by all instances and are set to empty by the static constructor before
 * first use.
 */
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Core.Cloud.Model;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Brimeto.Solvarix.Core.Model.Interfaces;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class ApplicationManager
    {
        public bool FeatureCollect
        {
            get { return featureCollect; }
            set { featureCollect = value; }
        }

        /// <summary>
        /// Backs FeatureCollect and drives SurveyCollectionMode; the default true gives
        /// FeatureMode.
        /// </summary>
        private bool featureCollect = true;

        public int MB_Visible = 4;

        public int maxMainButtons = 12;

        public bool crsOnStartup = true;

        public bool wizardOnStartup = true;

        public bool catalyst = true;

        public bool trotter = true;

        public bool viewchanged = true;

        public string defaultPW = "DEFAULT_PASSWORD";

        public bool useNewTemplateZipFormat = true;

        public MainButtonMode mainButtonMode;

        private string lastFileName = string.Empty;

        public string startlastusedname = string.Empty;

        public bool BrimetoPrecisionSDK_Licensed = true;

        public string TPSDKVersion = string.Empty;

        public string TGLVersion = string.Empty;

        public AccessTokenBrideRo BrideroAccessToken;

        public GeoIP GeoIP;

        public AccessTokenBrideRoMapAPI BrideroMapAPIAccessToken;

        public List<MapURLItemData> BrimetoMapData;

        /// <summary>
        /// Read-only and computed on each read, so it changes only through FeatureCollect: true
        /// gives FeatureMode, false gives SurveyMode.
        /// </summary>
        public MainButtonMode SurveyCollectionMode
        {
            get
            {
                if (featureCollect)
                {
                    return MainButtonMode.FeatureMode;
                }
                return MainButtonMode.SurveyMode;
            }
        }

        public int pnformat = 220;

        public string defaultPointNumber = "1";

        public bool pointnumberactive = true;

        public int PtLevelDecimals = 1;

        /// <summary>
        /// Backing value for showPtLevel; the setter compares against this stored value, not
        /// against what the getter reports.
        /// </summary>
        private bool showPointLevel = true;

        public bool suppresszeros = true;

        public bool useSounds = true;

        public bool shownodes = true;

        public int quickdraw_level = 15;

        public double mapScrollThreshold = 1.5;

        public bool keepDisplayOn = true;

        public string lastfilename
        {
            get
            {
                return lastFileName;
            }
            set
            {
                lastFileName = value;
                // The extension check ignores case through ToLower, so "job.PDN" is stored as
                // "job.pdt"; an empty string skips the check, and other extensions are stored
                // unchanged.
                if (lastFileName != string.Empty && System.IO.Path.GetExtension(lastFileName).ToLower() == ".pdn")
                {
                    lastFileName = System.IO.Path.ChangeExtension(lastFileName, ".pdt");
                }
            }
        }

        public bool showPtLevel
        {
            get
            {
                // A negative PtLevelDecimals, such as -1, hides point levels whatever
                // showPointLevel holds; the stored value is kept, so setting decimals back to 0 or
                // above shows them again.
                if (PtLevelDecimals < 0)
                {
                    return false;
                }
                return showPointLevel;
            }
            set
            {
                bool oldValue = showPointLevel;
                showPointLevel = value;
                // Redraws only on a real change and only when iSolvarix is set, so setting the same
                // value, or setting it before iSolvarix is assigned, draws nothing.
                if (oldValue != showPointLevel && iSolvarix != null)
                {
                    iSolvarix.RedrawMap(RedrawMapMode.NO_REFRESH_NODES);
                }
            }
        }

        public bool suppress_graphics;

        public bool useScrollThreshold;
        public bool allowExitWithoutSave;

        /// <summary>
        /// Used by the showPtLevel setter to request a redraw; it stays null until it is assigned.
        /// </summary>
        public ISolvarix iSolvarix;

        public SolvarixTestConfig TestConfig = new SolvarixTestConfig();

        public int AgeThresholdMinutes = 2;

        public bool testSettings;

        public bool timeBomb;

        public bool feat0clicked;

        public bool modified;

        public bool allowConfigInTemplate = true;

        public bool AllowFeatureStakeout;

        public bool EulaKeyChanged;

        public bool Mode2D;

        /// <summary>
        /// Static, so one value is shared by every instance.
        /// </summary>
        public static string mosaicLeafname;

        public static string backgroundmapdir;

        public static string backgroundDmapdir;
        public bool GISallow = true;

        public bool FastValidate;

        public bool GISenabled;

        public bool gps_mapscroll_collectmode = true;

        public bool createnode_focus = true;

        public bool nodesinglefocus = true;

        public rangefindermode polarmode;

        public rangefindermode bilaterationmode;

        public rangefindermode chainoffsetmode;

        public double searchradiusMeter;

        public bool DTMautoupdate;

        /// <summary>
        /// Runs once before the first instance or static access and sets the three shared path
        /// strings to empty, so they start as empty strings rather than null.
        /// </summary>
        static ApplicationManager()
        {
            mosaicLeafname = string.Empty;
            backgroundDmapdir = string.Empty;
            backgroundmapdir = string.Empty;
        }
    }
}
