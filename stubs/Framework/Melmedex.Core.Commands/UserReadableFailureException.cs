// Stand-in of the host framework: a failure whose message is meant for the user.
using System;

namespace Melmedex.Core.Commands
{
    public partial class UserReadableFailureException : Exception
    {
        public UserReadableFailureException(string message) : base(message) { }

        public UserReadableFailureException(string message, Exception innerException) : base(message, innerException) { }
    }
}
