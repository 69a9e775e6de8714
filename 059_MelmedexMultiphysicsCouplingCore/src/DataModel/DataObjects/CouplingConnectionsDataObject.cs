using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Core.Messaging;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    /// <summary>
    /// Base for coupling data objects that keep their data-transfer inputs matched to the upstream
    /// containers wired to them; subclasses refine validation, adding and removing.
    /// </summary>
    [DataEntity("CouplingConnectionsDataObject", Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Required)]
    public abstract class CouplingConnectionsDataObject : DataObject
    {
        DataReference inputConnectionsReference;
        List<DataContainerReference> inputConnectionsToRemove;

        protected CouplingConnectionsDataObject(string name, DataObjectContainer container) : base(name, container)
        {
        }

        //Holds InputConnections objects.  There maybe many objects currently, so it could be that in the future this 
        //will become a List<DataReference>.  Right now, however, it is just a single reference to an InputConnections
        //object
        [Spec(Default = null, Usage = SpecUsage.Required)]
        public DataReference InputConnections
        {
            get { return this.inputConnectionsReference; }
            set { this.inputConnectionsReference = value; }
        }

        //Holds the list of other containers that need a disconnect performed on them when a container is deleted
        [Spec(Usage = SpecUsage.Required)]
        public List<DataContainerReference> InputConnectionsToRemove
        {
            get { return this.inputConnectionsToRemove; }
            set { this.inputConnectionsToRemove = value; }
        }

        /// <summary>
        /// Hook run before the owning container is deleted; the base does nothing.
        /// </summary>
        internal virtual void PrepareForContainerDelete()
        {
        }

        //Processes Data Transfer connections
        internal void ProcessInputDataTransferSources(SourceContainerDictionary sourceContainers)
        {
            // The input connections object is created on first use, so every later step can bind
            // to it.
            if (this.InputConnections == null)
            {
                CreateContainerConnections();
            }

            //Now, get the ContainerInputConnections object from the project, and back-set its data to match the current state of this Coupling's connections

            ContainerInputConnections currentConnections = CurrentContext.AsWriteContext.Project.Bind<ContainerInputConnections>(inputConnectionsReference);

            Set<ContainerInputConnection> currentConnectionsTemp =
                new Set<ContainerInputConnection>();

            //Loop through all the source containers
            foreach (String dataFormat in sourceContainers.Keys)
            {
                //Loop through all the container references for this dataFormat
                foreach (DataContainerReference sourceContainer in sourceContainers[dataFormat])
                {
                    //Get the first (only) GUID of the data reference of this dataFormat type in the container.
                    //Get the data reference itself
                    DataReference serverData =
                        ProjectSchematicHelper.GetDataReferencesByType(CurrentContext.AsCommandContext, sourceContainer, dataFormat).TryFirst();

                    // A container with no data reference of this format gets no connection, so a
                    // link it had before is released below.
                    if (serverData != null)
                    {
                        // The key is left empty here; AddInputConnections asks the upstream entity
                        // for the real key and records that instead.
                        currentConnectionsTemp.Add(
                            new ContainerInputConnection(sourceContainer, serverData, dataFormat, System.Guid.Empty));
                    }
                }
            }

            //Get the previous and new sets of connections from our Coupling Object
            Set<ContainerInputConnection> oldConnections = currentConnections.BuildConnectionSet();
            Set<ContainerInputConnection> newConnections = currentConnectionsTemp;

            //Now, we compare our old set of connections to our new set.  The set of connections to delete is the subset of
            //old connections that don't exit in the (new) sourceContainers (the latter of which was passed into this method)
            //Likewise, connections to be added is the collection of new connections that don't exist already in the old connection list
            Set<ContainerInputConnection> connectionsToAdd =
                newConnections.Difference(oldConnections);

            // Example: old {A, B} and new {B, C} give add {C}, evaluate {A} and keep {B}.
            Set<ContainerInputConnection> connectionsToEvaluate =
                oldConnections.Difference(newConnections);

            Set<ContainerInputConnection> connectionsToKeep =
                oldConnections.Difference(connectionsToEvaluate);

            
            // Validation and the check below run before anything changes, so a throw leaves the
            // stored connections as they were.
            ValidateSourceConnections(connectionsToKeep, connectionsToAdd);

            // This runs outside the try, so an InvalidOperationException from it is not rolled
            // back or rewrapped.
            WarnIfConnectionisNotAllowed(connectionsToAdd);

            try
            {
                AddInputConnections(connectionsToAdd);
            }
            catch (CommandFailedException failedConnection)
            {
                if (failedConnection.InnerException is InvalidOperationException)
                {
                    // Some additions may already be recorded when the failure occurs, so the set
                    // is rebuilt from the stored object rather than taken from before the call.
                    var oldConnectionAfterFailure = currentConnections.BuildConnectionSet();
                    // Only connections added in this call are rolled back; connections that were
                    // already there stay.
                    var toRemove = oldConnectionAfterFailure.Intersection(connectionsToAdd);
                    RemoveInputConnections(toRemove, false);
                    UserReadableFailureException exception = new UserReadableFailureException(failedConnection.InnerException.Message, failedConnection.InnerException);
                    exception.SetMessageType(MessageType.Error);
                    // The inner message is meant to be shown on its own, as an error without a
                    // stack trace.
                    exception.SetIncludeCallStack(false);
                    throw exception;
                }
                // Any other failure is rethrown unchanged, with no rollback.
                throw;
            }
            // Removal runs only after every addition has succeeded, so a failed add never also
            // drops the old links.
            RemoveInputConnections(connectionsToEvaluate, this is ParticipantConnectionsDataObject);
        }

        protected virtual void ValidateSourceConnections(Set<ContainerInputConnection> connectionsToKeep, Set<ContainerInputConnection> connectionsToAdd)
        {

        }
        /// <summary>
        /// Adding links is refused while the connected solution has a shutdown code other than -1;
        /// removing links is never blocked here.
        /// </summary>
        protected virtual void WarnIfConnectionisNotAllowed(Set<ContainerInputConnection> connectionsToAdd)
        {
            DataContainerReference solutionContainer = CommandUtilities.GetSolutionContainer(this);

            //if this is the last participant connection then the solution is no longer connected, and changes should be valid
            if (solutionContainer != null && connectionsToAdd.Count > 0)
            {
                DataObjectContainer solutionDataObjectContainer = (DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(solutionContainer, SCConstants.MagicKey);
                SolutionConnectionsDataObject solutionConnectionsDataObject = solutionDataObjectContainer.GetDataObjectsByType<SolutionConnectionsDataObject>().First();
                if (solutionConnectionsDataObject.ShutdownCode != -1)
                {
                    throw new InvalidOperationException(Utilities.AvoidRestartIssuesMessage());
                }
            }
        }

        /// <summary>
        /// Each new connection gets its key from the upstream entity before it is stored, so a
        /// failure part way leaves only the earlier ones recorded.
        /// </summary>
        protected virtual void AddInputConnections(Set<ContainerInputConnection> connectionsToAdd)
        {
            ContainerInputConnections currentConnections = CurrentContext.AsWriteContext.Project.Bind<ContainerInputConnections>(this.inputConnectionsReference);

            //Now loop through the set of connections to add and add them to our ContainerInputConnetions member
            foreach (ContainerInputConnection connection in connectionsToAdd)
            {
                //We need to call a query on this container to get a GUID that is uniform across containers that have connected to a single container.
                //This is needed to ensure that data that is transfared between mutliple containers is diplayed identically in both
                var arguments = new ArgumentDictionary
                {
                    {"DataType", connection.DataTransferType }
                };
                var connectionKeyOutput = new Output<Guid>();
                arguments.Add("ConnectionKey", connectionKeyOutput);

                // This blocks until the upstream call finishes, so connectionKeyOutput is set
                // before it is read.
                CurrentContext.AsCommandContext.InvokeMethodAndWait(connection.UpstreamProviderDataEntity, "AcquireDataConnection", arguments);

                Guid connectionKey = connectionKeyOutput.Get();

                //Now add the connection to the list of input connections in the input connection object we created above
                currentConnections.AddConnection(connection.UpstreamProviderDataContainer, connection.UpstreamProviderDataEntity,
                                                 connection.DataTransferType, connectionKey);
            }
        }

        /// <summary>
        /// Each connection is released upstream first and then removed from the local record.
        /// </summary>
        protected virtual void RemoveInputConnections(Set<ContainerInputConnection> connectionsToRemove, bool upstreamContainerShouldDeleteCouplingConnection)
        {
            ContainerInputConnections currentConnections = CurrentContext.AsWriteContext.Project.Bind<ContainerInputConnections>(this.InputConnections);

            //Loop through the connections to remove, and remove them from our inputs member and from the upstream data transfer object
            foreach (ContainerInputConnection connection in connectionsToRemove)
            {
                //Call release dataconnection(downstream will release in downstream container)
                TransferDataHelper.ReleaseDataConnection(
                    CurrentContext.AsWriteContext,
                    connection.UpstreamProviderDataEntity,
                    connection.ConnectionIdentifier);

                //Remove the connection from the list of input connections in the input connection object we created above
                currentConnections.RemoveConnection(connection.UpstreamProviderDataContainer, connection.UpstreamProviderDataEntity,
                                                 connection.DataTransferType, connection.ConnectionIdentifier);

                //Now, add this container to the list of containers that need to be notified when THIS container is deleted.  They need to be notified
                //that we're no longer connected so they can remove their connections to us
                if (!inputConnectionsToRemove.Contains(connection.UpstreamProviderDataContainer))
                {
                    // The container is listed at most once, however many of its connections are
                    // removed.
                    inputConnectionsToRemove.Add(connection.UpstreamProviderDataContainer);
                }
            }
        }

        /// <summary>
        /// Asks the client container to register a coupling link with the server container.
        /// </summary>
        protected void AddCouplingConnection(DataContainerReference serverContainerReference, DataContainerReference coupledClientContainerReference)
        {
            ArgumentDictionary arguments = new ArgumentDictionary
			{
				{"Container", coupledClientContainerReference},
                {"CouplingServerContainer", serverContainerReference}
			};

            CurrentContext.AsCommandContext.InvokeMethodAndWait(coupledClientContainerReference, "AcquireCouplingConnection", arguments);
        }

        /// <summary>
        /// The delete flag is passed on to the client container, which decides whether to delete
        /// its coupling connection.
        /// </summary>
        protected void RemoveCouplingConnection(DataContainerReference serverContainerReference, DataContainerReference coupledClientContainerReference, 
                                                bool upstreamContainerShouldDeleteCouplingConnection)
        {
            ArgumentDictionary arguments = new ArgumentDictionary
			{
				{"Container", coupledClientContainerReference},
                {"CouplingServerContainer", serverContainerReference},
                {"ShouldDeleteCouplingConnection", upstreamContainerShouldDeleteCouplingConnection}
			};

            CurrentContext.AsCommandContext.InvokeMethodAndWait(coupledClientContainerReference, "ReleaseCouplingConnection", arguments);
        }

         /// <summary>
         /// An input connections object is required for all the other parts of this framework to work.  Here we create it
         /// </summary>
         void CreateContainerConnections()
        {
            // The container is write-locked while the new object is created and its reference
            // stored.
            using (CurrentContext.AsWriteContext.ContainerWriteLock(this.Container.ContainerReference))
            {
                //Set up our input connections object.  This contains the data that drives which CEI Codes we produce, and which
                //restart locations we can expose, based on which containers we connect to and what upstream CEI codes they produce
                ContainerInputConnections inputConnections =
                    new ContainerInputConnections("CouplingContainerInputConnections", this.Container);

                this.inputConnectionsReference = inputConnections.GetDataReference();
            }
        }
    }
}
