// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.Exceptions
{
    /// <summary>An add-in's failure meant for the user.</summary>
    public partial class AddinUserException : UserReadableFailureException
    {
        public AddinUserException(string message, Exception inner) : base(message, inner) { }
    }
}
