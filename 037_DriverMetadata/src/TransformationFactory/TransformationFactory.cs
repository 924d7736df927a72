using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using TDDTransformation;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;

namespace TransformationFactory
{
    public partial class TransformationFactory : ITransformationFactory
    {
        /// <summary>
        /// Maps this driver's TectonicPlate values to the TDDTransformation enum in both
        /// directions, so plates pass into the transformation library and come back out as driver
        /// values.
        /// </summary>
        private class TectonicPlateMap : MappingTable<TectonicPlateMap, TectonicPlate, TDDTransformation.TectonicPlate>
        {
            protected override void Fill()
            {
                Add(TectonicPlate.NOT_USED, TDDTransformation.TectonicPlate.NOT_USED);
                Add(TectonicPlate.Eurasian, TDDTransformation.TectonicPlate.Eurasian);
                Add(TectonicPlate.BurmaSingapore, TDDTransformation.TectonicPlate.BurmaSingapore);
                Add(TectonicPlate.India, TDDTransformation.TectonicPlate.India);
                Add(TectonicPlate.Australian_Victoria, TDDTransformation.TectonicPlate.Australian_Victoria);
                Add(TectonicPlate.Australian_Western, TDDTransformation.TectonicPlate.Australian_Western);
                Add(TectonicPlate.Australian_CentralNT, TDDTransformation.TectonicPlate.Australian_CentralNT);
                Add(TectonicPlate.NorthAmerican_CentralWest, TDDTransformation.TectonicPlate.NorthAmerican_CentralWest);
                Add(TectonicPlate.NorthAmerican_East, TDDTransformation.TectonicPlate.NorthAmerican_East);
                Add(TectonicPlate.CentralAmerica, TDDTransformation.TectonicPlate.CentralAmerica);
                Add(TectonicPlate.Nazca, TDDTransformation.TectonicPlate.Nazca);
                Add(TectonicPlate.SouthAmerican, TDDTransformation.TectonicPlate.SouthAmerican);
                Add(TectonicPlate.Caribbean, TDDTransformation.TectonicPlate.Caribbean);
                Add(TectonicPlate.Scotia, TDDTransformation.TectonicPlate.Scotia);
                Add(TectonicPlate.Arabian, TDDTransformation.TectonicPlate.Arabian);
                Add(TectonicPlate.Antarctic, TDDTransformation.TectonicPlate.Antarctic);
                Add(TectonicPlate.Pacific, TDDTransformation.TectonicPlate.Pacific);
                Add(TectonicPlate.NewHebrides, TDDTransformation.TectonicPlate.NewHebrides);
                Add(TectonicPlate.Fijian, TDDTransformation.TectonicPlate.Fijian);
                Add(TectonicPlate.Maoke, TDDTransformation.TectonicPlate.Maoke);
                Add(TectonicPlate.SouthBismarck, TDDTransformation.TectonicPlate.SouthBismarck);
                Add(TectonicPlate.NationalPlateOfLybia, TDDTransformation.TectonicPlate.NationalPlateOfLybia);
                Add(TectonicPlate.Indian_CentralNT, TDDTransformation.TectonicPlate.Indian_CentralNT);
                Add(TectonicPlate.Indian_CentralWest, TDDTransformation.TectonicPlate.Indian_CentralWest);
                Add(TectonicPlate.Indian_North, TDDTransformation.TectonicPlate.Indian_North);
                Add(TectonicPlate.NorthAmerican_RockyMountains, TDDTransformation.TectonicPlate.NorthAmerican_RockyMountains);
                Add(TectonicPlate.NorthAmerican_West, TDDTransformation.TectonicPlate.NorthAmerican_West);
                Add(TectonicPlate.NorthAmerican_North, TDDTransformation.TectonicPlate.NorthAmerican_North);
                Add(TectonicPlate.Greenland, TDDTransformation.TectonicPlate.Greenland);
                Add(TectonicPlate.Australian_North, TDDTransformation.TectonicPlate.Australian_North);
                Add(TectonicPlate.Australian_NSW, TDDTransformation.TectonicPlate.Australian_NSW);
                Add(TectonicPlate.Australian_Southern, TDDTransformation.TectonicPlate.Australian_Southern);
                Add(TectonicPlate.Eurasian_CentralScandinavia, TDDTransformation.TectonicPlate.Eurasian_CentralScandinavia);
                Add(TectonicPlate.Eurasian_CentralWest, TDDTransformation.TectonicPlate.Eurasian_CentralWest);
                Add(TectonicPlate.Eurasian_Northern, TDDTransformation.TectonicPlate.Eurasian_Northern);
                Add(TectonicPlate.InnerMongolia, TDDTransformation.TectonicPlate.InnerMongolia);
                Add(TectonicPlate.LanosMali, TDDTransformation.TectonicPlate.LanosMali);
                Add(TectonicPlate.QuinhamCubango, TDDTransformation.TectonicPlate.QuinhamCubango);
                Add(TectonicPlate.Eurasian_SouthernScandinavia, TDDTransformation.TectonicPlate.Eurasian_SouthernScandinavia);
                Add(TectonicPlate.Eurasian_SouthSouthwestern, TDDTransformation.TectonicPlate.Eurasian_SouthSouthwestern);
                Add(TectonicPlate.Arabian_Southern, TDDTransformation.TectonicPlate.Arabian_Southern);
                Add(TectonicPlate.Arabian_Northern, TDDTransformation.TectonicPlate.Arabian_Northern);
                Add(TectonicPlate.Juan_Fernandez, TDDTransformation.TectonicPlate.Juan_Fernandez);
                Add(TectonicPlate.Eurasian_Danubian, TDDTransformation.TectonicPlate.Eurasian_Danubian);
                Add(TectonicPlate.Easter, TDDTransformation.TectonicPlate.Easter);

                // Plates numbered 45 to 56 are mapped by a numeric cast rather than by name, so
                // both enums must hold the same numbers in this range for the pairs to line up.
                for (int plateNumber = 45; plateNumber <= 56; plateNumber++)
                {
                    Add((TectonicPlate)plateNumber, (TDDTransformation.TectonicPlate)plateNumber);
                }
            }
        }

