/*
 * EF Core context over the SQLite file Lookup.db inside the given cache root. It holds Lookup rows
 * that map a zoom/x/y tile coordinate to the MapCache file and the row where that tile's bytes are
 * stored.
 */
using Microsoft.EntityFrameworkCore;
using System.IO;
using Brimeto.Solvarix.MapCache.Model;

namespace Brimeto.Solvarix.MapCache
{
    public class LookupContext : ReadonlyDbContext
    {
        private static readonly string MapCacheLookupFile = "Lookup.db";

        public LookupContext(string cacheRoot)
        {
            this.CacheRoot = cacheRoot;
        }

        public string CacheRoot { get; }

        public DbSet<Lookup> Lookups { get; set; } = default!;

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            var lookupUrl = $"Data Source={Path.Combine(CacheRoot, MapCacheLookupFile)}";

            optionsBuilder.UseSqlite(lookupUrl);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The composite key lets FindAsync(zoom, x, y) find a row, and the arguments must
            // follow the order Zoom, X, Y.
            modelBuilder.Entity<Lookup>().HasKey(l => new { l.Zoom, l.X, l.Y });
            base.OnModelCreating(modelBuilder);
        }
    }
}
