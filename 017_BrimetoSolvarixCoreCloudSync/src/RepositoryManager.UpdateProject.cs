/*
 * Checks cloud logins and saves a project to its cloud and local repositories. VerifyLogin picks a
 * repository from the login's cloud mode and hands the check to it. UpdateProject tries the cloud
 * save and then the local save and records each status in one UpdateResult. It raises
 * OnUpdateProjectFailed once if either save did not succeed.
 */
using System;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Core.Cloud.Sync
{
    public partial class RepositoryManager : IRepositoryManager
    {
        public async Task<LoginResult> VerifyLogin(CloudLoginModel cloudLoginModel)
        {
            if (cloudLoginModel is null)
                return null;

            var repository = CreateRepository(cloudLoginModel.ServiceModel.CloudMode);

            // Having no repository for this cloud mode counts as a successful login.
            if (repository is null)
            {
                return new LoginResult
                {
                    LoginStatus = LoginStatus.LoginSuccessful
                };
            }

            return await repository.VerifyLogin(cloudLoginModel);
        }

        public async Task UpdateProject(SolvarixProjectModel solvarixProjectModel, bool isSaCloudProject, Action<double> progress, bool stopHere = false)
        {
            if (solvarixProjectModel is null)
                return;

            UpdateResult updateResult = new UpdateResult();

            bool failed = false;

            // The cloud save is skipped for SA cloud projects, which leaves UploadStatusCloud at
            // its default.
            if (cloudRepository != null
                && solvarixProjectModel.SolvarixProjectCloudModel != null
                && !isSaCloudProject)
            {
                updateResult.UploadStatusCloud = await cloudRepository.SaveSolvarixProjectModel(solvarixProjectModel, progress,
                    stopHere);
                if (updateResult.UploadStatusCloud != UploadStatus.UploadSuccessful)
                    failed = true;
            }

            // Runs even when the cloud save failed, so a local save is still attempted.
            if (solvarixRepository != null
                && solvarixProjectModel.SolvarixProjectLocalModel != null)
            {
                updateResult.UploadStatusLocal = await solvarixRepository.SaveSolvarixProjectModel(solvarixProjectModel, progress, false);
                if (updateResult.UploadStatusLocal != UploadStatus.UploadSuccessful)
                    failed = true;
            }

            // One notification covers both saves; the handler can tell them apart through the two
            // statuses.
            if (failed)
                OnUpdateProjectFailed(updateResult);
        }
    }
}
