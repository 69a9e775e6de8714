// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        public DataContainerReference AddContainer(IDataContainer container, string name, ContainerKey key)
        {
            return AddContainer(container, name, key.ToString());
        }

        public IDataContainer GetContainerObject(DataContainerReference container, ContainerKey key)
        {
            return GetContainerObject(container, key.ToString());
        }

        /// <summary>Tells the container's observers that it has new outputs.</summary>
        public void SignalOutputsGenerated(DataContainerReference container)
        {
            DataObjectContainer objects = FindContainer(container) as DataObjectContainer;
            if (objects != null) objects.SignalOutputsGenerated();
        }
    }
}
