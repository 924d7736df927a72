namespace FenraLor.Features.SDK
{
    /// <summary>
    /// An interface for the Features API that allows for testing and mocking of all services.
    /// </summary>
    public interface IClient
    {
        /// <summary>
        /// Access to project related services.
        /// </summary>
        IProjects Projects { get; }

        /// <summary>
        /// Access to aggregation related services.
        /// </summary>
        IAggregations Aggregations { get; }

        /// <summary>
        /// Access to feature related services.
        /// </summary>
        IFeatures Features { get; }

        /// <summary>
        /// Access to tile related services.
        /// </summary>
        ITiles Tiles { get; }
    }
}
