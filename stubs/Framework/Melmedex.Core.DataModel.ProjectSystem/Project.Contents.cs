// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>The fixed id a static container is kept under; null for any other container.</summary>
        internal string StaticIdOf(DataContainerReference reference)
        {
            lock (containers) return staticContainers.Where(p => p.Value.Equals(reference)).Select(p => p.Key).FirstOrDefault();
        }

        /// <summary>Takes a container of an opened project back under the reference it was saved with (and its static id).</summary>
        internal void RestoreContainer(IDataContainer container, DataContainerReference reference, string staticId)
        {
            lock (containers)
            {
                container.ContainerReference = reference;
                // The open replaces the project's contents: a container made before it under that name (017's load makes
                // the Parameters and Schematic containers of a new start) gives way to the file's.
                containers.RemoveAll(p => p.Key.Equals(reference));
                containers.Add(new System.Collections.Generic.KeyValuePair<DataContainerReference, IDataContainer>(reference, container));
                if (staticId != null) staticContainers[staticId] = reference;
                // Containers made later are named past the restored ones.
                int number;
                int at = reference.Name.LastIndexOf('#');
                if (at >= 0 && int.TryParse(reference.Name.Substring(at + 1), out number) && number > nextId) nextId = number;
                DataObjects.DataObjectContainer objects = container as DataObjects.DataObjectContainer;
                if (objects != null) objects.OutputsGenerated += (sender, e) => RecordOutputsGenerated(reference);
            }
        }
    }
}
