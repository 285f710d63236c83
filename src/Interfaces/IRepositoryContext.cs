namespace Core.EntityFrameworkDAL.Interfaces
{
    using System;
    using System.Data.Entity;

    /// <summary>
    /// IRepositoryContext
    /// </summary>
    public interface IRepositoryContext : IDisposable
    {
        /// <summary>
        /// Gets the database set.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns>IDbSet&lt;T&gt;.</returns>
        IDbSet<T> GetDbSet<T>()
            where T : class;

        /// <summary>
        /// Gets the context.
        /// </summary>
        /// <returns>DbContext.</returns>
        DbContext GetContext();

        /// <summary>
        /// Saves all changes made in this context to the underlying database.
        /// </summary>
        /// <returns>The number of objects written to the underlying database.</returns>
        int SaveChanges();
    }
}
