// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>A container handed to the handlers of a container event (its "Container" data).</summary>
    public partial class ProtectedContainerAccessor
    {
        private readonly DataContainerReference container;

        public ProtectedContainerAccessor(DataContainerReference container) { this.container = container; }

        public string GetName() { return container.Name; }
    }
}
