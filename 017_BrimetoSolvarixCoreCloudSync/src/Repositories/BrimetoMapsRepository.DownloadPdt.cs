/*
 * Downloads a cloud project from the Maps service and writes it to a local project file, returning
 * the same project model with its file path set. The method logs in to Maps, then to the project's
 * region, finds the project by id, and logs in to the feature service at that project's location.
 * Templates, project info and projection data are read before the features, because the feature
 * reader is built from the template container and the projection. All results are merged into one
 * project container, which is handed to a file writer. Progress goes through the callback in fixed
 * steps from 10 to 95.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Maps;
using Brimeto.Connect.Maps.Model;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Info;
using Brimeto.Solvarix.Storage.Core.Model.Projection;
using Brimeto.Solvarix.Storage.Core.Result;
using Brimeto.Solvarix.Storage.Maps.FeatureWorker;
using Brimeto.Solvarix.Storage.Maps.TemplateWorker;
using Brimeto.Solvarix.Storage.Pdt11;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
  public partial class BrimetoMapsRepository : IRepository
  {
    /// <summary>
    /// Returns null when the cloud model is not a Maps model, when either Maps login or the
    /// feature-service login fails, or when no project matches. Only the first two cases show a
    /// toast. The progress callback may be null.
    /// </summary>
    public async Task<SolvarixProjectModel> DownloadPdtFile(SolvarixProjectModel solvarixProjectModel, Action<double> ActionProgressUpdated)
    {
      SolvarixProjectCloudModel solvarixProjectCloudModel = solvarixProjectModel.SolvarixProjectCloudModel;
      BrimetoMapsSolvarixProjectCloudModel mapsModel = solvarixProjectCloudModel as BrimetoMapsSolvarixProjectCloudModel;

      Diagnostics.CommonDiagnostics("MapsRepository.DownloadPdtFile");
      // The dialog is hidden before any check, so it is already closed on every failure path as
      // well.
      DependencyManager.Get<INavigationManager>().HideCurrentDialog();

      if (mapsModel == null)
      {
        Diagnostics.CommonDiagnostics("no cloud model");
        NavigationManager.ShowToast("no cloud model", Core.Model.TypesAndEnums.ToastType.Failure);
        return null;
      }

      ActionProgressUpdated?.Invoke(10);

      // The one token from this source is shared by the account login and the region login.
      var tokenSource = new CancellationTokenSource();
      var loginResult = await LoginAsync(tokenSource.Token);
      if(loginResult.LoginStatus != LoginStatus.LoginSuccessful)
      {
        Diagnostics.LaunchpadDiagnostics("[BrimetoMapsRepository]", $"DownloadPdtFile(): Login to Maps failed: {loginResult.LoginStatus}");
        NavigationManager.ShowToast("login to Maps failed", Core.Model.TypesAndEnums.ToastType.Failure);
        return null;
      }

      // This cast cannot fail here because the null check on mapsModel has already passed for the
      // same object.
      var regionModel = (BrimetoMapsSolvarixProjectCloudModel)solvarixProjectModel.SolvarixProjectCloudModel;
      var loginRegionResult = await ConnectMaps.LoginRegion(regionModel.LocationId, tokenSource.Token);

      IConnectMaps maps = loginRegionResult;
      var projects = await maps.GetProjects();
      // Ids are compared as strings against the stored ProjectId, and the first match wins. No
      // match returns null with no toast and no diagnostic.
      var project = projects.Items.FirstOrDefault(x => x.Id.ToString() == regionModel.ProjectId);
      if (project == null) 
        return null;

      Diagnostics.CommonDiagnostics("Login Feature Service");
      // This login uses the location of the fetched project rather than the LocationId stored in
      // the model.
      var loginFeatureServiceResult = await this.LoginFeatureServiceAsync(project.Location);
      if (loginFeatureServiceResult.LoginStatus != LoginStatus.LoginSuccessful)
      {
        Diagnostics.LaunchpadDiagnostics("[BrimetoMapsRepository]", $"DownloadPdtFile(): Login to Feature Service failed.");
        Diagnostics.LaunchpadDiagnostics("[BrimetoMapsRepository]", $"DownloadPdtFile(): Login message: {loginFeatureServiceResult.LoginFailedMessage}");
        NavigationManager.ShowToast("login to feature service failed", Core.Model.TypesAndEnums.ToastType.Failure);
        return null;
      }

      ActionProgressUpdated?.Invoke(20);
      
      Diagnostics.CommonDiagnostics("Request Template");
      TemplateMapsWorker templateMapsWorker = new TemplateMapsWorker(maps, mapsModel.ProjectId, mapsModel.WorkspaceId);
      // Templates must be read before the feature worker is built, because that worker receives
      // this worker's TemplateDataContainer.
      await templateMapsWorker.ReadAll(new DeserializeDataResult());

      ActionProgressUpdated?.Invoke(30);
    
      Diagnostics.CommonDiagnostics("Request Info");
      ProjectInfoWorker projectInfoService = new ProjectInfoWorker(Diagnostics, maps, mapsModel.ProjectId, mapsModel.WorkspaceId);
      ProjectInfoModel projectInfoModel = await projectInfoService.GetProjectInfoAsync();

      // This projection is passed to the feature worker and is also stored in the final container.
      TglProjectionPropertyModel projectionPropertyWorker = await projectInfoService.GetProjectionInfoAsync();

      ActionProgressUpdated?.Invoke(60);

      Diagnostics.CommonDiagnostics("Request Features");
      var coordinateSystem = DependencyManager.Get<ISolvarix>().CoordinateSystem;
      FeatureServiceWorker projectDataService = new FeatureServiceWorker(maps, mapsModel.ProjectId, mapsModel.WorkspaceId, solvarixProjectModel.Name, templateMapsWorker.TemplateDataContainer, coordinateSystem, projectionPropertyWorker);
      await projectDataService.ReadAll();

      // If the feature data carries its own project info, only its GlobalCrsId is kept. It goes
      // into the info from the info worker, which then replaces the container's info below.
      if (projectDataService.ProjectDataContainer.ProjectInfoModel != null) 
      {
        projectInfoModel.GlobalCrsId = projectDataService.ProjectDataContainer.ProjectInfoModel.GlobalCrsId;
      }


      TemplateDataContainer templateData = templateMapsWorker.TemplateDataContainer;
      ProjectDataContainer projectDataContainer = projectDataService.ProjectDataContainer;

      projectDataContainer.AddTemplateData(templateData);
      projectDataContainer.ProjectImageData = mapsModel.ImageData;

      projectDataContainer.ProjectInfoModel = projectInfoModel;
      projectDataContainer.ProjectionProperty = projectionPropertyWorker;

      Diagnostics.CommonDiagnostics("write pdt file");
      ActionProgressUpdated?.Invoke(70);

      // The writer gets the project name and MySolvarixDir, which the file path below is rebuilt
      // from.
      PdtFileWorker pdtWorker = new(Diagnostics, ProjectFileDescriptor, solvarixProjectModel.Name, ProjectFileDescriptor.MySolvarixDir);
      pdtWorker.ProjectDataContainer = projectDataContainer;
      pdtWorker.TemplateDataContainer = templateData;
      ActionProgressUpdated?.Invoke(80);

      // WriteAll is synchronous and runs on the caller's context.
      pdtWorker.WriteAll();

      Diagnostics.CommonEvent("DownloadProjectFromConnectMaps");
      ActionProgressUpdated?.Invoke(95);

      // The path is rebuilt from the same folder and name given to PdtFileWorker, with a ".pdt"
      // extension, e.g. name "Site1" gives "Site1.pdt" in MySolvarixDir.
      solvarixProjectModel.PdtFilePath = Path.Combine(ProjectFileDescriptor.MySolvarixDir, $"{solvarixProjectModel.Name}.pdt");

      // The same model instance comes back, now holding the new PdtFilePath.
      return solvarixProjectModel;
    }
  }
}
