/*
 * Holds one calibration observation as a mutable record: several coordinate forms of one point, an
 * antenna height, two indices, a list of quality values and a few plain numbers, each kept in a
 * private field behind a get/set property. No property validates, converts or derives anything, so
 * each getter returns exactly what the last setter stored. The class relies on CoordinateModel,
 * EarthCoordinateModel and CalibrationType, and nothing in it keeps the coordinate properties
 * consistent with one another.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Calibration
{
    /// <summary>
    /// Paired members such as AdjustCoordinate and AdjustCoordinateCal, or PlaneCoordinate and
    /// PlaneCoordinateCal, are separate fields, so setting one never updates the other.
    /// </summary>
    public class CalibrationObsRecordModel
    {
        public CoordinateModel AdjustCoordinate
        {
            get
            {
                return adjustCoordinate;
            }
            set
            {
                adjustCoordinate = value;
            }
        }
        public CoordinateModel AdjustCoordinateCal
        {
            get
            {
                return adjustCoordinateCal;
            }
            set
            {
                adjustCoordinateCal = value;
            }
        }
        /// <summary>
        /// Any double is accepted, including a negative value, and it reads 0 until set.
        /// </summary>
        public double AntennaHeight
        {
            get
            {
                return antennaHeight;
            }
            set
            {
                antennaHeight = value;
            }
        }
        /// <summary>
        /// Reads the CalibrationType default until set, because its field has no initializer.
        /// </summary>
        public CalibrationType CalibratoinType
        {
            get
            {
                return calibrationType;
            }
            set
            {
                calibrationType = value;
            }
        }
        public double E
        {
            get
            {
                return eValue;
            }
            set
            {
                eValue = value;
            }
        }
        public int IdType
        {
            get
            {
                return idType;
            }
            set
            {
                idType = value;
            }
        }
        /// <summary>
        /// LocalEll and Wgs84Ell hold EarthCoordinateModel values while LocalGeo and Wgs84Geo hold
        /// CoordinateModel values, and no conversion between the two forms happens here.
        /// </summary>
        public EarthCoordinateModel LocalEll
        {
            get
            {
                return localEll;
            }
            set
            {
                localEll = value;
            }
        }
        public CoordinateModel LocalGeo
        {
            get
            {
                return localGeo;
            }
            set
            {
                localGeo = value;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public CoordinateModel PlaneCoordinate
        {
            get
            {
                return planeCoordinate;
            }
            set
            {
                planeCoordinate = value;
            }
        }
        public CoordinateModel PlaneCoordinateCal
        {
            get
            {
                return planeCoordinateCal;
            }
            set
            {
                planeCoordinateCal = value;
            }
        }
        /// <summary>
        /// This int is not checked, so a negative or out-of-range index is stored as is, and
        /// nothing here tests it against any collection.
        /// </summary>
        public int PlaneCoordinateIndex
        {
            get
            {
                return planeCoordinateIndex;
            }
            set
            {
                planeCoordinateIndex = value;
            }
        }
        /// <summary>
        /// Stored as given; nothing in this class computes it from the other coordinates.
        /// </summary>
        public CoordinateModel Residual
        {
            get
            {
                return residual;
            }
            set
            {
                residual = value;
            }
        }
        public EarthCoordinateModel Wgs84Ell
        {
            get
            {
                return wgs84Ell;
            }
            set
            {
                wgs84Ell = value;
            }
        }
        public CoordinateModel Wgs84Geo
        {
            get
            {
                return wgs84Geo;
            }
            set
            {
                wgs84Geo = value;
            }
        }
        /// <summary>
        /// The setter keeps the list reference itself, so the caller and this record share one
        /// list; it is null until set.
        /// </summary>
        public List<double> Wgs84Quality
        {
            get
            {
                return wgs84Quality;
            }
            set
            {
                wgs84Quality = value;
            }
        }
        public double Wt
        {
            get
            {
                return wt;
            }
            set
            {
                wt = value;
            }
        }
        /// <summary>
        /// Like PlaneCoordinateIndex it defaults to 0, so an index that was never set cannot be
        /// told apart from one set to 0.
        /// </summary>
        public int MeasuredCoordinateIndex
        {
            get
            {
                return measuredCoordinateIndex;
            }
            set
            {
                measuredCoordinateIndex = value;
            }
        }

        /// <summary>
        /// No field has an initializer, so the models, the name and the quality list start null and
        /// the numbers start at 0.
        /// </summary>
        private CoordinateModel adjustCoordinate;
        private CoordinateModel adjustCoordinateCal;
        
        private double antennaHeight;

        private CalibrationType calibrationType;
        private double eValue;
        private int idType;
        private EarthCoordinateModel localEll;
        private CoordinateModel localGeo;
        
        private string name;
        private CoordinateModel planeCoordinate;
        private CoordinateModel planeCoordinateCal;

        private int planeCoordinateIndex;
        private CoordinateModel residual;
        private EarthCoordinateModel wgs84Ell;
        private CoordinateModel wgs84Geo;

        private List<double> wgs84Quality;
        private double wt;

        private int measuredCoordinateIndex;
    }
}
