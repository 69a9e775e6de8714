// Stand-in of the host framework (see README): written from part 017's calls.
using Melmedex.Core.FileManagement;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial interface IReadDataModel
    {
        /// <summary>The project's files and folders.</summary>
        FileManager FileManager { get; }
    }
}
