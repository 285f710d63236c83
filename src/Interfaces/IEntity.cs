namespace Core.DAL.Interfaces
{
    /// <summary>
    /// An entity stored under a numeric key.
    /// </summary>
    public interface IEntity
    {
        /// <summary>
        /// Gets the key; 0 until the entity is stored.
        /// </summary>
        long Id { get; }
    }
}
