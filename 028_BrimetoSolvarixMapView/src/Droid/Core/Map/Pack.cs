using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Brimeto.Solvarix.MapView.Core;

namespace Brimeto.Solvarix.MapView.Droid.Core.Map
{
	/// <summary>
	/// Tile range of one zoom level held by a map pack (tile columns MinX..MaxX, rows MinY..MaxY).
	/// </summary>
	public class BoundingBox
	{
		public int Zoom;
		public int MinX;
		public int MinY;
		public int MaxX;
		public int MaxY;

		public bool Contains(int x, int y)
		{
			return x >= MinX && x <= MaxX && y >= MinY && y <= MaxY;
		}
	}

	/// <summary>
	/// An offline map pack file: the 416-byte header TileServiceManager.GetMapPackInfo reads (title,
	/// URL, provider name), followed by a zip archive whose entries are the tiles laid out as
	/// zoom/x/y.ext, as in a tile cache folder. MaxAge is the date of the newest tile.
	/// </summary>
	public class Pack
	{
		public const int HeaderLength = 128 + 256 + 32;

		private readonly Dictionary<string, ZipArchiveEntry> _tiles = new Dictionary<string, ZipArchiveEntry>();
		private readonly Dictionary<int, BoundingBox> _boxes = new Dictionary<int, BoundingBox>();
		private readonly ZipArchive _archive;

		public DateTime MaxAge { get; private set; } = DateTime.MinValue;

		public Pack(string path)
		{
			_archive = ZipFile.OpenRead(path);

			foreach (var entry in _archive.Entries)
			{
				var parts = entry.FullName.Split('/');
				if (parts.Length != 3
				    || !int.TryParse(parts[0], out var zoom)
				    || !int.TryParse(parts[1], out var x)
				    || !int.TryParse(Path.GetFileNameWithoutExtension(parts[2]), out var y))
					continue;

				_tiles[Key(zoom, x, y)] = entry;

				if (entry.LastWriteTime.DateTime > MaxAge)
					MaxAge = entry.LastWriteTime.DateTime;

				if (!_boxes.TryGetValue(zoom, out var box))
				{
					_boxes[zoom] = new BoundingBox { Zoom = zoom, MinX = x, MaxX = x, MinY = y, MaxY = y };
					continue;
				}

				box.MinX = Math.Min(box.MinX, x);
				box.MaxX = Math.Max(box.MaxX, x);
				box.MinY = Math.Min(box.MinY, y);
				box.MaxY = Math.Max(box.MaxY, y);
			}
		}

		/// <summary>
		/// The tile range of the descriptor's zoom level when the pack holds that tile, else null.
		/// </summary>
		public BoundingBox Contains(Descriptor desc)
		{
			if (!_boxes.TryGetValue(desc.Zoom, out var box) || !box.Contains(desc.X, desc.Y))
				return null;

			return _tiles.ContainsKey(Key(desc.Zoom, desc.X, desc.Y)) ? box : null;
		}

		public PureImage LoadFromBoundingBox(BoundingBox box, Descriptor desc)
		{
			if (!_tiles.TryGetValue(Key(box.Zoom, desc.X, desc.Y), out var entry))
				return null;

			lock (_archive)
			{
				using var stream = entry.Open();
				using var memory = new MemoryStream();
				stream.CopyTo(memory);
				return TileManager.TileImageProxy.FromArray(memory.ToArray());
			}
		}

		private static string Key(int zoom, int x, int y)
		{
			return zoom + "/" + x + "/" + y;
		}
	}
}
