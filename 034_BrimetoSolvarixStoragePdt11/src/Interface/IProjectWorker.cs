namespace Brimeto.Solvarix.Storage.Core.Interface
{
    /// <summary>
    /// A worker that reads and writes a whole project (PdtFileWorker). Nothing calls the workers
    /// through this interface, so it names no members.
    /// </summary>
    public interface IProjectWorker
    {
    }
}
