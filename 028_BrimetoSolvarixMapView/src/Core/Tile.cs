/*
 * Pairs a tile descriptor with its image, load state and an age counter; disposing a tile disposes
 * its image when one is set.
 */
using System;

namespace Brimeto.Solvarix.MapView.Core
{
    public class Tile : IDisposable
    {
        public Descriptor Descriptor;

        public TileState State;
        public PureImage Image;
        public int Age;

        public enum TileState 
        { 
            Scheduled = 0, 
            Present = 1, 
            LowResolution = 2,
            Disposed = 3,
        }

        public Tile(Descriptor desc, PureImage image, TileState state)
        {
            this.Descriptor = desc;
            this.Image = image;
            this.State = state;
        }

        public void Dispose()
        {
            // The image may be null, so it is checked before disposal; State is not changed here.
            if (Image != null)
                Image.Dispose();
        }

        public override string ToString()
        {
            return State.ToString() + ", " + Descriptor.ToString();
        }
    }
}
