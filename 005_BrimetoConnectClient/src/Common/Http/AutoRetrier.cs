using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Diagnostics;

namespace Brimeto.Connect.Client.Common.Http
{
    /// <summary>
    /// Runs an operation and repeats it, up to MaxErrorRetry more times, while it fails with a
    /// retryable service error or a transport error, waiting with exponential backoff
    /// (BaseDelay * 2^attempt, at most MaxDelay milliseconds) between tries.
    /// </summary>
    internal static class AutoRetrier
    {
        public static async Task<T> ExecuteAsync<T>(Func<Task<T>> operation, IRetryConfig config, CancellationToken cancellationToken)
        {
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    return await operation().ConfigureAwait(false);
                }
                catch (Exception e) when (attempt < config.MaxErrorRetry && IsRetryable(e, cancellationToken))
                {
                    var delay = (int)Math.Min((long)config.MaxDelay, (long)config.BaseDelay << Math.Min(attempt, 30));
                    Logging.Logger.Log(LogLevel.Warning, () => $"Retry {attempt + 1} of {config.MaxErrorRetry} in {delay} ms after error: {e.Message}");
                    await Task.Delay(Math.Max(0, delay), cancellationToken).ConfigureAwait(false);
                }
            }
        }

        private static bool IsRetryable(Exception e, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return false;
            }

            var serviceError = e as InvalidServiceOperationException;
            if (serviceError != null)
            {
                return serviceError.Retryable != null;
            }

            return e is HttpRequestException;
        }
    }
}
