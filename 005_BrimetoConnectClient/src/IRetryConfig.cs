namespace Brimeto.Connect.Client
{
    /// <summary>
    /// Defines the retry configuration for an API request.
    /// </summary>
    public interface IRetryConfig
    {
        /// <summary>
        /// Gets the base value (in milliseconds) used to calculate the exponential backoff
        /// </summary>
        int BaseDelay { get; }

        /// <summary>
        /// Gets the maximum amount (in milliseconds) of delay used in between retries.
        /// </summary>
        int MaxDelay { get; }

        /// <summary>
        /// Gets the amount of maximum retries an API request can be retried.
        /// </summary>
        int MaxErrorRetry { get; }
    }
}
