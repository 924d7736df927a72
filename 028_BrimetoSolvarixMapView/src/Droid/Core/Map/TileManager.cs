/*
 * Supplies map tiles on Android by checking a downloaded map pack first, then a per-tile cache
 * file, and downloading a missing tile over the web into that cache. LoadBitmap runs CacheTile to
 * get the tile onto disk, then LoadLocalBitmap to read it back as an image. One lock object guards
 * directory creation, tile reads and the slow-connection notice. The static TileImageProxy must be
 * set before any tile is read.
 */
namespace Brimeto.Solvarix.MapView.Droid.Core.Map;

using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using global::Brimeto.Solvarix.Core.Utils.Interfaces;
using global::Brimeto.Solvarix.DependencyInjection;
using global::Brimeto.Solvarix.IDiagnostics;
using global::Brimeto.Solvarix.MapView.Core;
using Xamarin.Essentials;

public class TileManager
{
	/// <summary>
	/// Turns bytes or a file into a PureImage; it must be assigned from outside before tiles load,
	/// because the load paths call it without a null check.
	/// </summary>
	public static PureImageProxy TileImageProxy;
	public static String UserAgent;
	public static String DefaultTileUserAgent;
	public static String AndroidUserAgent;
	private readonly object m_SyncRoot = new object();
	private readonly INotificationManager notifier;
	private readonly IDiagnostics diagnostics;
	/// <summary>
	/// Id of the slow-connection notice that was sent; null until one is sent.
	/// </summary>
	private int? m_SlowInternetId;

	public TileManager()
	{
		notifier = DependencyManager.Get<INotificationManager>();
		// Registers this instance as the shared tile manager, so constructing another one replaces
		// it.
		global::Brimeto.Solvarix.MapView.Core.Global.TileManager = this;
		diagnostics = DependencyManager.Get<IDiagnostics>();
	}

	public MapProvider GetLayerByName(string name, string url)
	{
		string wantedName = name;

		// An OSM or empty name is served by the Google Maps provider instead.
		if (wantedName == "OSM" || wantedName == "")
		{
			wantedName = "Google Maps";
		}

		var manager = new TileServiceManager();

		// Names match case-insensitively in the current culture; with no match, a new provider is
		// built that uses the wanted name for both of its names and takes the given url.
		var provider = manager.AllMapProviders.FirstOrDefault(item => string.Equals(item.Name, wantedName, StringComparison.CurrentCultureIgnoreCase));
		if (provider != null)
		{
			return provider;
		}

		return new MapProvider(wantedName, wantedName, url, string.Empty, string.Empty, string.Empty);
	}

	public async Task<PureImage> LoadLocalBitmap(MapProvider provider, Descriptor desc, bool checkMapPacks)
	{
		if (provider == null || desc == null)
		{
			return null;
		}

		if (provider.IsCache)
		{
			// A cache-backed provider hands back bytes directly, so no file, pack or lock is used;
			// this await also comes before the Monitor is taken, because a Monitor must be
			// released on the thread that took it.
			return await provider.GetImageData(desc) is byte[] content ? TileImageProxy.FromArray(content) : null;
		}


		var path = provider.GetLocalFilename(desc);

		object _ObjectLock = m_SyncRoot;
		bool lockTaken = false;

		try
		{
			Monitor.Enter(_ObjectLock, ref lockTaken);

			var creationTime = DateTime.MinValue;
			string dir = provider.GetLocalPath(desc);

			CreateNoMediaFile(dir);

			if (File.Exists(path))
			{
				creationTime = new FileInfo(path).CreationTime;
			}

			// The pack wins unless the cached file is newer than the pack's MaxAge; with no cached
			// file, creationTime stays DateTime.MinValue, so any pack that covers the tile is
			// used.
			if (checkMapPacks && File.Exists(provider.MapPackPath))
			{
				if (provider.Pack.MaxAge >= creationTime)
				{
					BoundingBox b = provider.Pack.Contains(desc);
					if (b != null)
					{
						return provider.Pack.LoadFromBoundingBox(b, desc);
					}
				}
			}
			
			// Reached when the pack is missing, older than the cached file, or lacks the tile; the
			// cached file is then read if one exists.
			if (creationTime != DateTime.MinValue)
			{
				return TileImageProxy.FromFile(path, true);
			}
			
		}
		catch (Exception e)
		{
			// Any read failure is logged and the method returns null instead of throwing.
			diagnostics.MapDiagnostics(e, "Manager.LoadLocalBitmap");
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(_ObjectLock);
			}
		}

