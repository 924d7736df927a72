using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IGNSSSettingManager
    {
        bool gpscalibdiags { get; set; } //true => special diags during calib
        /// <summary>
        /// Holds a copy of the complete selected preset, not a reference to it.
        /// </summary>
        string gpspresetselected { get; set; } //copy of complete preset (Globals.IGNSS_driver.gpspresetselected:= Globals.Surveycadsettings.getSelectedPreset();)
        string defaultpreset { get; set; } // used when Default button pressed

        int gpscalibsession { get; set; }
        int lastgpscalibsession { get; set; }
        gpscalibrec current_gpscalibrec { get; set; }  // used for transfer of data. Single object

        #region CRSsettings
        string Survey_SystemSelected { get; set; }
        string Survey_ZoneSelected { get; set; }
        string Survey_DatumSelected { get; set; }
        string Survey_GeoidSelected { get; set; }
        /// <summary>
        /// CSIB = Current system in Binary.
        /// Stores the projection and cs information.
        /// </summary>
        byte[] Survey_SystemCSIB { get; set; }
        /// <summary>
        /// Stores the last surveycs used before changing to a new cs.
        /// </summary>
        string LastSurvey_SystemSelected { get; set; }
        /// <summary>
        /// Allows [Solvarix] to remember the [SurveyCS] or [GN-Core] last projection used when changing between CS's
        /// ie: comeback to to the last cs used before "returning/showprojection" of the previously selected cs.
        /// </summary>
        bool saveLastUsedCRSSystem { get; set; }
        #endregion
    }
}
