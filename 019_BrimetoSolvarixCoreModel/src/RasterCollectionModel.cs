/*
 * Holds mutable display settings for one raster mosaic: its file path, visibility, an optional
 * transparent colour and an opacity. Each is a plain get/set property over a private field, with
 * no validation.
 */
using System.IO;

namespace Brimeto.Solvarix.Core.Model
{
    public class RasterCollectionModel
    {
        private string _mosaicFile;

        public RasterCollectionModel(string mosaicFile)
        {
            _mosaicFile = mosaicFile;
        }

        public string MosaicFile
        {
            get => _mosaicFile;
            set => _mosaicFile = value;
        }

        /// <summary>
        /// Recomputed from the current path on each read, so setting MosaicFile changes it too; for
        /// example "maps/site.tif" gives "maps/site.pmw". Path.ChangeExtension returns null for a
        /// null path.
        /// </summary>
        public string MosaicName => Path.ChangeExtension(_mosaicFile, ".pmw");

        private bool _visible;

        public bool Visible
        {
            get => _visible;
            set => _visible = value;
        }

        private bool _useTransparentColor;

        public bool UseTransparentColor
        {
            get => _useTransparentColor;
            set => _useTransparentColor = value;
        }

        private uint _transparentColor;

        public uint TransparentColor
        {
            get => _transparentColor;
            set => _transparentColor = value;
        }

        private double _opacity;

        public double Opacity
        {
            get => _opacity;
            set => _opacity = value;
        }
    }
}
