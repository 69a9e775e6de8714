// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        /// <summary>The configuration the host runs its add-ins in ("Project" for the workbench; others name other products).</summary>
        public string ExecutingAddInConfiguration { get; set; } = "Project";

        /// <summary>A new empty temporary file.</summary>
        public string GetTempFileName() { return Path.GetTempFileName(); }
    }
}
