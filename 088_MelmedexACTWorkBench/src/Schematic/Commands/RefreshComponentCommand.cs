/*
 * Refreshes a schematic component by collecting data from the components that feed it and then
 * running the component's own refresh callback. It first gathers the distinct containers feeding
 * this one. For each of them it asks every matching connection recorded in the upstream tracker's
 * "Connections" property to retrieve its data, and groups the results by type. It stores that
 * grouping on the tracker as "UpstreamData", runs the task's OnRefresh callback, and only then
 * signals the container as refreshed. Every project property read or write is wrapped in a lock on
 * the owning container.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

using Melmedex.Utilities;

using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;

using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.WorkBench.Project;
using Melmedex.ACT.WorkBench.Schematic.Queries;

namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    /// <summary>
    /// This command handles the "refreshing" of the component.
    /// It consumes any upstream data changes and prepares the component for an update.
    /// </summary>
    [Command("RefreshComponent", Namespace = "ACT", Exposure = ExposureLevel.UI)]
    public partial class RefreshComponentCommand : ICommand
    {
        /// <summary>
        /// The container that the refresh has been called on.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// A list of upstream data containers that supply
        /// data to this cell (through a data transfer connection,
        /// etc.)
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public IEnumerable<DataContainerReference> UpstreamList;

        public void Execute(IFullContext context)
        {
            List<DataContainerReference> myUpstreamContainerList = new List<DataContainerReference>();
            // The query's values are groups of source containers; they are flattened into one
            // list, and a container appearing in several groups is kept once.
            SourceContainerDictionary debug = GetSourcesForContainerQuery.InvokeAndWait(Container);
            foreach (IEnumerable<DataContainerReference> dcrEnumerable in debug.Values)
            {
                foreach (DataContainerReference dcr in dcrEnumerable)
                {
                    if (!myUpstreamContainerList.Contains(dcr))
                        myUpstreamContainerList.Add(dcr);
                }
            }
            // UpstreamList is replaced by the list built above, so any value the caller passed in
            // is not used past this point.
            UpstreamList = myUpstreamContainerList;

            // Keys are either "GeneralTransfer" or an upstream data reference's type; each list
            // holds distinct values, compared with Contains.
            Dictionary<string, List<object>> upstreamData = new Dictionary<string, List<object>>();
            DataReference upstreamTracker = GetComponentUpstreamTrackerQuery.InvokeAndWait(Container);
            Dictionary<DataReference, Guid> connections;
            // With no upstream containers this block is skipped, and the empty dictionary is still
            // written to the tracker below, replacing whatever it held before.
            if (ListOperations.Count(UpstreamList) > 0)
            {
                using (context.ContainerReadLock(upstreamTracker.Container))
                    connections = (Dictionary<DataReference, Guid>)context.Project.GetProperty(upstreamTracker, "Connections");

                foreach (DataContainerReference upstreamContainer in UpstreamList)
                {
                    foreach (DataReference dataRef in connections.Keys)
                    {
                        // Only connections whose source reference belongs to the current upstream
                        // container are queried.
                        if (dataRef.Container.Equals(upstreamContainer) && connections.ContainsKey(dataRef))
                        {
                            // RetrieveData receives the connection's Guid key and fills the Output
                            // slot with a reference to the transferred data.
                            var param = new ArgumentDictionary();
                            param.Add("ConnectionKey", connections[dataRef]);

                            Output<DataReference> output = new Output<DataReference>();
                            param.Add("Data", output);
                            context.InvokeMethodAndWait(dataRef, "RetrieveData", param);
                            DataReference outputData = null;
                            // If RetrieveData leaves the output unset, this connection adds
                            // nothing.
                            if (output.TryGet(ref outputData))
                            {
                                // A "GeneralTransfer" result is stored as the reference itself,
                                // keyed by its own type. Any other result contributes property
                                // values read from it, keyed by the upstream reference's type.
                                if (outputData.Type == "GeneralTransfer")
                                {
                                    if (!upstreamData.ContainsKey(outputData.Type))
                                    {
                                        upstreamData[outputData.Type] = new List<object>(new object[] { outputData });
                                    }
                                    else if (!upstreamData[outputData.Type].Contains(outputData))
                                    {
                                        upstreamData[outputData.Type].Add(outputData);
                                    }
                                }
                                else
                                {
                                    List<string> propNames = new List<string>();
                                    // The map is keyed by transfer type, and the keys of its inner
                                    // dictionary are the property names to read from the retrieved
                                    // data.
                                    if (!Utilities.transferTypePropertyMap.ContainsKey(dataRef.Type))
                                    {
                                        // There was no transfer type in the map so let's just assume we want TransferFile
                                        propNames.Add("TransferFile");
                                    }
                                    else
                                    {
                                        // Set the list of property names to all property names in the dictionary for this transfer type
                                        propNames.AddRange(Utilities.transferTypePropertyMap[dataRef.Type].Keys);
                                    }

                                    foreach (string propName in propNames)
                                    {
                                        object data;
                                        using (context.ContainerReadLock(outputData.Container))
                                            data = context.Project.GetProperty(outputData, propName);

                                        // Values from different connections of the same type share
                                        // one list. A value equal to one already present is added
                                        // only once.
                                        if (!upstreamData.ContainsKey(dataRef.Type))
                                        {
                                            upstreamData[dataRef.Type] = new List<object>(new object[] { data });
                                        }
                                        else if (!upstreamData[dataRef.Type].Contains(data))
                                        {
                                            upstreamData[dataRef.Type].Add(data);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // A write lock is taken because the tracker's stored data is replaced here.
            using (context.ContainerWriteLock(upstreamTracker.Container))
                context.Project.SetProperty(upstreamTracker, "UpstreamData", upstreamData);

            Task task = ((UserTask)GetACTTaskForContainerQuery.InvokeAndWait(Container)).Entity;
            if (task.OnRefresh != null && task.OnRefresh.IsValid)
            {
                // The flag is saved and cleared while the user callback runs, then set back to its
                // prior value.
                bool useUIThread = ProjectApplicationAPI.UseUIThread;
                ProjectApplicationAPI.UseUIThread = false;

                // Recording is disabled only for the duration of the callback.
                using (context.RootContext.DisableRecording())
                    task.OnRefresh.Invoke(task.UserEntity);

                ProjectApplicationAPI.UseUIThread = useUIThread;

                // Callback errors are captured on the callback object rather than thrown, so they
                // are checked here.
                if (task.OnRefresh.IsInvokeException)
                {
                    Exception ex = task.OnRefresh.InvokeException;
                    // The exception is unwrapped one level for the inner exception, and the
                    // message comes from one level deeper. For A wrapping B wrapping C, the inner
                    // exception is B and the message is C's.
                    ex = ex.InnerException == null ? ex : ex.InnerException;
                    string exceptionMessage = ex.InnerException == null ? ex.Message : ex.InnerException.Message;

                    throw new UserReadableFailureException(string.Format("User OnRefresh Callback Error:{0}", exceptionMessage), ex);
                }
            }

            // Reached only when the callback is absent, invalid, or succeeded, so a failing
            // callback leaves the container without the refreshed signal.
            using (context.ContainerWriteLock(Container))
                context.Project.SignalRefreshed(Container);
        }
    }
}
