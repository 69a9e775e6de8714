using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ACT.WorkBench.Schematic.Queries;

namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    /// <summary>
    /// The data source list changed command of the workflow components (SchematicManager
    /// registers it with each task template): the component's sources changed, so its upstream
    /// tracker takes a data connection to each data entity of the sources' transfer types (the
    /// connections RefreshComponent retrieves data through and DeleteComponent releases), lets go
    /// of those no source gives any more, and the component is no longer up to date. The
    /// workflows' SourcesChanged callbacks run around it (WorkbenchActionObserver).
    /// </summary>
    [Command("DataSourcesChanged", Namespace = "ACT", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class DataSourcesChangedCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public object SourceContainers;

        public void Execute(IFullContext context)
        {
            var sources = SourceContainers as SourceContainerDictionary ?? GetSourcesForContainerQuery.InvokeAndWait(Container);
            DataReference tracker = GetComponentUpstreamTrackerQuery.InvokeAndWait(Container);
            Dictionary<DataReference, Guid> connections;
            using (context.ContainerReadLock(tracker.Container))
            {
                connections = new Dictionary<DataReference, Guid>((Dictionary<DataReference, Guid>)context.Project.GetProperty(tracker, "Connections"));
            }

            var upstreamTypes = new Dictionary<string, List<DataReference>>();
            foreach (KeyValuePair<string, List<DataContainerReference>> source in sources)
            {
                foreach (DataContainerReference upstream in source.Value)
                {
                    IEnumerable<DataReference> data;
                    using (context.ContainerReadLock(upstream))
                    {
                        data = context.Project.GetDataReferencesByType(upstream, source.Key).ToList();
                    }
                    foreach (DataReference dataRef in data)
                    {
                        if (!connections.ContainsKey(dataRef))
                        {
                            var key = new Output<Guid>();
                            var arguments = new ArgumentDictionary();
                            arguments.Add("DataType", source.Key);
                            arguments.Add("ConnectionKey", key);
                            context.InvokeMethodAndWait(dataRef, "AcquireDataConnection", arguments);
                            connections[dataRef] = key.Get();
                        }
                        if (!upstreamTypes.ContainsKey(source.Key))
                            upstreamTypes[source.Key] = new List<DataReference>();
                        upstreamTypes[source.Key].Add(dataRef);
                    }
                }
            }

            foreach (DataReference gone in connections.Keys.Where(dataRef => !upstreamTypes.Values.Any(list => list.Contains(dataRef))).ToList())
            {
                var arguments = new ArgumentDictionary();
                arguments.Add("ConnectionKey", connections[gone]);
                context.InvokeMethodAndWait(gone, "ReleaseDataConnection", arguments);
                connections.Remove(gone);
            }

            using (context.ContainerWriteLock(tracker.Container))
            {
                context.Project.SetProperty(tracker, "Connections", connections);
                context.Project.SetProperty(tracker, "UpstreamTypes", upstreamTypes);
            }
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalModified(Container);
            }
        }
    }
}
