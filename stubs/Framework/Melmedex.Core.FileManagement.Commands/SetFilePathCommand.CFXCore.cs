// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    public partial class SetFilePathCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference FileReference, string FilePath)
        {
            context.InvokeAsync(new SetFilePathCommand { FileReference = FileReference, FilePath = FilePath }).Wait();
        }
    }
}
