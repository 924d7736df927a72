namespace Brimeto.Solvarix.Storage.Core.Interface
{
    /// <summary>
    /// A worker that reads and writes a project file (PdtFileWorker).
    /// </summary>
    public interface IProjectWorker
    {
    }
}