		return null;
	}

	/// <summary>
	/// A tile from the map pack or the cache; a tile missing from both is downloaded into the
	/// cache first. Null when none can be had.
	/// </summary>
	public async Task<PureImage> LoadBitmap(MapProvider provider, Descriptor desc)
	{
		await CacheTile(provider, desc);
		return await LoadLocalBitmap(provider, desc, true);
	}

	private async Task<bool> CacheTile(MapProvider provider, Descriptor desc)
	{
		if (provider == null || desc == null)
		{
			return false;
		}

		// True means the tile can already be read locally, from the pack or the cache, so nothing
		// is downloaded.
		if (File.Exists(provider.MapPackPath) && provider.Pack.Contains(desc) != null)
		{
			return true;
		}

		var path = provider.GetLocalFilename(desc);
		if (File.Exists(path))
		{
			return true;
		}

		// A cache-only provider has no source to download from.
		if (provider.IsCache)
		{
			return false;
		}

		var dir = provider.GetLocalPath(desc);

		string url = provider.GetUrl(desc);
		if (string.IsNullOrEmpty(url))
		{
			return false;
		}

		if (System.IO.Directory.Exists(dir) != true)
		{
			object _ObjectLock = m_SyncRoot;
			bool lockTaken = false;

			try
			{
				Monitor.Enter(_ObjectLock, ref lockTaken);

				// Checked again under the lock so two callers do not both create the directory and
				// its .nomedia file.
				if (System.IO.Directory.Exists(dir) != true)
				{
					System.IO.Directory.CreateDirectory(dir);
					CreateNoMediaFile(dir);
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(_ObjectLock);
				}
			}
		}

		var t1 = Environment.TickCount;

		// Without internet access nothing is fetched and false is returned.
		if (Connectivity.NetworkAccess == NetworkAccess.Internet)
		{
			using var webClient = new WebClient();
			webClient.Headers.Add("user-agent", TileManager.AndroidUserAgent);
			webClient.Proxy = global::Brimeto.Solvarix.MapView.Core.Global.WebProxy;
			webClient.Credentials = provider.Credentials;

			try
			{
				// A failed download returns false and removes what it wrote, so the tile is not
				// taken as cached.
				await webClient.DownloadFileTaskAsync(url, path);
			}
			catch (Exception e)
			{
				diagnostics.MapDiagnostics(e, "Manager.CacheTile: " + url);
				File.Delete(path);
				return false;
			}
		}
		else
		{
			return false;
		}

		// TickCount counts milliseconds, and this download time decides the slow-connection
		// notice; for example, a 7200 ms download is over the 5000 ms limit and raises it.
		var t2 = Environment.TickCount;
		var delta = t2 - t1;
		SlowInternetWarning(delta);

		return true;
	}

	/// <summary>
	/// Notifies the user if downloading of a background map exceeds a time threshold.
	/// </summary>
	/// <param name="elapsedMs">time in ms that was used for downloading</param>
	private void SlowInternetWarning(int elapsedMs)
	{
		var warningTimeMs = 5000;

		// A download under 5000 ms removes the notice if one was sent.
		if (elapsedMs < warningTimeMs)
		{
			if (m_SlowInternetId.HasValue) { notifier.RemoveNotification(m_SlowInternetId.Value, 0); }
			return;
		}
		if (m_SlowInternetId.HasValue) { return; }

		lock (m_SyncRoot)
		{
			// Checked again inside the lock so callers racing past the first check send only one
			// notice; two 6000 ms downloads finishing together give a single notice.
			if (m_SlowInternetId.HasValue) { return; }
			m_SlowInternetId = notifier.SendNotification(NotificationType.Warning,
				"Slow internet connection",
				"Retrieving background map might take very long.");
		}
	}

	private void CreateNoMediaFile(string directory)
	{
		if (System.IO.Directory.Exists(directory) != true) { System.IO.Directory.CreateDirectory(directory); }

		// An empty .nomedia file tells the Android media scanner to skip this folder, so cached
		// tiles do not appear as pictures.
		var path = Path.Combine(directory, ".nomedia");
		if (File.Exists(path)) { return; }

		File.WriteAllText(path, String.Empty);
	}
}
