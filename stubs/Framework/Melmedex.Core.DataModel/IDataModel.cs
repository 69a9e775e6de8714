// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataModel
{
    /// <summary>The project's data model.</summary>
    public interface IDataModel
    {
        string GetContainerType(DataContainerReference container);
    }
}
