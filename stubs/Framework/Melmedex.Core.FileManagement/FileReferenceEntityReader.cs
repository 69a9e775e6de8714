// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement
{
    /// <summary>Reads properties of a registered file.</summary>
    public static partial class FileReferenceEntityReader
    {
        public static long GetReferenceCount(DataReference file, Project project)
        {
            return ((FileReference)project.GetDataObject(file)).ReferenceCount;
        }
    }
}
