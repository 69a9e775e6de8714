// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Exceptions
{
    /// <summary>An error the add-in reports to the user as it is.</summary>
    public partial class AddinUserException : Exception
    {
        public AddinUserException(string message) : base(message) { }
    }
}
