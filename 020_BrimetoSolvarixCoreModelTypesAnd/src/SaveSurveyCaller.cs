namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum SaveSurveyCaller
    {
        /// <summary>
        /// No explicit values, so MapPublisher is 0 and ExitAnyway is 6.
        /// </summary>
        MapPublisher,
        LeaveAfterThumbnail,
        Repair,
        Calibration,
        Template,
        AutoCreate,
        ExitAnyway,
        projectexchange,
        background,
        closeproject,
        LoadSurvey,
        // Read by the engine (015) under these names, which stood under no name here.
        Calibrate = 11,
    }
}
