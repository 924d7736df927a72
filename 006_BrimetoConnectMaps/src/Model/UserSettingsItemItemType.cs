/*
 * Names the three kinds of user settings entry: map workspace, project and user.
 */
using Newtonsoft.Json;
using RestSharp.Serializers;

namespace Brimeto.Connect.Maps.Model
{
    public enum UserSettingsItemItemType
    {
        MapWorkspace,
        Project,
        User
    }
}
