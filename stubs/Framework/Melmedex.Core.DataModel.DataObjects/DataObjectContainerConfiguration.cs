// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>How a data object container is set up when it is created.</summary>
    public class DataObjectContainerConfiguration
    {
    }
}
