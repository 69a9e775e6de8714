// Stand-in of the host framework (see README): a container reference compared with a container name, as the
// Engineering Data GUI (031) compares them.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class DataContainerReference
    {
        public static bool operator ==(DataContainerReference container, string name)
        {
            return (object)container == null ? name == null : container.Name == name;
        }

        public static bool operator !=(DataContainerReference container, string name)
        {
            return !(container == name);
        }
    }
}
