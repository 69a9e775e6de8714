/*
 * Creates a new AUTODYN_Solution container in the project, named by Name, and fills it from the
 * source container given by Container. Execute walks the source container's data objects and
 * handles two kinds: it copies the solution data object property by property, and it copies the
 * upstream connection data wholesale. Other kinds of object are left behind. The new container's
 * reference goes back through CreatedContainer when the caller supplied it. DuplicateParameters
 * separately recreates a source container's parameters against the matching APDLParameterData
 * objects in another container.
 */
using System;
using System.Collections.Generic;
using Melmedex.AUTODYN.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Utilities.Collections;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;

namespace Melmedex.AUTODYN.Commands
{
    /// <summary>
    /// Duplicates the specified setup component to a new system.
    /// 
    /// Copies all parameters and data from the source component to
    /// the destination systems component.
    /// </summary>
    [Command("CloneSetup", Namespace = "Autodyn", DeprecatedAlias = "CloneSolution")]
    [DataContainerMethodForJournaling("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution", "Clone")]
    public class CloneSolution : ICommand
    {
        /// <summary>
        /// The container of the component to duplicate.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The Component ID of the analysis component to duplicate.
        /// 
        /// The Component ID can be found in the properties of the
        /// analysis component.
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// The upstream connections for the source component.
        /// </summary>
        [Parameter]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;

        /// <summary>
        /// The Workbench reference for the destination container.
        /// </summary>
        [Parameter(IsOptional = true)]
        public Output<DataContainerReference> CreatedContainer;

        /// <summary>
        /// Holds the container created by Execute, so the later lock and construction steps in the
        /// loop can reach it.
        /// </summary>
        private DataObjectContainer _containerDestination;

        /// <summary>
        /// Does its work in a fixed order: create and register the destination, read the source
        /// objects, then build each matching object in the destination and copy its data.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // The container is created before the source is read, so a failure reading the source
            // still leaves the new, empty container in the project.
            _containerDestination = DataModel.Addin.CreateDataContainer("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution");
            // The new container is registered under Name, with the AUTODYN_Solution type name as
            // its kind, and the returned reference is what gets reported as the output.
            DataContainerReference destinationContainer = context.Project.AddContainer(_containerDestination, this.Name, typeof(AUTODYN_Solution).Name);
            
            DataContainerReference sourceContainer = Container;
            // The source is looked up with the same type name used for the destination and cast to
            // DataObjectContainer; any other object type throws an invalid cast here.
            DataObjectContainer srcContainer = (DataObjectContainer)context.Project.GetContainerObject(sourceContainer, typeof(AUTODYN_Solution).Name);    
            // Every data object in the source is visited once, so a source holding two solution
            // objects gets two destination solution objects.
            IEnumerable<DataObject> listObjects = srcContainer.GetAllDataObjects();
            foreach (var obj in listObjects)
            {
                // Only solution objects and upstream connection objects are copied; any other
                // object type falls through both branches and is not recreated.
                if ( obj is AUTODYNSolutionDataObject)
                {
                    //NOTE: Some properties needs to be copied (null will result in black project window icon for copied project)
                    AUTODYNSolutionDataObject destSolutionDataObject = null; ;
                    // Constructing a data object inside the destination needs a write lock on that
                    // container, which is released before the property copy starts.
                    using (context.ContainerWriteLock(_containerDestination.ContainerReference))
                    {
                        // The new solution object takes Name as its own name, matching the name
                        // the container was registered under.
                        destSolutionDataObject = new AUTODYNSolutionDataObject(this.Name, _containerDestination);
                    }
                    var srcSolutionDataObject = (obj as AUTODYNSolutionDataObject);
                    // Copies properties from the source object onto the fresh one, because a new
                    // object starts with property values that differ from the source.
                    CopyAUTODYNSolutionDataObject(context, srcSolutionDataObject, destSolutionDataObject);
                }
                else if (obj is UpstreamConnectionsObject)
                {
                    UpstreamConnectionsObject destUpstreamConnectionsObjects = null;
                    // Same locking pattern as for the solution object: only the construction
                    // happens under the write lock.
                    using (context.ContainerWriteLock(_containerDestination.ContainerReference))
                    {
                        destUpstreamConnectionsObjects = new UpstreamConnectionsObject("MelvirenAUTODYNDataModelConnectionsUpstreamConnections", _containerDestination);
                    }
                    var srcUpstreamConnectionsObjects = (obj as UpstreamConnectionsObject);
                    // The whole upstream connection data is read from the source and set on the
                    // destination in one call, rather than entry by entry.
                    destUpstreamConnectionsObjects.SetUpstreamConnectionData(srcUpstreamConnectionsObjects.GetUpstreamConnectionData());
                }
            }            

