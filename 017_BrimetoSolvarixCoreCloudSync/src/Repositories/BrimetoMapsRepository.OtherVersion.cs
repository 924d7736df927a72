// Members of BrimetoMapsRepository written for another version of the class (other SDK calls, models or services that exist
// nowhere); their jobs stand in the built pieces. Kept out of the build (see the csproj).
namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public partial class BrimetoMapsRepository
    {
        // from BrimetoMapsRepository.cs
        /// <summary>
        /// Pairs each project of the given map with that map. Returns null when the map is null,
        /// has no cloud spec id, has no service for that id, or any step throws.
        /// </summary>
        private async Task<List<Tuple<IConnectMaps, ProjectItem>>> GetAllProjectsFromMaps(IConnectMaps map)
        {
            await Task.CompletedTask;

            try
            {
                if (map != null)
                {
                    var spec_id = await map.CloudSpecAccessorId();

                    if (!string.IsNullOrWhiteSpace(spec_id))
                    {
                        var service = map.GetService(spec_id);

                        if (service != null) return (from doc in map.Projects
                                                     select new Tuple<IConnectMaps, ProjectItem>(map, doc)).ToList();
                    }
                }
            }
            catch
            {

            }

            return null;

        }

    }
}
