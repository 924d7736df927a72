/*
 * Lists the UI actions a project workflow can request, such as asking for a template, showing the
 * loading, sync or create screens, or refreshing state.
 */
namespace Brimeto.Solvarix.Core.Model
{
    public enum ProjectUiCall
    {
        none,
        askForTemplate,
        showLoading,
        showSync,
        showCreate,
        startMainNew,
        startMainOpen,
        refreshState,
        createApapter,
        replaceAdapter,
        updateLoadingText,
        syncTemplates,
        presetIsMissingError,
        mediaScanner,
        updateSidebar,
        checkNetwork,
        UpdateSystemFiles,
        downloadJxlFromCloud,
        syncUserCoordSystems,
    }
}