        /// <summary>
        /// Holds the GeoData directory; each lookup below checks it exists first and returns -1 or
        /// null when it is missing.
        /// </summary>
        private readonly string geoidFilePath;
        private CoordinateTransformation coordinateTransformation = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="geoDataPath">File path where the GeoData is kept and the modules files are at.</param>
        /// <param name="databaseFilePath">Database operation complete file name and path</param>
        /// <param name="tddFilePath">Time Dependent Transformation operation complete file name </param>
        public TransformationFactory(string geoDataPath, string databaseFilePath, string tddFilePath)
        {

            // Kept so later calls can find out whether the data directory still exists, for
            // example after external storage is removed.
            geoidFilePath = geoDataPath;

            coordinateTransformation = new CoordinateTransformation(geoDataPath, databaseFilePath, tddFilePath);


        }

        /// <summary>
        /// Sets the source and target Reference Frames of transformation, checks whether they are subjected to motion correction and returns a <see cref="Brimeto.Ssi.DriverCommon.Interfaces.Gnss.TransformationParameters"/>
        /// </summary>
        public TransformationParameters Initialize(double latitude, double longitude,
            int sourceFrameID, ReferenceFrameEpoch sourceEpochMode, double userSourceEpoch,
            int targetFrameID, ReferenceFrameEpoch targetEpochMode, double userTargetEpoch,
            TectonicPlate tectonicPlate)
        {
            // Without the data directory no transformation can be set up, so null is returned and
            // the library is never called.
            if (!System.IO.Directory.Exists(geoidFilePath))
                return null;

            // The epoch mode is carried across by enum member name, so every ReferenceFrameEpoch
            // name must also exist in RefrenceFrameEpoch or Enum.Parse throws ArgumentException.
            var sourceReferenceFrameDefinition = new ReferenceFrameDefinition
            {
                SystemId = sourceFrameID,
                Epoch = userSourceEpoch,
                ReferenceEpoch = (RefrenceFrameEpoch)Enum.Parse(typeof(RefrenceFrameEpoch), sourceEpochMode.ToString())
            };

            var targetReferenceFrameDefinition = new ReferenceFrameDefinition
            {
                SystemId = targetFrameID,
                Epoch = userTargetEpoch,
                ReferenceEpoch = (RefrenceFrameEpoch)Enum.Parse(typeof(RefrenceFrameEpoch), targetEpochMode.ToString())
            };

            // Source and target frames and the plate must be set before
            // InitializeTimeDependentTransformation, which runs on this state.
            coordinateTransformation.SetSourceAndTargetReferenceFrames(sourceReferenceFrameDefinition, targetReferenceFrameDefinition, MappingTable<TectonicPlateMap, TectonicPlate, TDDTransformation.TectonicPlate>.Map.MapKeyToValue(tectonicPlate));

            // Returns null when no time-dependent transformation can be built for this position;
            // the null is passed on to the caller.
            var transformationParameters = coordinateTransformation.InitializeTimeDependentTransformation(latitude, longitude);

            if(transformationParameters == null)
                return null;

            var transformationResult = new TransformationParameters();

            // Source, Target and SourceGlobal can each be null on their own; a null part stays
            // unset on the result.
            if (transformationParameters.Source != null)
                transformationResult.Source = GetConvertedReferenceSystem(transformationParameters.Source);

            if (transformationParameters.Target != null)
                transformationResult.Target = GetConvertedReferenceSystem(transformationParameters.Target);

            if (transformationParameters.SourceGlobal != null)
                transformationResult.SourceGlobal = GetConvertedReferenceSystem(transformationParameters.SourceGlobal);

            // The plate returned may differ from the one passed in, so it is mapped back and not
            // copied from the argument.
            transformationResult.TectonicPlate = MappingTable<TectonicPlateMap, TectonicPlate, TDDTransformation.TectonicPlate>.Map.MapValueToKey(transformationParameters.TectonicPlate);

            return transformationResult;
        }


