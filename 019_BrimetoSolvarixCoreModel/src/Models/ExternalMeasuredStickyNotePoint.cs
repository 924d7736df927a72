/*
 * Holds an externally measured sticky-note point as an image path and a CoordinateModel, both
 * plain get/set properties with no checks or defaults.
 */
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Core.Model.Models
{
    public class ExternalMeasuredStickyNotePoint : ExternalMeasuredPoint
    {
        private string imagePath;

        public string ImagePath
        {
            get => this.imagePath;
            set => this.imagePath = value;
        }

        private CoordinateModel coordinateModel;

        public CoordinateModel CoordinateModel
        {
            get => this.coordinateModel;
            set => this.coordinateModel = value;
        }
    }
}
