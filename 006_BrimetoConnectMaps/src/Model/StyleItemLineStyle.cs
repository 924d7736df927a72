/*
 * Lists the line styles a style item can carry, of which Solid is the only one.
 */
using Newtonsoft.Json;
using RestSharp.Serializers;

namespace Brimeto.Connect.Maps.Model
{
    public enum StyleItemLineStyle
    {
        Solid
    }
}
