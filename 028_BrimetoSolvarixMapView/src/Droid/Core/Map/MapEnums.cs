namespace Brimeto.Solvarix.MapView.Droid.Core.Map
{
    /// <summary>
    /// Projection of a map background source; Unknown is the fallback when it cannot be classified.
    /// </summary>
    public enum projectionType
    {
        Mercator = 0,
        PlaneSquare = 1,
        Unknown = 2,
    }

    public enum providerType
    {
        Unknown = 0,
        Tile = 1,
        GetMap = 2,
        None = 3,
        cache = 4,
        cache_weblayer = 5,
        // Read by the app (010) under these names, which stood under no name here.
        web = 12,
    }
}
