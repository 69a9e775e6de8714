// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class DataContainerMethodForJournalingAttribute
    {
        /// <summary>Names the query as a property of a container type in journals.</summary>
        public DataContainerMethodForJournalingAttribute(string typeName, string propertyName, bool isProperty = true)
            : this(typeName, propertyName)
        {
        }
    }
}
