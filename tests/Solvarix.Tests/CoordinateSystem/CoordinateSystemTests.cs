/*
 * Runs coordinate system jobs end to end. Selections written into the GNSS settings manager build
 * a CoordinateSystem, which converts WGS 84 positions to grid and back, saves its settings file
 * and lists the grid files it needs. JXL imports, geoid grid interpolation and a two-point plane
 * calibration are tested directly on their utility classes. The constructor rebuilds the
 * dependency container and resets the geodata configuration for every test, and Dispose removes
 * the temporary folders and resets both again. Because the container is shared, the class joins
 * the DependencyManager collection, which keeps it from running in parallel with the other classes
 * in that collection.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Brimeto.CsdManagementWrapper;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IFolderProvider;
using Solvarix.Tests.Storage;
using Xunit;
using CrsSystem = Brimeto.Solvarix.CoordinateSystem.CoordinateSystem;

namespace Solvarix.Tests.CoordinateSystem
{
    /// <summary>
    /// Coordinate system jobs through 014's classes, with the services SolvarixApplication
    /// registers for them (settings, coordinate system and unit managers; diagnostics, folders and
    /// translations as small test implementations). Selections are "id,name" texts of the
    /// coordinate system database the CSD stand-in ships.
    /// </summary>
    [Collection("DependencyManager")]
    public class CoordinateSystemTests : IDisposable
    {
        /// <summary>
        /// Each selection is an id, then a comma, then a name. The datum text carries three numbers
        /// before its name.
        /// </summary>
        private const string WorldUtm = "1,World wide/UTM";
        private const string Utm32North = "103,32 North";
        private const string Wgs84Datum = "1,0,1,WGS 1984";
        private const string NoGeoid = "0,None";

        private readonly IFolderProvider _folders;

        public CoordinateSystemTests()
        {
            // Every Add happens before FinishInitialization, and the folder provider is fetched
            // only after it.
            DependencyManager.ResetService();
            DependencyManager.Add<Brimeto.Solvarix.IDiagnostics.IDiagnostics, RecordingDiagnostics>(InjectionType.SINGLETON);
            DependencyManager.Add<IFolderProvider, TempFolders>(InjectionType.SINGLETON);
            DependencyManager.Add<ITranslationManager, IdTranslations>(InjectionType.SINGLETON);
            DependencyManager.Add<ICoordinateSystemManager, CoordinateSystemManager>(InjectionType.SINGLETON);
            DependencyManager.Add<IGNSSSettingManager, GNSSSettingManager>(InjectionType.SINGLETON);
            DependencyManager.Add<IUnitManager, UnitManager>(InjectionType.SINGLETON);
            // A calibration observation reads the rover antenna height when it is made.
            DependencyManager.Add<IGNSSDriverModel, Brimeto.Solvarix.Core.Model.GNSSDriverModel>(InjectionType.SINGLETON);
            DependencyManager.FinishInitialization();
            // Kept so that tests can build paths under its Settings, GeodataDir and FixedDir
            // folders, and so that Dispose can remove them.
            _folders = DependencyManager.Get<IFolderProvider>();
            // The geodata folder is set once per configuration; each test has its own folder.
            TGLConfig.ResetConfigured();
        }

        /// <summary>
        /// Runs after every test. The folder provider is disposed only when it implements
        /// IDisposable. The configuration and the container are then reset, so the next constructor
        /// starts from nothing.
        /// </summary>
        public void Dispose()
        {
            (_folders as IDisposable)?.Dispose();
            TGLConfig.ResetConfigured();
            DependencyManager.ResetService();
        }

        /// <summary>
        /// All four selections are written before the CoordinateSystem is built, so the new object
        /// picks up this test's choice from the settings singleton registered in the constructor.
        /// </summary>
        private static CrsSystem Select(string system, string zone, string datum, string geoid)
        {
            var settings = DependencyManager.Get<IGNSSSettingManager>();
            settings.Survey_SystemSelected = system;
            settings.Survey_ZoneSelected = zone;
            settings.Survey_DatumSelected = datum;
            settings.Survey_GeoidSelected = geoid;
            return new CrsSystem(EngineWithoutProjectTransformation());
        }

        /// <summary>
        /// Converts degrees to radians, the unit earthcoord takes for latitude and longitude. For
        /// example, 180 gives pi.
        /// </summary>
        private static double Rad(double degrees) => degrees * Math.PI / 180.0;

        [Fact]
        public void Wgs84PointToUtmAndBackWithinAMillimetre()
        {
            var crs = Select(WorldUtm, Utm32North, Wgs84Datum, NoGeoid);
            var wgs84 = new earthcoord(Rad(50.1), Rad(8.7), 120.0);

            var grid = crs.DeriveCoordFromWGS84(wgs84);
            var back = crs.DeriveWGS84FromCoord(grid);

            Assert.True(grid.IsValid());
            // UTM 32 North: central meridian 9 degrees east, false easting 500 km; 8.7 E lies west of it.
            Assert.InRange(grid.E, 478000.0, 500000.0);
            Assert.InRange(grid.N, 5540000.0, 5560000.0);
            // An angular difference in radians times the equatorial radius gives metres along the
            // meridian. The longitude term is also scaled by cos(lat), because a parallel at 50.1
            // degrees is only about 0.64 of the equator's length.
            const double earthRadius = 6378137.0;
            Assert.True(Math.Abs(back.lat - wgs84.lat) * earthRadius < 0.001);
            Assert.True(Math.Abs(back.lon - wgs84.lon) * earthRadius * Math.Cos(wgs84.lat) < 0.001);
            Assert.True(Math.Abs(back.alt - wgs84.alt) < 0.001);
        }

        [Fact]
        public void SelectedSystemIsSavedAsSettingsFile()
        {
            var crs = Select(WorldUtm, Utm32North, Wgs84Datum, NoGeoid);

            crs.SaveCoordinateSystemSettings();

            // The geoid output is discarded. The display names are the name parts of the "id,name"
            // selections.
            crs.GetCoordinateSystemSettings4Display(out var system, out var zone, out var datum, out _);
            Assert.Equal(("World wide/UTM", "32 North", "WGS 1984"), (system, zone, datum));
            // The file on disk must equal, byte for byte, the settings bytes that the object
            // reports.
            var saved = File.ReadAllBytes(Path.Combine(_folders.Settings, "CoordTransSettings.bin"));
            Assert.Equal(crs.GetBrimetoCoordinateSystemSettings(), saved);
        }

        [Fact]
        public void UnknownZoneGivesNoTransformation()
        {
            // Zone 999 is not in the database. The conversion still returns a grid coordinate, but
            // its IsValid is false; nothing is thrown.
            var crs = Select(WorldUtm, "999,Nowhere", Wgs84Datum, NoGeoid);

            var grid = crs.DeriveCoordFromWGS84(new earthcoord(Rad(50.0), Rad(9.0), 0.0));

            Assert.False(grid.IsValid());
        }

        [Fact]
        public void MissingGeoidFileIsReportedAsRequiredGridFile()
        {
            // Gauss-Krueger zone 3 comes with the GCG2016 geoid, whose file is not in the geodata folder.
            var crs = Select("3,Germany", "301,Gauss-Krueger Zone 3", "5,3,1,DHDN", "3,GCG2016 (Germany)");

            // After Restart, the object lists the geoid file it looked for and did not find, and
            // it gives no valid transformation.
            crs.Restart(true, true);

            Assert.Equal(new[] { "GCG2016.ggf" }, crs.RequiredGridFiles);
            Assert.False(crs.DeriveCoordFromWGS84(new earthcoord(Rad(50.0), Rad(9.0), 0.0)).IsValid());
        }

        [Fact]
        public void JxlCoordinateSystemIsImported()
        {
            // The JXL is written into the geodata folder. The Jxl helper fills in the system, zone
            // and datum names and the datum type element.
            var jxl = Path.Combine(_folders.GeodataDir, "site.jxl");
            File.WriteAllText(jxl, Jxl("Site grid", "Zone A", "Site datum", "<Type>SevenParameter</Type>"));
            CSMCoordinateSystemContainer container = null;

            // The container starts as null and is passed by ref for the loader to fill.
            // GetSelectedRecordJXL is read after the load, and it is null when the load was
            // refused, as the next test shows.
            var result = TGLUtils.LoadCoordinateSystemFromJXL(ref container, jxl);

            Assert.Equal(csmErrorCode.Success, result);
            var record = TGLUtils.GetSelectedRecordJXL();
            Assert.Equal(("Site grid", "Zone A", "Site datum"), (record.SystemName(), record.ZoneName(), record.DatumName()));
            Assert.Equal(csmDatumTypes.cdtSevenParameter, record.DatumType());
            // The central meridian of 9 in the XML comes back in radians. The geoid file name is
            // the GeoidName element with a .ggf extension.
            Assert.Equal(Rad(9.0), record.ZoneOriginLongitude(), 12);
            Assert.Equal("SITEGEOID.ggf", record.GeoidFileName());
        }

        [Fact]
        public void JxlGridDatumWithoutItsGridFilesIsRefused()
        {
            var jxl = Path.Combine(_folders.GeodataDir, "grid.jxl");
            // This grid datum names the grid SITE, whose grid files are not in the geodata folder.
            // The loader therefore returns ErrorProjectionInvalidDatum and selects no record.
            File.WriteAllText(jxl, Jxl("Site grid", "Zone B", "Grid datum", "<Type>GridDatum</Type><GridName>SITE</GridName>"));
            CSMCoordinateSystemContainer container = null;

            var result = TGLUtils.LoadCoordinateSystemFromJXL(ref container, jxl);

            Assert.Equal(csmErrorCode.ErrorProjectionInvalidDatum, result);
            Assert.Null(TGLUtils.GetSelectedRecordJXL());
        }

        [Fact]
        public void MissingJxlFileCannotBeOpened()
        {
            CSMCoordinateSystemContainer container = null;

            // A path that does not exist gives cmeCannotOpenFile rather than an exception.
            var result = TGLUtils.LoadCoordinateSystemFromJXL(ref container, Path.Combine(_folders.GeodataDir, "absent.jxl"));

            Assert.Equal(csmErrorCode.cmeCannotOpenFile, result);
        }

        [Fact]
        public void GeoidHeightIsInterpolatedFromGridFile()
        {
            // 3 x 3 nodes, one degree apart from 50 N 8 E, stored row by row (one latitude a row) as
            // 4-byte floats; the height rises 1 m a degree northwards and 2 m a degree eastwards.
            using (var writer = new BinaryWriter(File.Create(Path.Combine(_folders.FixedDir, "test.geo"))))
            {
                // Each value is 40 plus the latitude index plus twice the longitude index. So the
                // node at 50 N 8 E holds 40, and the node at 52 N 10 E holds 46.
                for (int lat = 0; lat < 3; lat++)
                {
                    for (int lon = 0; lon < 3; lon++)
                    {
                        writer.Write((float)(40.0 + lat + 2.0 * lon));
                    }
                }
            }
            // The grid covers 50 to 52 N and 8 to 10 E in one-degree steps. DataPrecision 4
            // matches the 4-byte floats written above, and HeightOutside is the value handed back
            // for points beyond the grid.
            var model = new geoid("test.geo", "Test")
            {
                LatStart = 50.0, LatBand = 2.0, LonStart = 8.0, LonBand = 2.0,
                IncrementLat = 1.0, IncrementLon = 1.0, DataPrecision = 4, HeightOutside = -999.0,
            };

            double inside = 0.0;
            double outside = 0.0;
            // The stored heights vary linearly, so interpolating at 50.5 N 8.25 E must give 40 +
            // 0.5 + 2 × 0.25 = 41.
            Assert.True(model.GetGeoidHt(50.5, 8.25, ref inside, false));
            // 55 N lies beyond the 52 N edge. The call still returns true, but it writes
            // HeightOutside, -999.
            Assert.True(model.GetGeoidHt(55.0, 8.25, ref outside, false));

            Assert.Equal(41.0, inside, 6);
            Assert.Equal(-999.0, outside);
        }

        [Fact]
        public void TwoPointPlaneCalibrationTurnedAQuarterKeepsAPositiveScale()
        {
            // The second point lies 10 m east on the plane and 20 m north in the adjusted grid:
            // a turn of 90 degrees and a scale of 2.
            var calibration = new gpscalibrec();
            // Both observations have weight 1 and idtype 2. The first plane point coincides with
            // its adjusted point, so the second pair alone sets the turn and the scale.
            calibration.obs.Add(new calibobsrec { planecoordindex = 0, idtype = 2, wt = 1.0, planecoord = new coord(0.0, 0.0, 0.0), adjustcoord = new coord(0.0, 0.0, 0.0) });
            calibration.obs.Add(new calibobsrec { planecoordindex = 1, idtype = 2, wt = 1.0, planecoord = new coord(10.0, 0.0, 0.0), adjustcoord = new coord(0.0, 20.0, 0.0) });

            // The calibration record is passed by ref. The fitted parameters land in gcal.pars,
            // where, as the assertions read them, index 2 holds the turn in degrees and index 3
            // the scale.
            Assert.True(gpstools.Adjustment2D2pt(ref calibration, false, 1.0));

            Assert.Equal(90.0, calibration.gcal.pars[2], 6);
            Assert.Equal(2.0, calibration.gcal.pars[3], 6);
        }

        private static string Jxl(string system, string zone, string datumName, string datumType)
        {
            // Puts the three names into their elements and places the caller's datum type XML,
            // unescaped, inside Datum. The projection is transverse Mercator with central meridian
            // 9 and false easting 500000, and the vertical adjustment names the geoid SITEGEOID.
            return string.Format(CultureInfo.InvariantCulture, @"<?xml version=""1.0"" encoding=""UTF-8""?>
<JOBFile>
  <Environment>
    <CoordinateSystem>
      <SystemName>{0}</SystemName>
      <ZoneName>{1}</ZoneName>
      <DatumName>{2}</DatumName>
      <Projection>
        <Type>TransverseMercator</Type>
        <Scale>0.9996</Scale>
        <GridOrientation>IncreasingNorthEast</GridOrientation>
        <OriginLatitude>0</OriginLatitude>
        <CentralMeridian>9</CentralMeridian>
        <FalseNorthing>0</FalseNorthing>
        <FalseEasting>500000</FalseEasting>
      </Projection>
      <Datum>
        {3}
        <EarthRadius>6378137</EarthRadius>
        <Flattening>0.00335281066474748</Flattening>
        <Direction>LocalToWGS84</Direction>
        <TranslationX>1</TranslationX>
        <TranslationY>2</TranslationY>
        <TranslationZ>3</TranslationZ>
        <RotationX>0</RotationX>
        <RotationY>0</RotationY>
        <RotationZ>0</RotationZ>
        <Scale>0</Scale>
      </Datum>
      <VerticalAdjustment>
        <Type>GeoidModel</Type>
        <GeoidName>SITEGEOID</GeoidName>
      </VerticalAdjustment>
    </CoordinateSystem>
  </Environment>
</JOBFile>", system, zone, datumName, datumType);
        }

        /// <summary>
        /// The engine as CoordinateSystem asks it: a project store with no project transformation;
        /// every other member answers its type's default.
        /// </summary>
        private static ISolvarix EngineWithoutProjectTransformation()
        {
            return DefaultAnswers.Create<ISolvarix>();
        }

        /// <summary>
        /// A DispatchProxy that implements any interface at run time and answers each call from the
        /// method's return type alone, ignoring the arguments.
        /// </summary>
        public class DefaultAnswers : DispatchProxy
        {
            public static T Create<T>() => DispatchProxy.Create<T, DefaultAnswers>();

            /// <summary>
            /// A void method returns null. An interface return type gets a new proxy of that
            /// interface, built by invoking Create through reflection with that type as the generic
            /// argument, so chained member access never meets null. A value type gets its default
            /// instance, such as 0 or false. Any other reference type, strings included, gets null.
            /// </summary>
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                var type = targetMethod.ReturnType;
                if (type == typeof(void))
                    return null;
                if (type.IsInterface)
                    return typeof(DefaultAnswers).GetMethod(nameof(Create)).MakeGenericMethod(type).Invoke(null, null);
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
        }

        /// <summary>
        /// Translations that hand back the resource id itself as text, or the given default string
        /// when there is one, in the invariant culture. Language setup does nothing.
        /// </summary>
        internal sealed class IdTranslations : ITranslationManager
        {
            public CultureInfo CurrentCultureInfo => CultureInfo.InvariantCulture;
            public string GetTranslationFromId(int resourceId) => resourceId.ToString(CultureInfo.InvariantCulture);
            public string GetTranslationFromId(string resourceIdString) => resourceIdString;
            public string GetTranslationFromId(string resourceIdString, string defaultString) => defaultString ?? resourceIdString;
            public void SetLanguageConfiguration(CultureInfo cultureInfo = null) { }
            public object SetLanguageConfigurationToApp(object contextObject) => contextObject;
        }
    }
}
