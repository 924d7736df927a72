/*
 * Layer-level tiling settings for a provider; integers start at -1 and lists start empty, never
 * null.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.MapView.Droid.Core.Map
{
    public class LayerData
    {
        public bool spherical_mercator;
        public int zoomOffset = -1;
        public List<double> maxExtent = new List<double>();
        public int numZoomLevels = -1;
        public List<string> urls = new List<string>();
    
    }
}
