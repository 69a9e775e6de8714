/*
 * Copies a model cell into a new cell with its own identity. Execute creates the new cell, then
 * copies the data objects under lock and duplicates the parameters. It then rebuilds the container
 * connections, using UpstreamContainerMap to redirect upstream links, and gives the copied model
 * entity fresh hashes. The steps must run in this order: the new container must exist before
 * anything is copied, and the parameter adapters that get rebound are read from the destination
 * after replication. CopyContainerConnections updates the connection objects it reads from the
 * source set, and DuplicateParameters is not called from Execute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ParameterManager.Queries;

using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager;
using Melmedex.Core.Commands;
using Melmedex.AQWA.DataModel;
using Melmedex.AQWA.DataModel.Parameters;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Command whose public fields are supplied as parameters by the command framework before
    /// Execute runs.
    /// </summary>
    [Command()]
    public class CloneModel : ICommand
    {
        /// <summary>
        /// Name given to the new cell; it is passed straight to CreateModelCellInvoker.
        /// </summary>
        [Parameter]
        public String Name;

        /// <summary>
        /// Source cell whose contents, parameters and connections are copied.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Maps upstream containers of the source to the containers the copy should use instead.
        /// Both replication and connection copying use it, and an upstream container that is not a
        /// key stays as it is.
        /// </summary>
        [Parameter]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;

        /// <summary>
        /// When supplied, receives the reference of the newly created container.
        /// </summary>
        [Parameter(IsOptional = true)]
        public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            // Filled by CreateModelCellInvoker with the reference of the new cell.
            Output < DataContainerReference > outputContainer = new Output<DataContainerReference>();
            CreateModelCellInvoker.InvokeAndWait(context, Name, outputContainer);

            if (outputContainer != null)
            {
                // CreatedContainer is optional and is only set when the caller supplies it.
                if (CreatedContainer != null)
                {
                    CreatedContainer.Set(outputContainer.Get());
                }

                DataSourceHelper dsh = new DataSourceHelper(context);

                // lock and perform a data object level clone
                DataObjectContainer dataObjectContainerDestSource = (DataObjectContainer)context.Project.GetContainerObject(outputContainer.Get(), AQWACommandsStringConstants.MagicKey);
                // The same key is used to fetch both the destination and the source object
                // containers.
                DataObjectContainer dataObjectContainerSource = (DataObjectContainer)context.Project.GetContainerObject(Container, AQWACommandsStringConstants.MagicKey);
                // Replicator from source to destination; it takes the upstream map so that copied
                // objects can be pointed at the mapped containers.
                StandardDataObjectReplicator dor = new StandardDataObjectReplicator(dataObjectContainerSource, dataObjectContainerDestSource, context.Project);
                dor.LockAndReplicateAll(context, UpstreamContainerMap);

                DataContainerReference newContainer = outputContainer.Get();
                // The parameters the model's data objects publish are the copy's too, as the other duplicates give theirs.
                DuplicateParametersForContainerCommand.InvokeAndWait(context, Container, newContainer);

                // clone the container connections
                ContainerConnections conenctionscontainerSource = ContainerConnections.GetContainerConnections(context, Container);
                ContainerConnections conenctionscontainerDest = ContainerConnections.GetContainerConnections(context, newContainer);
                // Connections need both the source and the new container references, so they are
                // copied only after the parameters.
                CopyContainerConnections(context, UpstreamContainerMap, conenctionscontainerSource, conenctionscontainerDest);

                // hashes etc
                DataReference sourceEntity = dsh.GetEntity(dataObjectContainerSource.ContainerReference, "AqwaModel");
                DataReference sinkEntity = dsh.GetEntity(dataObjectContainerDestSource.ContainerReference, "AqwaModel");

                String modelHash;
                String modelFilesHash;
                DataReference sourceFileReference;
                String sourcePath;

                // Short stable hash made from the first eight characters of a new GUID. For
                // example, a GUID beginning "3f2a9c1b-" gives "3f2a9c1bModel".
                modelHash = Guid.NewGuid().ToString().Substring(0, 8) + "Model";
                // Full 36-character GUID string, stored as the copy's ModelHash.
                modelFilesHash = Guid.NewGuid().ToString();

                if (sinkEntity != null)
                {
                    // previous version may not have had this property
                    sourceFileReference = sourceEntity.GetProperty<DataReference>(context, "FileReference");
                    // Defaults to empty so the length check below also covers a source that has no
                    // file reference.
                    sourcePath = string.Empty;
                    if (sourceFileReference != null)
                    {
                        sourcePath = sourceFileReference.GetProperty<string>(context, "Location");
                    }

                    // DuplicateFiles is written only when the source actually has a file location.
                    if (sourcePath.Length > 0)
                    {
                        sinkEntity.SetProperty(context, "DuplicateFiles", sourcePath);
                    }

                    sinkEntity.SetProperty(context, "ModelHash", modelFilesHash);
                    sinkEntity.SetProperty(context, "StableHash", modelHash);
                    // Each of the copy's parameter adapters stands for the copy's parameter in the copy's model (named by its own
                    // stable hash, as the copy's editor names it), as CreateParameter ties an adapter to its parameter and model.
                    foreach (DynamicParameterObject adapter in dataObjectContainerDestSource.GetDataObjectsByType<DynamicParameterObject>())
                    {
                        // FirstOrDefault leaves ParamDataRef null when the query returns no
                        // parameter for the adapter's Value property.
                        adapter.ParamDataRef = GetParametersForEntityPropertyQuery.InvokeAndWait(context, adapter.GetDataReference(), "Value").FirstOrDefault();
                        DataModelHelper.SetProperty<DataReference>(context, adapter.GetDataReference(), "FrameworkParameterReference", adapter.ParamDataRef);
                        // FolderDSId receives the same value that was just stored as StableHash.
                        DataModelHelper.SetProperty<string>(context, adapter.GetDataReference(), "FolderDSId", modelHash);
                    }
                    // Set only after both hashes and every adapter have been written.
                    sinkEntity.SetProperty(context, "LeaveHashes", true);

                    // Runs last, once the copy holds its data, parameters, connections and hashes.
                    CoreAddin.AdjustDuplicateCellState(context, Container, newContainer);
                }
            }
        }

        /// <summary>
        /// Recreates each parameter of the source container on the copy. For every parameterized
        /// property it finds the APDLParameterData entity in the new container with the same
        /// BaseName. It then creates an input or output parameter with the source parameter's name
        /// and the property's first expression.
        /// </summary>
        public void DuplicateParameters(IFullContext context, DataContainerReference sourceContainer, DataContainerReference newContainer)
        {
            
            DataReferenceSet outputSet = GetParametersForContainerQuery.InvokeAndWait(context, sourceContainer);
            foreach (DataReference dr in outputSet)
            {
                ParameterizedEntityPropertiesCollection parameterisedProperties =
                    GetParameterizedEntityPropertiesQuery.InvokeAndWait(context, dr, sourceContainer);

                Boolean isOutput = dr.GetProperty<Boolean>(context, "IsOutput");

                foreach (KeyValuePair<DataReference, List<String>> keyValuePair in parameterisedProperties)
                {

                    DataReference refer = keyValuePair.Key;
                    // Only the first expression in the list is used.
                    String expression = keyValuePair.Value[0];
                    // Stays null when no entity in the new container matches.
                    DataReference target = null;
                    // The read lock covers only the scan, not the parameter creation that follows.
                    using (context.ContainerReadLock(newContainer))
                    {
                        foreach (DataReference testTarget in context.Project.GetDataReferencesByType(newContainer, "APDLParameterData"))
                        {
                            // The first entity with the same BaseName wins.
                            if (testTarget.BaseName == refer.BaseName)
                            {
                                target = testTarget;
                                break;
                            }

                        }
                    }

                    String parameterName = dr.Name;

                    // The new parameter keeps the direction stored in the source parameter's
                    // IsOutput.
                    if (isOutput)
                    {
                        CreateOutputParameterCommand.InvokeAndWait(context, parameterName, target, expression);
                    }
                    else
                    {
                        CreateInputParameterCommand.InvokeAndWait(context, parameterName, target, expression);
                    }
                }

            }
            

        }

        /// <summary>
        /// Rebuilds the destination's connections from the source's connection set. Each connection
        /// gets a new key from its upstream entity, and the key is written back into the source
        /// connection object. A connection is then added either to the mapped upstream container or
        /// to the original upstream entity.
        /// </summary>
        private void CopyContainerConnections(IFullContext context, Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap, ContainerConnections containerConnectionsSource, ContainerConnections containerConnectionsDest)
        {
            // Clearing first leaves the destination with only the connections copied here.
            containerConnectionsDest.Connections.Clear();
            Set<Connection> connectionsSet = containerConnectionsSource.BuildConnectionSet();
            foreach (Connection connection in connectionsSet)
            {
                ArgumentDictionary invokeArguments = new ArgumentDictionary();
                invokeArguments.Add("DataType", connection.DataType);
                Output<Guid> key = new Output<Guid>();
                invokeArguments.Add("ConnectionKey", key);
                // The key comes from the original upstream entity, even when the connection is
                // later redirected to a mapped container.
                context.InvokeMethodAndWait(connection.UpstreamEntity, "AcquireDataConnection", invokeArguments);
                connection.ConnectionGuid = key.Get();

                // For a mapped upstream container, the first entity of the same data type in the
                // replacement container becomes the new upstream.
                if (upstreamContainerMap.ContainsKey(connection.Container))
                {
                    // shall match first returned - as single entity
                    IEnumerable<DataReference> dataReference = context.GetDataReferencesByType(upstreamContainerMap[connection.Container], connection.DataType);
                    // If the replacement container has no entity of that type, no connection is
                    // added for this entry.
                    if (dataReference != null && !ListOperations.IsEmpty(dataReference))
                    {
                        DataReference entity = ListOperations.First(dataReference);
                        if (entity != null)
                        {
                            containerConnectionsDest.AddConnection(upstreamContainerMap[connection.Container], entity, connection.DataType, connection.ConnectionGuid);
                        }
                    }
                }

                else
                {
                    // An unmapped connection keeps its original container and upstream entity,
                    // with the new key.
                    containerConnectionsDest.AddConnection(connection.Container, connection.UpstreamEntity, connection.DataType, connection.ConnectionGuid);
                }

                
            }
        }
    }
}