        /// <summary>
        /// Converts the referenceSystem from that is used in TransformationAPI to ITransformationFactory
        /// </summary>
        /// <param name="referenceSystem"><see cref="ReferenceSystem">ReferenceSystem</see> that is taken as input</param>
        private static ReferenceSystemParams GetConvertedReferenceSystem(ReferenceSystem referenceSystem)
        {
            // Copies the five fields one by one across the two API types; any field added to
            // ReferenceSystem has to be added here too.
            return new ReferenceSystemParams
            {
                ReferenceFrameId = referenceSystem.ReferenceFrameId,
                ReferenceFrameName = referenceSystem.ReferenceFrameName,
                ReferenceGlobalEpsgId = referenceSystem.ReferenceGlobalEpsgId,
                ReferenceISOId = referenceSystem.ReferenceISOId,
                ReferenceEpoch = referenceSystem.ReferenceEpoch
            };
        }

        /// <summary>
        /// Returns the refrence Epoch for a <paramref name="referenceFrameID"/>
        /// </summary>
        public double GetReferenceEpoch(int referenceFrameID)
        {
            // -1 marks a missing data directory; it is returned without calling the library.
            if (!System.IO.Directory.Exists(geoidFilePath))
                return -1;

            return coordinateTransformation.GetReferenceFrameEpoch(referenceFrameID);
        }

        /// <summary>
        /// Returns the Global EPSG ID for a <paramref name="referenceFrameID"/>
        /// </summary>
        public int GetGlobalEpsgId(int referenceFrameID)
        {
            // -1 marks a missing data directory; it is returned without calling the library.
            if (!System.IO.Directory.Exists(geoidFilePath))
                return -1;

            return coordinateTransformation.GetTargetGlobalEpsgId(referenceFrameID);
        }

        /// <summary>
        /// Returns the refrence Frame ID for a <paramref name="epsgId"/>
        /// </summary>
        public int GetReferenceFrameIDFromGlobalEpsgId(int epsgId)
        {
            // -1 marks a missing data directory; it is returned without calling the library.
            if (!System.IO.Directory.Exists(geoidFilePath))
                return -1;

            return coordinateTransformation.GetReferenceFrameIDFromGlobalEpsgId(epsgId);
        }

        /// <summary>
        /// Returns the Reference Frame ID corresponding to the given <paramref name="isoId"/>.
        /// </summary>
        /// <param name="isoId">ISO ID</param>
        public int GetReferenceFrameIDFromISOId(int isoId)
        {
            // -1 marks a missing data directory; it is returned without calling the library.
            if (!System.IO.Directory.Exists(geoidFilePath))
                return -1;

            return coordinateTransformation.GetReferenceFrameIDFromISOId(isoId);
        }

        /// <summary>
        /// Gets the reference name for a <paramref name="referenceFrameId"/>
        /// </summary>
        public string GetReferenceName(int referenceFrameId)
        {
            // Null marks a missing data directory; it is returned without calling the library.
            if (!System.IO.Directory.Exists(geoidFilePath))
                return null;

            // The id is passed by ref, so the library can change this local copy; the caller's
            // argument is never affected.
            return coordinateTransformation.GetReferenceName(ref referenceFrameId);
        }

