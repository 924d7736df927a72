using System;
using System.Drawing;

namespace Brimeto.Solvarix.MapView.Core
{
    /// <summary>
    /// This class is a description of the transformation that has been
    /// performed by the Rendering Engine on behalf of other Solvarix modules
    /// wishing to perform transformations. See the enumerated list for a
    /// list of transformation types.
    /// </summary>
    public class ExternalTransformsEventArgs : EventArgs
    {
        /// <summary>
        /// Only the fields that belong to Type are filled in; the others keep their default values.
        /// </summary>
        public TransformsType Type;
        public double PixelX;
        public double PixelY;
        public double UserX;
        public double UserY;
        public int Zoom;
        public Coordinate Coord;
        public Descriptor Descr;
        public Rectangle Rect;
        public bool Result;

        /// <summary>
        /// A constructor for the x-y transformations from pixel to user,
        /// user to pixel, user to Lat/Lon and Lat/Lon to user and the FromScreenStretchCoordinateRatioToCurrent.
        /// </summary>
        /// <param name="type">
        /// The enum value indicating the transform performed and the
        /// direction of the transform.
        /// </param>
        /// <param name="valueX">The x value of either world or screen coordinates.</param>
        /// <param name="valueY">The y value of either world or screen coordinates.</param>
        public ExternalTransformsEventArgs(TransformsType type, double valueX, double valueY, bool result)
        {
            // Result is stored for every transform type, including those that carry no coordinate
            // data.
            this.Result = result;
            // Values go into the field group that matches the transform's input side, so readers
            // must check Type before reading any field.
            switch (type)
            {
                case TransformsType.PixelToUser:
                    this.PixelX = valueX;
                    this.PixelY = valueY;
                    break;

                case TransformsType.UserToPixel:
                    this.UserX = valueX;
                    this.UserY = valueY;
                    break;

                // Geographic input arrives as x = longitude and y = latitude, so the pair is
                // swapped when stored.
                case TransformsType.GeographicToUser:
                    this.Coord.Latitude = valueY;
                    this.Coord.Longitude = valueX;
                    break;

                case TransformsType.UserToGeographic:
                    this.UserX = valueX;
                    this.UserY = valueY;
                    break;

                case TransformsType.ZoomSet:
                    // The cast truncates toward zero, so 12.9 becomes zoom 12.
                    this.Zoom = (int) valueX;
                    break;

                // These types carry no coordinates here, so only Type and Result have meaning.
                case TransformsType.UserToBBox:
                    break;

                case TransformsType.UserToBBoxCalc:
                    break;

                case TransformsType.ZoomUp:
                    break;

                case TransformsType.ZoomDown:
                    break;
            }
            // Type is set after the switch and covers every enum value, including those not listed
            // above.
            this.Type = type;
        }

        /// <summary>
        /// A constructor for the extents transformation or setting an absolute zoom value.
        /// </summary>
        /// <param name="type">
        /// The enum value indicating the transform performed and the
        /// direction of the transform.
        /// </param>
        /// <param name="descr">
        /// Descriptor with the changes to the zoom parameters if they are not 0.
        /// </param>
        public ExternalTransformsEventArgs(TransformsType type, Descriptor descr, bool result)
        {
            // This form leaves all pixel, user, zoom and coordinate fields at their defaults.
            this.Result = result;
            this.Descr = descr;
            this.Type = type;
        }
    }
}
