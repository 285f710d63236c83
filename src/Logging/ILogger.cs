namespace Core.Logging
{
    using System;

    /// <summary>
    /// The application's logger, taken from its dependency resolver.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Called once for each validation error, then with the exception itself.
        /// </summary>
        void Error(Exception exception);
    }
}
