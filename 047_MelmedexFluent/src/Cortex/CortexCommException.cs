/*
 * Base exception for failures while handling a message. Exception.Message holds the caller's text
 * as given, while ErrorMessage holds the same text behind a fixed prefix.
 */
using System;

namespace Melmedex.Fluent.Cortex
{
    /// <summary>
    /// Generic exception for Error occupied during handling message from Fluent
    /// <seealso cref="Melmedex.Fluent.Cortex.CortexCommandAbortedException"/>
    /// </summary>
    public class CortexCommException : Exception
    {
        private static readonly string baseMessage = "Error Occured during handling message in WorkBench: ";

        /// <summary>
        /// This field is protected, but only the constructors shown here assign it.
        /// </summary>
        protected string _errorMessage;
        public string ErrorMessage
        {
            get { return _errorMessage; }
        }


        public CortexCommException() : base("Error Occured during handling message in WorkBench: UnknownMessage")
        {
            _errorMessage = "Error Occured during handling message in WorkBench: Unknown Message";
        }

        public CortexCommException(string message) : base(message)
        {
            // For example, message "x" gives Message "x" and ErrorMessage "Error Occured during
            // handling message in WorkBench: x".
            _errorMessage = baseMessage + message;
        }

        public CortexCommException(string message, Exception inner) : base(message, inner)
        {
            _errorMessage = baseMessage + message;
        }

    }
}
