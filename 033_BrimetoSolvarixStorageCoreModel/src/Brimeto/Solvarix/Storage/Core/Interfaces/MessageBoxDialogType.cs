namespace Brimeto.Solvarix.Storage.Core.Interfaces
{
    /// <summary>
    /// MessageBoxDialogType. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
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
    }
}
