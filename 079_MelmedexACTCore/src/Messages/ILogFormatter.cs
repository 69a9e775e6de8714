namespace Melmedex.ACT.Core.Messages
{
    /// <summary>
    /// Interface of a message formatter.
    /// </summary>
    public interface ILogFormatter
    {
        /// <summary>
        /// Label add at the beginning of the log.
        /// </summary>
        /// <returns>The header of the log.</returns>
        string Header { get; }

        /// <summary>
        /// Label add at the end of the log.
        /// </summary>
        /// <returns>The footer of the log.</returns>
        string Footer { get; }

        /// <summary>
        /// Label added between messages.
        /// </summary>
        string BlankLine { get; }

        /// <summary>
        /// Formats a string representing application sessions.
        /// </summary>
        /// <param name="message">The session start message.</param>
        /// <returns>A string representing application sessions.</returns>
        string FormatSession(string message);
        
        /// <summary>
        /// Formats a string representing any message.
        /// </summary>
        /// <param name="message">Any message.</param>
        /// <returns>A formatted string represention of the message.</returns>
        string FormatMessage(string message);
        
        /// <summary>
        /// Formats a string representing a warning message.
        /// </summary>
        /// <param name="warning">A warning message.</param>
        /// <returns>A formatted string representing the warning message.</returns>
        string FormatWarning(string warning);

        /// <summary>
        /// Formats a string representing an error message.
        /// </summary>
        /// <param name="error">An error message.</param>
        /// <returns>A formatted string representing the error message.</returns>
        string FormatError(string error);

        /// <summary>
        /// Formats a string representing an error message and its associated stack.
        /// </summary>
        /// <param name="error">An error message.</param>
        /// <param name="stack">An error stack.</param>
        /// <returns>A formatted string representing the error message and its associated stack.</returns>
        string FormatError(string error, string stack);
    }
}
