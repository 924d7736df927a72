/*
 * Dialog kinds in two runs: keypads count up from KeypadDistance at 1000 to KeypadAngle at 1007,
 * and the others from BacksideConfirm at 2000 to GNSSMeasurementModeDialog at 2004. Inserting a
 * member inside a run shifts every later member of that run.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum ShowDialogTypes
    {
        //keypad dialog enums
        KeypadDistance = 1000,
        KeypadLatLon,
        KeypadText1,
        AskForText,
        KeypadTextAndHint,
        KeypadDistanceDismissFirst,
        KeypadDistanceDismissFirstPlus,
        KeypadAngle,

        //other
        BacksideConfirm = 2000,
        GNSSObservationDialog,
        GNSSCalibrationResultsDialog,
        GNSSCalibrationSettingsDialog,
        GNSSMeasurementModeDialog
    }
}
