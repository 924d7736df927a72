/*
 * Opens a named file and returns an OSGM02 height for an etrs89 coordinate through a ref argument.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IOsniosi
    {
        bool open(string fileName);
        public bool getOSGM02ht(ref double ht, earthcoord etrs89);
    }
}
