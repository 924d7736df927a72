/*
 * Reads and writes named string settings, with a separate Save step.
 */
namespace Brimeto.Connect.Client.Common
{
    internal interface IApplicationStorage
    {
        bool TryReadSetting(string name, out string value);
        void WriteSetting(string name, string value);
        void Save();
    }
}
