// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Exceptions
{
    /// <summary>A failure of an add-in that is told to the user as it is.</summary>
    public partial class AddinUserException : Exception
    {
        public AddinUserException(string message) : base(message) { }
    }
}
