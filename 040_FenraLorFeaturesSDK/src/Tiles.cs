using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BrimetoCloud.Authentication;
using FenraLor.Features.API;

namespace FenraLor.Features.SDK
{
    internal class Tiles : ITiles
    {
        private readonly RESTHttpClient apiClient;

        /// <summary>
        /// Create a client configured to use the specified base URI for all requests.
        /// </summary>
        /// <param name="tokenProvider">A token provider for bearer authentication.</param>
        /// <param name="uriProvider">The base URI for all calls made from this instance of the Client.</param>
        public Tiles(ITokenProvider tokenProvider, IBaseUriProvider uriProvider)
        {
            // The base URI is read once here, so later changes to the provider do not affect this
            // instance.
            this.apiClient = new RESTHttpClient(tokenProvider, uriProvider.BaseUri);
        }

        /// <summary>
        /// Create a client configured to use the specified base URI for all requests.
        /// </summary>
        /// <param name="apiClient">The API client used for direct REST calls</param>
        public Tiles(RESTHttpClient apiClient)
        {
            this.apiClient = apiClient;
        }

        /// <summary>
        /// Gets features in a particular tile for a project.
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="zoom">The map zoom level.</param>
        /// <param name="x">The X coordinate of the tile.</param>
        /// <param name="y">The Y coordinate of the tile.</param>
        /// <param name="clauses">Clauses to further filter features that match the zoom, x, and y parameters.</param>
        /// <param name="cluster">Create clusters of Features.</param>
        /// <returns>A FeaturesResponse.</returns>
        public async Task<FeatureCollectionResponse> GetAsync(string projectId, int zoom, int x, int y, Clause[] clauses, bool? cluster)
        {
            var args = new List<string>();
            if (clauses != null)
            {
                // The clauses are sent as JSON with the client's settings and are URL-encoded,
                // like the string filter overload.
                args.Add("filter=" + WebUtility.UrlEncode(JsonConvert.SerializeObject(clauses, apiClient.SerializerSettings)));
            }

            if (cluster != null)
            {
                // A non-null value sends cluster=true or cluster=false. Only null leaves
                // clustering out.
                args.Add("cluster=" + (cluster.Value ? "true" : "false"));
            }

            // No arguments gives an empty query string rather than a bare "?".
            string queryParams = args.Count > 0 ? "?" + string.Join("&", args) : string.Empty;

            // The query string follows a trailing slash, for example
            // "projects/p/tiles/3/4/2/?cluster=true". The relative URI is resolved against BaseUri
            // by the client provider.
            var response = await apiClient.GetItem<FeatureCollection>(new Uri(string.Format("projects/{0}/tiles/{1}/{2}/{3}/{4}", projectId, zoom, x, y, queryParams), UriKind.Relative));
            return new FeatureCollectionResponse { FeatureCollection = response.Item1, HttpStatusCode = response.Item2 };
        }

        /// <summary>
        /// Gets features in a particular tile for a project.
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="zoom">The map zoom level.</param>
        /// <param name="x">The X coordinate of the tile.</param>
        /// <param name="y">The Y coordinate of the tile.</param>
        /// <param name="filter">A filter expression that may contain logical operators like AND, OR, comparison operators like > or =, and other functions allowed in a filter.</param>
        /// <param name="cluster">Create clusters of Features.</param>
        /// <returns>A FeaturesResponse.</returns>
        public async Task<FeatureCollectionResponse> GetAsync(string projectId, int zoom, int x, int y, string filter, bool? cluster)
        {
            var args = new List<string>();
            // Both null and empty filters are skipped, so no empty "filter=" argument is ever
            // sent.
            if (!string.IsNullOrEmpty(filter))
            {
                // A text filter is URL-encoded because it can contain spaces and operators such as
                // > or =.
                args.Add("filter=" + WebUtility.UrlEncode(filter));
            }

            if (cluster != null)
            {
                args.Add("cluster=" + (cluster.Value ? "true" : "false"));
            }

            string queryParams = args.Count > 0 ? "?" + string.Join("&", args) : string.Empty;

            var response = await apiClient.GetItem<FeatureCollection>(new Uri(string.Format("projects/{0}/tiles/{1}/{2}/{3}/{4}", projectId, zoom, x, y, queryParams), UriKind.Relative));
            return new FeatureCollectionResponse { FeatureCollection = response.Item1, HttpStatusCode = response.Item2 };
        }

