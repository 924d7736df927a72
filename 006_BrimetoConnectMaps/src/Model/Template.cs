/*
 * Declares the enums for map templates: the geometry a template captures, the sources of automatic
 * field values, and the field types.
 */
using Newtonsoft.Json;
using RestSharp.Serializers;

namespace Brimeto.Connect.Maps.Model
{
    public enum TemplateGeometrytype
    {
        Area,
        Line,
        Point
    }

    /// <summary>
    /// Lists the sources an automatic field can draw its value from, such as precision figures,
    /// correction details, device details, timestamps and the collector.
    /// </summary>
    public enum TemplateFieldModelType
    {
        Increment,
        Workspace,
        Todo,
        Hdop,
        Pdop,
        GeometryCaptureType,
        CorrectionSource,
        CorrectionStatus,
        DeviceId,
        DeviceType,
        EstimatedVerticalPrecision,
        EstimatedAccuracy,
        UpdateDatetime,
        CreationDatetime,
        CollectedBy
    }

    public enum TemplateFieldTypeEnum
    {
        AutoField,
        Choice,
        Date,
        Image,
        Number,
        Text,
        YesNo,
        Signature,
        Barcode,
        Length,
        Angle,
        PageHeader,
        Group,
        GnssDeviceModel,
        GnssMeanRms3d,
        NumericGnssMeanRms2d,
        SurveyEquipment,
        // The same kinds under the names the storage worker reads them by.
        Auto = AutoField,
        DateTime = Date,
        Photo = Image,
        WholeNumber = Number,
        Code128 = Barcode
    }
}
