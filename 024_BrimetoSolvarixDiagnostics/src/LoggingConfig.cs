/*
 * Holds the per-area logging switches for diagnostics, plus a session start timestamp that is
 * captured lazily. Each flag defaults to on except TS and memory logging. The Diagnostics property
 * switches the other areas on or off together, always clears TS and memory, and reads back only
 * the common flag. The start time is fixed at its first read, so every later read returns the same
 * string.
 */
using System;
using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Solvarix.Diagnostics
{
    /// <summary>
    /// class to keep track of diagnostics related configuration
    /// </summary>
    public class LoggingConfig : ILoggingConfig
    {

        /// <summary>
        /// Stays null until StartTime is first read, then holds the cached value.
        /// </summary>
        private string _StartTime;

        /// <summary>
        /// Defaults: every area starts on except TS and memory logging.
        /// </summary>
        private bool _CommonLogging = true;
        private bool _GNSSLogging = true;
        private bool _TSLogging = false;
        private bool _MapLogging = true;
        private bool _LaunchpadLogging = true;
        private bool _RTKLogging = true;
        private bool _MemoryLogging = false;

      
        public LoggingConfig()
        {

        }
  
        /// <summary>
        /// start time in the local time zone
        /// </summary>
        public string StartTime
        {
            get
            {
                // Because of the caching, the timestamp is the time of the first read, not of
                // construction.
                if (_StartTime == null)
                {
                    try
                    {
                        // Uses hyphens instead of colons in the time part, so a local time of
                        // 14:05:09 becomes T14-05-09 and the string has no colons.
                        _StartTime = DateTime.UtcNow.ToLocalTime().ToString("yyyy'-'MM'-'dd'T'HH'-'mm'-'ss");
                    }
                    catch {
                        // If formatting fails, a fixed placeholder is cached instead, so this
                        // getter does not throw.
                        _StartTime = "2021-00-00T00-00-00";
                    }
                }
                return _StartTime;
            }
        }

/// <summary>
/// The default diagnostics email To address
/// </summary>
        public string DefaultToAddress
        {
            get
            {
                // A constant value with no setter.
                return "support@example.com";
            }
        }


        public bool CommonLogging
        {
            get
            {
                return _CommonLogging;
            }
            set
            {
                _CommonLogging = value;
            }
        }

        public bool GNSSLogging
        {
            get
            {
                return _GNSSLogging;
            }
            set
            {
                _GNSSLogging = value;
            }
        }
        public bool TSLogging
        {
            get
            {
                return _TSLogging;
            }
            set
            {
                _TSLogging = value;
            }
        }

        public bool MapLogging
        {
            get
            {
                return _MapLogging;
            }
            set
            {
                _MapLogging = value;
            }
        }


        public bool LaunchpadLogging
        {
            get
            {
                return _LaunchpadLogging;
            }
            set
            {
                _LaunchpadLogging = value;
            }
        }

        public bool RTKLogging
        {
            get
            {
                return _RTKLogging;
            }
            set
            {
                _RTKLogging = value;
            }
        }


        public bool MemoryLogging
        {
            get
            {
                return _MemoryLogging;
            }
            set
            {
                _MemoryLogging = value;
            }
        }

        /// <summary>
        /// set all logging to false or true; TS and memory logging are always switched off
        /// </summary>
        public bool Diagnostics
        {
            get
            {
                // Reports only CommonLogging, so it can read true even after other flags were
                // cleared individually.
                return CommonLogging;
            }
            set
            {
                CommonLogging = value;
                GNSSLogging = value;
                // TS and memory are forced off whether value is true or false, so setting
                // Diagnostics to true never enables them; set them individually afterwards.
                TSLogging = false;
                MemoryLogging = false;
                MapLogging = value;
                RTKLogging = value;
                LaunchpadLogging = value;
            }
        }


    }
}
