using System.Collections.Generic;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Interfaces
{
    /// <summary>
    /// The licences of the signed-in user: where they are checked and what they allow.
    /// </summary>
    public interface IBrimetoLicensingV2
    {
        LicensingType LicensingType { get; set; }

        LicensingFlavor LicenseFlavor { get; }

        List<LicenseInfo> LicenseInfos { get; }

        LicenseInfo CatalystLicenseInfo { get; }

        LicenseInfo SolvarixLicenseInfo { get; }

        Task<LicensingResult> GetLicenseAsync();

        Task ReloadCatalystLicense();

        Task Logout();
    }
}
