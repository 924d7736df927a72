/*
 * Cloud record for a project on the maps service, with its project, workspace and location ids.
 */
namespace Brimeto.Solvarix.Core.Cloud.Model
{
    public class BrimetoMapsSolvarixProjectCloudModel : SolvarixProjectCloudModel
    {
        public string ProjectId { get; set; }

        public string WorkspaceId { get; set; }

        public string Description { get; set; }

        public string LocationId { get; set; }
    }
}
