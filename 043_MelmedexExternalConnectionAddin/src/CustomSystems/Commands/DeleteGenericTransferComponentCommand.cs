/*
 * Releases each data connection recorded on the upstream tracker of a generic transfer component.
 * It finds the tracker by query, reads its "Connections" map under a read lock, then releases each
 * entry by a method call on that entry's data reference.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ExternalConnectionAddin.CustomSystems.Queries;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Commands
{
    //-Attribute----------------------------------------------------------------
    /// <summary>
    /// This command handles the deletion of the component and disassociates/deletes any parameters associated with
    /// this component.
    /// </summary>
    [Command("DeleteGenericTransferComponent")]
    public class DeleteGenericTransferComponentCommand : ICommand
    {
        //-Attribute----------------------------------------------------
        /// <summary>
        /// The name of the container.
        /// </summary>
        [Parameter] public DataContainerReference Container;

        //-Method---------------------------------------------------
        public void Execute(IFullContext context)
        {
            // Blocks until the query returns the tracker, whose container is locked below.
            DataReference upstreamCompTracker = GetGenericTransferComponentUpstreamTrackerQuery.InvokeAndWait(Container);

            Dictionary<DataReference, Guid> dataConnectionsDictionary;

            // The lock covers only the property read; the releases below run after it is disposed.
            using (context.ContainerReadLock(upstreamCompTracker.Container))
            {
                dataConnectionsDictionary =
                    (Dictionary<DataReference, Guid>) context.Project.GetProperty(upstreamCompTracker, "Connections");
            }

            // Each key is the object called and its Guid goes in as ConnectionKey, so two entries
            // give two ReleaseDataConnection calls, each waited on in turn.
            foreach (KeyValuePair<DataReference, Guid> pair in dataConnectionsDictionary)
            {
                ArgumentDictionary cArgs = new ArgumentDictionary();
                cArgs.Add("ConnectionKey", pair.Value);
                context.InvokeMethodAndWait(pair.Key, "ReleaseDataConnection", cArgs);
            }
        }
    }
}
