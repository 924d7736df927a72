namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum RouteSelectMode
    {
        /// <summary>
        /// none is 0 and is the default.
        /// </summary>
        none = 0,
        replace = 1,
        // Read by the engine (015) under these names, which stood under no name here.
        SwapRouteSection = 2,
    }
}
