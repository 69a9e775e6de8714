// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>A command failed; the cause is the inner exception.</summary>
    public partial class CommandFailedException : Exception
    {
        public CommandFailedException(string message, Exception innerException) : base(message, innerException) { }
    }
}
