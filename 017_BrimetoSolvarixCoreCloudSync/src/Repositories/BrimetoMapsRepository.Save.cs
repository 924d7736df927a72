/*
 * Uploads a local project file to a cloud map project and, if the upload works, stamps a new
 * modification time into the file, the cloud record and the device record.
 * SaveSolvarixProjectModel runs the steps in order: it checks the model, logs in to the region,
 * finds the project, logs in to the feature service, reads the file through a PdtFileWorker, hands
 * the read data to a FeatureServiceWorker, then writes back and caches the results. SaveModel
 * stores the whole model in a second cache context and then calls SetDataForUpdateObj. Progress
 * goes to the optional callback at fixed percentages.
 */
#region References and Usings

using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Maps;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage;
using Brimeto.Solvarix.Storage.Maps.FeatureWorker;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.TypesAndEnums;

#endregion

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
  public partial class BrimetoMapsRepository: IRepository
{
     public async Task<UploadStatus> SaveSolvarixProjectModel(SolvarixProjectModel solvarixProjectModel, Action<double> progressAction, bool createReport)
        {
          // The pattern match fails on a null model, a null cloud model or a cloud model of
          // another type, and each returns UploadFailedNoData before any network call.
          if (solvarixProjectModel?.SolvarixProjectCloudModel is not BrimetoMapsSolvarixProjectCloudModel projectModel)
            {
              return UploadStatus.UploadFailedNoData;
            }

          progressAction?.Invoke(10);
          string filePath = solvarixProjectModel.PdtFilePath;
          // Nothing here cancels this source, so the token only flows into the login, read and
          // cache-save calls.
          var cancellationTokenSource = new CancellationTokenSource();
          var cancellationToken = cancellationTokenSource.Token;
              // helper method to connect to Maps
              var connectMaps = await ConnectMaps.LoginRegion(projectModel.LocationId, cancellationToken);
              // find project on Connect Maps
              var projects = await  connectMaps.GetProjects();
              // The project is matched by id in the returned list, and a missing project is
              // reported as a connection failure rather than as missing data.
              var projectItem = projects.Items.FirstOrDefault(p => p.Id == projectModel.ProjectId);
              if (projectItem == null)
              {
                return UploadStatus.UploadFailedNoConnection;
              }
          
              // The feature service login uses the found project's Location, and any status other
              // than LoginSuccessful stops the upload.
              var loginSuccessful = await LoginFeatureServiceAsync(projectItem.Location);

              if (loginSuccessful.LoginStatus != LoginStatus.LoginSuccessful)
            {
              Diagnostics.LaunchpadDiagnostics("[BrimetoMapsRepository]",
                                               "SaveSolvarixProjectModel(): Login Feature Service failed.");
              return UploadStatus.UploadFailedNoConnection;
            }
           
          progressAction?.Invoke(30);
              PdtFileWorker pdtFileWorker = new PdtFileWorker(Diagnostics,
                                                              ProjectFileDescriptor,
                                                              Path.GetFileNameWithoutExtension(filePath),
                                                              ProjectFileDescriptor.MySolvarixDir);
              // Whether the read worked is decided by the ProjectDataContainer check below.
              var loadingError = await pdtFileWorker.ReadAll(cancellationToken);
               progressAction?.Invoke(30);
              
          if (pdtFileWorker.ProjectDataContainer == null)
          {
             Diagnostics.LaunchpadDiagnostics("[BrimetoMapsRepository]", "SaveSolvarixProjectModel(): Reading PDT file failed.");
             return UploadStatus.UploadFailedNoData;
          }
              // The coordinate system comes from the dependency container and is passed unchanged
              // to the upload worker.
              var coordinateSystem = DependencyManager.Get<ISolvarix>().CoordinateSystem;
              //perform upload
              var isSuccessful =
                 await new FeatureServiceWorker(connectMaps,
                                               projectModel.ProjectId,
                                               projectModel.WorkspaceId,
                                               Path.GetFileNameWithoutExtension(filePath),
                                               pdtFileWorker.TemplateDataContainer,
                                               coordinateSystem).CollectSyncContainer(pdtFileWorker.ProjectDataContainer,
                                                                          progressAction);
              progressAction?.Invoke(90);
          // LastModified is set before WriteAll so the written file carries the new time, and that
          // same value is then copied to the cloud and device models. UpdateWorkspace receives the
          // previous LastModifiedOnCloud, read before it is overwritten, and .Value throws if it
          // holds no value.
          if (isSuccessful)
          {
          pdtFileWorker.ProjectDataContainer.ProjectInfoModel.LastModified =  DateTimeOffset.Now;
          var datetime = await connectMaps.UpdateWorkspace(projectModel.ProjectId,
                                                     projectModel.WorkspaceId,
                                                     projectModel.LastModifiedOnCloud.Value.ToUniversalTime());
          pdtFileWorker.WriteAll();
          projectModel.LastModifiedOnCloud = pdtFileWorker.ProjectDataContainer.ProjectInfoModel.LastModified;
          solvarixProjectModel.SolvarixProjectLocalModel.LastModifiedOnDevice = pdtFileWorker.ProjectDataContainer.ProjectInfoModel.LastModified;
          NotificationManager.SendSolvarixNotification("Cloud update successfully completed!", ToastType.Success);
           await using (var cacheContext = await ProjectCacheContext.GetProjectCacheAsync())
            {
              // Both references point to the same object, so SetValues copies projectModel's
              // current values into the tracked entry and SaveChangesAsync writes them.
              cacheContext.Entry(solvarixProjectModel.SolvarixProjectCloudModel).CurrentValues.SetValues(projectModel);
              await cacheContext.SaveChangesAsync("[SaveSolvarixProjectModel] update object", "SolvarixProjectCloudModel", cancellationToken);
              // SaveModel uses its own context, separate from the one still open here.
              SaveModel(solvarixProjectModel);
            }
          }
          else
          {
              // A failed upload still records the diagnostic event and reports 100 percent below.
              NotificationManager.SendSolvarixNotification("Cloud update not completed!", ToastType.Error);
          }
          
          Diagnostics.CommonEvent("UploadProjectToConnectMaps");
          progressAction?.Invoke(100);
          // A failed upload is reported as UploadFailedNoConnection whatever the cause inside the
          // worker.
          return isSuccessful ? UploadStatus.UploadSuccessful : UploadStatus.UploadFailedNoConnection;
        }

        /// <summary>
        /// Stores the project's cloud and device records as they stand now and tells listeners.
        /// </summary>
        private void SaveModel(SolvarixProjectModel solvarixProjectModel)
        {
          // The model is written through a fresh synchronous context, and SetDataForUpdateObj is
          // called only after that write.
          using (var cacheContext = new ProjectCacheContext())
          {
            cacheContext.Update(solvarixProjectModel);
            cacheContext.SaveChanges();
          }
          SetDataForUpdateObj(solvarixProjectModel);
        }
  }
}
