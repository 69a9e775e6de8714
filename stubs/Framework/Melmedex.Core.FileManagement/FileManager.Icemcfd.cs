// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>Where the registered files are on disk.</summary>
        public string[] GetFilePaths(DataReferenceSet references)
        {
            return references.Select(r => ((FileReference)project.GetDataObject(r)).Location).ToArray();
        }
    }
}
