// Stand-in for Brimeto.CsdManagementWrapper.ICoordinateSystem, the record of one selected coordinate system
// (system, zone, datum, ellipsoid, geoid and adjustments) as the native CSD library hands it out.
using System;

namespace Brimeto.CsdManagementWrapper
{
    /// <summary>Angles are in radians, distances in metres, the datum scale in ppm.</summary>
    public interface ICoordinateSystem : IDisposable
    {
        string SystemName();
        string ZoneName();
        csmZoneTypes ZoneType();
        double ZoneOriginLatitude();
        double ZoneOriginLongitude();
        double ZoneOriginNorth();
        double ZoneOriginEast();
        bool ZoneHasOriginScale();
        double ZoneOriginScale();
        bool ZoneHasNorthParallel();
        double ZoneNorthParallel();
        bool ZoneHasSouthParallel();
        double ZoneSouthParallel();
        bool ZoneIsSouthAzimuth();
        bool ZoneIsSouthGrid();
        bool ZoneIsWestGrid();
        double ZoneFerroConstant();
        csmMercAngleAzimuthType ZoneAzimuthType();
        csmMercAngleOriginType ZoneOriginType();
        double ZoneRectify();
        double ZoneAzimuth();
        int ZoneDenmarkCoordinateSystem();
        string ZoneGridFileName();
        void SetZoneGridFileName(string value);
        bool ZoneHasShiftGridFile();
        string ZoneShiftGridFileName();
        void SetZoneShiftGridFileName(string value);
        string ZoneNorthGridFileName();
        void SetZoneNorthGridFileName(string value);
        string ZoneEastGridFileName();
        void SetZoneEastGridFileName(string value);
        string SnakeGridFileName();
        void SetSnakeGridFileName(string value);

        string EllipseName();
        double EllipseA();
        double EllipseInverseFlat();

        string DatumName();
        void SetDatumName(string value);
        csmDatumTypes DatumType();
        double DatumTranslationX();
        double DatumTranslationY();
        double DatumTranslationZ();
        double DatumRotationX();
        double DatumRotationY();
        double DatumRotationZ();
        double DatumScale();
        string DatumLatitudeShiftGridFileName();
        void SetDatumLatitudeShiftGridFileName(string value);
        string DatumLongitudeShiftGridFileName();
        void SetDatumLongitudeShiftGridFileName(string value);
        bool DatumHasHeightShiftGridFile();
        string DatumHeightShiftGridFileName();
        void SetDatumHeightShiftGridFileName(string value);
        string DatumRtdFileName();

        bool HasGeoid();
        string GeoidName();
        void SetGeoidName(string value);
        string GeoidFileName();
        void SetGeoidFileName(string value);

        bool HasHorizAdjustment();
        double HorizAdjustmentOriginEast();
        double HorizAdjustmentOriginNorth();
        double HorizAdjustmentRotation();
        double HorizAdjustmentScale();
        double HorizAdjustmentTranslationEast();
        double HorizAdjustmentTranslationNorth();

        bool HasVertAdjustment();
        double VertAdjustmentOriginEast();
        double VertAdjustmentOriginNorth();
        double VertAdjustmentSlopeEast();
        double VertAdjustmentSlopeNorth();
        double VertAdjustmentConstantAdjustment();

        uint GlobalDatumEPSG();
        uint ReferenceGlobalFrameID();
    }
}
