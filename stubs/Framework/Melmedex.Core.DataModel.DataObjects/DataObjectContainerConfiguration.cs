// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>How a data object container is set up when it is created.</summary>
    public class DataObjectContainerConfiguration
    {
        /// <summary>The container type.</summary>
        public string TypeString { get; set; }

        /// <summary>The command namespace of the container's entities.</summary>
        public string Namespace { get; set; }
    }
}
