/*
 * Reads one Connect Maps workspace, picked by the project and workspace ids given at construction,
 * and builds two models from it. Project info takes its centre point and north-west/south-east
 * corners from the workspace bounds. Projection info starts from fixed defaults and replaces each
 * coordinate-system component that can be resolved. A component id of the form "prefix:id" is
 * matched against lists from CsdManagement, and the matching entry's Identity is used. Each public
 * method fetches the workspace again, and the fields never change after construction.
 */
namespace Brimeto.Solvarix.Storage.Maps.FeatureWorker {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using System.Threading.Tasks;

    using Brimeto.Connect.Maps;
    using Brimeto.Connect.Maps.Model;

    using Brimeto.Solvarix.CoordinateSystem;

    using Brimeto.Solvarix.IDiagnostics;
    using Brimeto.Solvarix.IDiagnostics.Types;

    using Brimeto.Solvarix.Storage.Core.Model;
    using Brimeto.Solvarix.Storage.Core.Model.Info;
    using Brimeto.Solvarix.Storage.Core.Model.Projection;
    using Brimeto.Solvarix.Storage.Core.Types;

    using Brimeto.CsdManagementWrapper;

    public partial class ProjectInfoWorker {
        private readonly IDiagnostics diagnostics;
        private readonly IConnectMaps connectMaps;
        /// <summary>
        /// Both ids go to GetWorkspace on every call, so each result reflects the workspace as it
        /// is at that moment.
        /// </summary>
        private readonly string projectId;
        private readonly string workspaceId;

        /// <summary>
        /// Maps coordinate-system unit names to DistUnitType. The lookup uses exact, case-sensitive
        /// keys, and TryGetValue yields the enum default for any name not listed.
        /// </summary>
        private Dictionary<string, DistUnitType> distUnitMap = new Dictionary<string, DistUnitType> {
            {"Metre", DistUnitType.METRES},
            {"USSurveyFoot", DistUnitType.USFEET},
            {"InternationalFoot", DistUnitType.FEET},
        };
        private const string ClassName = "ProjectInfoWorker";

        public ProjectInfoWorker(IDiagnostics diagnostics, IConnectMaps connectMaps, string projectId, string workspaceId) {
            this.diagnostics = diagnostics;
            this.connectMaps = connectMaps;
            this.projectId = projectId;
            this.workspaceId = workspaceId;
        }

        /// <summary>
        /// The datum must split on ':' into exactly two parts. For "x:123" the id "123" is compared
        /// with each DatumIdentity.SystemId. Null, a value without a colon, or "a:b:c" returns
        /// standardDatum at once without logging.
        /// </summary>
        private string ResolveDatum(string datum, string standardDatum){
            var parts = (datum ?? string.Empty).Split(':');

            if(parts.Length != 2) return standardDatum;

            var datumId = parts[1].Trim();

            var datumIdentities = new CSMStringListContainer();

            // The list is only read when the call returns the enum's default error code. Any other
            // code falls through to the diagnostic and the fallback.
            if (CsdManagement.csmGetListOfDatums(datumIdentities) == default(csmErrorCode)) {

                var datums = new List<DatumIdentity>();
                // Splitting on STRING_SEPARATOR with RemoveEmptyEntries skips empty items,
                // including leading, trailing or doubled separators.
                datums.AddRange(datumIdentities.stringList.Split(new[] {CsdManagement.STRING_SEPARATOR}, StringSplitOptions.RemoveEmptyEntries).Select(x => new DatumIdentity(x)));

                // If several entries share a SystemId, the first in list order wins.
                var resolvedDatum = datums.FirstOrDefault(x => x.SystemId == datumId);

                if (resolvedDatum != null) {
                    return resolvedDatum.Identity;
                }
            }

            // Reached only for a well-formed id that was not found or whose list could not be
            // fetched, so the log records the full input string.
            this.diagnostics.CommonDiagnostics(ClassName, "not possible to identify a datum: " + datum, DiagnosticsLevel.Information);

            return standardDatum;
        }

