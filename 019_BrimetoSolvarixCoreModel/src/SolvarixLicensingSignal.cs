/*
 * Licensing signal kinds; besides none, only a customer ID signal exists.
 */
namespace Brimeto.Solvarix.Core.Model
{
    public enum SolvarixLicensingSignal
    {
        none,
        customerId,
    }
}
