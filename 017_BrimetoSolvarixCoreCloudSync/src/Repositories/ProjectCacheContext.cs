using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    /// <summary>
    /// SQLite cache of the project list: each project with its local record and the record of
    /// the cloud service it belongs to (WebDAV, Brimeto Connect or Brimeto Maps).
    /// </summary>
    public class ProjectCacheContext : DbContext
    {
        private const string ProjectCacheFileName = "ProjectCache.db";

        public DbSet<SolvarixProjectModel> SolvarixProjectModels { get; set; } = default!;

        /// <summary>
        /// The cache file lies in the application data folder of the folder provider.
        /// </summary>
        public static string PathToDbFile =>
            Path.Combine(DependencyManager.Get<IFolderProvider.IFolderProvider>().ApplicationData, ProjectCacheFileName);

        /// <summary>
        /// Opens the cache, creating the database when it does not exist yet.
        /// </summary>
        public static async Task<ProjectCacheContext> GetProjectCacheAsync()
        {
            var context = new ProjectCacheContext();
            await context.Database.EnsureCreatedAsync();
            return context;
        }

        /// <summary>
        /// Deletes the cache database; the next GetProjectCacheAsync starts with an empty one.
        /// </summary>
        public static async Task ClearCache()
        {
            await using var context = new ProjectCacheContext();
            await context.Database.EnsureDeletedAsync();
        }

        /// <summary>
        /// Saves the changes and writes which operation changed which part of the cache to the
        /// diagnostics log.
        /// </summary>
        public async Task<int> SaveChangesAsync(string operation, string changedPart = "all", CancellationToken cancellationToken = default)
        {
            var count = await SaveChangesAsync(cancellationToken);
            DependencyManager.Get<IDiagnostics.IDiagnostics>().CommonDiagnostics("[ProjectCacheContext]", $"{operation}: {count} row(s) of {changedPart} saved");
            return count;
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite($"Data Source={PathToDbFile}");
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<SolvarixProjectModel>().HasKey(p => p.Id);
            modelBuilder.Entity<SolvarixProjectModel>()
                .HasOne(p => p.SolvarixProjectLocalModel)
                .WithOne(l => l.SolvarixProjectModel)
                .HasForeignKey<SolvarixProjectLocalModel>(l => l.SolvarixProjectModelId)
                .OnDelete(DeleteBehavior.Cascade);
            modelBuilder.Entity<SolvarixProjectModel>()
                .HasOne(p => p.SolvarixProjectCloudModel)
                .WithOne(c => c.SolvarixProjectModel)
                .HasForeignKey<SolvarixProjectCloudModel>(c => c.SolvarixProjectModelId)
                .OnDelete(DeleteBehavior.Cascade);

            // One table for the cloud records of all services, told apart by a discriminator.
            modelBuilder.Entity<SolvarixProjectCloudModel>().HasKey(c => c.Id);
            modelBuilder.Entity<SolvarixProjectWebDavCloudModel>();
            modelBuilder.Entity<BrimetoConnectSolvarixProjectCloudModel>();
            modelBuilder.Entity<BrimetoMapsSolvarixProjectCloudModel>();

            base.OnModelCreating(modelBuilder);
        }
    }
}
