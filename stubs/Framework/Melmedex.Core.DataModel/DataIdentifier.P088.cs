// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    public partial class DataIdentifier
    {
        /// <summary>What tells objects of the same name apart: the name of their container.</summary>
        public string NameQualifier { get { return Container != null ? Container.Name : ContainerName; } }
    }
}
