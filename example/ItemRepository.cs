/*
 * Binds the generic base repository to Items kept in the named SQLite file.
 */
namespace Example
{
    using Core.EntityFrameworkDAL.Infrastructure;

    public class ItemRepository : BaseRepository<Item>
    {
        public ItemRepository(string file)
            : base(new RepositoryContext(new ItemContext(file)))
        {
        }
    }
}
