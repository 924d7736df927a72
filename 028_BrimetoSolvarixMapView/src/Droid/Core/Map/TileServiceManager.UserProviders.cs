using System.Globalization;
using System.Xml;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.MapView.Droid.Core.Map
{
    public partial class TileServiceManager
    {
        /// <summary>
        /// Adds a provider to the user list (PMMapProvider_user.xml) and writes the list. A user
        /// provider of the same name is replaced.
        /// </summary>
        public void SaveUserProvider(MapProvider mapProvider)
        {
            var userProviders = UserMapProviders;
            userProviders.RemoveAll(p => string.Equals(p.Name, mapProvider.Name));
            mapProvider.IsUserMapProvider = true;
            userProviders.Add(mapProvider);
            WriteUserProviderlist(userProviders);
        }

        /// <summary>
        /// Takes a provider (matched by name) off the user list and writes the list.
        /// </summary>
        public void RemoveUserMapProvider(MapProvider mapProvider)
        {
            var userProviders = UserMapProviders;
            userProviders.RemoveAll(p => string.Equals(p.Name, mapProvider.Name));
            WriteUserProviderlist(userProviders);
        }

        /// <summary>
        /// Writes one MapProvider element the way MapProvider(XElement) reads it back. The
        /// password is stored encrypted with the username as its key, so Username comes first.
        /// </summary>
        private void WriteMapProvider(XmlWriter writer, string ns, MapProvider provider, int id)
        {
            writer.WriteStartElement("MapProvider", ns);
            writer.WriteAttributeString("ID", id.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Name", provider.Name);
            writer.WriteElementString("FriendlyName", ns, provider.FriendlyName);
            writer.WriteElementString("Type", ns, provider.Type == providerType.GetMap ? "GetMap" : "Tile");
            writer.WriteElementString("URL", ns, provider.Url);
            writer.WriteElementString("LayerDefault", ns, provider.Layers);
            writer.WriteElementString("ClientKey", ns, provider.ClientKey);
            writer.WriteElementString("Username", ns, provider.Username);
            writer.WriteElementString("Password", ns, string.IsNullOrEmpty(provider.Password) ? provider.Password : StringCipher.Encrypt(provider.Password, provider.Username));
            writer.WriteElementString("Copyright", ns, provider.Copyright);
            writer.WriteElementString("ServerList", ns, provider.Servers);
            writer.WriteElementString("MinZoom", ns, provider.MinZoomLevel.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("MaxZoom", ns, provider.MaxZoomLevel.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("Projection", ns, provider.ProjectionType.ToString());
            writer.WriteElementString("Version", ns, provider.WMSVersion);
            writer.WriteEndElement();
        }
    }
}
