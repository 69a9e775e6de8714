// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>Copies a container's data objects into another container.</summary>
    public abstract partial class DataObjectReplicator
    {
        protected DataObjectReplicator(DataObjectContainer source, DataObjectContainer target, Project project)
        {
            Source = source;
            Target = target;
            Project = project;
        }

        public DataObjectContainer Source { get; private set; }
        public DataObjectContainer Target { get; private set; }
        public Project Project { get; private set; }

        /// <summary>Makes the target a copy of the source under both containers' locks; references into mapped containers point at the mapped ones.</summary>
        public abstract void LockAndReplicateAll(IFullContext context, IDictionary<DataContainerReference, DataContainerReference> containerMap);
    }
}
