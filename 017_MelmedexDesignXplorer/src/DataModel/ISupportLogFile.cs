namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.Commands;

    /// <summary>
    /// Provide property informations that are written as the footer of the file.
    /// </summary>
    public interface ISupportLogFile
    {
        /// <summary>
        /// Gets information to be written in the log file metadata footer
        /// </summary>
        /// <param name="context">The query context.</param>
        /// <returns>
        /// The footer of the log file.
        /// </returns>
        string GetHeaderForDisplay(IQueryContext context);

        /// <summary>
        /// Gets the full path file name of the .log file.
        /// </summary>
        /// <param name="context">The query context.</param>
        /// <returns>
        /// The full name.
        /// </returns>
        string GetLogFileFullName(IQueryContext context);
    }

}
