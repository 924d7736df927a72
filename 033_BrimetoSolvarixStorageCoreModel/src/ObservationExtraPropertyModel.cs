/*
 * Holds a flat set of numeric, boolean and text settings, with a factory for preset values and a
 * test that compares two sets property by property. Each property is a plain wrapper over one
 * private field, so values are stored exactly as set, with no range checks, conversion or change
 * notification. Default builds a fresh instance with preset values, while the empty constructor
 * leaves every field at its language default, so these two starting points are not equal. Equals
 * checks every property declared here and stops at the first one that differs.
 */
namespace Brimeto.Solvarix.Storage.Core.Model
{
    /// <summary>
    /// Extends BasePropertyModel with forty-six settings. No member inherited from the base is read
    /// or compared anywhere in this class, so Equals judges only the properties declared here.
    /// </summary>
    public class ObservationExtraPropertyModel : BasePropertyModel
    {
        /// <summary>
        /// Backing fields, each touched only by its own property. An instance made with the
        /// constructor starts with zeros, false and null strings until something assigns them.
        /// </summary>
        private double prismOffset;
        private double scale;
        private bool useErrors;
        private double constDistWt;
        private double sqrtDistWt;
        private double linearDistWt;
        private double sqrDistWt;
        private double angWt;
        private double centWt;
        private bool useNeighbor;
        private double neighborExponent;
        private bool useOrientLimit;
        private double orientLimit;
        private double temp;
        private double pres;
        private double mslHt;
        private double radius;
        private bool curvature;
        /// <summary>
        /// A plain int with no allowed set of values enforced here; Default puts 0 and Equals
        /// compares it with !=.
        /// </summary>
        private int weatherModel;
        private double carrierWavelength;
        private double refractionIndex;
        private double vax;
        private double vqx;
        private double vlx;
        private double vaf;
        private double vqf;
        private double vlf;
        private double levelConst;
        private double verLimit;
        private double testVerLimit;
        private double colError;
        private double indexCorr;
        private double edmScale;
        private bool stationCall;
        private double aveObs;
        private double calibLimit;
        private double gpsSetOutLimit;
        private double orientCheckVal;
        private int checkValOrder;
        private bool orientFirstFlag;
        /// <summary>
        /// The short fields are compared with != in Equals, which widens both sides to int first,
        /// so the comparison is exact.
        /// </summary>
        private short driverIdTs;
        private short deviceEdmTs;
        /// <summary>
        /// deviceNameTs and deviceNameGnss are the only reference-typed fields. They stay null
        /// after the constructor but hold the text unknown|unknown|unknown in Default.
        /// </summary>
        private string deviceNameTs;
        private short driverIdGnss;
        private short deviceAntennaIdGnss;
        private string deviceNameGnss;
        /// <summary>
        /// Like every property in this class, the setter stores the value as given, so negative,
        /// NaN or infinite doubles are accepted and later compared by double.Equals in Equals.
        /// </summary>
        public double PrismOffset
        {
            get
            {
                return this.prismOffset;
            }
            set
            {
                this.prismOffset = value;
            }
        }
        /// <summary>
        /// Default sets this to 1, but the plain constructor leaves it at 0; that difference alone
        /// makes a constructed instance unequal to Default.
        /// </summary>
        public double Scale
        {
            get
            {
                return this.scale;
            }
            set
            {
                this.scale = value;
            }
        }
        /// <summary>
        /// Default sets this to false, the same value the constructor leaves, so this flag on its
        /// own does not separate a constructed instance from Default.
        /// </summary>
        public bool UseErrors
        {
            get
            {
                return this.useErrors;
            }
            set
            {
                this.useErrors = value;
            }
        }
        /// <summary>
        /// ConstDistWt, SqrtDistWt, LinearDistWt and SqrDistWt are four independent doubles. Each
        /// is 0 in Default and is compared separately in Equals.
        /// </summary>
        public double ConstDistWt
        {
            get
            {
                return this.constDistWt;
            }
            set
            {
                this.constDistWt = value;
            }
        }
        public double SqrtDistWt
        {
            get
            {
                return this.sqrtDistWt;
            }
            set
            {
                this.sqrtDistWt = value;
            }
        }
        public double LinearDistWt
        {
            get
            {
                return this.linearDistWt;
            }
            set
            {
                this.linearDistWt = value;
            }
        }
        public double SqrDistWt
        {
            get
            {
                return this.sqrDistWt;
            }
            set
            {
                this.sqrDistWt = value;
            }
        }
        public double AngWt
        {
            get
            {
                return this.angWt;
            }
            set
            {
                this.angWt = value;
            }
        }
        public double CentWt
        {
            get
            {
                return this.centWt;
            }
            set
            {
                this.centWt = value;
            }
        }
        /// <summary>
        /// Stored independently of NeighborExponent. Nothing here ties the flag and the exponent
        /// together, so either can be changed alone.
        /// </summary>
        public bool UseNeighbor
        {
            get
            {
                return this.useNeighbor;
            }
            set
            {
                this.useNeighbor = value;
            }
        }
        /// <summary>
        /// Default gives 1 here, not 0. Code that builds instances through the constructor must set
        /// it to 1 for the instance to match the preset.
        /// </summary>
        public double NeighborExponent
        {
            get
            {
                return this.neighborExponent;
            }
            set
            {
                this.neighborExponent = value;
            }
        }
        /// <summary>
        /// Kept apart from OrientLimit, so turning this flag off leaves the stored limit as it was,
        /// and Equals still compares that limit.
        /// </summary>
        public bool UseOrientLimit
        {
            get
            {
                return this.useOrientLimit;
            }
            set
            {
                this.useOrientLimit = value;
            }
        }
        /// <summary>
        /// Default gives 0.3. Because this is a double, a value computed as 0.1 + 0.2 is
        /// 0.30000000000000004, and Equals would report it as different from this preset.
        /// </summary>
        public double OrientLimit
        {
            get
            {
                return this.orientLimit;
            }
            set
            {
                this.orientLimit = value;
            }
        }
        /// <summary>
        /// Default sets 15 here and 1013 in Pres; the constructor leaves both at 0.
        /// </summary>
        public double Temp
        {
            get
            {
                return this.temp;
            }
            set
            {
                this.temp = value;
            }
        }
        public double Pres
        {
            get
            {
                return this.pres;
            }
            set
            {
                this.pres = value;
            }
        }
        public double MslHt
        {
            get
            {
                return this.mslHt;
            }
            set
            {
                this.mslHt = value;
            }
        }
        /// <summary>
        /// Default sets 6.37e+06, written in exponent form, which is 6,370,000.
        /// </summary>
        public double Radius
        {
            get
            {
                return this.radius;
            }
            set
            {
                this.radius = value;
            }
        }
        public bool Curvature
        {
            get
            {
                return this.curvature;
            }
            set
            {
                this.curvature = value;
            }
        }
        /// <summary>
        /// Any int is accepted; no mapping or range check happens in this class.
        /// </summary>
        public int WeatherModel
        {
            get
            {
                return this.weatherModel;
            }
            set
            {
                this.weatherModel = value;
            }
        }
        public double CarrierWavelength
        {
            get
            {
                return this.carrierWavelength;
            }
            set
            {
                this.carrierWavelength = value;
            }
        }
        public double RefractionIndex
        {
            get
            {
                return this.refractionIndex;
            }
            set
            {
                this.refractionIndex = value;
            }
        }
        /// <summary>
        /// Vax, Vqx, Vlx, Vaf, Vqf and Vlf are six independent doubles, all 0 in Default, and each
        /// has its own check in Equals.
        /// </summary>
        public double Vax
        {
            get
            {
                return this.vax;
            }
            set
            {
                this.vax = value;
            }
        }
        public double Vqx
        {
            get
            {
                return this.vqx;
            }
            set
            {
                this.vqx = value;
            }
        }
        public double Vlx
        {
            get
            {
                return this.vlx;
            }
            set
            {
                this.vlx = value;
            }
        }
        public double Vaf
        {
            get
            {
                return this.vaf;
            }
            set
            {
                this.vaf = value;
            }
        }
        public double Vqf
        {
            get
            {
                return this.vqf;
            }
            set
            {
                this.vqf = value;
            }
        }
        public double Vlf
        {
            get
            {
                return this.vlf;
            }
            set
            {
                this.vlf = value;
            }
        }
        /// <summary>
        /// Preset to 30 in Default and left at 0 by the constructor.
        /// </summary>
        public double LevelConst
        {
            get
            {
                return this.levelConst;
            }
            set
            {
                this.levelConst = value;
            }
        }
        public double VerLimit
        {
            get
            {
                return this.verLimit;
            }
            set
            {
                this.verLimit = value;
            }
        }
        public double TestVerLimit
        {
            get
            {
                return this.testVerLimit;
            }
            set
            {
                this.testVerLimit = value;
            }
        }
        public double ColError
        {
            get
            {
                return this.colError;
            }
            set
            {
                this.colError = value;
            }
        }
        public double IndexCorr
        {
            get
            {
                return this.indexCorr;
            }
            set
            {
                this.indexCorr = value;
            }
        }
        /// <summary>
        /// Like Scale, preset to 1 in Default and left at 0 by the constructor.
        /// </summary>
        public double EdmScale
        {
            get
            {
                return this.edmScale;
            }
            set
            {
                this.edmScale = value;
            }
        }
        /// <summary>
        /// The only boolean that Default sets to true. Every other flag there is false, which
        /// matches what the constructor leaves.
        /// </summary>
        public bool StationCall
        {
            get
            {
                return this.stationCall;
            }
            set
            {
                this.stationCall = value;
            }
        }
        public double AveObs
        {
            get
            {
                return this.aveObs;
            }
            set
            {
                this.aveObs = value;
            }
        }
        public double CalibLimit
        {
            get
            {
                return this.calibLimit;
            }
            set
            {
                this.calibLimit = value;
            }
        }
        public double GpsSetOutLimit
        {
            get
            {
                return this.gpsSetOutLimit;
            }
            set
            {
                this.gpsSetOutLimit = value;
            }
        }
        public double OrientCheckVal
        {
            get
            {
                return this.orientCheckVal;
            }
            set
            {
                this.orientCheckVal = value;
            }
        }
        /// <summary>
        /// An int compared through int.Equals in Equals, which gives the same result as != would.
        /// </summary>
        public int CheckValOrder
        {
            get
            {
                return this.checkValOrder;
            }
            set
            {
                this.checkValOrder = value;
            }
        }
        public bool OrientFirstFlag
        {
            get
            {
                return this.orientFirstFlag;
            }
            set
            {
                this.orientFirstFlag = value;
            }
        }
        /// <summary>
        /// A short holds -32768 to 32767, so assigning an int expression needs an explicit cast,
        /// and an unchecked cast of a larger value wraps around.
        /// </summary>
        public short DriverIdTs
        {
            get
            {
                return this.driverIdTs;
            }
            set
            {
                this.driverIdTs = value;
            }
        }
        public short DeviceEdmTs
        {
            get
            {
                return this.deviceEdmTs;
            }
            set
            {
                this.deviceEdmTs = value;
            }
        }
        /// <summary>
        /// May be null after the constructor. Equals compares it with string !=, an ordinal value
        /// comparison where two nulls match and null never matches a non-null string.
        /// </summary>
        public string DeviceNameTs
        {
            get
            {
                return this.deviceNameTs;
            }
            set
            {
                this.deviceNameTs = value;
            }
        }
        public short DriverIdGnss
        {
            get
            {
                return this.driverIdGnss;
            }
            set
            {
                this.driverIdGnss = value;
            }
        }
        public short DeviceAntennaIdGnss
        {
            get
            {
                return this.deviceAntennaIdGnss;
            }
            set
            {
                this.deviceAntennaIdGnss = value;
            }
        }
        /// <summary>
        /// Same storage and comparison rules as DeviceNameTs, with the same preset text in Default.
        /// </summary>
        public string DeviceNameGnss
        {
            get
            {
                return this.deviceNameGnss;
            }
            set
            {
                this.deviceNameGnss = value;
            }
        }
        /// <summary>
        /// Builds and returns a new instance on every read, so a caller can change the result
        /// without affecting later reads. Reading it twice gives two distinct objects that Equals
        /// reports as equal.
        /// </summary>
        public static ObservationExtraPropertyModel Default
        {
            get
            {
                // The object initializer runs after the empty constructor, so each listed
                // assignment overrides the language default. Eleven properties end up different
                // from those defaults: Scale, NeighborExponent, OrientLimit, Temp, Pres, Radius,
                // LevelConst, EdmScale, StationCall and the two device names.
                return new ObservationExtraPropertyModel()
                {
                    PrismOffset = 0,
                    Scale = 1,
                    UseErrors = false,
                    ConstDistWt = 0,
                    SqrtDistWt = 0,
                    LinearDistWt = 0,
                    SqrDistWt = 0,
                    AngWt = 0,
                    CentWt = 0,
                    UseNeighbor = false,
                    NeighborExponent = 1,
                    UseOrientLimit = false,
                    OrientLimit = 0.3,
                    Temp = 15,
                    Pres = 1013,
                    MslHt = 0,
                    Radius = 6.37e+06,
                    Curvature = false,
                    WeatherModel = 0,
                    CarrierWavelength = 0,
                    RefractionIndex = 0,
                    Vax = 0,
                    Vqx = 0,
                    Vlx = 0,
                    Vaf = 0,
                    Vqf = 0,
                    Vlf = 0,
                    LevelConst = 30,
                    VerLimit = 0,
                    TestVerLimit = 0,
                    ColError = 0,
                    IndexCorr = 0,
                    EdmScale = 1,
                    StationCall = true,
                    AveObs = 0,
                    CalibLimit = 0,
                    GpsSetOutLimit = 0,
                    OrientCheckVal = 0,
                    CheckValOrder = 0,
                    OrientFirstFlag = false,
                    DriverIdTs = 0,
                    DeviceEdmTs = 0,
                    DeviceNameTs = "unknown|unknown|unknown",
                    DriverIdGnss = 0,
                    DeviceAntennaIdGnss = 0,
                    DeviceNameGnss = "unknown|unknown|unknown"
                };
            }
        }
        /// <summary>
        /// Returns true only when all forty-six properties declared in this class match; the order
        /// of the checks decides only which mismatch ends the method early. It is static and takes
        /// typed arguments, so a call with two values of this type binds here, while arguments
        /// typed as object bind to object.Equals(object, object). Neither argument is checked for
        /// null, so passing null throws NullReferenceException at the first property read. A
        /// property added to the class is ignored here until a check for it is added.
        /// </summary>
        public static bool Equals(ObservationExtraPropertyModel observationExtraPropertyModel1, ObservationExtraPropertyModel observationExtraPropertyModel2)
        {
            // Doubles are compared with double.Equals rather than ==, so NaN matches NaN here and
            // 0.0 still matches -0.0. There is no tolerance, so 1.0 and 1.0000000001 count as
            // different.
            if (!observationExtraPropertyModel1.AngWt.Equals(observationExtraPropertyModel2.AngWt))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.AveObs.Equals(observationExtraPropertyModel2.AveObs))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.CalibLimit.Equals(observationExtraPropertyModel2.CalibLimit))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.CentWt.Equals(observationExtraPropertyModel2.CentWt))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.CheckValOrder.Equals(observationExtraPropertyModel2.CheckValOrder))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.ColError.Equals(observationExtraPropertyModel2.ColError))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.ConstDistWt.Equals(observationExtraPropertyModel2.ConstDistWt))
            {
                return false;
            }
            // bool, int and short properties use != instead; for these types that gives the same
            // result as Equals.
            if (observationExtraPropertyModel1.Curvature != observationExtraPropertyModel2.Curvature)
            {
                return false;
            }
            if (!observationExtraPropertyModel1.EdmScale.Equals(observationExtraPropertyModel2.EdmScale))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.GpsSetOutLimit.Equals(observationExtraPropertyModel2.GpsSetOutLimit))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.IndexCorr.Equals(observationExtraPropertyModel2.IndexCorr))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.LevelConst.Equals(observationExtraPropertyModel2.LevelConst))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.LinearDistWt.Equals(observationExtraPropertyModel2.LinearDistWt))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.MslHt.Equals(observationExtraPropertyModel2.MslHt))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.NeighborExponent.Equals(observationExtraPropertyModel2.NeighborExponent))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.OrientCheckVal.Equals(observationExtraPropertyModel2.OrientCheckVal))
            {
                return false;
            }
            if (observationExtraPropertyModel1.OrientFirstFlag != observationExtraPropertyModel2.OrientFirstFlag)
            {
                return false;
            }
            if (!observationExtraPropertyModel1.OrientLimit.Equals(observationExtraPropertyModel2.OrientLimit))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.Pres.Equals(observationExtraPropertyModel2.Pres))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.PrismOffset.Equals(observationExtraPropertyModel2.PrismOffset))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.Radius.Equals(observationExtraPropertyModel2.Radius))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.Scale.Equals(observationExtraPropertyModel2.Scale))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.SqrDistWt.Equals(observationExtraPropertyModel2.SqrDistWt))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.SqrtDistWt.Equals(observationExtraPropertyModel2.SqrtDistWt))
            {
                return false;
            }
            if (observationExtraPropertyModel1.StationCall != observationExtraPropertyModel2.StationCall)
            {
                return false;
            }
            if (!observationExtraPropertyModel1.Temp.Equals(observationExtraPropertyModel2.Temp))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.TestVerLimit.Equals(observationExtraPropertyModel2.TestVerLimit))
            {
                return false;
            }
            if (observationExtraPropertyModel1.UseErrors != observationExtraPropertyModel2.UseErrors)
            {
                return false;
            }
            if (observationExtraPropertyModel1.UseNeighbor != observationExtraPropertyModel2.UseNeighbor)
            {
                return false;
            }
            if (observationExtraPropertyModel1.UseOrientLimit != observationExtraPropertyModel2.UseOrientLimit)
            {
                return false;
            }
            if (!observationExtraPropertyModel1.Vaf.Equals(observationExtraPropertyModel2.Vaf))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.Vax.Equals(observationExtraPropertyModel2.Vax))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.VerLimit.Equals(observationExtraPropertyModel2.VerLimit))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.Vlf.Equals(observationExtraPropertyModel2.Vlf))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.Vlx.Equals(observationExtraPropertyModel2.Vlx))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.Vqf.Equals(observationExtraPropertyModel2.Vqf))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.Vqx.Equals(observationExtraPropertyModel2.Vqx))
            {
                return false;
            }
            if (observationExtraPropertyModel1.WeatherModel != observationExtraPropertyModel2.WeatherModel)
            {
                return false;
            }
            if (!observationExtraPropertyModel1.CarrierWavelength.Equals(observationExtraPropertyModel2.CarrierWavelength))
            {
                return false;
            }
            if (!observationExtraPropertyModel1.RefractionIndex.Equals(observationExtraPropertyModel2.RefractionIndex))
            {
                return false;
            }
            if (observationExtraPropertyModel1.DriverIdTs != observationExtraPropertyModel2.DriverIdTs)
            {
                return false;
            }
            if (observationExtraPropertyModel1.DeviceEdmTs != observationExtraPropertyModel2.DeviceEdmTs)
            {
                return false;
            }
            // The string comparison is case-sensitive and ordinal, so unknown|unknown|unknown and
            // Unknown|unknown|unknown differ, and a null name differs from the preset text.
            if (observationExtraPropertyModel1.DeviceNameTs != observationExtraPropertyModel2.DeviceNameTs)
            {
                return false;
            }
            if (observationExtraPropertyModel1.DriverIdGnss != observationExtraPropertyModel2.DriverIdGnss)
            {
                return false;
            }
            if (observationExtraPropertyModel1.DeviceAntennaIdGnss != observationExtraPropertyModel2.DeviceAntennaIdGnss)
            {
                return false;
            }
            if (observationExtraPropertyModel1.DeviceNameGnss != observationExtraPropertyModel2.DeviceNameGnss)
            {
                return false;
            }
            // Reached only when none of the checks above found a difference.
            return true;
        }
        /// <summary>
        /// Sets nothing itself, leaving numbers at 0, flags at false and strings at null. Callers
        /// who want the preset values should read Default instead.
        /// </summary>
        public ObservationExtraPropertyModel()
        {
        }
    }
}
