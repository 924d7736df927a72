/*
 * A single debug call that takes a tag and a message.
 */
namespace Brimeto.Solvarix.IDiagnostics
{
    public interface ILog
    {
        void Debug(string tag, string message);
    }
}
