// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.DesignPoints
{
    /// <summary>Registers an add-in whose containers' file references follow a design point's files; the stand-in has no design points.</summary>
    public partial class DesignPointFileRemapObserver
    {
        public DesignPointFileRemapObserver(string ownerName, ContainerKey containerKey)
        {
            OwnerName = ownerName;
            ContainerKey = containerKey;
        }

        public string OwnerName { get; private set; }
        public ContainerKey ContainerKey { get; private set; }
    }
}
