namespace Brimeto.Solvarix.Storage.Core.Helper
{
    using Brimeto.Solvarix.Storage.Core.Types;

    public partial class GISstatusHelper
    {
        /// <summary>
        /// Convert the int status string stored in the GisStatus field to its mode. A string that
        /// is no number throws, as the callers expect.
        /// </summary>
        /// <param name="statusString">int status as string</param>
        /// <returns>the status mode</returns>
        public static GisStatusModes GetStatus(string statusString)
        {
            return (GisStatusModes)int.Parse(statusString);
        }
    }
}
