/*
 * Event data naming a redraw mode. The field defaults to RedrawAll, but the only constructor
 * always overwrites it.
 */
using System;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model
{
    public class RedrawMapEventArgs : EventArgs
    {
        public RedrawMapMode redrawMode = RedrawMapMode.RedrawAll;

        public RedrawMapEventArgs(RedrawMapMode redrawMode)
        {
            this.redrawMode = redrawMode;
        }
    }
}
