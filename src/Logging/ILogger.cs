namespace Core.Logging
{
    using System;

    /// <summary>
    /// The application's logger, taken from its dependency resolver.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Logs an error.
        /// </summary>
        void Error(Exception exception);
    }
}
