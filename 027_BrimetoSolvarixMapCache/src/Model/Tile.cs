/*
 * One stored tile: the raw file bytes, keyed by Index within one MapCache file.
 */
using System;

namespace Brimeto.Solvarix.MapCache.Model
{
    public class Tile
    {
        public long Index { get; set; }

        public byte[]? Data { get; set; }
    }
}
