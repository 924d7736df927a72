using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Base;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Storage.Pdt11.PdnWorker;
using Xamarin.Essentials;
using Brimeto.Solvarix.Storage;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Result;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Model.Projection;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Tools;
using System.Runtime.CompilerServices;
using Brimeto.Solvarix.Core.Base.Workflows;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    /// <summary>
    /// classname : store
    /// purpose: this class is used to project related operation, such as create project.open project and so on
    /// </summary>
    public partial class store : IStore
    {

        /// <summary>
        /// Create a new project
        /// </summary>
        /// <param name="projectName"></param>
        /// <param name="folder"></param>
        /// <param name="LastTemplate"></param>
        /// <param name="latitude"></param>
        /// <param name="longitude"></param>
        /// <returns></returns>
        public async Task CreateProject(string projectName, string folder, string LastTemplate, string latitude, string longitude)
        {
            diagnostics.LaunchpadDiagnostics("Create project: " + projectName);

            diagnostics.CommonEvent("CreateProject", null);

            var destFolder = folderProvider.MySolvarixDir;
            PdtFileWorker PdtFileWorker = new PdtFileWorker(diagnostics, folderProvider);
            PdtFileWorker.PdtName = projectName;
            PdtFileWorker.Destination = destFolder;
            // The start point number comes from the helper applied to "1", keeping the number
            // length and changing only the trailing number.
            var startPointNumberText = PointIDhelper.DecreasePointnumber("1", PointIDhelper.KeepNumberLength, PointIDhelper.EndNumberOnly);
            await PdtFileWorker.CreateNew(LastTemplate, latitude, longitude,
                Brimeto.Solvarix.Core.Model.Model.Instance.MapSettingModel.currentMapLayer,
                gnssSettingManager.Survey_SystemSelected, gnssSettingManager.Survey_ZoneSelected,
                gnssSettingManager.Survey_DatumSelected, gnssSettingManager.Survey_GeoidSelected,
                csMgr.areaReductionHeight, csMgr.areaHeightReductionType,
                csMgr.UseBrimetoGeodeticLibrary, csMgr.coordinateSystem.GetBrimetoCoordinateSystemSettings(),
                csMgr.projectionreductionType, startPointNumberText);

            // The path must match the name and destination given to the worker above. It runs
            // after CreateNew so the file already exists when it is dropped from the media
            // gallery.
            folderProvider.RemoveFileFromMediaGallery(Path.Combine(destFolder, projectName + ".pdt"));

            config.UpdateEntry("LastTemplate", LastTemplate);
            // The config is written at once so the chosen template survives even if the app stops
            // before a normal save.
            config.ForceSaveConfigFile();

            // Creating a project does not open it; the flag stays false until the project is
            // loaded.
            iface.IsProjectLoaded = false;
        }

        /// <summary>
        /// This method is used to deserialize solvarix project data. 
        /// The data includes: node, feature, layer, area, graphic, styl, group, and etc.
        /// The solvarix project file extension is .pdn.
        /// </summary>
        /// <param name="pdnFile">the solvarix project file worker</param>
        /// <param name="deserialize">the result to fill</param>
        /// <param name="cancellationToken"> the cancellation token</param>
        /// <param name="readAllSymbols"> true to read all symbols </param>
        /// <returns></returns>
        public async Task<DeserializeDataResult> DeSerializeData(PdnFileWorker pdnFile, DeserializeDataResult deserialize, CancellationToken cancellationToken, bool readAllSymbols = true)
        {
            try
            {

                if (readAllSymbols)
                {
                    // This path takes no cancellation token, so a cancel is only noticed after the
                    // whole read finishes.
                    pdnFile.ReadAllSymbols();
                }
                else
                {
                    await pdnFile.ReadAll(true, cancellationToken);
                }
            }
            catch (Exception ex)
            {
                // A failed read reports NoProject and returns before ProjectDataContainer is
                // assigned, so the previously loaded data stays in place.
                diagnostics.CommonDiagnostics(ex, ex.Message);
                deserialize.PdnProjectFile = FileReadStatusType.NotFound;
                return deserialize;
            }

            // project has been removed
            if (cancellationToken.IsCancellationRequested) return deserialize;

            // file is being opened by other application
            if (pdnFile.ReadWriteFileStatus == ReadWriteFileStatusType.FileIsBeingUsed)
            {
                // set to noproject temp so change the project title
                deserialize.PdnProjectFile = FileReadStatusType.NotFound;
                return deserialize;
            }

            deserialize.PdnProjectFile = FileReadStatusType.Success;

            // the .pdn which generate by new vce system
            if ((int)pdnFile.PdnVersion <= 4002)
            {
                deserialize.VersionNumberNotToHigh = true;
            }
            if ((int)pdnFile.PdnVersion >= 3034)
            {
                deserialize.VersionNumberNotToLow = true;
            }
            // Only the Tgl projection model counts as supported; any other projection type leaves
            // the flag as passed in.
            if (pdnFile.ProjectDataContainer.ProjectionProperty is TglProjectionPropertyModel)
            {
                deserialize.SupportedProjection = true;
            }

            // The container is taken over only after the lock and cancellation checks pass. It is
            // taken even when the version or projection flags are false, so callers must check
            // those flags before using it.
            ProjectDataContainer = pdnFile.ProjectDataContainer;

            return deserialize;
        }
    }
}
