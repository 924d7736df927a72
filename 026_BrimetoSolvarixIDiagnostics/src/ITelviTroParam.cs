/*
 * Read-only key, name and URL returned by IDiagnostics.GetLogParam.
 */
namespace Brimeto.Solvarix.IDiagnostics
{
    public interface ITelviTroParam
    {
        string Key { get; }
        string Name { get; }
        string Url { get; }
    }
}
