using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Brimeto.Solvarix.MapView.Droid.Core.Web
{
	/// <summary>
	/// The Capability part of a WMS GetCapabilities answer: the tree of layers the server offers,
	/// with their names, titles and coordinate systems. The namespace manager must know the "sm"
	/// prefix. A cached capability is read from a provider's tile cache folder, one layer per
	/// subfolder.
	/// </summary>
	public class WMSCapability
	{
		public class WMSServerLayer
		{
			public string Name;
			public string Title;
			public string[] Crs;
			public WMSServerLayer[] ChildLayers = new WMSServerLayer[0];
		}

		public WMSServerLayer Layer;

		readonly XmlNamespaceManager nsmgr;

		public WMSCapability(XmlNamespaceManager nsmgr)
		{
			this.nsmgr = nsmgr;
		}

		/// <summary>
		/// capability must be the Capability element. False when it holds no Layer.
		/// </summary>
		public bool Parse(XmlNode capability)
		{
			XmlNode layerNode = capability.SelectSingleNode("sm:Layer", nsmgr);
			if (layerNode == null)
				return false;

			Layer = ParseLayer(layerNode);
			return true;
		}

		/// <summary>
		/// Reads a cached capability: the cache folder is the root layer and each subfolder one of
		/// its layers. False when the folder does not exist.
		/// </summary>
		public bool Parse(string cacheFolder)
		{
			if (!Directory.Exists(cacheFolder))
				return false;

			var directory = new DirectoryInfo(cacheFolder);
			var children = new List<WMSServerLayer>();
			foreach (DirectoryInfo sub in directory.GetDirectories())
				children.Add(new WMSServerLayer { Name = sub.Name, Title = sub.Name, Crs = new string[0] });

			Layer = new WMSServerLayer { Name = directory.Name, Title = directory.Name, Crs = new string[0], ChildLayers = children.ToArray() };
			return true;
		}

		/// <summary>
		/// A layer with its nested layers. WMS 1.3.0 names the coordinate systems CRS, earlier
		/// versions SRS.
		/// </summary>
		WMSServerLayer ParseLayer(XmlNode layerNode)
		{
			var layer = new WMSServerLayer();

			XmlNode node = layerNode.SelectSingleNode("sm:Name", nsmgr);
			layer.Name = node != null ? node.InnerText : null;

			node = layerNode.SelectSingleNode("sm:Title", nsmgr);
			layer.Title = node != null ? node.InnerText : null;

			XmlNodeList crsList = layerNode.SelectNodes("sm:CRS", nsmgr);
			if (crsList == null || crsList.Count == 0)
				crsList = layerNode.SelectNodes("sm:SRS", nsmgr);
			var crs = new List<string>();
			if (crsList != null)
			{
				foreach (XmlNode c in crsList)
					crs.Add(c.InnerText);
			}
			layer.Crs = crs.ToArray();

			var children = new List<WMSServerLayer>();
			XmlNodeList childNodes = layerNode.SelectNodes("sm:Layer", nsmgr);
			if (childNodes != null)
			{
				foreach (XmlNode child in childNodes)
					children.Add(ParseLayer(child));
			}
			layer.ChildLayers = children.ToArray();

			return layer;
		}
	}
}
