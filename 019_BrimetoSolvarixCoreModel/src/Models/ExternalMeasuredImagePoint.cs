/*
 * Holds data for an externally measured point that carries an image: a gpsnode, the image's path
 * and a direction value, each exposed as a plain get/set property over its backing field.
 */
using Brimeto.Solvarix.Core.Model.Nodes;

namespace Brimeto.Solvarix.Core.Model.Models
{
    public class ExternalMeasuredImagePoint : ExternalMeasuredPoint
    {
        private gpsnode gpsNode;

        public gpsnode GpsNode
        {
            get => this.gpsNode;
            set => this.gpsNode = value;
        }

        private string imagePath;

        public string ImagePath
        {
            get => this.imagePath;
            set => this.imagePath = value;
        }

        private double imageDirection;

        public double ImageDirection
        {
            get => this.imageDirection;
            set => this.imageDirection = value;
        }
    }
}
