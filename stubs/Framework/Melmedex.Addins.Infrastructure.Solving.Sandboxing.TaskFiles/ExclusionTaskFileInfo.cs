// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;

namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    /// <summary>Files (a name or wildcard pattern) of the run directory that are not copied back.</summary>
    public partial class ExclusionTaskFileInfo : TaskFileInfo
    {
        public ExclusionTaskFileInfo(string fileName) : base(fileName, "Exclusion") { }
    }
}
