/*
 * Async permission checks: a general one and one for storage writes.
 */
using System.Threading.Tasks;

namespace Brimeto.Solvarix.Interfaces
{
    public interface IPermissionHandler
    {
        Task<bool> CheckForPermissions();

        Task<bool> CheckStorageWritePermission();
    }
}
