using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Utils.Interfaces
{
    /// <summary>
    /// Import contract: the data object is passed by ref, so the implementation may replace the
    /// caller's reference.
    /// </summary>
    public interface ISolvarixFileManager
    {
        /// <summary>
        /// Used for opnening surveydot files from other applications that cannot be read
        /// </summary>
        /// <param name="path"></param>
        /// <param name="unvData"></param>
        void DeserializeDataForUNV(string path, ref UNVPDTData unvData);
    }
}
