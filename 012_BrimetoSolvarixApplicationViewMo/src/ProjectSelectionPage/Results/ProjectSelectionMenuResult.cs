namespace Brimeto.Solvarix.Application.ViewModels.ProjectSelectionPage.Results
{
    /// <summary>
    /// What the project selection menu asks of the project list page.
    /// </summary>
    public class ProjectSelectionMenuResult
    {
        public bool RequiresLogout { get; set; }
    }
}
