// Stand-in for the director (callback) classes of Brimeto.CsdManagementWrapper that the app overrides.
using System;

namespace Brimeto.CsdManagementWrapper
{
    /// <summary>
    /// Asked by the library whether a geodata file may be used; a file the callback refuses counts as missing.
    /// </summary>
    public class CppFileListCallback
    {
        public virtual bool FileListCallback(string arg0, UInt16 arg1, csmGeodataFileType arg2)
        {
            return true;
        }
    }

    /// <summary>
    /// Callback through which the native library can take geodata file contents from the app; the stand-in reads
    /// geodata files from the geodata folder and does not call it.
    /// </summary>
    public class CppEmbeddedDataCallback
    {
        public virtual CSMEmbeddedDataContainer EmbeddedDataCallback(string arg0, uint arg1, csmGeodataFileType arg2)
        {
            return new CSMEmbeddedDataContainer();
        }
    }
}
