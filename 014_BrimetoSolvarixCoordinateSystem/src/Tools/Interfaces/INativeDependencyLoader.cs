namespace Brimeto.Solvarix.Tools.Interfaces
{
    /// <summary>
    /// Loads the native libraries (coordinate system database, geodetic engine and their C# wrappers) from the
    /// platform's native library folder. LibDir is null or empty while no folder is known.
    /// </summary>
    public interface INativeDependencyLoader
    {
        string LibDir { get; }

        nint LoadLib(string libName);

        void UnLoadLib(string libName);

        bool LibLoaded(string libName);
    }
}
