/*
 * Reconciles the data-transfer connections recorded for an optional AQWA model container with
 * those implied by the optional SourceContainers map. ExecuteCommand builds the actual set from
 * the map, builds the stored set from ContainerConnections, and takes set differences in both
 * directions. Missing connections are acquired from their upstream entity and recorded. Redundant
 * ones are released and then forgotten. ValidateArguments checks the container type only when a
 * container is given.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.ProjectSchematic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Core.Locale;
using Melmedex.AQWA.DataModel;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Command to handle a change in the sources
    /// changed event on the AQWA DataModel
    /// </summary>
    [Command("ModelSourcesChanged", Namespace = "AQWA", Exposure = ExposureLevel.Internal)]
    public class ModelSourcesChanged: CommandHelper
    {
        [Parameter(IsOptional = true)]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public SourceContainerDictionary SourceContainers;

        public override void ExecuteCommand(IFullContext context)
        {
            // Loads the connection records kept for Container, the same object that later calls
            // update.
            ContainerConnections containerConnections = ContainerConnections.GetContainerConnections(context, Container);
            Set<Connection> actualConnections = GetActualConnections(context);
            Set<Connection> storedConnections = containerConnections.BuildConnectionSet();

            // Difference keeps elements of the first set absent from the second; e.g. actual {A,B}
            // and stored {B,C} give missing {A} and redundant {C}, and B is left untouched.
            Set<Connection> missingConnections = actualConnections.Difference(storedConnections);
            Set<Connection> redundantConnections = storedConnections.Difference(actualConnections);

            // New connections are acquired before stale ones are released.
            foreach (Connection c in missingConnections)
            {
                AddDataTransferConnection(context, containerConnections, c);
            }

            foreach (Connection c in redundantConnections)
            {
                RemoveDataTransferConnection(context, containerConnections, c);
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null)
            {
                // A null container is accepted without checks because the parameter is optional.
                return;
            }
            string containerType = context.Project.GetContainerType(Container);
            // The comparison is an exact, case-sensitive string match against the expected
            // container type.
            if (!containerType.Equals("Melmedex.AQWA.CoreAddin:AqwaModel"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        private void RemoveDataTransferConnection(IFullContext context, ContainerConnections containerConnections, Connection c)
        {
            // The release is only requested while the connection's container still exists in the
            // project, but the stored record is removed in either case.
            if (context.Project.HasContainer(c.Container))
            {
                TransferDataHelper.ReleaseDataConnection(context, c.UpstreamEntity, c.ConnectionGuid);
            }
            containerConnections.RemoveConnection(c.Container, c.UpstreamEntity, c.DataType, c.ConnectionGuid);
        }

        private void AddDataTransferConnection(IFullContext context, ContainerConnections containerConnections, Connection c)
        {
            ArgumentDictionary dict = new ArgumentDictionary();
            dict.Add("DataType", c.DataType);

            // The invoked AcquireDataConnection method fills this output with the new connection's
            // key.
            Output<Guid> connectionKey = new Output<Guid>();
            dict.Add("ConnectionKey", connectionKey);

            // The call blocks until the upstream method finishes, so connectionKey is set before
            // it is read below.
            context.InvokeMethodAndWait(c.UpstreamEntity, "AcquireDataConnection", dict);

            // Replaces the Guid.Empty placeholder set in GetActualConnections with the acquired
            // key before the connection is recorded.
            c.ConnectionGuid = connectionKey.Get();
            containerConnections.AddConnection(c.Container, c.UpstreamEntity, c.DataType, c.ConnectionGuid);
        }

        private Set<Connection> GetActualConnections(IFullContext context)
        {
            Set<Connection> actualConnections = new Set<Connection>();

            // SourceContainers may be null, since this parameter is optional.
            if (SourceContainers == null)
            {
                return actualConnections;
            }
            foreach (string dataType in SourceContainers.Keys)
            {
                // Each listed source container contributes at most one connection per data type.
                foreach (DataContainerReference container in SourceContainers[dataType])
                {
                    IEnumerable<DataReference> possiblitites = ProjectSchematicHelper.GetDataReferencesByType(context, container, dataType);
                    // Only the first matching data reference is used, and a container with no
                    // match for the data type adds nothing.
                    DataReference c = ListOperations.TryFirst(possiblitites);
                    if (c != null)
                    {
                        // Guid.Empty stands in until AddDataTransferConnection acquires a real
                        // key.
                        actualConnections.Add(
                          new Connection(container, c, dataType, Guid.Empty));
                    }
                }
            }

            return actualConnections;
        }
    }
}
