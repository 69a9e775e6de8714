// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class ContainerKey
    {
        public ContainerKey() { }

        /// <summary>A key named after its owner; still unique to the instance.</summary>
        public ContainerKey(string name) { Name = name; }

        public string Name { get; private set; }
    }
}
