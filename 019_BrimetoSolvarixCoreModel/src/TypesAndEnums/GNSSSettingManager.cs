/*
 * Stores GNSS calibration and survey system selections behind IGNSSSettingManager as plain get/set
 * properties over fields declared at the end of the class. Defaults select a preset and a system,
 * zone, datum and geoid as comma-separated text, and both calibration session counters start at
 * -1. Nothing here parses the selection strings, checks them against each other, or keeps the
 * "last" values in step with the current ones.
 */
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Core.Model.Interfaces;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class GNSSSettingManager : IGNSSSettingManager
    {
        public bool gpscalibdiags
        {
            get
            {
                return gpsCalibDiags;
            }
            set
            {
                gpsCalibDiags = value;
            }
        }

        public string gpspresetselected
        {
            get
            {
                return gpsPresetSelected;
            }
            set
            {
                gpsPresetSelected = value;
            }
        }

        public string defaultpreset
        {
            get
            {
                return defaultPreset;
            }
            set
            {
                defaultPreset = value;
            }
        }

        /// <summary>
        /// Starts at -1 through gpsCalibSession; the setter accepts any value.
        /// </summary>
        public int gpscalibsession
        {
            get
            {
                return gpsCalibSession;
            }
            set
            {
                gpsCalibSession = value;
            }
        }

        /// <summary>
        /// Stored apart from gpscalibsession, so setting one does not update the other.
        /// </summary>
        public int lastgpscalibsession
        {
            get
            {
                return lastGpsCalibSession;
            }
            set
            {
                lastGpsCalibSession = value;
            }
        }

        public gpscalibrec current_gpscalibrec
        {
            get
            {
                return currentGpsCalibRec;
            }
            set
            {
                currentGpsCalibRec = value;
            }
        }

        public string Survey_SystemSelected
        {
            get
            {
                return surveySystemSelected;
            }
            set
            {
                surveySystemSelected = value;
            }
        }

        public string Survey_ZoneSelected
        {
            get
            {
                return surveyZoneSelected;
            }
            set
            {
                surveyZoneSelected = value;
            }
        }

        public string Survey_DatumSelected
        {
            get
            {
                return surveyDatumSelected;
            }
            set
            {
                surveyDatumSelected = value;
            }
        }

        public string Survey_GeoidSelected
        {
            get
            {
                return surveyGeoidSelected;
            }
            set
            {
                surveyGeoidSelected = value;
            }
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, so changes a caller makes to its elements
        /// change the stored value; it is null until set.
        /// </summary>
        public byte[] Survey_SystemCSIB
        {
            get
            {
                return surveySystemCsib;
            }
            set
            {
                surveySystemCsib = value;
            }
        }

        /// <summary>
        /// Starts empty and is not updated when Survey_SystemSelected changes.
        /// </summary>
        public string LastSurvey_SystemSelected
        {
            get
            {
                return lastSurveySystemSelected;
            }
            set
            {
                lastSurveySystemSelected = value;
            }
        }

        /// <summary>
        /// Starts true and is only stored here.
        /// </summary>
        public bool saveLastUsedCRSSystem
        {
            get
            {
                return saveLastUsedCrsSystem;
            }
            set
            {
                saveLastUsedCrsSystem = value;
            }
        }

        private bool gpsCalibDiags;
        /// <summary>
        /// Has no initializer, so it holds the default of its type until current_gpscalibrec is
        /// set.
        /// </summary>
        private gpscalibrec currentGpsCalibRec;
        private byte[] surveySystemCsib;
        /// <summary>
        /// gpsPresetSelected and defaultPreset start with the same text but are separate fields, so
        /// changing one leaves the other.
        /// </summary>
        private string gpsPresetSelected = "Germany UTM 32-8";
        private string defaultPreset = "Germany UTM 32-8";
        private int gpsCalibSession = -1;
        private int lastGpsCalibSession = -1;
        /// <summary>
        /// Each survey selection default is comma-separated text whose leading field is a number,
        /// and each is stored verbatim.
        /// </summary>
        private string surveySystemSelected = "2959,Germany/UTM";
        private string surveyZoneSelected = "1366,UTM Zone 32";
        private string surveyDatumSelected = "4871,1,1,ETRS89-DREF91(R16)";
        private string surveyGeoidSelected = "972,EGM96 (Global)";
        private string lastSurveySystemSelected = string.Empty;
        private bool saveLastUsedCrsSystem = true;
    }
}
