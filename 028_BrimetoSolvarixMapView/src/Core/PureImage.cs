/*
 * Base for disposable images carrying a byte stream, a parent flag, and a tile position with zoom.
 */
using System;
using System.IO;

namespace Brimeto.Solvarix.MapView.Core
{
    public abstract class PureImage : IDisposable
    {
        public MemoryStream Data;

        internal bool IsParent;

        internal long Ix, Iy, Zoom;
        public abstract void Dispose();
    }
}
