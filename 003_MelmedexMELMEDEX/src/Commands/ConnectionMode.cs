namespace Melmedex.MELMEDEX.Commands
{
    /// <summary>
    /// MELMEDEX connection mode type.
    /// </summary>
    internal enum ConnectionMode
    {
        /// <summary>
        /// MELMEDEX solution manager is configured for resumable connection on demand.
        /// </summary>
        Batch,

        /// <summary>
        /// MELMEDEX solution manager is configured for 24/7 connection (for interactive GUI usage).
        /// </summary>
        Server
    }
}
