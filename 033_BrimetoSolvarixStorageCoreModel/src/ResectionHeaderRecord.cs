/*
 * Carries the header values of one resection result: a computed coordinate with its Sd
 * counterpart, orientation and scale factor each paired with an Sd value, the calculation type,
 * validity and mode flags, and a version number. Every property only reads or writes its backing
 * field, so the class enforces no relation between the values and callers must fill them
 * consistently.
 */
using Brimeto.Solvarix.Storage.Core.Model.PointData;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model
{
    public class ResectionHeaderRecord
    {
        private          string                   mAlgName;
        /// <summary>
        /// Coordinate and CoordinateSd start as null; CoordinateValid is a separate flag and is not
        /// derived from whether Coordinate is set.
        /// </summary>
        private          CoordinateModel          mCoordinate;
        private          CoordinateModel          mCoordinateSd;
        private          StationCalcs             mCalcType;
        private          bool                     mCoordinateValid;
        /// <summary>
        /// FreeScale and ScaleFactor are stored independently; setting one does not change the
        /// other.
        /// </summary>
        private          bool                     mFreeScale;
        private          bool                     mIsPlacement;
        private          double                   mOrientation;
        private          double                   mOrientationSd;
        /// <summary>
        /// Starts at 0.0, not 1.0, since numeric fields take their type's default until set.
        /// </summary>
        private          double                   mScaleFactor;
        private          double                   mScaleFactorSd;
        private          double                   mTheOht;
        /// <summary>
        /// Defaults to 0 until set; the class does not interpret it.
        /// </summary>
        private          int                      mVersion;

        public string AlgName
        {
            get => mAlgName;
            set => mAlgName = value;
        }

        public CoordinateModel Coordinate
        {
            get => mCoordinate;
            set => mCoordinate = value;
        }

        public CoordinateModel CoordinateSd
        {
            get => mCoordinateSd;
            set => mCoordinateSd = value;
        }

        public StationCalcs CalcType
        {
            get => mCalcType;
            set => mCalcType = value;
        }

        public bool CoordinateValid
        {
            get => mCoordinateValid;
            set => mCoordinateValid = value;
        }

        public bool FreeScale
        {
            get => mFreeScale;
            set => mFreeScale = value;
        }

        public bool IsPlacement
        {
            get => mIsPlacement;
            set => mIsPlacement = value;
        }

        public double Orientation
        {
            get => mOrientation;
            set => mOrientation = value;
        }

        public double OrientationSd
        {
            get => mOrientationSd;
            set => mOrientationSd = value;
        }

        public double ScaleFactor
        {
            get => mScaleFactor;
            set => mScaleFactor = value;
        }

        public double ScaleFactorSd
        {
            get => mScaleFactorSd;
            set => mScaleFactorSd = value;
        }

        public double TheOht
        {
            get => mTheOht;
            set => mTheOht = value;
        }

        public int Version
        {
            get => mVersion;
            set => mVersion = value;
        }
    }
}
