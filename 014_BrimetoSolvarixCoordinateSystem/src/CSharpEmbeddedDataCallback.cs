/*
 * Overrides the wrapper's embedded-data callback so that every request gets a new, empty
 * CSMEmbeddedDataContainer, whatever the arguments.
 */
using Brimeto.CsdManagementWrapper;

namespace Brimeto.Solvarix.CoordinateSystem
{
    public class CSharpEmbeddedDataCallback : CppEmbeddedDataCallback
    {
        public override CSMEmbeddedDataContainer EmbeddedDataCallback(string arg0, uint arg1, csmGeodataFileType arg2)
        {
            return new CSMEmbeddedDataContainer();
        }
    }
}
