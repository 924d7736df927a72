/*
 * Declares GNSSDisplayModel, a public class with no members or behavior.
 */
using Brimeto.Solvarix.Core.Model.Interfaces;

 

namespace Brimeto.Solvarix.Core.Model
{
    public class GNSSDisplayModel
    {
        
    }
}
