namespace Core.DAL.Interfaces
{
    /// <summary>
    /// An entity stored under a numeric key.
    /// </summary>
    public interface IEntity
    {
        /// <summary>
        /// Repositories look up, update and delete entities by this key.
        /// </summary>
        long Id { get; }
    }
}
