/*
 * Creates a new simulation solution container in the project and fills it from an existing source
 * solution container. Duplicate runs a fixed sequence: a cleanup hook, container creation,
 * creation of fresh destination data objects, copying of selected source state, a solution-copy
 * hook and a final state refresh. After each of the middle four steps it checks the shared _Done
 * flag, so any step can stop the rest. The container fields set during container creation are read
 * by every later step, which is why the order cannot change. Derived classes change behaviour by
 * overriding the virtual steps, and source objects of unrecognised types raise
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Addins.Infrastructure.StaticHelpers;

using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.Parameters;

using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melviren.Simulation.RemoteItf;

using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Addins.Infrastructure.Xml;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Implements IDuplicateOperation explicitly, so callers reach Duplicate only through that
    /// interface. The protected fields and helpers let derived classes add steps that work on the
    /// same source and destination containers.
    /// </summary>
    public class DuplicateSolutionBase : IDuplicateOperation
    {
        /// <summary>
        /// The request being carried out. It supplies the new name, the source container, the
        /// system properties, the CanDestroySourceData flag, the upstream container map and the
        /// CreatedContainer output slot.
        /// </summary>
        protected DuplicateSolution _DuplicateSolution;
        protected IFullContext _Context;
        /// <summary>
        /// Once true, Duplicate skips every remaining step, RefreshCellState included. In this
        /// class only CopyDataObjects sets it, when the source geometry is not valid.
        /// </summary>
        protected bool _Done;

        /// <summary>
        /// Built from the context in the constructor. GetSourceSolutionReference uses it to look up
        /// the source entity type and entity.
        /// </summary>
        protected DataSourceHelper _DataSourceHelper;

        /// <summary>
        /// Destination object and reference are assigned in CreateContainer. Until then they are
        /// null, so every method that reads them depends on CreateContainer having run first.
        /// </summary>
        protected DataObjectContainer _containerDestination;
        protected DataContainerReference _containerRefDestination;
        /// <summary>
        /// Source object and reference are also assigned in CreateContainer, taken from the request
        /// rather than passed in.
        /// </summary>
        protected DataObjectContainer _containerSource;
        protected DataContainerReference _containerRefSource;

        // Constructor

        public DuplicateSolutionBase(DuplicateSolution duplicateSolution, IFullContext context)
        {
            _DuplicateSolution = duplicateSolution;
            _Context = context;
            // Starts false so that a new instance runs all of its steps.
            _Done = false;

            _DataSourceHelper = new DataSourceHelper(_Context);
        }

        protected bool IsDone()
        {
            return _Done;
        }

        // IDuplicateOperation interface

        void IDuplicateOperation.Duplicate()
        {
            CleanupTransferLinks(); //This is required in the case of duplicating the solution for update optimization (SolutionDuplicatorForUpdateOptimization.cs), 
                                    //otherwise the source data will still be locked after reconnection.
                                    //This is an overridden function and does nothing in other simulation systems.

            CreateContainer();
            // The base CreateContainer never sets _Done. This check only matters when a derived
            // override sets it.
            if (IsDone()) return;

            // Destination objects must exist before copying, because CopySolutionContainerData
            // finds its copy targets by scanning the destination container.
            CreateDataObjects();
            if (IsDone()) return;

            CopyDataObjects();
            if (IsDone()) return;

            CopySolution();
            if (IsDone()) return;

            // Runs only when no earlier step set _Done. A duplicate stopped because of invalid
            // geometry therefore gets no significant-data flag and no refresh signals.
            RefreshCellState();
        }

        /// <summary>
        /// Empty in the base class. Derived classes override it to release links before the new
        /// container is created.
        /// </summary>
        protected virtual void CleanupTransferLinks()
        {
        }

        protected virtual void CreateContainer()
        {
            // The container is created from a type string and registered with the project under
            // the requested name and the szMagicKey constant. The same key is used below to fetch
            // the source container object.
            _containerDestination = Addin.CreateDataContainer("Melmedex.Simulation.Core.Addin:SimulationSolution");
            _containerRefDestination = _Context.Project.AddContainer(_containerDestination,
                                        _DuplicateSolution.Name, SimulationStringConstants.szMagicKey);
            // Hands the new container reference to the request's CreatedContainer slot through
            // Output.SetIfNotNull, so the caller can find the result.
            Output.SetIfNotNull<DataContainerReference>(_DuplicateSolution.CreatedContainer, _containerRefDestination);

            _containerRefSource = _DuplicateSolution.Container;
            // The explicit cast throws InvalidCastException if the project returns an object that
            // is not a DataObjectContainer.
            _containerSource = (DataObjectContainer)_Context.Project.GetContainerObject(_containerRefSource, SimulationStringConstants.szMagicKey);
        }

        /// <summary>
        /// Creates the destination objects rather than copying them. The system type object is
        /// rebuilt from the request's system properties. Then each source object is mapped to a
        /// freshly created counterpart, skipped, or rejected by throwing.
        /// </summary>
        protected virtual void CreateDataObjects()
        {

            // Get system type
            TemplatesLoader.SystemClass systemTypeClass = Addin.GetSystemType2(_DuplicateSolution.AllSystemProperties);
            // The delimited system type combination becomes part of the new system type object's
            // name.
            string systemType = TemplatePropertyRetriever.GetDelimitedSystemTypeCombination(systemTypeClass);

            SystemTypeObject systemTypeObject = SimDataModelHelper.CreateDataObject<SystemTypeObject>(_Context, "SystemClass for " + systemType, _containerDestination);
            // The unique system directory and the first "SystemName" value are passed together
            // into InitSystemTypeObject.
            string uniqueSystemDir = Addin.GetUniqueSystemDir(_DuplicateSolution.AllSystemProperties);

            // Initialize system type objects.
            Addin.InitSystemTypeObject(_Context, systemTypeClass, systemType, systemTypeObject, _DuplicateSolution.AllSystemProperties["SystemName"][0], uniqueSystemDir);

            // Create data objects in new containers.

            IEnumerable<DataObject> dataObjectsSource = _containerSource.GetAllDataObjects();

            // Each source object is handled by the first type check it matches, so the order of
            // the checks matters for related types. An object that matches none reaches the throw
            // at the end. Any new type placed in solution containers needs a branch here and in
            // both scans of CopySolutionContainerData.
            foreach (DataObject dataObject in dataObjectsSource)
            {
                // Skipped because a system type object for the destination was already created
                // from the system properties above.
                if (dataObject is SystemTypeObject)
                {
                    continue;
                }
                if (dataObject is DynamicSolutionData)
                {
                    // The entity type comes from the new system type object, not from the source,
                    // and the name is built from DelimitedSystemTypeCominbation.
                    DynamicSolutionData dynamicSolutionData = SimDataModelHelper.CreateDataObject<DynamicSolutionData>(_Context, systemTypeObject.SolutionDataEntityType, "SolutionData for " + systemTypeObject.DelimitedSystemTypeCominbation, _containerDestination);
                    continue;
                }
                if (dataObject is DynamicSolutionDataInternal)
                {
                    DynamicSolutionDataInternal dynamicSolutionDataInternal = SimDataModelHelper.CreateDataObject<DynamicSolutionDataInternal>(_Context, "SimulationSolutionDataInternal", "SolutionDataInternal for " + systemTypeObject.DelimitedSystemTypeCominbation, _containerDestination);
                    continue;
                }
                if (dataObject is DynamicSolutionObject)
                {
                    // Creation of the solution object is delegated to
                    // CreateSolutionContainer.CreateDataObjects, which receives the new system
                    // type object.
                    CreateSolutionContainer.CreateDataObjects(_Context, _containerDestination, systemTypeObject);
                    continue;
                }
                // Connections are not recreated. CopyContainerConnections explains why the source
                // connections are dropped.
                if (dataObject is ContainerConnections)
                {
                    continue;
                }
                if (dataObject is DynamicParameterObject)
                {
                    // Not copied in this base class.
                    continue;
                }
                // Only an empty object with the same name is created here. No result file content
                // is copied at this point.
                if (dataObject is ResultFileObj)
                {
                    ResultFileObj resultFileObject = SimDataModelHelper.CreateDataObject<ResultFileObj>(_Context, dataObject.Name, _containerDestination);
                    continue;
                }
                if (dataObject is SolutionRSMTask)
                {
                    continue;
                }
                if (dataObject is SimulationSolutionSettingsEntity)
                {
                    SimulationSolutionSettingsEntity settingsObject = SimDataModelHelper.CreateDataObject<SimulationSolutionSettingsEntity>(_Context, dataObject.Name, _containerDestination);
                    continue;
                }
                if (dataObject is DesignAssessmentSetupSettingsEntity)
                {
                    DesignAssessmentSetupSettingsEntity settingsObject = SimDataModelHelper.CreateDataObject<DesignAssessmentSetupSettingsEntity>(_Context, dataObject.Name, _containerDestination);
                    continue;
                }
                if (dataObject is ExpertProperties)
                {
                    // ExpertProperties are duplicated by their own static helper, which locks the
                    // destination container while it works.
                    ExpertProperties.DuplicateInDestinationContainerWithContainerLocking(dataObject as ExpertProperties, _containerDestination);
                    continue;
                }
                if (dataObject is ExtendedComponentSettingsForRsmDpUpdateEntity)
                {
                    // Handled the same way as ExpertProperties, through the entity's helper class
                    // with container locking.
                    ExtendedComponentSettingsForRsmDpUpdateHelpers.DuplicateInDestinationContainerWithContainerLocking(dataObject as ExtendedComponentSettingsForRsmDpUpdateEntity, _containerDestination);
                    continue;
                }
                if (dataObject is SimulationSolutionOutputProvider)
                {
                    // A new provider is created for the destination.
                    // CopySimulationSolutionOutputProvider later clears its DataConnections.
                    SimulationSolutionOutputProviderHelper.CreateSimulationSolutionOutputProvider(_Context, _containerDestination);
                    continue;
                }
                // Outputs and the three transfer option types below are not recreated in the
                // duplicate.
                if (dataObject is SimulationSolutionOutput || dataObject is RBDSimulationSolutionOutput)
                {
                    continue;
                }
                if (dataObject is StaticUpdateOptionsForCdbTransfer)
                {
                    continue;
                }
                if (dataObject is ModalUpdateOptionsForCdbTransfer)
                {
                    continue;
                }
                if (dataObject is RBDUpdateOptionsForMechdbTransfer)
                {
                    continue;
                }
                if (dataObject is RemoteUpdateInformationStorage)
                {
                    RemoteUpdateInformationStorage remoteUpdateInformationStorage = SimDataModelHelper.CreateDataObject<RemoteUpdateInformationStorage>(_Context, dataObject.Name, _containerDestination);
                    continue;
                }

                // No branch matched. The exception stops Duplicate before any copying, but the
                // destination container has already been added to the project by CreateContainer.
                string dataObjectString = "DuplicateSolution->CreateDataObjects Failed. Unknown DataObject : " + dataObject.GetType().ToString();
                throw new InvalidOperationException(dataObjectString);
            }
        }

        /// <summary>
        /// Copies the state first, then checks the source geometry. If the geometry is invalid,
        /// _Done is set, which skips CopySolution and RefreshCellState.
        /// </summary>
        protected virtual void CopyDataObjects()
        {
            // Copy solution data
            CopySolutionContainerData();

            // Geometry is checked on the source container reference, not on the new container.
            bool validGeometry = Addin.HasValidGeometry(_Context, _containerRefSource);

            if (!validGeometry)
            {
                _Done = true;
            }
        }

        /// <summary>
        /// Makes two scans, one over the source container and one over the destination container,
        /// to find one object of each copied type. If a type appears more than once, the later
        /// object overwrites the earlier one in the local variable. The matched pairs are then
        /// passed to the Copy helpers.
        /// </summary>
        private void CopySolutionContainerData()
        {
            // When true, the system type display strings are not copied to the destination.
            bool destroySourceData = _DuplicateSolution.CanDestroySourceData;

            // Cast Source objects.
            IEnumerable<DataObject> dataObjectsSource = _containerSource.GetAllDataObjects();

            // These locals stay null when their type is absent. CopyDynamicSolutionObject,
            // CopyDesignAssessmentSetupSettings and CopySimulationSolutionOutputProvider return
            // early if either argument is null.
            SystemTypeObject systemTypeObjectSource = null;
            DynamicSolutionData solutionSource = null;
            DynamicSolutionObject solutionObjectSource = null;
            ContainerConnections containerConnectionsSource = null;
            SimulationSolutionSettingsEntity solutionSettingsSource = null;
            DesignAssessmentSetupSettingsEntity setupSettingsSource = null;
            SimulationSolutionOutputProvider simulationSolutionOutputProviderSource = null;

            // Mirrors the type chain in CreateDataObjects. Types that are not copied are matched
            // only so they avoid the throw below.
            foreach (DataObject dataObjectSource in dataObjectsSource)
            {
                if (dataObjectSource is SystemTypeObject)
                {
                    systemTypeObjectSource = dataObjectSource as SystemTypeObject;
                    continue;
                }
                if (dataObjectSource is DynamicSolutionData)
                {
                    solutionSource = dataObjectSource as DynamicSolutionData;
                    continue;
                }
                if (dataObjectSource is DynamicSolutionDataInternal)
                {
                    //DynamicsolutionDataInternal has no behavior, hence copying it is not required
                    continue;
                }
                if (dataObjectSource is DynamicSolutionObject)
                {
                    solutionObjectSource = dataObjectSource as DynamicSolutionObject;
                    continue;
                }
                if (dataObjectSource is ContainerConnections)
                {
                    containerConnectionsSource = dataObjectSource as ContainerConnections;
                    continue;
                }
                if (dataObjectSource is DynamicParameterObject)
                {
                    continue;
                }
                if (dataObjectSource is ResultFileObj)
                {
                    continue;
                }
                if (dataObjectSource is SolutionRSMTask)
                {
                    continue;
                }
                if (dataObjectSource is SimulationSolutionSettingsEntity)
                {
                    solutionSettingsSource = dataObjectSource as SimulationSolutionSettingsEntity;
                    continue;
                }
                if (dataObjectSource is DesignAssessmentSetupSettingsEntity)
                {
                    setupSettingsSource = dataObjectSource as DesignAssessmentSetupSettingsEntity;
                    continue;
                }
                if (dataObjectSource is ExpertProperties || dataObjectSource is ExtendedComponentSettingsForRsmDpUpdateEntity)
                {
                    continue;
                }
                if (dataObjectSource is SimulationSolutionOutputProvider)
                {
                    simulationSolutionOutputProviderSource = dataObjectSource as SimulationSolutionOutputProvider;
                    continue;
                }
                if (dataObjectSource is SimulationSolutionOutput || dataObjectSource is RBDSimulationSolutionOutput)
                {
                    continue;
                }
                if (dataObjectSource is StaticUpdateOptionsForCdbTransfer)
                {
                    continue;
                }
                if (dataObjectSource is ModalUpdateOptionsForCdbTransfer)
                {
                    continue;
                }
                if (dataObjectSource is RBDUpdateOptionsForMechdbTransfer)
                {
                    continue;
                }
                if (dataObjectSource is RemoteUpdateInformationStorage)
                {
                    continue;
                }

                string dataObjectString = "CopySolutionContainerData: Unknown source type to duplicate : " + dataObjectSource.GetType().ToString();
                throw new InvalidOperationException(dataObjectString);
            }


            // Cast Destination objects.

            IEnumerable<DataObject> dataObjectsDestination = _containerDestination.GetAllDataObjects();

            // The destination chain has no DynamicParameterObject branch, so such an object in the
            // destination container would reach the throw here.
            SystemTypeObject systemTypeObjectDestination = null;
            DynamicSolutionData solutionDestination = null;
            DynamicSolutionObject solutionObjectDestination = null;
            ContainerConnections containerConnectionsDestination = null;
            SimulationSolutionSettingsEntity solutionSettingsDestination = null;
            DesignAssessmentSetupSettingsEntity setupSettingsDestination = null;
            SimulationSolutionOutputProvider simulationSolutionOutputProviderDestination = null;

            foreach (DataObject dataObjectDestination in dataObjectsDestination)
            {
                if (dataObjectDestination is SystemTypeObject)
                {
                    systemTypeObjectDestination = dataObjectDestination as SystemTypeObject;
                    continue;
                }
                if (dataObjectDestination is DynamicSolutionData)
                {
                    solutionDestination = dataObjectDestination as DynamicSolutionData;
                    continue;
                }
                if (dataObjectDestination is DynamicSolutionDataInternal)
                {
                    //DynamicsolutionDataInternal has no behavior, hence copying it is not required
                    continue;
                }
                if (dataObjectDestination is DynamicSolutionObject)
                {
                    solutionObjectDestination = dataObjectDestination as DynamicSolutionObject;
                    continue;
                }
                if (dataObjectDestination is ContainerConnections)
                {
                    containerConnectionsDestination = dataObjectDestination as ContainerConnections;
                    continue;
                }
                if (dataObjectDestination is ResultFileObj)
                {
                    continue;
                }
                if (dataObjectDestination is SolutionRSMTask)
                {
                    continue;
                }
                if (dataObjectDestination is SimulationSolutionSettingsEntity)
                {
                    solutionSettingsDestination = dataObjectDestination as SimulationSolutionSettingsEntity;
                    continue;
                }
                if (dataObjectDestination is DesignAssessmentSetupSettingsEntity)
                {
                    setupSettingsDestination = dataObjectDestination as DesignAssessmentSetupSettingsEntity;
                    continue;
                }
                if (dataObjectDestination is ExpertProperties || dataObjectDestination is ExtendedComponentSettingsForRsmDpUpdateEntity)
                {
                    continue;
                }
                if (dataObjectDestination is SimulationSolutionOutputProvider)
                {
                    simulationSolutionOutputProviderDestination = dataObjectDestination as SimulationSolutionOutputProvider;
                    continue;
                }
                if (dataObjectDestination is SimulationSolutionOutput || dataObjectDestination is RBDSimulationSolutionOutput)
                {
                    continue;
                }
                if (dataObjectDestination is StaticUpdateOptionsForCdbTransfer)
                {
                    continue;
                }
                if (dataObjectDestination is ModalUpdateOptionsForCdbTransfer)
                {
                    continue;
                }
                if (dataObjectDestination is RBDUpdateOptionsForMechdbTransfer)
                {
                    continue;
                }
                if (dataObjectDestination is RemoteUpdateInformationStorage)
                {
                    continue;
                }

                // Raised for any destination object matching none of the checks. Copying then
                // never starts, even though the destination objects already exist.
                string dataObjectString = "CopySolutionContainerData: Unknown destionation type to duplicate : " + dataObjectDestination.GetType().ToString();
                throw new InvalidOperationException(dataObjectString);
            }

            // Do the data copying.

            if (!destroySourceData)
            {
                // Display strings are copied only when the request does not allow the source data
                // to be destroyed.
                CopySystemTypeObject(systemTypeObjectDestination, systemTypeObjectSource);
            }
            // These copies run every time, in this order, whatever the value of destroySourceData.
            CopyDynamicSolutionData(solutionDestination, solutionSource);
            CopyDynamicSolutionObject(solutionObjectDestination, solutionObjectSource);
            CopyContainerConnections(containerConnectionsDestination, containerConnectionsSource);
            CopySimulationSolutionSettings(solutionSettingsDestination, solutionSettingsSource);
            CopyDesignAssessmentSetupSettings(setupSettingsDestination, setupSettingsSource);
            CopySimulationSolutionOutputProvider(simulationSolutionOutputProviderDestination, simulationSolutionOutputProviderSource);
        }

        /// <summary>
        /// Returns early if either provider is missing. Otherwise nothing from the source provider
        /// is copied. The destination simply gets a new, empty DataConnections dictionary.
        /// </summary>
        private void CopySimulationSolutionOutputProvider(SimulationSolutionOutputProvider simulationSolutionOutputProviderDest, SimulationSolutionOutputProvider simulationSolutionOutputProviderSource)
        {
            if ((simulationSolutionOutputProviderDest == null) || (simulationSolutionOutputProviderSource == null))
            {
                return;
            }
            //Delete all the data connections from the original if present when transfer data copies over empty values for the replica system.
            simulationSolutionOutputProviderDest.DataConnections = new Dictionary<Guid, Melmedex.Addins.Infrastructure.DataTransfer.DownstreamAwareDataTransferObject>();
        }

        /// <summary>
        /// Copies the update option, solve process setting, solve manager and queue directly from
        /// source to destination.
        /// </summary>
        private void CopySimulationSolutionSettings(SimulationSolutionSettingsEntity solutionSettingsDest, SimulationSolutionSettingsEntity solutionSettingsSource)
        {
                solutionSettingsDest.UpdateOption  = solutionSettingsSource.UpdateOption;
                solutionSettingsDest.SolveProcessSetting = solutionSettingsSource.SolveProcessSetting;
                solutionSettingsDest.SolveManager = solutionSettingsSource.SolveManager;
                solutionSettingsDest.Queue = solutionSettingsSource.Queue;
        }

        /// <summary>
        /// Copies only SolverTarget and UserAttributeFile, and does nothing when either entity is
        /// null.
        /// </summary>
        private void CopyDesignAssessmentSetupSettings(DesignAssessmentSetupSettingsEntity setupSettingsDest, DesignAssessmentSetupSettingsEntity setupSettingsSource)
        {
            if ( setupSettingsDest == null )
            {
                return;
            }
            if ( setupSettingsSource == null )
            {
                return;
            }

            setupSettingsDest.SolverTarget = setupSettingsSource.SolverTarget;
            setupSettingsDest.UserAttributeFile = setupSettingsSource.UserAttributeFile;
        }

        private void CopySystemTypeObject(SystemTypeObject systemTypeObjectDest, SystemTypeObject systemTypeObjectSource)
        {
            // The copy itself is done by Addin.DuplicateDisplayStrings, with the destination
            // object as the first argument.
            Addin.DuplicateDisplayStrings(systemTypeObjectDest, systemTypeObjectSource);
        }

        /// <summary>
        /// Copies only the "TransferType" string property, read from the source data reference and
        /// written to the destination one.
        /// </summary>
        private void CopyDynamicSolutionData(DynamicSolutionData solutionDest, DynamicSolutionData solutionSource)
        {
            // copy over any result file data to destination solution

            DataReference refSource = solutionSource.GetDataReference();
            DataReference refDest = solutionDest.GetDataReference();

            // Set some properties

            string transferType = "";
            transferType = refSource.GetProperty<string>(_Context, "TransferType");
            refDest.SetProperty<string>(_Context, "TransferType", transferType);
        }

        /// <summary>
        /// The analysis state and attention flag are copied as object properties. ResultId and
        /// Caption are then copied through the data references.
        /// </summary>
        private void CopyDynamicSolutionObject(DynamicSolutionObject solutionDest, DynamicSolutionObject solutionSource)
        {
            if (solutionDest == null)
            {
                return;
            }
            if (solutionSource == null)
            {
                return;
            }

            // Copy over attributes from the source cell.
            solutionDest.AnalysisState = solutionSource.AnalysisState;
            solutionDest.AttentionRequired = solutionSource.AttentionRequired;

            // Set Some Properties

            DataReference refSource = solutionSource.GetDataReference();
            DataReference refDest = solutionDest.GetDataReference();

            int resultId = -1;
            // The destination gets the same ResultId value the source holds.
            resultId = refSource.GetProperty<int>(_Context, "ResultId");
            refDest.SetProperty<int>(_Context, "ResultId", resultId);

            // The caption is copied as it stands, so the duplicate shows the same caption as the
            // source.
            string caption = refSource.GetProperty<string>(_Context, "Caption");
            refDest.SetProperty<string>(_Context, "Caption", caption);
        }

        /// <summary>
        /// Receives both connection objects but copies nothing, so no source connection data
        /// carries over to the destination.
        /// </summary>
        private void CopyContainerConnections(ContainerConnections containerConnectionsDest, ContainerConnections containerConnectionsSource)
        {
            // source container connection should not be used in future. It is obsoleted and keeping the old/blank connection will cause remote connection 
            // unestabilished error in the Update part below while its source data is normally with results.
        }

        /// <summary>
        /// Empty in the base class. Derived classes override it to copy solution content, and it
        /// runs only if CopyDataObjects left _Done false.
        /// </summary>
        protected virtual void CopySolution()
        {
        }

        /// <summary>
        /// Marks the destination container as holding significant data, then signals it as
        /// refreshed and as having generated "SimulationSolution" outputs, in that order.
        /// </summary>
        protected virtual void RefreshCellState()
        {
            // Set Modified.
            _Context.Project.SetContainsSignificantData(_containerRefDestination);

            // Signal Reset
            StateSignaling.SignalRefreshed(_Context, _containerRefDestination);
            StateSignaling.SignalOutputsGenerated(_Context, _containerRefDestination, "SimulationSolution");
        }

        /// <summary>
        /// Walks UpstreamContainerMap and looks at the container type of both key and value. For
        /// the first pair where both are SimulationSetup containers, it calls
        /// StateHelper.SetStateWhenDuplicatedWithResults, then stops because of the break.
        /// </summary>
        private void SetSetupCellState()
        {
            foreach (KeyValuePair<DataContainerReference, DataContainerReference> pair in _DuplicateSolution.UpstreamContainerMap)
            {
                // The key is passed as the first argument and the value as the second argument to
                // the state helper.
                DataContainerReference duplicatedSetup = pair.Key;
                DataContainerReference duplicatedContainer = pair.Value;

                // Query types instead of assuming the class for setup is ModelState, it could have been a script setup at one had we duplicated a script setup container
                // If the containers are one of these types, we need to set cell states of the duplicate container
                String duplicatedContainerType = _Context.Project.GetContainerType(duplicatedSetup);
                String duplicatedContainerObjectType = _Context.Project.GetContainerType(duplicatedContainer);

                if (duplicatedContainerObjectType == "Melmedex.Simulation.Core.Addin:SimulationSetup" &&
                    duplicatedContainerType == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                {
                    {
                        StateHelper.SetStateWhenDuplicatedWithResults(_Context, duplicatedSetup, duplicatedContainer);
                        break;

                    }

                }

            }

        }

        /// <summary>
        /// Finds the solution entity in the destination container. It queries the system type
        /// object, reads its "SolutionEntityType", then returns the first data reference of that
        /// type. It returns null at any stage that finds nothing.
        /// </summary>
        protected DataReference GetCreatedSolutionReference()
        {
            // TryFirst combined with the "as" cast gives null both when the query returns nothing
            // and when the first result is not a DataReference.
            DataReference refSolutionDataObject = Queries.GetSystemType.InvokeAndWait(_Context, _containerRefDestination).TryFirst() as DataReference;

            if (refSolutionDataObject == null)
            {
                return null;
            }

            string solutionEntityType = refSolutionDataObject.GetProperty<string>(_Context, "SolutionEntityType");

            if (string.IsNullOrEmpty(solutionEntityType))
            {
                return null;
            }

            // All references of the solution entity type are searched only within the destination
            // container.
            IEnumerable<DataReference> refsSolution = ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefDestination, solutionEntityType);

            if(!refsSolution.IsEmpty())
            {
                DataReference refSolution = ListOperations.First<DataReference>(refsSolution);
                return refSolution;
            }

            return null;
        }

        /// <summary>
        /// Source counterpart of GetCreatedSolutionReference. It resolves the entity type and
        /// entity through DataSourceHelper and returns null when the entity type is null or empty.
        /// </summary>
        protected DataReference GetSourceSolutionReference()
        {
            string solutionEntityType = _DataSourceHelper.GetSimulationSolutionEntityType(_containerRefSource); 

            if (string.IsNullOrEmpty(solutionEntityType))
            {
                return null;
            }

            DataReference refSourceSolution = _DataSourceHelper.GetEntity(_containerRefSource, solutionEntityType);

            return refSourceSolution;
        }

        /// <summary>
        /// Copies the "ResultsDownloadRequired" and "AttentionRequired" boolean properties between
        /// two data references.
        /// </summary>
        private void CopyDynamicSolutionObjectData(DataReference srcRef, DataReference dstRef)
        {
            // The AttentionRequired and ResultsDownloadRequired properties are required at the early state before JobStarting event
            bool resultsDownloadRequired = srcRef.GetProperty<bool>(_Context, "ResultsDownloadRequired");
            dstRef.SetProperty<bool>(_Context, "ResultsDownloadRequired", resultsDownloadRequired);

            // Duplicate attention
            bool attentionRequired = srcRef.GetProperty<bool>(_Context, "AttentionRequired");
            dstRef.SetProperty<bool>(_Context, "AttentionRequired", attentionRequired);            
        }

        /// <summary>
        /// Does nothing when connectionObject is null or when no created solution reference is
        /// found. Otherwise it writes a ResultId onto the created solution and registers that id
        /// with the connection as an ExpDesignSet cell.
        /// </summary>
        protected void UpdateData(int nEnvId, SimulationConnection connectionObject)
        {
            if (connectionObject != null)
            {
                DataReference refSolutionDataObject = GetCreatedSolutionReference();

                if (refSolutionDataObject != null)
                {
                    // The ResultId comes from the static cache on Addin.StaticHelper, not from the
                    // source container.
                    int nResultID = Addin.StaticHelper._cachedDuplicateData.ResultId;
                    refSolutionDataObject.SetProperty<int>(_Context, "ResultId", nResultID);
                    // The same id written to the property is used for the registration, so the two
                    // stay consistent.
                    connectionObject.CellRegisterDSId(nResultID, WB2CellType.ExpDesignSet, refSolutionDataObject);
                }
            }
        }

        /// <summary>
        /// Public no-op. It leaves any editor state unchanged.
        /// </summary>
        public void CloseMechanicalEditor()
        {
            // Do Nothing
        }

    }
}
