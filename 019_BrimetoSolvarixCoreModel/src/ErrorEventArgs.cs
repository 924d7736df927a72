/*
 * Carries a LoadingError to event handlers, optionally with the PDN version number that was read.
 */
using System;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model
{
    public class ErrorEventArgs : EventArgs
    {
        public LoadingError Error { get; private set; }
        /// <summary>
        /// Stays 0 when the single-argument constructor is used.
        /// </summary>
        public int ReadPDNVersion { get; private set; }

        public ErrorEventArgs(LoadingError error)
        {
            Error = error;
        }

        public ErrorEventArgs(LoadingError error, int readPDNVersion)
        {
            Error = error;
            ReadPDNVersion = readPDNVersion;
        }
    }
}