        /// <summary>
        /// Given a bounding coordinate get a zoom that is guaranteed to fit the height of y pixels.
        /// </summary>
        /// <param name="geoBounds">The top left and bottom right coordinates.</param>
        /// <param name="ySize">The height in pixels of your map.</param>
        /// <returns>A guaranteed zoom to display the area.</returns>
        /// <remarks>Inspired by this forum post: https://stackoverflow.com/questions/664421/how-to-best-determine-correct-zoom-level-when-showing-a-group-of-lat-long-points </remarks>
        public int GetZoomedOutZoom(GeoBounds geoBounds, int ySize)
        {
            // Dubious logic here. This calculation assumes that there are 111KM in one degree of latitude and 111KM in one degree of longitude.
            var deltaLat = geoBounds.TopLeft.Lat - geoBounds.BottomRight.Lat;
            // This takes 111000 units per degree of latitude divided by the pixel height. For
            // example, 1 degree over 1000 pixels gives 111 per pixel. A zero ySize divides by
            // zero.
            var kmPerPixel = deltaLat * 111000 / ySize;

            // Math.Log is the base 2 log here. Continuing the example: 156367 * cos(1°) ≈ 156343,
            // and 156343 / 111 ≈ 1408.5. log2(1408.5) ≈ 10.46, which rounds up to zoom 11.
            var zoom = (int)Math.Ceiling(Math.Log((156367 * Math.Cos(deltaLat * (Math.PI / 180))) / kmPerPixel, 2));
            // The result is never below 1, even for very tall areas or a negative log.
            zoom = zoom <= 1 ? 1 : zoom;
            return zoom;
        }

        /// <summary>
        /// Given a bounding coordinate and a zoom, get all tile X, tile Y combinations.
        /// </summary>
        /// <param name="geoBounds">The top left and bottom right coordinates.</param>
        /// <param name="zoom">A zoom.</param>
        /// <returns>A set of tile pairs to download.</returns>
        public ICollection<KeyValuePair<int, int>> GetTileCoordinates(GeoBounds geoBounds, int zoom)
        {
            const double PiBy180 = Math.PI / 180.0;

            // Longitude maps linearly onto 2^zoom columns. For example, at zoom 2, longitude 0
            // gives x = 4 * 180 / 360 = 2.
            var xTopLeft = Math.Pow(2.0, zoom) * (geoBounds.TopLeft.Lon + 180.0) / 360.0;
            // This is the spherical Mercator row formula. Latitude 0 gives 2^zoom / 2, and y grows
            // southward, so the top-left corner yields the smaller y.
            var yTopLeft = Math.Pow(2.0, zoom) * (
                               1d - Math.Log(
                                   Math.Tan(geoBounds.TopLeft.Lat * PiBy180) + 1.0 /
                                   Math.Cos(geoBounds.TopLeft.Lat * PiBy180)) / Math.PI) / 2d;

            var xRightBottom = Math.Pow(2.0, zoom) * (geoBounds.BottomRight.Lon + 180.0) / 360.0;
            var yRightBottom = Math.Pow(2.0, zoom) * (
                                   1d - Math.Log(
                                       Math.Tan(geoBounds.BottomRight.Lat * PiBy180) + 1.0 /
                                       Math.Cos(geoBounds.BottomRight.Lat * PiBy180)) / Math.PI) / 2d;

            // The minimum tiles are floored and the maximum tiles are ceilinged. The range
            // therefore covers every tile the bounds touch, plus one extra column or row when an
            // edge does not fall exactly on a tile boundary.
            var xMinTile = (int)Math.Floor(xTopLeft);
            var yMinTile = (int)Math.Floor(yTopLeft);

            var xMaxTile = (int)Math.Ceiling(xRightBottom);
            var yMaxTile = (int)Math.Ceiling(yRightBottom);

            // Each pair is a tile x and a tile y, and the loops visit every x from min to max paired
            // with every y from min to max.
            ICollection<KeyValuePair<int, int>> n = new List<KeyValuePair<int, int>>();
            for (int x = xMinTile; x <= xMaxTile; x++)
            {
                for (int y = yMinTile; y <= yMaxTile; y++)
                {
                    n.Add(new KeyValuePair<int, int>(x, y));
                }
            }

            return n;
        }
    }
}