        /// <summary>
        /// Follows the same parse, lookup and fallback rules as ResolveDatum, using the geoid list
        /// and GeoidIdentity.
        /// </summary>
        private string ResolveGeoid(string geoid, string standardGeoid) {
            var parts = (geoid ?? string.Empty).Split(':');

            if (parts.Length != 2) 
                return standardGeoid;

            var geoidId = parts[1].Trim();

            var geoidIdentities = new CSMStringListContainer();

            if (CsdManagement.csmGetListOfGeoids(geoidIdentities) == default(csmErrorCode)) {

                var geoids = new List<GeoidIdentity>();
                geoids.AddRange(geoidIdentities.stringList.Split(new[] { CsdManagement.STRING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries).Select(x => new GeoidIdentity(x)));

                var resolvedGeoid = geoids.FirstOrDefault(x => x.SystemId == geoidId);

                if (resolvedGeoid != null) {
                    return resolvedGeoid.Identity;
                }
            }

            this.diagnostics.CommonDiagnostics(ClassName, "not possible to identify a geoid: " + geoid, DiagnosticsLevel.Information);

            return standardGeoid;
        }

        /// <summary>
        /// Resolves the zone-group component against the zone-group list, with the same two-part
        /// rule and fallback as the datum and geoid lookups.
        /// </summary>
        private string ResolveSystem(string system, string standardSystem) {
            var parts = (system ?? string.Empty).Split(':');

            if (parts.Length != 2) 
                return standardSystem;

            var systemId = parts[1].Trim();

            var systemIdentities = new CSMStringListContainer();

            if (CsdManagement.csmGetListOfZoneGroups(systemIdentities) == default(csmErrorCode)) {

                var systems = new List<SystemIdentity>();
                systems.AddRange(systemIdentities.stringList.Split(new[] { CsdManagement.STRING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries).Select(x => new SystemIdentity(x)));

                var resolvedSystem = systems.FirstOrDefault(x => x.SystemId == systemId);

                if (resolvedSystem != null) {
                    return resolvedSystem.Identity;
                }
            }

            this.diagnostics.CommonDiagnostics(ClassName, "not possible to identify a zone group: " + system, DiagnosticsLevel.Information);

            return standardSystem;
        }

        /// <summary>
        /// Returns null when the workspace cannot be found, so callers must handle a null model.
        /// </summary>
        public async Task<ProjectInfoModel> GetProjectInfoAsync() {
            var project = await this.connectMaps.GetWorkspace(this.projectId, this.workspaceId);

            if (project == null)
                return null;

            var model = new EarthCoordinateModel();
            var viewCorners = new List<EarthCoordinateModel>();

            if (project.Bounds != null) {
                // The centre is the plain average of the bounds. North 50 and south 48 give
                // latitude 49, and west 8 and east 10 give longitude 9.
                model.Latitude = (project.Bounds.LatitudeNorth + project.Bounds.LatitudeSouth) / 2;
                model.Longitude = (project.Bounds.LongitudeWest + project.Bounds.LongitudeEast) / 2;
                model.Altitude = 0;

                var nw = new EarthCoordinateModel {
                    Latitude = project.Bounds.LatitudeNorth,
                    Longitude = project.Bounds.LongitudeWest
                };

                var se = new EarthCoordinateModel {
                    Latitude = project.Bounds.LatitudeSouth,
                    Longitude = project.Bounds.LongitudeEast
                };

                // Corners are stored north-west first, then south-east. With no bounds, ViewWgs
                // stays empty and Location keeps its default values.
                viewCorners = new List<EarthCoordinateModel> { nw, se };
            }

            // Both timestamps are taken as UTC from the workspace offsets, then converted to the
            // local time zone of the running machine.
            var info = new ProjectInfoModel {
                Description = project.Description,
                Tags = "ConnectMaps",

                CreationDate = project.CreatedUtc.UtcDateTime.ToLocalTime(),
                LastModified = project.UpdatedUtc.UtcDateTime.ToLocalTime(),
                Location = model,
                ViewWgs = viewCorners,
            };

            return info;
        }

        /// <summary>
        /// A missing workspace or coordinate system leaves every default below in place, so this
        /// method never returns null.
        /// </summary>
        public async Task<TglProjectionPropertyModel> GetProjectionInfoAsync() {
            var project = await this.connectMaps.GetWorkspace(this.projectId, this.workspaceId);

            // defaults model
            var model = new TglProjectionPropertyModel {
                ProjectionReductionType = ProjectionReductionType.None,
                TglDistanceUnitType = DistUnitType.METRES,
                BaseDistanceUnitType = DistUnitType.METRES,
                SystemSelected = "2959,Germany/UTM",
                ZoneSelected = "1366,UTM Zone 32",
                DatumSelected = "2322,1,1,ETRF89",
                GeoidSelected = "972,EGM96 (Global)",
            };

            if (project?.CoordinateSystem != null) {
                model.BaseDistanceUnitType = DistUnitType.METRES;

                // The system has to be resolved before the zone, because the zone lookup takes the
                // already resolved system selection as its first argument.
                model.SystemSelected = ResolveSystem(project.CoordinateSystem.ZoneGroupComponentId, model.SystemSelected);

                model.ZoneSelected = ResolveSystem(model.SystemSelected, project.CoordinateSystem.ZoneComponentId, model.ZoneSelected);

                distUnitMap.TryGetValue(project.CoordinateSystem.HorizontalUnit, out var unit);

                model.TglDistanceUnitType = DistUnitType.METRES;

                distUnitMap.TryGetValue(project.CoordinateSystem.VerticalUnit, out var alt);

                // The datum and geoid each fall back independently to their defaults, so one
                // failed lookup does not affect the other.
                model.DatumSelected = ResolveDatum(project.CoordinateSystem.DatumComponentId, model.DatumSelected);

                model.GeoidSelected = ResolveGeoid(project.CoordinateSystem.GeoidComponentId, model.GeoidSelected);
            }

            return model;
        }
    }
}
