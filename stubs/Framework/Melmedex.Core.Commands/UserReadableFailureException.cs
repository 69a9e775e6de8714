// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>A failure whose message is meant for the user.</summary>
    public partial class UserReadableFailureException : Exception
    {
        public UserReadableFailureException(string message) : base(message) { }
    }
}
