// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    public partial class UserReadableFailureException
    {
        public UserReadableFailureException(string message, Exception inner) : base(message, inner) { }
    }
}
