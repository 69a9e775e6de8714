// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>A value a spec refuses, with a message for the user.</summary>
    public class UserReadableValidationException : Exception
    {
        public UserReadableValidationException(string message) : base(message) { }
    }
}
