// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Persistence
{
    /// <summary>Writing the project's archive failed; Details says why.</summary>
    public partial class ProjectArchiveException : Exception
    {
        public ProjectArchiveException(string message, string details) : base(message) { Details = details; }

        public string Details { get; private set; }
    }
}
