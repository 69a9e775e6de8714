// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Exceptions
{
    /// <summary>An update failed for a reason the user can read and act on.</summary>
    public partial class UserReadableUpdateFailureException : Exception
    {
        public UserReadableUpdateFailureException(string message) : base(message) { }
    }
}