            // Output
            if (this.CreatedContainer!= null)
            {
                // Setting the output is skipped when the optional parameter was not supplied.
                this.CreatedContainer.Set(destinationContainer);
            }
        }

        /// <summary>
        /// Reads the source's values through CurrentContext's query context, then writes them to
        /// the destination through the command context passed in. Most values carry over unchanged;
        /// run-time and identity values are reset instead.
        /// </summary>
        private void CopyAUTODYNSolutionDataObject(IFullContext context, AUTODYNSolutionDataObject Source, AUTODYNSolutionDataObject Dest)
        {
            // A null source or destination makes the copy a silent no-op rather than an error.
            if (Source == null)
                return;
            if ( Dest == null)
                return;

            // Properties are read and written by name through data references, so each object is
            // converted to its DataReference first.
            Core.DataModel.DataReference src = ( Source as Melmedex.Core.DataModel.DataObjects.DataObject).GetDataReference();
            Core.DataModel.DataReference dest = (Dest as Melmedex.Core.DataModel.DataObjects.DataObject).GetDataReference();

            //NOTE: Getting/Setting properties in using order of specifiction on ctor of AUTODYNSolutionDataObject

            string fileName = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, src, "FileName");
            string directory = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, src, "Directory");
            Core.DataModel.DataReference fileReference = DataModelHelper.GetProperty<Core.DataModel.DataReference>(CurrentContext.AsQueryContext, src, "FileReference");
            Core.DataModel.DataReference caerepReference = DataModelHelper.GetProperty<Core.DataModel.DataReference>(CurrentContext.AsQueryContext, src, "CAERepReference");
            string jobId = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, src, "JobID");
            Core.DataModel.DataReference matConditionsReference = DataModelHelper.GetProperty<Core.DataModel.DataReference>(CurrentContext.AsQueryContext, src, "MaterialConditionsReference");
            // iState and _solutionState are read separately and each written back, so the copy
            // keeps the source's numeric state as well as its component state.
            int iState = DataModelHelper.GetProperty<int>(CurrentContext.AsQueryContext, src, "iState");
            Melmedex.ProjectSchematic.Queries.ComponentState state = DataModelHelper.GetProperty<Melmedex.ProjectSchematic.Queries.ComponentState>(CurrentContext.AsQueryContext, src, "_solutionState");
            string[] precision = DataModelHelper.GetProperty<string[]>(CurrentContext.AsQueryContext, src, "Precision");
            string userExecutable = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, src, "strUserExecutable");
            bool bHasExposedMaterialConditions = DataModelHelper.GetProperty<bool>(CurrentContext.AsQueryContext, src, "bHasExposedMaterialConditions");
            string systemName = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, src, "SystemName");
            Core.DataModel.ProjectSystem.DataContainerReference simulationMeshContainer = DataModelHelper.GetProperty<Core.DataModel.ProjectSystem.DataContainerReference>(CurrentContext.AsQueryContext, src, "simulationMeshContainer");
            bool bLinked = DataModelHelper.GetProperty<bool>(CurrentContext.AsQueryContext, src, "bLinked");
            bool bStartup = DataModelHelper.GetProperty<bool>(CurrentContext.AsQueryContext, src, "bStartup");
            bool bIsDirty = DataModelHelper.GetProperty<bool>(CurrentContext.AsQueryContext, src, "bIsDirty");
            bool bJustOpened = DataModelHelper.GetProperty<bool>(CurrentContext.AsQueryContext, src, "bJustOpened");
            bool bFirstXFer = DataModelHelper.GetProperty<bool>(CurrentContext.AsQueryContext, src, "bFirstXFer");
            bool bForceUpdate = DataModelHelper.GetProperty<bool>(CurrentContext.AsQueryContext, src, "bForceUpdate");
            bool bFileChanged = DataModelHelper.GetProperty<bool>(CurrentContext.AsQueryContext, src, "bFileChanged");
            bool bWasBatchRunner = DataModelHelper.GetProperty<bool>(CurrentContext.AsQueryContext, src, "bWasBatchRunner");            
            // bDuplicating and bJustOpened are read here, but the writes below use fixed values
            // for both.
            bool bDuplicating = DataModelHelper.GetProperty<bool>(CurrentContext.AsQueryContext, src, "bDuplicating");       
            
            DataModelHelper.SetProperty(context, dest, "FileName", fileName);
            DataModelHelper.SetProperty(context, dest, "Directory", directory);
            DataModelHelper.SetProperty(context, dest, "FileReference", fileReference);
            DataModelHelper.SetProperty(context, dest, "CAERepReference", caerepReference);
            DataModelHelper.SetProperty(context, dest, "JobID", jobId);
            DataModelHelper.SetProperty(context, dest, "MaterialConditionsReference", matConditionsReference);
            DataModelHelper.SetProperty(context, dest, "iState", iState);
            DataModelHelper.SetProperty(context, dest, "_solutionState", state);
            DataModelHelper.SetProperty(context, dest, "Precision", precision);
            DataModelHelper.SetProperty(context, dest, "strUserExecutable", userExecutable);
            DataModelHelper.SetProperty(context, dest, "bHasExposedMaterialConditions", bHasExposedMaterialConditions);
            // The copy starts idle: bIsRunning is false, dProgress is 0.0 and iOpen is 0, whatever
            // the source held.
            DataModelHelper.SetProperty(context, dest, "bIsRunning", false);
            DataModelHelper.SetProperty(context, dest, "dProgress", 0.0);
            DataModelHelper.SetProperty(context, dest, "SystemName", systemName);
            DataModelHelper.SetProperty(context, dest, "iOpen", 0);
            DataModelHelper.SetProperty(context, dest, "simulationMeshContainer", simulationMeshContainer);
            // A new GUID string gives the copy its own UniqueIdentifier, so the source and the
            // copy never share one.
            DataModelHelper.SetProperty(context, dest, "UniqueIdentifier", System.Guid.NewGuid().ToString());
            DataModelHelper.SetProperty(context, dest, "bLinked", bLinked);
            DataModelHelper.SetProperty(context, dest, "bStartup", bStartup);
            DataModelHelper.SetProperty(context, dest, "bIsDirty", bIsDirty);
            // bJustOpened is forced to false and bDuplicating to true, so the copy is marked as
            // coming from duplication.
            DataModelHelper.SetProperty(context, dest, "bJustOpened", false);
            DataModelHelper.SetProperty(context, dest, "bFirstXFer", bFirstXFer);
            DataModelHelper.SetProperty(context, dest, "bForceUpdate", bForceUpdate);
            DataModelHelper.SetProperty(context, dest, "bFileChanged", bFileChanged);
            DataModelHelper.SetProperty(context, dest, "bWasBatchRunner", bWasBatchRunner);
            DataModelHelper.SetProperty(context, dest, "bDuplicating", true);
        }

        /// <summary>
        /// For each parameter of sourceContainer, finds the APDLParameterData object in
        /// newContainer with the same base name and creates a new parameter on it. The parameter's
        /// definition, its name and its input or output role all come from the source.
        /// </summary>
        public void DuplicateParameters(IFullContext context, DataContainerReference sourceContainer, DataContainerReference newContainer)
        {
            // The query returns one reference per parameter attached to the source container.
            DataReferenceSet parameterSet = GetParametersForContainerQuery.InvokeAndWait(context, sourceContainer);
            foreach (DataReference parameterQueryRef in parameterSet)
            {
                // Maps each entity the parameter touches to a list of strings. One parameter may
                // touch several entities, and each one produces its own created parameter.
                ParameterizedEntityPropertiesCollection parameterProperties = GetParameterizedEntityPropertiesQuery.InvokeAndWait(context, parameterQueryRef, sourceContainer);

                // Holds the source parameter's IsOutput property. When it is true the branch below
                // creates an output parameter, and otherwise an input parameter.
                bool isInput = DataModelHelper.GetProperty<bool>(context, parameterQueryRef, "IsOutput");
                foreach (KeyValuePair<DataReference, List<string>> parameter in parameterProperties)
                {
                    // Only the first string of each list is used, as the definition; an empty list
                    // throws an index exception here.
                    string definition = parameter.Value[0];

                    // Stays null when no APDLParameterData object in the new container has a
                    // matching base name, and null is then passed to the create command.
                    DataReference apdlParamRef = null;
                    // A read lock is held only while the new container's objects are listed and
                    // compared.
                    using (context.ContainerReadLock(newContainer))
                    {
                        foreach (DataReference apdlParameterSet in context.Project.GetDataReferencesByType(newContainer, "APDLParameterData"))
                        {
                            // Matching is done by BaseName alone, so the first object with the
                            // same base name wins and the break ends the search.
                            if (apdlParameterSet.BaseName == parameter.Key.BaseName)
                            {
                                apdlParamRef = apdlParameterSet;
                                break;
                            }
                        }
                    }
                    // The created parameter's description is the source parameter's reference
                    // name.
                    string description = parameterQueryRef.Name;
                    if (isInput)
                    {
                        // Taken when the source parameter's IsOutput was true. The same definition
                        // string and the matched APDL object are passed on as they are.
                        CreateOutputParameterCommand.InvokeAndWait(context, description, apdlParamRef, definition);
                    }
                    else
                    {
                        // Taken when IsOutput was false, so an input parameter is created from the
                        // same arguments.
                        CreateInputParameterCommand.InvokeAndWait(context, description, apdlParamRef, definition);
                    }
                }
            }
        }
    }
}
