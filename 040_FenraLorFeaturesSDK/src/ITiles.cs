using System.Collections.Generic;
using System.Threading.Tasks;
using FenraLor.Features.API;

namespace FenraLor.Features.SDK
{
    /// <summary>
    /// A service that provides access to feature filtering based on map zoom tiles.
    /// </summary>
    public interface ITiles
    {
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
        Task<FeatureCollectionResponse> GetAsync(string projectId, int zoom, int x, int y, Clause[] clauses, bool? cluster = null);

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
        Task<FeatureCollectionResponse> GetAsync(string projectId, int zoom, int x, int y, string filter, bool? cluster = null);

        /// <summary>
        /// Given a bounding coordinate get a zoom that is guaranteed to fit the height of y pixels.
        /// </summary>
        /// <param name="geoBounds">The top left and bottom right coordinates.</param>
        /// <param name="ySize">The height in pixels of your map.</param>
        /// <returns>A guaranteed zoom to display the area.</returns>
        int GetZoomedOutZoom(GeoBounds geoBounds, int ySize);

        /// <summary>
        /// Given a bounding coordinate and a zoom, get all tile X, tile Y combinations.
        /// </summary>
        /// <param name="geoBounds">The top left and bottom right coordinates.</param>
        /// <param name="zoom">A zoom.</param>
        /// <returns>A set of tile pairs to download.</returns>
        ICollection<KeyValuePair<int, int>> GetTileCoordinates(GeoBounds geoBounds, int zoom);
    }
}
