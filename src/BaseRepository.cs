/*
 * Gives entities of type T generic Entity Framework access through a shared IRepositoryContext:
 * reads go through the context's DbSet, and writes change tracked entities and then save the
 * context at once. Save inserts new entities and updates existing ones. Delete removes an entity.
 * Both turn a failed save into a DataException.
 */
namespace Core.EntityFrameworkDAL.Infrastructure
{
    using Core.DAL.Interfaces;
    using Core.EntityFrameworkDAL.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Data;

    public abstract class BaseRepository<T> : IRepository<T>
        where T : class, IEntity
    {
        private IRepositoryContext repositoryContext = null;

        public IRepositoryContext RepositoryContext
        {
            get { return this.repositoryContext; }
        }

        public IDbSet<T> EntitySet
        {
            get { return this.repositoryContext.GetDbSet<T>(); }
        }

        public DbContext Context
        {
            get { return this.repositoryContext.GetContext(); }
        }

        protected BaseRepository(IRepositoryContext repositoryContext)
        {
            this.repositoryContext = repositoryContext;
        }

        public IQueryable<T> GetQueryable()
        {
            return EntitySet.AsQueryable();
        }

        public IList<T> GetAll()
        {
            return GetQueryable().ToList();
        }

        public T GetById(long id)
        {
            return EntitySet.Find(id);
        }
        
        /// <summary>
        /// Applies the optional filter first and then matches the Id, so it returns null when
        /// either excludes every row.
        /// </summary>
        public T GetFilteredById(Expression<Func<T, bool>> expression, long id)
        {
            var query = GetQueryable();

            if (expression != null)
            {
                query = query.Where(expression);
            }

            return query.FirstOrDefault(e => e.Id == id);
        }

        public void Save(T entity)
        {
            // An Id of 0 marks a new entity, which Add inserts. Any other Id loads the stored row
            // through Find and copies the entity's scalar values onto it, so the context tracks
            // only the changed columns.
            if (entity.Id == 0)
            {
                EntitySet.Add(entity);
            }
            else
            {
                var currentRecord = this.Context.Entry(this.GetById(entity.Id));
                currentRecord.CurrentValues.SetValues(entity);                                
            }

            this.SaveChangesOrThrow();
        }

        public void Delete(T entity)
        {
            EntitySet.Remove(entity);
            this.SaveChangesOrThrow();
        }

        private void SaveChangesOrThrow()
        {
            // The context's SaveChanges returns -1 when it has caught and logged an exception, so
            // here that value becomes a DataException.
            if (this.RepositoryContext.SaveChanges() == -1)
            {
                throw new DataException("Saving failed.");
            }
        }

        #region Other LINQ extensions

        public long Count()
        {
            return GetQueryable().Count();
        }

        #endregion

        #region "Dispose" Methods

        /// <summary>
        /// Also disposes the shared context and clears the field, so EntitySet and Context can no
        /// longer be used afterwards.
        /// </summary>
        public void Dispose()
        {
            if (repositoryContext != null)
            {
                this.repositoryContext.Dispose();
                this.repositoryContext = null;
            }
            GC.SuppressFinalize(this);
        }

        ~BaseRepository()
        {
            this.repositoryContext.Dispose();
        }

        #endregion
    }
}
