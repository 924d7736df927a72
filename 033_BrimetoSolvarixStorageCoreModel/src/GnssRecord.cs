/*
 * Plain data models with no behaviour beyond holding values: one record for a GnssRecord fix with
 * its accuracy, satellite, antenna, sensor, tilt and node-link fields, one for a rectangle macro's
 * size, rotation and alignment, one for background map directories, and one for a media file's
 * name and capsule type. None of the types validates input or calls another, so every rule about
 * ranges or consistency has to be kept by whoever fills them. Fields without an initializer start
 * at their language default.
 */
using System;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model
{
    #region ICore

    /// <summary>
    /// Only auto-properties and no constructor, so reference-typed members such as the coordinate
    /// models, TrackRecord, TiltRecord and ProjectionProcessor stay null, numbers stay zero and
    /// flags stay false until a caller sets them; code reading a fresh record must allow for that.
    /// </summary>
    public class GnssRecord 
    {
        public ProjectionProcessor ProjectionProcessor { get; set; }
        public bool AgeOk { get; set; }
        public double AntennaHeight { get; set; }
        public double AntennaVerticalOffset { get; set; }
        public CoordinateModel BaseCoordinate { get; set; }
        public double BaseHeight { get; set; }
        public int BaseId { get; set; }
        public int BaseNodeIndex { get; set; }
        public CollectionMode CollectionMode { get; set; }
        public string Datum { get; set; }
        public int FixType { get; set; }
        public double GeoIdSep { get; set; }
        public double Hrms { get; set; }
        public CoordinateModel NewCoordinate { get; set; }
        public EarthCoordinateModel NewObs { get; set; }
        public int ObCount { get; set; }
        public string Preset { get; set; }
        public ProjectionType ProjectionType { get; set; }
        public GpsQuality Quality { get; set; }        
        public CoordinateModel ResId { get; set; }
        public double Rms1D { get; set; }
        public double Rms2D { get; set; }
        public double Rms3D { get; set; }
        public int RmsType { get; set; }
        public int SvsGlosUsed { get; set; }
        public int SvsUsed { get; set; }
        public TrackRecord TrackRecord { get; set; }
        public double UtcTime { get; set; }
        public bool ValidCoordinate { get; set; }
        public EarthCoordinateModel Wgs84 { get; set; }
        public double SdLatitude { get; set; }
        public double SdLongitude { get; set; }
        public double SdAltitude { get; set; }
        public double SdTot { get; set; }
        public double Pdop { get; set; }
        public bool SensorUse { get; set; }
        public bool SensorAddOffset { get; set; }
        public double SensorOffset { get; set; }
        public bool SensorUseReference { get; set; }
        public double SensorReferenceLevel { get; set; }
        public TiltRecord Tilt { get; set; }
        public GpsCorrectionMode CorrectionMode { get; set; }
        public double AntLrOffset { get; set; }
        // These next three properties have to be implemented in the model in order to allow
        // the storage and retrieval of generic node information in the persistence storage layer
        public int PreviousNodeIndex { get; set; }                        // !<Previous vertex to which this node is connected
        public int NextNodeIndex { get; set; }                            // !<Next vertex to which this node is connected
        public int ObsExtraIndex { get; set; }                            // !<Index to corresponding entry in ObsExtraManager
    }

    #endregion


    #region RectangularMacroActivity

    public class MacroRectangleModel
    {
        public MacroRectangleModel() { }

        /// <summary>
        /// Name starts as an empty string rather than null, so it can be read without a null check.
        /// </summary>
        private string _Name = "";
        public string Name { get { return _Name; } set { _Name = value; } }

        /// <summary>
        /// Height and Width both start at 1.0, so a new rectangle has unit size instead of zero
        /// area.
        /// </summary>
        private double _Height = 1.0;
        public double Height { get { return _Height; } set { _Height = value; } }

        private double _Width = 1.0;
        public double Width { get { return _Width; } set { _Width = value; } }

        /// <summary>
        /// Rotation has no initializer and starts at 0, and XAlignment starts at the enum's zero
        /// value.
        /// </summary>
        double _Rotation;
        public double Rotation { get { return _Rotation; } set { _Rotation = value; } }

        StringAlignment _XAlignment;
        public StringAlignment XAlignment { get { return _XAlignment; } set { _XAlignment = value; } }

        /// <summary>
        /// YAlignment alone is initialised, to Far, so by default the two axes are aligned
        /// differently.
        /// </summary>
        StringAlignment _YAlignment = StringAlignment.Far;
        public StringAlignment YAlignment { get { return _YAlignment; } set { _YAlignment = value; } }
    }

    #endregion
    #region Background Activity
    public class MapBackgroundModel
    {
        public MapBackgroundModel() { }

        /// <summary>
        /// All three strings start as null, unlike MacroRectangleModel.Name, so readers must check
        /// for null before building paths from them.
        /// </summary>
        private string _bg_map_dir;
        public string BackgroundMapDir { get { return _bg_map_dir; } set { _bg_map_dir = value; } }

        private string _bg_dmap_dir;
        public string BackgroundDMapDir { get { return _bg_dmap_dir; } set { _bg_dmap_dir = value; } }

        private string _mosaic_leaf_name;
        public string MosaicLeafName { get { return _mosaic_leaf_name; } set { _mosaic_leaf_name = value; } }        
    }
    #endregion

    #region MediaFileHandler

    public class MediaFileModel
    {
        /// <summary>
        /// FileName reads and writes _File, which starts as null; CapsuleType starts at its enum's
        /// zero value.
        /// </summary>
        private string _File;
        public string FileName { get { return _File; } set { _File = value; } }

        private CapsuleType _CapsuleType;
        public CapsuleType CapsuleType { get { return _CapsuleType; } set { _CapsuleType = value; } }

        public MediaFileModel()
        {
        }
    }

    #endregion
}
