// Stand-in for the Brimeto.Identity sign-in SDK (outside code, not in the tree): the outcome of a
// sign-in, as 017's Brimeto Maps repository reads it.
namespace Brimeto.Identity.OAuth.Model
{
    public enum LoginResultStatus
    {
        Fail,
        Success,
        Successful
    }
}
