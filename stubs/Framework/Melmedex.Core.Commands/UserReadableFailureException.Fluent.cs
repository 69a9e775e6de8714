// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    public partial class UserReadableFailureException
    {
        private bool includeCallStack = true;

        public UserReadableFailureException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>Whether the report of the failure shows its call stack.</summary>
        public bool IncludeCallStack { get { return includeCallStack; } }

        protected void SetIncludeCallStack(bool include) { includeCallStack = include; }
    }
}
