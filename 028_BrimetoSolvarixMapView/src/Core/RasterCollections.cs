/*
 * Combines the extents of every raster collection into one bounding box by adding each
 * collection's two corner points; collections that report no limits are skipped.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.MapView.Core
{
    public class RasterCollections : List<RasterCollection>
    {
        public bool getrasterlimits(ref PlaneCoordinateBoundingBox rasterarea)
        {
            rasterarea = new PlaneCoordinateBoundingBox();
            foreach (RasterCollection rc in this)
            {
                PlaneCoordinateBoundingBox box = new PlaneCoordinateBoundingBox();
                if (rc.getrasterlimits(ref box))
                {
                    rasterarea.Add(box.MinEasting, box.MinNorthing);
                    rasterarea.Add(box.MaxEasting, box.MaxNorthing);
                }
            }
            // Returns true even when no collection contributed, leaving the box as freshly
            // constructed.
            return true;
        }
    }
}