        /// <summary>
        /// Get Tectonic Plates that are nearest neighbours (i.e. share a boundary with) the
        /// Tectonic Plate at the specified <paramref name="latitude"/>, <paramref name="longitude"/>
        /// </summary>
        public IEnumerable<TectonicPlate> GetTectonicPlateNeighbours(in double latitude, in double longitude, in double height)
        {
            // No directory check here, unlike the lookups above.
            var neighbours = coordinateTransformation.GetTectonicPlateNeighbours(new Coordinates(latitude, longitude, height));
            // ToList evaluates the mapping now, so a plate missing from the map fails inside this
            // call and not later when the result is enumerated.
            return neighbours.Select(tectonicPlate => MappingTable<TectonicPlateMap, TectonicPlate, TDDTransformation.TectonicPlate>.Map.MapValueToKey(tectonicPlate)).ToList();
        }

        /// <summary>
        /// Initializes GeoidDataManager singleton.
        /// </summary>
        /// <param name="geoidGridFileFullPath"> Full path to the geoid grid file</param>
        /// <returns> True if successfully initialized.</returns>
        public bool InitializeGeoidTransformer(string geoidGridFileFullPath)
        {
            // Its return value is the only sign of whether the grid file was loaded.
            return coordinateTransformation.SetGeoid(geoidGridFileFullPath);
        }

        /// <summary>
        /// Returns whether the Geoid Model is WGS 84 ellipsoid based or not.
        /// </summary>
        public bool IsGeoidModelWGS84Based()
        {
            return coordinateTransformation.IsGeoidModelWGS84Based();
        }

        /// <summary>
        /// Validates whether the Geoid File is a valid .bgf or not.
        /// </summary>
        /// <param name="value">full file name including path. E.g. C:\Temp\CHGeo2004.bgf</param>
        public void ValidateGeoidFileExtension(string value)
        {
            coordinateTransformation.ValidateGeoidFileExtension(value);
        }

        /// <summary>
        /// Checks whether the given geoid file is valid or not.
        /// </summary>
        /// <param name="value">full file name including path. E.g. C:\Temp\CHGeo2004.bgf</param>
        public void ValidateGeoidFileExists(string value)
        {
            coordinateTransformation.ValidateGeoidFileExists(value);
        }

        /// <summary>
        /// Gets the Geoid model frame name in the grid.
        /// </summary>
        public string GetGeoidModelName()
        {
            return coordinateTransformation.GetGeoidModelName();
        }

        /// <summary>
        /// Returns the ISOId of the ReferenceFrame with id as <paramref name="systemId"/>
        /// </summary>
        /// <param name="systemId"></param>
        /// <returns>ISO ID of the Reference Frame</returns>
        public int GetISOId(int systemId)
        {
            return coordinateTransformation.GetISOID(systemId);
        }

        /// <summary>
        /// Transforms a position given in the frame <paramref name="sourceFrameID"/> at epoch
        /// <paramref name="srcEpoch"/> into the target frame set up by Initialize, for the GPS time
        /// <paramref name="gpsTime"/>; null when the data directory is missing or the library gives
        /// no result.
        /// </summary>
        public TransformationResult Transform(int sourceFrameID, in double srcEpoch, in double srcL, in double srcG, in double srcH, long gpsTime)
        {
            if (!System.IO.Directory.Exists(geoidFilePath))
                return null;

            var transformed = coordinateTransformation.Transform(sourceFrameID, srcEpoch, new Coordinates(srcL, srcG, srcH), gpsTime);
            if (transformed == null)
                return null;

            return new TransformationResult
            {
                Latitude = transformed.Latitude,
                Longitude = transformed.Longitude,
                Height = transformed.Height
            };
        }

        /// <summary>
        /// Explicit interface implementation; it forwards to the class's own Transform overload.
        /// </summary>
        TransformationResult ITransformationFactory.Transform(int sourceFrameID, in double srcEpoch, in double srcL, in double srcG, in double srcH, long gpsTime)
        {
            return Transform(sourceFrameID, in srcEpoch, in srcL, in srcG, in srcH, gpsTime);
        }

        /// <summary>
        /// Explicit interface implementation that forwards to the public method above.
        /// </summary>
        IEnumerable<TectonicPlate> ITransformationFactory.GetTectonicPlateNeighbours(in double latitude, in double longitude, in double height)
        {
            return GetTectonicPlateNeighbours(in latitude, in longitude, in height);
        }
    }
}
