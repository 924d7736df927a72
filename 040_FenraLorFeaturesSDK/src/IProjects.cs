using System.Collections.Generic;
using System.Threading.Tasks;
using FenraLor.Features.API;

namespace FenraLor.Features.SDK
{
    /// <summary>
    /// Project services include listing, deleting, and adding projects in the RCS.
    /// </summary>
    public interface IProjects
    {
        /// <summary>
        /// Gets a List of Projects that are currently in the RCS.
        /// </summary>
        /// <param name="nameLike">If present, filters by name containing the provided string.</param>
        /// <returns>A list of projects.</returns>
        Task<ProjectsResponse> ListAsync(string nameLike = null);

        /// <summary>
        /// Gets a project with a well-known identifier.
        /// </summary>
        /// <param name="projectId">A previously provided project ID.</param>
        /// <returns>A project or null.</returns>
        Task<ProjectResponse> GetAsync(string projectId);

        /// <summary>
        /// Adds a project with a well-known identifier to the service. Frees the caller from checking for existance before creating it.
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <returns>A project.</returns>
        Task<ProjectResponse> AddAsync(string projectId);

        /// <summary>
        /// Removes a project with a well-known identifier from the service.
        /// </summary>
        /// <param name="projectId">A previously provided project ID.</param>
        /// <returns>True if project is deleted or false if it does not exist or any other error.</returns>
        Task<bool> RemoveAsync(string projectId);
    }
}
