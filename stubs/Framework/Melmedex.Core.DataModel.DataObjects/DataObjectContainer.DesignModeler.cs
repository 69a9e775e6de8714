// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        /// <summary>The container's name in the project.</summary>
        public string Name { get { return ContainerReference != null ? ContainerReference.Name : Type; } }
    }
}
