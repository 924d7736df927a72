/*
 * Holds one server location string offered as a connect-service option.
 */
namespace Brimeto.Solvarix.Core.Cloud.Model
{
    public class BrimetoConnectServerLocationOptionModel
    {
        public string ServerLocation { get; set; }
    }
}
