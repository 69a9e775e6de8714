namespace Melmedex.MELMEDEX.Commands
{
    /// <summary>
    /// Type of user interface mode as defined by MELMEDEX.
    /// </summary>
    internal enum UIMode
    {
        /// <summary>
        /// MELMEDEX client is configured to run in Batch mode (non-interactive).
        /// </summary>
        Batch,

        /// <summary>
        /// MELMEDEX client is configured to run in GUI mode (with Mechanical GUI open).
        /// </summary>
        GUI
    }
}
