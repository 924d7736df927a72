using System.Collections.Generic;

using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Kolor = System.Drawing.Color;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    /// <summary>
    /// Every list here is get-only, so callers fill the existing instances rather than replacing
    /// them.
    /// </summary>
    public interface IFocus
    {
        FOCUS FocusType { get; set; }
        List<coord> FocusElements { get; }
        List<string> FocusTexts { get; }
        List<Kolor> FocusColorMap { get; }
        List<int> SublistMap { get; }
        List<bool> LineType { get; }
        /// <summary>
        /// Exposes the highlight state and the focus radius as a float, while CircRad is a double.
        /// </summary>
        bool HightLightMode { get; }
        float FocusRad { get; }
        /// <summary>
        /// Used by mapwindow when creating a circle mboject to weed through searched points
        /// </summary>
        double CircRad { get; set; }

    }
}
