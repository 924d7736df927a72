/*
 * Base context adding EnsureCreated, which builds the schema and then sets SQLite's journal mode
 * to DELETE.
 */
using Microsoft.EntityFrameworkCore;

namespace Brimeto.Solvarix.MapCache
{
    public abstract class ReadonlyDbContext : DbContext
    {
        public void EnsureCreated()
        {
            // The framework call returns false when the database already exists, so an existing
            // file's journal mode is left as it is.
            if (!this.Database.EnsureCreated())
            {
                return;
            }

            var connection = this.Database.GetDbConnection();
            connection.Open();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "PRAGMA journal_mode=DELETE;";
                command.ExecuteNonQuery();
            }
        }
    }
}
