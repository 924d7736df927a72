/*
 * Reads one raster tile's encoded bytes from a shared binary stream, decodes them into an image
 * and passes it to the map view to draw as raster background. Draw skips the tile unless the
 * resolution matches or multires is set, the reader and view are present, and the view reports the
 * tile visible. Dispose releases the last decoded image.
 */
using System;
using System.IO;
using OpenTK.Graphics;
using Brimeto.Solvarix.MapView.Droid;
using Brimeto.Solvarix.MapView.Droid.Interface;


namespace Brimeto.Solvarix.MapView.Core
{
	/// <summary>
	/// Class defining a raster map for drawing
	/// </summary>
	public class rastermap : IDisposable
	{
		public string name = string.Empty;
		public double xres = 5.0;
		public double yres = 5.0;
		public PlaneCoordinate max = PlaneCoordinate.Zero;
		public PlaneCoordinate min = PlaneCoordinate.Zero;
		public double xorg;
		public double yorg;
		public double width;
		public double height;
		public int xpixels;
		public int ypixels;
		public double xend;
		public double yend;
		/// <summary>
		/// Byte offset of this tile's encoded image in the stream Draw reads; with filelength it
		/// selects the bytes to decode.
		/// </summary>
		public long filestart = -1;
		public bool mosaic;
		public bool bordered;
		public bool needsredraw = true;
        public int filelength;

        GeographicBoundingBox _geoBB;
        public GeographicBoundingBox GeoBB
        {
            get { return _geoBB; }
            set { _geoBB = value; }
        }




        // The decoded image of the last draw, released by Dispose once its texture is made.
        private AndroidImage raster;

        public void Dispose()
        {
            raster?.Dispose();
            raster = null;
        }

        public rastermap()
        {
            GeoBB = new GeographicBoundingBox();
        }

        /// <summary>
        /// Wraps the array in a writable MemoryStream; if the constructor throws, ms is set to null
        /// and false is returned.
        /// </summary>
        private bool createMemoryStreamFromByteArray(byte[] imageData, ref MemoryStream ms)
        {
            try
            {
                ms = new MemoryStream(imageData, true);
            }
            catch
            {
                ms = null;
                return false;
            }
            return true;
        }

		public bool Draw(IMapView iMapView, BinaryReader binread, double mappixelsize, bool multires, double usethisres, bool useTransparentColor, Android.Graphics.Color transparentColor, float opacity)
		{
            raster = null;

			bool najdeno;
			if (multires)
			{
				najdeno = true;
			}
			else
			{
				// Exact equality against the absolute x resolution, so usethisres 5.0 matches xres
				// -5.0 but not 4.999.
				najdeno = usethisres.Equals(Math.Abs(this.xres));
			}

			// These checks come before any seek or read, so hidden or unwanted tiles cost no file
			// I/O.
			if (najdeno == false || binread == null || iMapView == null || !iMapView.IsRasterMapTileVisible(GeoBB, 512, 512))
			{
				return false;
			}
			
			byte[] buff = new byte[this.filelength];
            binread.BaseStream.Seek(this.filestart, SeekOrigin.Begin);
            binread.Read(buff, 0, this.filelength);
            raster = (AndroidImage)AndroidImageProxy.Instance.FromArray(buff);

			// A null decode result draws nothing and reports false.
			if (raster != null) 
			{
                iMapView.DrawImage(SolvarixRenderType.RasterBackground, GeoBB, raster, useTransparentColor, transparentColor, opacity);
				return true;
			}
			return false;
		}
    }
}
