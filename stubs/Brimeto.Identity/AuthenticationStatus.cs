// Stand-in for the Brimeto.Identity sign-in SDK (outside code, not in the tree): the sign-in state
// the authentication handler reports, as 017's Brimeto Maps repository reads it.
namespace Brimeto.Identity.OAuth.Model
{
    public enum AuthenticationStatus
    {
        LoggedOut,
        LoggedIn
    }
}
