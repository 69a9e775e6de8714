/*
 * Exception for a cancelled command. Each constructor puts "Command was cancelled: " in front of
 * the given text and turns off call-stack inclusion on the UserReadableFailureException base.
 */
using System;
using Melmedex.Core.Commands;

namespace Melmedex.Fluent.Common
{
    [Serializable]
    public class CommandCancelledException : UserReadableFailureException
    {
        private static readonly string baseMessage = "Command was cancelled: ";

        public CommandCancelledException() : base(baseMessage)
        {
            // Each of the three constructors makes this call, so no form of the exception includes
            // the call stack.
            SetIncludeCallStack(false);
        }

        public CommandCancelledException(string message) : base(baseMessage + message)
        {
            SetIncludeCallStack(false);
        }

        public CommandCancelledException(string message, Exception innerException) :
            base(baseMessage + message, innerException)
        {
            SetIncludeCallStack(false);
        }
    }
}
