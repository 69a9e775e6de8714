// Stand-in of the host framework (see README): written from part 017's calls.
using Melmedex.Core.Commands;

namespace Melmedex.Core.Persistence.Commands
{
    public partial class ArchiveCommand
    {
        /// <summary>As above, on the context's own progress monitor.</summary>
        public static void InvokeAndWait(IProtectedContext context, string FilePath, bool IncludeUserFiles,
            bool IncludeDesignPointFiles, bool IncludeExternalFiles, bool StopIfRepairNeeded)
        {
            context.InvokeAsync(new ArchiveCommand
            {
                FilePath = FilePath, IncludeUserFiles = IncludeUserFiles, IncludeDesignPointFiles = IncludeDesignPointFiles,
                IncludeExternalFiles = IncludeExternalFiles, StopIfRepairNeeded = StopIfRepairNeeded
            }).Wait();
        }
    }
}
