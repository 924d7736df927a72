/*
 * Opens a named file and applies offsets to a coordinate passed by ref, forward or inverted, each
 * call returning bool.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IOSTran
    {
        bool open(string fileName);
         bool doalloffsets(ref coord cord);
        bool doalloffsetsinverted(ref coord cord);

    }
}
