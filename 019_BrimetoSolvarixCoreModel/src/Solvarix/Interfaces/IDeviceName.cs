using System.Collections.Generic;

namespace Brimeto.Solvarix.Interfaces
{
    /// <summary>
    /// What the device reports about itself.
    /// </summary>
    public interface IDeviceName
    {
        string Manufacturer { get; }

        int SdkVersion { get; }

        IList<string> SupportedAbis { get; }

        string CpuAbi { get; }

        bool DetectOpenGLES30();
    }
}
