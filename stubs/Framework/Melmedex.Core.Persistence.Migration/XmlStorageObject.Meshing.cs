// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Persistence.Migration
{
    public partial class XmlStorageObject
    {
        public void RemoveValue(string name)
        {
            element.RemoveAttribute(name);
        }
    }
}
