using System;
using System.IO;

namespace Melmedex.ACT.Core.Messages
{
    /// <summary>
    /// Text formatter of messages.
    /// </summary>
    public class TextLogFormatter : ILogFormatter
    {
        #region ILogFormatter Members

        /// <summary>
        /// Label add at the beginning of the log.
        /// </summary>
        /// <returns>The header of the log.</returns>
        public string Header
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Label add at the end of the log.
        /// </summary>
        /// <returns>The footer of the log.</returns>
        public string Footer
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Label added between messages.
        /// </summary>
        public string BlankLine
        {
            get
            {
                return Environment.NewLine;
            }
        }

        /// <summary>
        /// Formats a string representing application sessions.
        /// </summary>
        /// <param name="message">The session start message.</param>
        /// <returns>A string representing application sessions.</returns>
        public string FormatSession(string message)
        {
            // Builds a block framed by a blank line and a dashed rule on each side, with the
            // session message followed by the local time of the call, so each session stands apart
            // in the log.
            StringWriter sessionMessage = new StringWriter();
            
            sessionMessage.WriteLine();
            sessionMessage.WriteLine("---------------------------------------");
            sessionMessage.WriteLine(message);
            // DateTime.Now is written with the current culture's default format, so the stamp's
            // layout depends on the machine running the code.
            sessionMessage.WriteLine(DateTime.Now);
            sessionMessage.WriteLine("---------------------------------------");
            sessionMessage.WriteLine();

            return sessionMessage.ToString();
        }

        /// <summary>
        /// Formats a string representing any message.
        /// </summary>
        /// <param name="message">Any message.</param>
        /// <returns>A formatted string represention of the message.</returns>
        public string FormatMessage(string message)
        {
            // Every formatter output ends with a newline, so callers can concatenate results
            // without adding separators.
            return message + Environment.NewLine;
        }
        
        /// <summary>
        /// Formats a string representing a warning message.
        /// </summary>
        /// <param name="warning">A warning message.</param>
        /// <returns>A formatted string representing the warning message.</returns>
        public string FormatWarning(string warning)
        {
            return "WARNING: " + warning + Environment.NewLine;
        }

        /// <summary>
        /// Formats a string representing an error message.
        /// </summary>
        /// <param name="error">An error message.</param>
        /// <returns>A formatted string representing the error message.</returns>
        public string FormatError(string error)
        {
            return "ERROR: " + error + Environment.NewLine;
        }

        /// <summary>
        /// Formats a string representing an error message and its associated stack.
        /// </summary>
        /// <param name="error">An error message.</param>
        /// <param name="stack">An error stack.</param>
        /// <returns>A formatted string representing the error message and its associated stack.</returns>
        public string FormatError(string error, string stack)
        {
            // An empty line separates the error text from the stack; a null stack just leaves that
            // part empty.
            return "ERROR: " + error + Environment.NewLine + Environment.NewLine + stack + Environment.NewLine;
        }

        #endregion
    }
}
