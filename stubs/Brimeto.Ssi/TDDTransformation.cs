// Stand-in for the time-dependent (plate-tectonic) datum transformation library TDDTransformation, shipped with the
// Brimeto.Ssi driver SDK (built into this project). A plain stand-in: it holds the frames and geoid it is given and
// checks geoid files, but has no reference-frame database or plate model, so lookups find nothing and no
// time-dependent transformation is set up.
using System;
using System.Collections.Generic;
using System.IO;

namespace TDDTransformation
{
    /// <summary>The tectonic plates; the SDK's driver interfaces use this enum too.</summary>
    public enum TectonicPlate
    {
        NOT_USED = 0,
        Eurasian = 1,
        BurmaSingapore = 2,
        India = 3,
        Australian_Victoria = 4,
        Australian_Western = 5,
        Australian_CentralNT = 6,
        NorthAmerican_CentralWest = 7,
        NorthAmerican_East = 8,
        CentralAmerica = 9,
        Nazca = 10,
        SouthAmerican = 11,
        Caribbean = 12,
        Scotia = 13,
        Arabian = 14,
        Antarctic = 15,
        Pacific = 16,
        NewHebrides = 17,
        Fijian = 18,
        Maoke = 19,
        SouthBismarck = 20,
        NationalPlateOfLybia = 21,
        Indian_CentralNT = 22,
        Indian_CentralWest = 23,
        Indian_North = 24,
        NorthAmerican_RockyMountains = 25,
        NorthAmerican_West = 26,
        NorthAmerican_North = 27,
        Greenland = 28,
        Australian_North = 29,
        Australian_NSW = 30,
        Australian_Southern = 31,
        Eurasian_CentralScandinavia = 32,
        Eurasian_CentralWest = 33,
        Eurasian_Northern = 34,
        InnerMongolia = 35,
        LanosMali = 36,
        QuinhamCubango = 37,
        Eurasian_SouthernScandinavia = 38,
        Eurasian_SouthSouthwestern = 39,
        Arabian_Southern = 40,
        Arabian_Northern = 41,
        Juan_Fernandez = 42,
        Eurasian_Danubian = 43,
        Easter = 44
    }

    /// <summary>How the epoch of a reference frame is chosen.</summary>
    public enum RefrenceFrameEpoch
    {
        ObservationEpoch,
        ReferenceEpoch,
        UserDefinedEpoch
    }

    public class ReferenceFrameDefinition
    {
        public int SystemId { get; set; }
        public double Epoch { get; set; }
        public RefrenceFrameEpoch ReferenceEpoch { get; set; }
    }

    public class ReferenceSystem
    {
        public ReferenceSystem(int referenceFrameId, string referenceFrameName, int referenceGlobalEpsgId, int referenceISOId, double referenceEpoch)
        {
            ReferenceFrameId = referenceFrameId;
            ReferenceFrameName = referenceFrameName;
            ReferenceGlobalEpsgId = referenceGlobalEpsgId;
            ReferenceISOId = referenceISOId;
            ReferenceEpoch = referenceEpoch;
        }

        public int ReferenceFrameId { get; private set; }
        public string ReferenceFrameName { get; private set; }
        public int ReferenceGlobalEpsgId { get; private set; }
        public int ReferenceISOId { get; private set; }
        public double ReferenceEpoch { get; private set; }
    }

    public class Coordinates
    {
        public Coordinates(double latitude, double longitude, double height)
        {
            Latitude = latitude;
            Longitude = longitude;
            Height = height;
        }

        public double Latitude { get; private set; }
        public double Longitude { get; private set; }
        public double Height { get; private set; }
    }

    /// <summary>The frames of a time-dependent transformation set up for a position.</summary>
    public class TimeDependentTransformationParameters
    {
        public ReferenceSystem Source { get; set; }
        public ReferenceSystem Target { get; set; }
        public ReferenceSystem SourceGlobal { get; set; }
        public TectonicPlate TectonicPlate { get; set; }
    }

    public class CoordinateTransformation
    {
        private const string GeoidFileExtension = ".bgf";
        private readonly string geoDataPath;
        private readonly string databaseFilePath;
        private readonly string tddFilePath;
        private ReferenceFrameDefinition source;
        private ReferenceFrameDefinition target;
        private TectonicPlate tectonicPlate;
        private string geoidFile;

        public CoordinateTransformation(string geoDataPath, string databaseFilePath, string tddFilePath)
        {
            this.geoDataPath = geoDataPath;
            this.databaseFilePath = databaseFilePath;
            this.tddFilePath = tddFilePath;
        }

        public void SetSourceAndTargetReferenceFrames(ReferenceFrameDefinition source, ReferenceFrameDefinition target, TectonicPlate tectonicPlate)
        {
            this.source = source;
            this.target = target;
            this.tectonicPlate = tectonicPlate;
        }

        /// <summary>Null: no reference-frame database here, so no transformation can be set up for the position.</summary>
        public TimeDependentTransformationParameters InitializeTimeDependentTransformation(double latitude, double longitude)
        {
            if (source == null || target == null)
                throw new InvalidOperationException("Source and target reference frames must be set first");
            return null;
        }

        /// <summary>
        /// Transforms coordinates of the source frame at the source epoch into the target frame; null: no
        /// time-dependent transformation is set up here (see InitializeTimeDependentTransformation).
        /// </summary>
        public Coordinates Transform(int sourceFrameId, double sourceEpoch, Coordinates coordinates, long gpsTime)
        {
            if (source == null || target == null)
                throw new InvalidOperationException("Source and target reference frames must be set first");
            return null;
        }

        public double GetReferenceFrameEpoch(int referenceFrameId)
        {
            return -1;
        }

        public int GetTargetGlobalEpsgId(int referenceFrameId)
        {
            return -1;
        }

        public int GetReferenceFrameIDFromGlobalEpsgId(int epsgId)
        {
            return -1;
        }

        public int GetReferenceFrameIDFromISOId(int isoId)
        {
            return -1;
        }

        public int GetISOID(int systemId)
        {
            return -1;
        }

        public string GetReferenceName(ref int referenceFrameId)
        {
            return null;
        }

        public IEnumerable<TectonicPlate> GetTectonicPlateNeighbours(Coordinates coordinates)
        {
            return new TectonicPlate[0];
        }

        public void ValidateGeoidFileExtension(string fileName)
        {
            if (!string.Equals(Path.GetExtension(fileName), GeoidFileExtension, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Geoid file must be a " + GeoidFileExtension + " file", "fileName");
        }

        public void ValidateGeoidFileExists(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Geoid file not found", fileName);
        }

        /// <summary>Takes the geoid grid file when it is an existing .bgf file.</summary>
        public bool SetGeoid(string geoidGridFileFullPath)
        {
            if (string.IsNullOrEmpty(geoidGridFileFullPath) || !File.Exists(geoidGridFileFullPath)
                || !string.Equals(Path.GetExtension(geoidGridFileFullPath), GeoidFileExtension, StringComparison.OrdinalIgnoreCase))
                return false;
            geoidFile = geoidGridFileFullPath;
            return true;
        }

        public string GetGeoidModelName()
        {
            return geoidFile == null ? null : Path.GetFileNameWithoutExtension(geoidFile);
        }

        /// <summary>Whether the geoid model is on the WGS 84 ellipsoid; no model is known here, so false.</summary>
        public bool IsGeoidModelWGS84Based()
        {
            return false;
        }
    }
}
