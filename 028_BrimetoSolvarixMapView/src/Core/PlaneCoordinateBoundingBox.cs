using System;
using Brimeto.Solvarix.SpatialIndex.Common;

namespace Brimeto.Solvarix.MapView.Core
{
	/// <summary>
	/// Class implementing a bounding box.  This class is used
	/// to define map feature and map level bounds.
	/// </summary>
	public class PlaneCoordinateBoundingBox
	{
		/// <summary>
		/// Starts inverted (min at MaxValue, max at MinValue) so the first Math.Min/Math.Max in Add
		/// would take any real coordinate; Valid tells whether that has happened.
		/// </summary>
		double _MinEasting = double.MaxValue;
		double _MaxEasting = double.MinValue;

		double _MinNorthing = double.MaxValue;
		double _MaxNorthing = double.MinValue;

        // validity
        public bool Valid = false;

        public int currentZoom = 0;

        public PointD currentViewCenter = new PointD(0, 0);
        public int movedCenterPixelSize = 1;

        public PlaneCoordinateBoundingBox()
        {
        }

        public PlaneCoordinateBoundingBox(double easting, double northing)
		{
			this._MaxEasting = this._MinEasting = easting;
			this._MaxNorthing = this._MinNorthing = northing;
			this.Valid = true;
		}

		/// <summary>
		/// adds a coordinate to the bounding box
		/// </summary>
		/// <param name="easting"></param>
		/// <param name="northing"></param>
		public void Add(double easting, double northing)
		{
			// The first point sets both min and max directly, so a box with one point has zero
			// width and height.
			if (!Valid)
			{
				this._MaxEasting = this._MinEasting = easting;
				this._MaxNorthing = this._MinNorthing = northing;
				this.Valid = true;
			}
			else
			{
				this._MinEasting = Math.Min(this._MinEasting, easting);
				this._MinNorthing = Math.Min(this._MinNorthing, northing);
				this._MaxEasting = Math.Max(this._MaxEasting, easting);
				this._MaxNorthing = Math.Max(this._MaxNorthing, northing);
			}
		}

		/// <summary>
		/// gets the height of the well-formed bounding box
		/// </summary>
		public double Height
		{
			get
			{
				// Math.Abs keeps the size non-negative, but on an invalid box the difference
				// overflows to infinity.
				return (Math.Abs(_MaxNorthing - _MinNorthing));
			}
		}

		/// <summary>
		/// gets the width of the well-formed bounding box
		/// </summary>
		public double Width
		{
			get
			{
				return (Math.Abs(_MaxEasting - this._MinEasting));
			}
		}

		/// <summary>
		/// Gets the center coordinate of the well-formed bounding box
		/// </summary>
		public PlaneCoordinate Center
		{
			get
			{
				// Sums are cast to float before halving, so large eastings lose precision; e.g.
				// 500000.37 is held as about 500000.375 in float.
				return new PlaneCoordinate(
                    (float)(_MaxEasting + this._MinEasting) / 2.0f,
                     (float)(_MaxNorthing + _MinNorthing) / 2.0f,
                    0.0f); 
			}
		}

        public double MinEasting => _MinEasting;
        public double MaxEasting => _MaxEasting;
        public double MinNorthing => _MinNorthing;
        public double MaxNorthing => _MaxNorthing;

        /// <summary>
        /// Resets the bounding box to the "not valid" state
        /// </summary>
        public void Reset()
        {
            this._MinEasting = double.MaxValue;
            this._MaxEasting = double.MinValue;

            this._MinNorthing = double.MaxValue;
            this._MaxNorthing = double.MinValue;

            this.Valid = false;
        }

        /// <summary>
        /// Copies the components into the existing point rather than keeping the caller's instance.
        /// </summary>
        public void SetCurrentViewCenter(PointD screenCenter)
        {
            this.currentViewCenter.X = screenCenter.X;
            this.currentViewCenter.Y = screenCenter.Y;
        }

        public bool IsViewCenterEqual(PointD screenCenter)
        {
            // Both axes must differ by less than movedCenterPixelSize, so with the default of 1 a
            // shift of 0.5 counts as equal but a shift of exactly 1 does not.
            return Math.Abs(this.currentViewCenter.X - screenCenter.X) < movedCenterPixelSize &&
                   Math.Abs(this.currentViewCenter.Y - screenCenter.Y) < movedCenterPixelSize;
        }
    }
}
