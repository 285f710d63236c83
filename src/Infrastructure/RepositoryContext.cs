namespace Core.EntityFrameworkDAL.Infrastructure
{
    using System;
    using System.Data.Entity;
    using Core.EntityFrameworkDAL.Interfaces;

    using Core.Logging;
    using System.Web.Mvc;

    /// <summary>
    /// Class RepositoryContext.
    /// </summary>
    public class RepositoryContext : IRepositoryContext
    {
        /// <summary>
        /// The context
        /// </summary>
        private DbContext context;

        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILogger logger = DependencyResolver.Current.GetService<ILogger>();

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryContext" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public RepositoryContext(DbContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Gets the database set.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns>IDbSet&lt;T&gt;.</returns>
        public IDbSet<T> GetDbSet<T>()
            where T : class
        {
            return context.Set<T>();
        }

        /// <summary>
        /// Gets the context.
        /// </summary>
        /// <returns>DbContext.</returns>
        public DbContext GetContext()
        {
            return context;
        }

        /// <summary>
        /// Saves all changes made in this context to the underlying database.
        /// </summary>
        /// <returns>The number of objects written to the underlying database.</returns>
        public int SaveChanges()
        {
            // Every exception is caught and reported as -1 rather than rethrown, so callers must
            // check the result, as BaseRepository does.
            try
            {
                return context.SaveChanges();
            }
            catch (Exception exc)
            {
                // The logger is resolved once when the instance is created. If no ILogger is
                // registered, nothing is logged but -1 is still returned.
                if (this.logger != null)
                {
                    // Each validation error is logged on its own, before the exception itself, as
                    // "Property {entity}: {property name} - {message}".
                    foreach (var vResult in context.GetValidationErrors())
                    {
                        foreach (var error in vResult.ValidationErrors)
                        {
                            this.logger.Error(new Exception(string.Format("Property {0}: {1} - {2}", vResult.Entry.Entity, error.PropertyName, error.ErrorMessage)));
                        }
                    }

                    this.logger.Error(exc);
                }

                return -1;
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            if (context != null)
            {
                context.Dispose();
                // Cleared so a repeated Dispose call does nothing.
                context = null;
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizes this instance.
        /// </summary>
        ~RepositoryContext()
        {
            context.Dispose();
        }
    }
}
