using System;
using System.Runtime.Serialization;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Exception class to manage the case where a design point failed to evaluate.
    /// </summary>
#pragma warning disable S3925 // "ISerializable" should be implemented correctly
    [Serializable]
    public class FailedDesignPointException : Exception
#pragma warning restore S3925 // "ISerializable" should be implemented correctly
    {
        /// <summary>
        /// Create the Failed Design Point Exception.
        /// </summary>
        /// <param name="message">Exception message.</param>
        /// <param name="isInterrupted">Design Point Evaluation has been interrupted?</param>
        public FailedDesignPointException(string message, bool isInterrupted) : base(message)
        {
            // Lets callers tell an interrupted evaluation from a failed one.
            IsInterrupted = isInterrupted;
        }

        /// <summary>
        /// Evaluation of the design has been interrupted?
        /// </summary>
        public bool IsInterrupted { get; private set; }
    }
}
