// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    public partial class UnregisterFileCommand
    {
        /// <summary>Unregisters the file; an unset flag is false.</summary>
        public static void InvokeAndWait(IProtectedContext context, DataReference reference, bool? deleteFile, bool? forceDelete)
        {
            InvokeAndWait(context, reference, deleteFile ?? false, forceDelete ?? false);
        }
    }
}
