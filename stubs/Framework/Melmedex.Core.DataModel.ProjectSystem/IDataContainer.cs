// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>A container of the project; the project sets its reference when it is added.</summary>
    public partial interface IDataContainer
    {
        string Type { get; }
        DataContainerReference ContainerReference { get; set; }
    }
}
