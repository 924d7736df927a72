/*
 * Registers an Android GNSS proxy driver described by DriverInformation and, on first read of
 * TransformationFactory, builds and caches a transformation factory rooted in a geodata folder.
 */
using Android.Content;
using Brimeto.Ssi.DriverProxy.Gnss.Android;
using Brimeto.Ssi.DriverProxy.Gnss.Android.Bridge;
using Brimeto.Ssi.DriverProxy.Gnss;
using DriverMetadata;

namespace Brimeto.Ssi.Driver.CarpoBased.Driver.SP80.Android
{
  [SensorDriver(typeof(DriverInformation))]
  public class SP80Driver : ProxyGnssDriver
  {
    private Brimeto.Ssi.DriverCommon.Interfaces.Gnss.ITransformationFactory mTransformationFactory = null;
    public override Brimeto.Ssi.DriverCommon.Interfaces.Gnss.ITransformationFactory TransformationFactory
    {
      get
      {
        // Built once; later reads return the cached instance.
        if (mTransformationFactory == null)
        {
          string geoidFilePath = System.IO.Path.Combine(global::Android.App.Application.Context.GetExternalFilesDir(null).AbsolutePath, "GeoData");

          IApplicationLicenseV2 license = License as IApplicationLicenseV2;
          string aFileName = license != null ? license.SyncGeoidFile("CoordSystemFiles.lst") : null;

          // When the license is an IApplicationLicenseV2 and syncing returns a non-blank file
          // name, that file's folder replaces the default GeoData path; otherwise the default path
          // stays.
          if (!string.IsNullOrWhiteSpace(aFileName))
          {
            geoidFilePath = System.IO.Path.GetDirectoryName(aFileName);
          }

          // Both XML databases are looked up in the same folder as the geoid data.
          string databaseFilePath = System.IO.Path.Combine(geoidFilePath, "CoordSystemDatabase.xml");
          string tddFilePath = System.IO.Path.Combine(geoidFilePath, "TimeDependentTransformationDatabase.xml");
          mTransformationFactory = new global::TransformationFactory.TransformationFactory(geoidFilePath, databaseFilePath, tddFilePath);
        }

        return mTransformationFactory;
      }
    }
  }
}
