using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Repositories;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Model.Export;

namespace Brimeto.Solvarix.Core.Cloud.Sync
{
    public partial class RepositoryManager:IRepositoryManager
    {
        #region Properties
        public async Task<SolvarixProjectModel> GetSolvarixProjectModelAsync(Guid solvarixProjectModelId)
        {
            // An empty id short-circuits to null without opening the cache.
            if (solvarixProjectModelId != Guid.Empty)
            {
                await using var solvarixProjectCacheContext = await ProjectCacheContext.GetProjectCacheAsync();
                // SingleOrDefault yields null when no project matches and throws if more than one
                // row shares the id.
                return solvarixProjectCacheContext.SolvarixProjectModels
                    .Include(p=>p.SolvarixProjectLocalModel)
                    .Include(p=>p.SolvarixProjectCloudModel)
                    .SingleOrDefault(p => p.Id == solvarixProjectModelId);
            }
            return null;
        }

        /// <summary>
        /// Each option list is null, not empty, when cloudRepository is absent, so callers must check for null.
        /// </summary>
        public async Task<List<BrimetoConnectServerLocationOptionModel>> GetBrimetoConnectRegions()
        {
            return  cloudRepository!=null?await cloudRepository.GetBrimetoConnectRegions():null;
        }

        public async Task<List<BrimetoConnectLicenseOptionModel>> GetBrimetoConnectLicenses()
        {
            return cloudRepository != null ? await cloudRepository.GetBrimetoConnectLicenses() : null;
        }

        public async Task<List<UploadOptionModel>> GetUploadOptionModelList()
        {
            return cloudRepository != null ? await cloudRepository.GetUploadOptionModelList() : null; 
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Returns null when no LoginModel is set. The selected service is recorded before the cloudRepository
        /// check, so it is set even when no cloudRepository is present.
        /// </summary>
        public async Task<LoginResult> LoginAsync(CancellationToken cancellationToken)
        {
            if(LoginModel != null)
            {
                cloudServiceProvider.SelectedServiceModel = LoginModel.ServiceModel;
                if(cloudRepository != null)
                {
                    // Credentials and the cloud-mode notification come before cloudRepository.LoginAsync, so the
                    // login runs with the newly selected mode and credentials.
                    authenticationHandler.SetCredentials(LoginModel.ServiceModel.CloudMode, LoginModel.NetworkCredential);
                    OnCloudModeUpdated();
                    return await cloudRepository.LoginAsync(cancellationToken);
                }
                else
                {
                    return new LoginResult { LoginStatus = LoginStatus.LoginSuccessful };
                }
            }
            return null;
        }
        public async Task<List<ExportFileType>> GetUserCsvFileTypes(SolvarixProjectModel projectModel,Action<double> progressUpdated)
        {
           return cloudRepository!=null? await cloudRepository.GetUserCsvFileTypes(projectModel, progressUpdated):null;
        }

        #endregion

    }
}
