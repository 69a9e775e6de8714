// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        private readonly HashSet<KeyValuePair<DataContainerReference, DataContainerReference>> takenOutputs =
            new HashSet<KeyValuePair<DataContainerReference, DataContainerReference>>();

        /// <summary>Marks the container refreshed, together with the upstream containers it took data from.</summary>
        public void SignalRefreshed(DataContainerReference container, IEnumerable<DataContainerReference> refreshedContainers)
        {
            SignalRefreshed(container);
            if (refreshedContainers != null)
                lock (takenOutputs)
                    foreach (DataContainerReference source in refreshedContainers)
                        takenOutputs.Add(new KeyValuePair<DataContainerReference, DataContainerReference>(container, source));
        }

        /// <summary>Whether the container took the source's outputs since they were last forgotten.</summary>
        public bool HasTakenOutputsOf(DataContainerReference container, DataContainerReference source)
        {
            lock (takenOutputs)
                return takenOutputs.Contains(new KeyValuePair<DataContainerReference, DataContainerReference>(container, source));
        }

        /// <summary>Forgets that the container took the source's outputs, so that it takes them again.</summary>
        public void ForgetOutputsGeneratedTimeForContainer(DataContainerReference container, DataContainerReference source)
        {
            lock (takenOutputs)
                takenOutputs.Remove(new KeyValuePair<DataContainerReference, DataContainerReference>(container, source));
        }
    }
}
