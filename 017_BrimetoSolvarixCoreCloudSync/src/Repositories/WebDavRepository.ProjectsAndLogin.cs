using Independentsoft.Webdav;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Client;
using Brimeto.Connect.Data;
using Brimeto.Connect.Data.Sync;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Cloud.Sync.Processor;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Storage;
using Brimeto.Solvarix.Tools;
using static Brimeto.Solvarix.Core.Cloud.Sync.Processor.ProcessorPasswordCredentialsProvider;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public partial class WebDavRepository : IRepository
    {
        /// <summary>
        /// Adds the project with its cloud model if no cached row has this Id, otherwise attaches
        /// or refreshes its cloud model; upload options are set only after the save.
        /// </summary>
        public async Task AddOrUpdateProjectAsync(SolvarixProjectModel projectModel, SolvarixProjectWebDavCloudModel solvarixProjCloudModel)
        {
            // The context is created per call and disposed in the finally block, so no tracked
            // entity outlives this method.
            ProjectCacheContext? proCacheCtxt = await ProjectCacheContext.GetProjectCacheAsync();
            try
            {
                // Both navigations are loaded so the branch below can tell whether a cloud model
                // already exists for this project.
                var proModel = proCacheCtxt.SolvarixProjectModels.Include(p => p.SolvarixProjectLocalModel).Include(p => p.SolvarixProjectCloudModel).FirstOrDefault(p => p.Id == projectModel.Id);

                if (proModel == null)
                {
                    //Add
                    if(projectModel.Id == Guid.Empty)
                        projectModel.Id = Guid.NewGuid();

                    // Linking before AddAsync lets one SaveChanges insert the project and its
                    // cloud model together.
                    projectModel.SolvarixProjectCloudModel = solvarixProjCloudModel;
                    await proCacheCtxt.SolvarixProjectModels.AddAsync(projectModel);
                    await proCacheCtxt.SaveChangesAsync("[GetSolvarixProject] add Object", nameof(SolvarixProjectCloudModel));
                    AddDefaultUploadOption(projectModel);
                }
                else
                {
                    // An existing cloud row is updated in place: copying its key and project link
                    // onto the incoming model keeps SetValues from changing either.
                    if(proModel.SolvarixProjectCloudModel != null)
                    {
                        //Due to CloudRecordId is PK and cannot be updated.
                        //Approach to updated meta data if any..
                        solvarixProjCloudModel.Id = proModel.SolvarixProjectCloudModel.Id;
                        solvarixProjCloudModel.SolvarixProjectModelId = proModel.Id;

                        //update meta data of SolvarixProjectCloudModel if any
                        proCacheCtxt.Entry(proModel.SolvarixProjectCloudModel).CurrentValues.SetValues(solvarixProjCloudModel);
                        await proCacheCtxt.SaveChangesAsync("[GetSolvarixProject] update meta data of Object", nameof(SolvarixProjectCloudModel));
                        AddOrUpdateDefaultUploadOption(proModel);
                    }
                    else
                    {
                        //Updaet due to SolvarixProjectCloudModel is null in Local DB 
                        proModel.SolvarixProjectCloudModel = solvarixProjCloudModel;
                        // Marked Added explicitly so the new cloud model is inserted rather than
                        // treated as an update of a row that does not exist.
                        proCacheCtxt.Entry(proModel.SolvarixProjectCloudModel).State = EntityState.Added;
                        await proCacheCtxt.SaveChangesAsync("[GetSolvarixProject] update Object", nameof(SolvarixProjectCloudModel));
                        AddOrUpdateDefaultUploadOption(proModel);
                    }
                }
            }
            finally
            {
                if (proCacheCtxt != null)
                    await proCacheCtxt.DisposeAsync();
            }
        }
        /// <summary>
        /// The upload option each cached project takes by default, by project Id.
        /// </summary>
        private readonly Dictionary<Guid, UploadOptionModel> defaultUploadOptions = new Dictionary<Guid, UploadOptionModel>();

        private void AddDefaultUploadOption(SolvarixProjectModel projectModel)
        {
            if (!defaultUploadOptions.ContainsKey(projectModel.Id))
            {
                AddOrUpdateDefaultUploadOption(projectModel);
            }
        }

        private void AddOrUpdateDefaultUploadOption(SolvarixProjectModel projectModel)
        {
            defaultUploadOptions[projectModel.Id] = GetUploadOptions().Result.First();
        }

        /// <summary>
        /// Returns a list holding one default option; the zero delay only keeps the method
        /// awaitable.
        /// </summary>
        private async Task<List<UploadOptionModel>> GetUploadOptions()
        {
            await Task.Delay(0);
            //Ideally this should be done on app init level(OR global level) or app settings.
            List<UploadOptionModel> uploadOptionModel = new List<UploadOptionModel> {
                    new UploadOptionModel()
                };

            return uploadOptionModel;
        }
        public async Task<LoginResult> LoginAsync(CancellationToken cancellationToken)
        {
            await Task.Delay(0);
            //Calling the LogIn() with configured Url to WebDav Client (or) later in LogIn itself need consider for validation before login
            CloudServiceProvider cloudServiceProvider = new CloudServiceProvider();

            // The login always takes the stored user credential and the provider's selected
            // service URL.
            CloudLoginModel cloudLoginModel = new CloudLoginModel()
            {
                NetworkCredential = this.authenticationHandler.WebDavNetworkCredential,
                ServiceModel = cloudServiceProvider.SelectedServiceModel
            };

            WebdavSession webdavSession = new WebdavSession(cloudLoginModel.NetworkCredential);
            // The resource is kept in the field, so later WebDAV calls reuse this session and
            // address.
            resource = new Resource(webdavSession)
            {
                AllowAutoRedirect = true,
                Address = cloudLoginModel.ServiceModel.Url
            };

            // Cancellation is checked after the resource is built, so a cancelled call still
            // replaces resource.
            if (cancellationToken.IsCancellationRequested)
                return new LoginResult() { LoginStatus = LoginStatus.LoginFailed };

            var loginResult = await LogInAsync(cloudLoginModel, resource, cancellationToken);

            return loginResult;
        }

        //WebDav Password Flow
        public async Task<LoginResult> LogInAsync(CloudLoginModel loginModel, Independentsoft.Webdav.Resource session, CancellationToken cancellationToken)
        {
            await Task.Delay(0);

            if (cancellationToken.IsCancellationRequested)
            {
                return new LoginResult() { LoginStatus = LoginStatus.LoginFailed };
            }
            var loginResult = await LoginAsync(loginModel, cancellationToken);

            // Waits this long even after a successful login; the value is passed as milliseconds
            // to Task.Delay.
            await Task.Delay(TimeoutMillisConstants.LogginWebDavCloudWaitingInSec);

            return loginResult; ;
        }
    }
}
