/*
 * Maps a tile coordinate to the MapCache file number and the Index within that file where its
 * bytes are stored.
 */
using System;

namespace Brimeto.Solvarix.MapCache.Model
{
    public class Lookup
    {
        public int Zoom { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public int DataBaseIndex { get; set; }

        public long Index { get; set; }
    }
}
