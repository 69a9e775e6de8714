// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Thrown by an event's handler to stop the operation that raised the event (the user cancelled it).</summary>
    public partial class ApplicationInterruptException : Exception
    {
        public ApplicationInterruptException(string message) : base(message) { }
    }
}
