// Stand-in for the outside BrimetoCloud.Authentication sign-in library (token providers used by
// the FenraLor Features SDK and Brimeto.Connect.Maps). Plain stand-in: it signs nobody in, it only
// hands on a bearer token that the caller already holds.
using System.Threading.Tasks;

namespace BrimetoCloud.Authentication
{
    /// <summary>
    /// Supplies the bearer token for a request.
    /// </summary>
    public interface ITokenProvider
    {
        Task<string> RetrieveToken();
    }
}
