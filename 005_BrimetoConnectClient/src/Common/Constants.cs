using System;
using System.Threading;

namespace Brimeto.Connect.Client.Common
{
    internal static class Constants
    {
        /// <summary>
        /// Passed to CancelAfter to stop a pending cancellation timer.
        /// </summary>
        public static readonly TimeSpan Infinite = Timeout.InfiniteTimeSpan;
    }
}
