// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class DataEntityMethodForJournalingAttribute
    {
        /// <summary>The container type, where the attribute is written with named arguments.</summary>
        public string EntityDefinitionName { get { return ContainerType; } set { ContainerType = value; } }
    }
}
