// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public partial class RegisterFileCommand
    {
        public static DataReference InvokeAndWait(string FilePath, DataReference FileType)
        {
            return InvokeAndWait(CurrentContext.AsCommandContext, FilePath, FileType);
        }

        public static DataReference InvokeAndWait(string FilePath, DataReference FileType, DataReference Owner)
        {
            return InvokeAndWait(CurrentContext.AsCommandContext, FilePath, FileType, Owner);
        }
    }
}
