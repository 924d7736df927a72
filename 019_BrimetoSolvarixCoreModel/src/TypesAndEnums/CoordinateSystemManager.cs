/*
 * Stores coordinate system settings behind ICoordinateSystemManager as plain get/set properties
 * over private fields, with no validation or cross-checks. Defaults cover a fallback position,
 * three settings file names, projection reduction, axis negation and units. The projection, datum,
 * coordinate system and both residual distributions start without values and must be assigned by
 * callers. Most properties are exposed under names that differ from their fields, such as
 * checkCoordSystemDatabase over checkCoordSystemDb.
 */
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Model.Interfaces;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class CoordinateSystemManager : ICoordinateSystemManager
    {
        /// <summary>
        /// Backs checkCoordSystemDatabase and starts true.
        /// </summary>
        private bool checkCoordSystemDb = true;

        /// <summary>
        /// Backs latitude_default, and the next field backs longitude_default; each is returned as
        /// stored until it is set.
        /// </summary>
        private double latitudeDefault = 52.416535;

        private double longitudeDefault = 9.455567;

        /// <summary>
        /// Interface references that stay null until assigned; nothing here keeps the projection,
        /// the datum and the coordinate system consistent with each other.
        /// </summary>
        private IProjection currentProjection;

        private datumrec currentDatum;

        private ICoordinateSystem currentCoordinateSystem;

        /// <summary>
        /// The two reduction enums have no initializer, so they start at their zero value, and
        /// reductionHeight starts at 0.0.
        /// </summary>
        private ProjectionReductionType projectionReductionType;

        private AreaHeightReductionType areaHeightReduction;

        private double reductionHeight;

        /// <summary>
        /// Exposed as projectionreduction and starts true, while useSolvarixProjection starts
        /// false.
        /// </summary>
        private bool useProjectionReduction = true;

        private bool useSolvarixProjection;

        /// <summary>
        /// eNegate and nNegate start false and are only stored; nothing in this class applies them
        /// to coordinates.
        /// </summary>
        private bool eNegate;

        private bool nNegate;

        /// <summary>
        /// The three file names carry no directory part and the getters return them as stored, so
        /// the caller has to resolve any path.
        /// </summary>
        private string presetFile = "solvarix.net.projpres.txt";

        private string datumFile = "solvarix.net.datum5pt.txt";

        private string geoidPresetFile = "solvarix.net.geoidlst.txt";

        /// <summary>
        /// Exposed as UseBrimetoGeodeticLibrary and starts true.
        /// </summary>
        private bool useBrimetoGeodeticLibrary = true;

        /// <summary>
        /// Both units start as METRES and are set independently, so changing the horizontal unit
        /// leaves the vertical one as it was.
        /// </summary>
        private DistUnitType horizontalUnit = DistUnitType.METRES;

        private DistUnitType verticalUnit = DistUnitType.METRES;

        /// <summary>
        /// Auto-property with no initializer, so it is null until set; the TS and GNSS
        /// distributions are held separately.
        /// </summary>
        public IDistributionOfResiduals DistributionOfResidualsTS
        {
            get;
            set;
        }

        public IDistributionOfResiduals DistributionOfResidualsGNSS
        {
            get;
            set;
        }

        public bool checkCoordSystemDatabase
        {
            get
            {
                return checkCoordSystemDb;
            }
            set
            {
                checkCoordSystemDb = value;
            }
        }

        public double latitude_default
        {
            get
            {
                return latitudeDefault;
            }
            set
            {
                latitudeDefault = value;
            }
        }

        public double longitude_default
        {
            get
            {
                return longitudeDefault;
            }
            set
            {
                longitudeDefault = value;
            }
        }

        public IProjection current_projection
        {
            get
            {
                return currentProjection;
            }
            set
            {
                currentProjection = value;
            }
        }

        public datumrec current_datum
        {
            get
            {
                return currentDatum;
            }
            set
            {
                currentDatum = value;
            }
        }

        public ICoordinateSystem coordinateSystem
        {
            get
            {
                return currentCoordinateSystem;
            }
            set
            {
                currentCoordinateSystem = value;
            }
        }

        public ProjectionReductionType projectionreductionType
        {
            get
            {
                return projectionReductionType;
            }
            set
            {
                projectionReductionType = value;
            }
        }

        public AreaHeightReductionType areaHeightReductionType
        {
            get
            {
                return areaHeightReduction;
            }
            set
            {
                areaHeightReduction = value;
            }
        }

        public double areaReductionHeight
        {
            get
            {
                return reductionHeight;
            }
            set
            {
                reductionHeight = value;
            }
        }

        public bool projectionreduction
        {
            get
            {
                return useProjectionReduction;
            }
            set
            {
                useProjectionReduction = value;
            }
        }

        public string presetfile
        {
            get
            {
                return presetFile;
            }
            set
            {
                presetFile = value;
            }
        }

        public string datumfile
        {
            get
            {
                return datumFile;
            }
            set
            {
                datumFile = value;
            }
        }

        public string geoidpresetfile
        {
            get
            {
                return geoidPresetFile;
            }
            set
            {
                geoidPresetFile = value;
            }
        }

        public bool UseSolvarixProjection
        {
            get
            {
                return useSolvarixProjection;
            }
            set
            {
                useSolvarixProjection = value;
            }
        }

        public bool UseBrimetoGeodeticLibrary
        {
            get
            {
                return useBrimetoGeodeticLibrary;
            }
            set
            {
                useBrimetoGeodeticLibrary = value;
            }
        }

        public bool ENegate
        {
            get
            {
                return eNegate;
            }
            set
            {
                eNegate = value;
            }
        }

        public bool NNegate
        {
            get
            {
                return nNegate;
            }
            set
            {
                nNegate = value;
            }
        }

        public DistUnitType crsHorizontalUnit
        {
            get
            {
                return horizontalUnit;
            }
            set
            {
                horizontalUnit = value;
            }
        }

        /// <summary>
        /// Returns and sets verticalUnit under the name as spelled here.
        /// </summary>
        public DistUnitType crsVerticallUnit
        {
            get
            {
                return verticalUnit;
            }
            set
            {
                verticalUnit = value;
            }
        }
    }
}
