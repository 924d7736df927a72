/*
 * Declares a ClientConfig subtype that adds no members of its own.
 */
namespace Brimeto.Connect.Client.Common.Client
{
    internal class RegionsClientConfig : ClientConfig
    {
    }
}
