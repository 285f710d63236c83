/*
 * An EF6 context over one SQLite file, creating its Items table if missing.
 */
namespace Example
{
    using System.Data.Entity;
    using System.Data.SQLite;

    public class ItemContext : DbContext
    {
        public ItemContext(string file)
            : base(new SQLiteConnection("Data Source=" + file), true)
        {
            // Runs at each construction, and IF NOT EXISTS makes reruns harmless.
            this.Database.ExecuteSqlCommand("CREATE TABLE IF NOT EXISTS Items (Id INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT NOT NULL)");
        }

        public DbSet<Item> Items { get; set; }
    }
}
