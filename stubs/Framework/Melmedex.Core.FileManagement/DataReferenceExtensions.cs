// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;


namespace Melmedex.Core.FileManagement
{
    public static partial class DataReferenceExtensions
    {
        /// <summary>How many owners and containers use the registered file.</summary>
        public static long GetReferenceCount(this DataReference file, Project project)
        {
            return FileReferenceEntityReader.GetReferenceCount(file, project);
        }
    }
}
