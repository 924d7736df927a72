/*
 * Contract for a modal toolbox view: its name, category, type and nullable navigation offset and
 * distance. It has calls to close it, handle back navigation with or without a finish action,
 * recalculate, redraw focus graphics, rebuild buttons and log a GNSS point.
 */
using System;

using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Nodes;


namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IMBmodal
    {
        string Name { get; }
        toolboxcategory Category { get; }
        toolboxtypes Toolboxtype { get; }
        double? CurrentNavigationOffset { get; }
        double? CurrentNavigationDistance { get; }

        void PrepareForExternalForcedClose();
        void Close(bool restoremain);
        void CleanPrematureSearchExit();
        bool HandleBack(Action finishedAction);
        bool HandleBack();
        bool Recalculate();
        void RedrawFocusGraphics();
        void ReCreateButtons();
        void VerifyAndLogPoint(gpsnode gnssNode, bool averaged);
    }
}
