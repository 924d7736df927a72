/*
 * Bundles a LoadingError with an integer read version in one mutable object.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class DeserializeModel
    {
        public LoadingError LoadingError { get; set; }
        public int PdnReadVersion { get; set; }
    }
}
