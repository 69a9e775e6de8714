// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    public partial class UnregisterFileCommand
    {
        /// <summary>Deletes the file on disk when forced; takes it out of the project only when asked.</summary>
        public static void InvokeAndWait(IProtectedContext context, DataReference reference, bool? forceDelete, bool removeFromProject)
        {
            if (removeFromProject)
            {
                InvokeAndWait(context, reference, forceDelete == true, forceDelete == true);
                return;
            }
            string location = (string)context.Project.GetProperty(reference, "Location");
            if (forceDelete == true && File.Exists(location))
                File.Delete(location);
        }
    }
}
