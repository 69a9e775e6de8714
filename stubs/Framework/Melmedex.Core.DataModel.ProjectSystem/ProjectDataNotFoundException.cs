// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>Data asked for is not (or no longer) in the project.</summary>
    public partial class ProjectDataNotFoundException : Exception
    {
        public ProjectDataNotFoundException(string message) : base(message) { }
    }
}
