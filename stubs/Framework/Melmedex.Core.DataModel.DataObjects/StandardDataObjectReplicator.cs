// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>Copies every data object of one container into another, under the same names.</summary>
    public partial class StandardDataObjectReplicator
    {
        private readonly DataObjectContainer source;
        private readonly DataObjectContainer target;
        private readonly Project project;

        public StandardDataObjectReplicator(DataObjectContainer source, DataObjectContainer target, Project project)
        {
            this.source = source;
            this.target = target;
            this.project = project;
        }

        /// <summary>Copies under both containers' locks; the upstream map is for references to upstream containers, which copies keep as they are.</summary>
        public void LockAndReplicateAll(IProtectedContext context, Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap)
        {
            using (context.ContainerReadLock(source.ContainerReference))
            using (context.ContainerWriteLock(target.ContainerReference))
                foreach (DataObject data in source.GetAllDataObjects().ToList())
                    data.ReplicateInto(target);
        }
    }
}
