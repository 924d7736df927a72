/*
 * Plain data holder for one map provider's settings: a north/south/east/west bounding box, tiling
 * and zoom values, attribution text, tile URL templates and a nested LayerData. It has no logic,
 * so every field is public and filled in by whatever code populates it.
 */
using System.Collections.Generic;

using Brimeto.Solvarix.Core.Model.TypesAndEnums;


namespace Brimeto.Solvarix.MapView.Droid.Core.Map
{
    public class BrimetoMapProviderData
    {
        public double north;
        public double south;
        public double east;
        public double west;
        public bool spherical_mercator;
        public string image_format = string.Empty;
        /// <summary>
        /// Integer settings start at -1 and strings start empty until assigned, so readers can spot
        /// values never set.
        /// </summary>
        public int image_size = -1;
        public int display_size = -1;
        public string content_type = string.Empty;
        public int num_zooms = -1;
        public int start_zoom = -1;
        public int end_zoom = -1;
        public int zoom_offset = -1;
        public string wrap_dateline = string.Empty;
        public string token = string.Empty;
        public string name = string.Empty;
        public string attribution = string.Empty;
        public string attribution_text = string.Empty;
        public string epsg = string.Empty;
        public string usage_url = string.Empty;
        public string protocol = string.Empty;
        public List<string> tile_url_templates = new List<string>();

        /// <summary>
        /// A single template is kept alongside the list above, together with its expiry string.
        /// </summary>
        public string tile_url_template = string.Empty;
        public string url_template_expires_at = string.Empty;

        public LayerData layer = new LayerData();
    }
}
