// Stand-in for the outside BrimetoCloud.Authentication sign-in library: a token provider that
// always returns the token it was given.
using System.Threading.Tasks;

namespace BrimetoCloud.Authentication
{
    public class FixedTokenProvider : ITokenProvider
    {
        private readonly string token;

        public FixedTokenProvider(string token)
        {
            this.token = token;
        }

        public Task<string> RetrieveToken() => Task.FromResult(token);
    }
}
