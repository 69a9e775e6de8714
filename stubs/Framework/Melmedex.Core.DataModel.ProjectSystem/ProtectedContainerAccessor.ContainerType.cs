// Stand-in of the host framework (see README): plain working replacement, written from its callers (031).
namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class ProtectedContainerAccessor
    {
        public string GetContainerType() { return container.Type; }
    }
}
