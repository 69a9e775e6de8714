// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.DesignPoints
{
    public partial class DesignPointFileRemapObserver
    {
        /// <summary>An observer for the containers of the named container type.</summary>
        public DesignPointFileRemapObserver(string ownerName, string containerType)
        {
            OwnerName = ownerName;
            ContainerType = containerType;
        }

        public string ContainerType { get; private set; }
    }
}
