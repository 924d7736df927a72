/*
 * Kinds of code record, such as feature edits, node adds, undo and redo, capture, and GIS targets,
 * numbered in declaration order from None at 0.
 */
namespace Brimeto.Solvarix.Core.Model
{
    public enum escoderecordtype
    {
        None,
        PresetGIS,
        AddFeature,
        RemoveFeature,
        RemoveAllFeatures,
        ReplaceFeature,
        AddNode,
        Undo,
        Redo,
        Complete,
        SetCurrent,
        MODIFY,
        EndDefintion,
        HORIZONTALONLY,
        Capture,
        CaptureLast,
        Stop,
        FEATUREBUTTONICON,
        GIS_OffMain_Target,
        GIS_RadMain_Observation,
    }
}
