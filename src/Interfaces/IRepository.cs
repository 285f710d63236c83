/*
 * Disposable repository contract over keyed entities: listing, key and filtered lookups, saving,
 * deleting and counting.
 */
namespace Core.DAL.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    /// <summary>
    /// IRepository
    /// </summary>
    public interface IRepository<T> : IDisposable
        where T : class, IEntity
    {
        IList<T> GetAll();

        T GetById(long id);

        /// <summary>
        /// The tests expect null when the filter rejects that entity.
        /// </summary>
        T GetFilteredById(Expression<Func<T, bool>> expression, long id);

        void Save(T entity);

        void Delete(T entity);

        long Count();
    }
}
