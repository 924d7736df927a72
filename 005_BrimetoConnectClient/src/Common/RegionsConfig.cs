using System;
using System.Collections.Generic;

namespace Brimeto.Connect.Client.Common
{
    /// <summary>
    /// Service addresses per project location, as the regions service lists them.
    /// </summary>
    public static class RegionsConfig
    {
        public static IEnumerable<RegionDefinition> Regions { get; set; }
    }

    public class RegionDefinition
    {
        public string Location { get; set; }

        public Uri PSetApi { get; set; }

        public Uri ObjectSyncApi { get; set; }
    }
}
