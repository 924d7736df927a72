/*
 * Holds one page of map items. BrimetoMapData carries the page with its paging counts, each
 * MapURLItemData in its items list describes one map source, and each item nests a LayerData.
 * Every member is a public get/set property with no logic, so a serializer that maps by property
 * name can fill these classes, and the snake_case names are the keys that mapping would match.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
	public class BrimetoMapData
	{
		public List<MapURLItemData> items { get; set; }
		public int current_page { get; set; }
		public int per_page { get; set; }
		public int total_entries { get; set; }
		public int total_pages { get; set; }
	}

	public class MapURLItemData
	{
		public string image_format { get; set; }
		public int image_size { get; set; }
		public int display_size { get; set; }
		public string content_type { get; set; }
		public int num_zooms { get; set; }
		public int start_zoom { get; set; }
		public int end_zoom { get; set; }
		public int zoom_offset { get; set; }
		public double north { get; set; }
		public double south { get; set; }
		public double east { get; set; }
		public double west { get; set; }
		public string wrap_dateline { get; set; }
		public bool spherical_mercator { get; set; }
		public string token { get; set; }
		public string name { get; set; }
		public string attribution { get; set; }
		public string attribution_text { get; set; }
		public string epsg { get; set; }
		public string usage_url { get; set; }
		public string protocol { get; set; }
		/// <summary>
		/// Both a template array and a single template are kept, and nothing here keeps them
		/// consistent, so each is set and read on its own.
		/// </summary>
		public string[] tile_url_templates { get; set; }
		public string tile_url_template { get; set; }
		public string url_template_expires_at { get; set; }
		public LayerData layer { get; set; }
	}

	public class LayerData
	{
		public bool spherical_mercator { get; set; }
		public int zoomOffset { get; set; }
		/// <summary>
		/// No length is enforced on maxExtent; a reader must check the count before indexing into
		/// it.
		/// </summary>
		public double[] maxExtent { get; set; }
		public int numZoomLevels { get; set; }
		public string[] urls { get; set; }
	}
}//end of namespace
