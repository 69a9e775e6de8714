// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial interface IDataContainer
    {
        /// <summary>The container type (as Type).</summary>
        string GetTypeString();

        /// <summary>A property of an object of the container, by its type and name.</summary>
        object GetProperty(TypeNamePair id, string property);
    }
}
