// Members of WebDavRepository written for another version of the class (other SDK calls, models or services that exist
// nowhere); their jobs stand in the built pieces. Kept out of the build (see the csproj).
namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public partial class WebDavRepository
    {
        // from WebDavRepository.cs
        public async Task<LoginResult> LoginAsync(CancellationToken cancellationToken)
        {
            await CloudWriteLogMethod("Started WebDavRepository.LoginAsync()");

            var loginResult = new LoginResult();
            var selectProjectTask = await authenticationHandler.GetSelectedProject("WebDav/Resource");
            // A non-null DirectCallError means the selected project could not be fetched, so the
            // result is marked failed with that error's message and no folder is resolved.
            if (selectProjectTask.DirectCallError != null)
            {
                loginResult.Success = false;
                loginResult.ErrorMessage = selectProjectTask.DirectCallError?.Error.Message;
            }
            else
            {
                // The `as` cast yields null when the result is not a SelectProjectModel, which is
                // why the uses below read selectProject?.Id.
                var selectProject = selectProjectTask as SelectProjectModel;

                // Cancellation is checked only here, before the destination folder is resolved; a
                // cancelled login is reported with LoginStatus.NonCancelable.
                if (cancellationToken.IsCancellationRequested)
                {
                    await CloudWriteLogMethod("WebDavRepository.LoginAsync() is cancelled");
                    loginResult.Success = false;
                    loginResult.LoginStatus = LoginStatus.NonCancelable;
                }
                else
                {
                    try
                    {
                        (string destFolderPath, string destFolderName) =
                            GetDestinationFolderHierarchyInfo(selectProject);
                        diagnostics.Write(
                            $"SolvarixLogInfo - [Info=>WebDavRepository.LoginAsync(), projectId={selectProject?.Id}]");

                        // The resource and folderPath fields are set together from the same
                        // destination path.
                        resource = new MockResource(destFolderPath);
                        folderPath = destFolderPath;
                    }
                    catch (Exception e)
                    {
                        // Shows the inner exception's message when there is one, else the
                        // exception's own; loginResult is left as it was.
                        notificationManager.AlertAsync(e.InnerException?.Message ?? e.Message);
                        diagnostics.Write(
                            $"SolvarixLogInfo - [Error=>LoginAsync, {e.Message},  projectId = {selectProject?.Id}]");
                    }
                }
            }

            // Reached on every path, including failure and cancellation.
            await CloudWriteLogMethod("Finished WebDavRepository.LoginAsync()");

            return loginResult;
        }

    }
}
