namespace Brimeto.Solvarix.Storage.Core.Interfaces
{
    /// <summary>
    /// The dialog a message box request opens. Members are the names the code reads; where it reads one
    /// under several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum MessageBoxDialogType
    {
        ShowCalibrationResultsDialog = 0,
        GNSSCalibrationSettingsDialog = 1,
        Distance = 2,
        Distance2 = 3,
        Distance3 = 4,
        Angle = 5,
        Text = 6,
        TextWithHint = 7,
        LatLonvalue = 8,
        MeasurementMode = 9,
    }
}
