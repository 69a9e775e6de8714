// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Thrown when a command cannot run because a program it drives is busy.</summary>
    public partial class ApplicationBusyException : Exception
    {
        public ApplicationBusyException() : base("The application is busy.") { }

        public ApplicationBusyException(string message) : base(message) { }
    }
}
