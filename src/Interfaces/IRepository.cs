namespace Core.DAL.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    /// <summary>
    /// IRepository
    /// </summary>
    public interface IRepository<T> : IDisposable
        where T : class, IEntity
    {
        /// <summary>
        /// Gets a query over the entities.
        /// </summary>
        IQueryable<T> GetQueryable();

        /// <summary>
        /// Gets all entities.
        /// </summary>
        IList<T> GetAll();

        /// <summary>
        /// Gets the entity by id, or null.
        /// </summary>
        T GetById(long id);

        /// <summary>
        /// Gets the entity by id if the expression matches it, or null.
        /// </summary>
        T GetFilteredById(Expression<Func<T, bool>> expression, long id);

        /// <summary>
        /// Inserts (Id 0) or updates the entity.
        /// </summary>
        void Save(T entity);

        /// <summary>
        /// Deletes the entity.
        /// </summary>
        void Delete(T entity);

        /// <summary>
        /// Counts the entities.
        /// </summary>
        long Count();
    }
}
