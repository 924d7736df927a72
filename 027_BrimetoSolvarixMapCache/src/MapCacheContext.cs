/*
 * EF Core context over one SQLite tile database, whose full path is passed in, exposing Tile rows
 * keyed by Index; the repository opens one of these per numbered MapCache file.
 */
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Brimeto.Solvarix.MapCache.Model;

namespace Brimeto.Solvarix.MapCache
{
    public class MapCacheContext : ReadonlyDbContext
    {
        private string PathToDbFile { get; }

        public MapCacheContext(string pathToDbFile)
        {
            PathToDbFile = pathToDbFile;
        }

        public DbSet<Tile> Tiles { get; set; } = default!;

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite($"Data Source={PathToDbFile}");
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Index has to be unique only within one file, because the repository restarts it at 1
            // in each new file.
            modelBuilder.Entity<Tile>().HasKey(t => t.Index);

            base.OnModelCreating(modelBuilder);
        }
    }
}
