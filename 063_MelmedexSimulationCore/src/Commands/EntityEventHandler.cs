/*
 * Keeps simulation-related project data consistent by reacting to framework events raised when
 * entities change, when systems finish creation or are about to be deleted, and when systems move
 * on the schematic. Entity changes are routed by the changed entity's type to small update
 * routines that flag modified state, resync data sources, adjust dependent options or publish info
 * messages. The largest part manages "Section Data" enhanced model cells. The components that
 * share one model container are arranged into a tree by their DataSharedFrom links, and recursive
 * walks over that tree decide where such cells are inserted, shared or removed and how transfer
 * connections are rewired. Several steps depend on static fields and flags in Addin.StaticHelper
 * and SetupCanUseTransferData, which are set just before a command and reset or consumed
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Globalization;

using Melmedex.Simulation.Core.DataModel;

using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Data;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.Messaging;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Core.Locale;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Events;
using Melmedex.UI.Views;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Toolkit;
using Melmedex.Simulation.Core.DataModel.Parameters;
using Melviren.Simulation.RemoteItf;

using ProjectSchematicQuery = Melmedex.ProjectSchematic.Queries;
using ProjectSchematicCommand = Melmedex.ProjectSchematic.Commands;
using StaticHelpers = Melmedex.Addins.Infrastructure.StaticHelpers;
using Standard = Melmedex.Core.Commands.Standard;

namespace Melmedex.Simulation.Core.Commands
{
    // Defining a handler for processing events like entity creation, modification, deletion etc.
    internal class EntityEventHandler
    {
        #region Constructor
        /// <summary>
        /// Subscribes to the singleton framework event source and to the schematic event source.
        /// Each instance created adds its own set of handlers, so an event is processed once for
        /// every live instance.
        /// </summary>
        public EntityEventHandler()
        {
            FrameworkEvents frameworkEvents = FrameworkEvents.Instance;
            frameworkEvents.EntityModified += new EventHandler<FrameworkEventArgs>(frameworkEvents_EntityModified);
            frameworkEvents.SystemFullyCreated += new EventHandler<FrameworkEventArgs>(frameworkEvents_SystemFullyCreated);
            frameworkEvents.SystemAboutToDelete += new EventHandler<FrameworkEventArgs>(frameworkEvents_SystemAboutToDelete);
            SchematicEventSource.GetEventSource().SystemMoved += new EventHandler<SystemMovedEventArgs>(Addin_SystemMoved);
        }
        #endregion
        #region FrameworkEvents Event Handlers
        /// <summary>
        /// Runs before a system is deleted. When the system holds an enhanced model container, it
        /// finds the system that the deleted system's Model cell shares its data from and lowers
        /// that master system's VOLATILE:NumDownStreamMechanicalSystems attribute by one, for
        /// example from "3" to "2". Only the first container of that type is used, and nothing
        /// changes if the attribute key is absent.
        /// </summary>
        private void frameworkEvents_SystemAboutToDelete(object sender, FrameworkEventArgs e)
        {
            DataContainerReference mechanicalContainer = null;

            // The event data is cast directly, so a value of another type throws here. A missing
            // entry gives null and skips the whole update.
            ReadOnlyCollection<DataContainerReference> containers = (ReadOnlyCollection<DataContainerReference>)e.EventInformation.GetData("DataContainers");
            if (containers != null)
            {
                foreach (DataContainerReference container in containers)
                {
                    if (container.Type == "Melmedex.Simulation.Core.Addin:SimulationEnhancedModel")
                    {
                        mechanicalContainer = container;
                        break;
                    }
                }
            }

            if (mechanicalContainer != null)
            {
                // Each query feeds the next: the master component of the container, its system,
                // that system's "Model" component, the component it shares data from, and finally
                // the system that owns that source. A null at any step is passed straight to the
                // next query.
                DataReference model = ProjectSchematicQuery.GetMasterComponentForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, mechanicalContainer);
                DataReference modelSystem = ProjectSchematicQuery.GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, model);
                DataReference cell = ProjectSchematicQuery.GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, modelSystem, "Model");
                DataReference masterData = StaticHelpers.DataModelHelper.GetProperty<DataReference>(CurrentContext.AsQueryContext, cell, "DataSharedFrom");
                DataReference masterSystem = ProjectSchematicQuery.GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, masterData);
                Dictionary<string, string> attributes = StaticHelpers.DataModelHelper.GetProperty<Dictionary<string, string>>(CurrentContext.AsQueryContext, masterSystem, "Attributes");
                // The key is the VOLATILE: prefix joined to NumDownStreamMechanicalSystems; the
                // other attribute keys in this class are built the same way.
                string key = string.Format("{0}NumDownStreamMechanicalSystems", "VOLATILE:");
                if (attributes.ContainsKey(key))
                {
                    // The stored count is parsed as an integer, so a non-numeric value throws
                    // here; the result is written back in invariant culture.
                    attributes[key] = ((Int32.Parse(attributes[key])) - 1).ToString(CultureInfo.InvariantCulture);
                    // The whole attribute dictionary is written back through the write context, so
                    // the other keys are stored as they were read.
                    StaticHelpers.DataModelHelper.SetProperty<System.Collections.Generic.Dictionary<string, string>>(CurrentContext.AsWriteContext, masterSystem, "Attributes", attributes);
                }
            }
        }

        /// <summary>
        /// Handles every entity modification and picks one branch by the entity's type: System, any
        /// type containing "ParameterAdapter", GeneralModelAssemblyProperties, the two import
        /// option types, MeshConversionOptionsEntity, SimulationMeshProperties or PhysicsType. The
        /// System and parameter branches return, and the rest form an else-if chain, so at most one
        /// branch runs per event. Entities whose references are dead or whose container type
        /// doesn't match are ignored.
        /// </summary>
        private void frameworkEvents_EntityModified(object sender, FrameworkEventArgs e)
        {
            DataReference cellReference = e.EventInformation.GetData("Entity") as DataReference;

            // The type must equal "System" exactly. This branch always returns, so the later
            // entity checks never see system entities.
            if (cellReference != null && cellReference.Type.Equals("System"))
            {
                ReadOnlyCollection<string> modifiedProperties = (ReadOnlyCollection<string>)e.EventInformation.GetData("Properties");
                // Only when there is changes to Cells of the system, not the names or other properties
                if (modifiedProperties.Contains("Components"))
                {
                    // Component changes take priority. The handler returns here, so a rename that
                    // arrives in the same event as a component change does not refresh captions.
                    HandleCellsPropertyChange(e, cellReference);
                    return;
                }

                // A system rename refreshes the data source ids on every generated mesh consumer
                // downstream of the model container, passing that container as the only source. It
                // then updates the system captions shown for the model and setup containers when
                // they exist.
                if (modifiedProperties.Contains("DisplayText"))
                {
                    var modelContainer = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationModel", e.Context, cellReference);
                    if (modelContainer != null)
                    {
                        var sources = new List<DataContainerReference> { modelContainer };
                        // Generated mesh containers fed by the model are pointed back at the model
                        // container after the rename; a null result skips the loop.
                        var meshContainers = ProjectHierarchyHelpers.GetDownstreamConsumersOfType(e.Context, modelContainer, "SimulationModelGeneratedMesh");
                        if (meshContainers != null)
                        {
                            foreach (var meshContainer in meshContainers)
                            {
                                ModelSourceHelper.UpdateModelAssemblyDataSourcesIds(e.Context, meshContainer, sources);
                            }
                        }
                        // Caption updates run after the source ids: for the model container here,
                        // and separately for the setup container below.
                        CellUIDisplayHelper.UpdateSystemCaption(e.Context, modelContainer);

                    }
                    var setupContainer = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationSetup", e.Context, cellReference);
                    if (setupContainer != null)
                    {
                        CellUIDisplayHelper.UpdateSystemCaption(e.Context, setupContainer);
                    }
                }


                return;
            }

            // Reached only when the entity is null or not a System; the same entity is fetched
            // again for each branch.
            DataReference parameterEntity = e.EventInformation.GetData("Entity") as DataReference;
            // This is a substring match, so any entity type whose name contains "ParameterAdapter"
            // is handled here.
            if ((parameterEntity != null) && parameterEntity.Type.Contains("ParameterAdapter"))
            {
                // Only a value change whose usage is not Output counts; see ParameterValueChanged.
                if (this.ParameterValueChanged(e, parameterEntity))
                {
                    DataReference parameter = parameterEntity as DataReference;
                    if (parameter != null)
                    {
                        // Only input parameters are marked. For them, the owning model, setup or
                        // results object is also flagged with ParameterValueModified.
                        if (StaticHelpers.DataModelHelper.GetProperty<ParameterAccess>(e.Context, parameter, "Access") == ParameterAccess.eSimulationParameterInput)
                        {
                            StaticHelpers.DataModelHelper.SetProperty<bool>(e.Context, parameter, "IsParameterValueModified", true);
                            DataReference dr = null;
                            // The container type selects which helper resolves the owning object.
                            // For any other container type dr stays null and only the parameter
                            // itself is flagged.
                            string containerType = e.Context.Project.GetContainerType(parameter.Container);
                            if (containerType == "Melmedex.Simulation.Core.Addin:SimulationModel")
                            {
                                dr = ProjectHierarchyHelpers.GetModelObjectDataReference(e.Context, parameter.Container);
                            }
                            else if (containerType == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                            {
                                dr = ProjectHierarchyHelpers.GetSetupObjectDataReference(e.Context, parameter.Container);
                            }
                            else if (containerType == "Melmedex.Simulation.Core.Addin:SimulationResults")
                            {
                                dr = ProjectHierarchyHelpers.GetResultsObjectDataReference(e.Context, parameter.Container);
                            }
                            if (dr != null)
                            {                                
                                StaticHelpers.DataModelHelper.SetProperty<bool>(e.Context, dr, "ParameterValueModified", true);
                            }
                        }
                    }
                }
                
                return;
            }
			
            DataReference reference = e.EventInformation.GetData("Entity") as DataReference;
            // Assembly property changes. The reference and its container must both be alive before
            // their properties or names are read.
            if (reference != null && reference.Type.Equals("GeneralModelAssemblyProperties"))
            {
                if (reference.IsAlive && reference.Container != null && reference.Container.IsAlive)
                {
                    ReadOnlyCollection<string> modifiedProperties = (ReadOnlyCollection<string>)e.EventInformation.GetData("Properties");
                    // When renaming is enabled, tags are initialized only for the BasedOnUserInput
                    // mode, and source ids are refreshed in every enabled mode. When renaming is
                    // disabled, an info message is published. A second message follows when the
                    // renaming type is not Disabled and the container has at least one downstream
                    // generated mesh consumer.
                    if (modifiedProperties.Contains("ObjectRenaming"))
                    {
                        var objectRenaming = StaticHelpers.DataModelHelper.GetProperty<GeneralModelAssemblyProperties.ObjectRenamingTypeInMechanical>(e.Context, reference, "ObjectRenaming");
                        // The mode and the enabled flag are read from the entity itself, after the
                        // change.
                        bool isEnabled = StaticHelpers.DataModelHelper.GetProperty<bool>(e.Context, reference, "ObjectRenamingEnabled");
                        if (isEnabled)
                        {
                            if (objectRenaming == GeneralModelAssemblyProperties.ObjectRenamingTypeInMechanical.BasedOnUserInput)
                            {
                                ModelSourceHelper.InitializeUserSpecifiedTagsIfNeeded(e.Context, reference.Container);
                            }

                            ModelSourceHelper.UpdateModelAssemblyDataSourcesIds(e.Context, reference.Container);
                        }
                        else
                        {
                            ErrorHelper.PublishInfoMessage(Message.Format("Object Renaming will be available on {0} once it is reassembled.", reference.Container.Name));
                            if (objectRenaming != GeneralModelAssemblyProperties.ObjectRenamingTypeInMechanical.Disabled)
                            {
                                var meshContainers = ProjectHierarchyHelpers.GetDownstreamConsumersOfType(e.Context, reference.Container, "SimulationModelGeneratedMesh");
                                if (meshContainers != null && meshContainers.Count > 0)
                                {
                                    ErrorHelper.PublishInfoMessage(Message.Format("As a result of Object Renaming, any objects in downstream systems scoped to named selections will lose scoping.", reference.Container.Name));
                                }

                            }
                        }
                    }

                    // Checked independently of ObjectRenaming, so one event that changes both
                    // properties runs both blocks before returning.
                    if (modifiedProperties.Contains("GroupObjectsBySource"))
                    {
                        ErrorHelper.PublishInfoMessage(Message.Format("Objects will be Grouped by Source / Ungrouped based on Objects By Source option on next refresh."));
                        return;
                    }
                }
            }
            else if (reference != null && (reference.Type.Equals("SimulationImportOptions") || reference.Type.Equals("ACPImportOptions")))
            {
                if (reference.IsAlive && reference.Container != null && reference.Container.IsAlive)
                {                    
                    // Import option changes matter only inside a SimulationModel container.
                    string containerType = e.Context.Project.GetContainerType(reference.Container);
                    if (containerType == "Melmedex.Simulation.Core.Addin:SimulationModel")
                    {
                        ReadOnlyCollection<string> modifiedProperties = (ReadOnlyCollection<string>)e.EventInformation.GetData("Properties");
                        // UserSpecifiedTag and LastAssemblyVersion are bookkeeping properties; a
                        // tag change refreshes source ids right away.
                        bool needsUpstreamMeshUpdate = modifiedProperties.Contains("UserSpecifiedTag");
                        // LastAssemblyVersion triggers no action of its own here. It is only
                        // counted, so that it doesn't look like an option change.
                        bool needsUpstreamParameterUpdate = modifiedProperties.Contains("LastAssemblyVersion");

                        if (needsUpstreamMeshUpdate)
                        {
                            ModelSourceHelper.UpdateModelAssemblyDataSourcesIds(e.Context, reference.Container);
                        }

                        // Counts how many of the two bookkeeping properties are in the change
                        // list; if the list holds anything more, a real option changed. For
                        // example, Properties {UserSpecifiedTag, NumberOfCopies} counts 1 against
                        // a Count of 2, so isOptionChange is true. {UserSpecifiedTag} alone counts
                        // 1 against 1 and gives false.
                        int modifiedPropertiesCount = 0;
                        if (needsUpstreamMeshUpdate)
                            modifiedPropertiesCount++;
                        if (needsUpstreamParameterUpdate)
                            modifiedPropertiesCount++;

                        bool isOptionChange = modifiedProperties.Count > modifiedPropertiesCount;
                        if (isOptionChange)
                        {
                            bool changed = false;
                            Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> replacedValues = (Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object>)e.EventInformation.GetData("ReplacedValues");
                            // Compares each ReplacedValues entry with the entity's current
                            // property value and stops at the first entry that differs; null
                            // entries are skipped. Only that first differing key gets the
                            // NumberOfCopies check.
                            foreach (var replacedValue in replacedValues)
                            {
                                object oldValue = StaticHelpers.DataModelHelper.GetProperty<object>(e.Context, reference, replacedValue.Key);
                                object newValue = replacedValue.Value;

                                if (newValue != null && !newValue.Equals(oldValue))
                                {
                                    // When the differing key is NumberOfCopies and the current
                                    // value is above zero, automatic renumbering of mesh elements
                                    // is forced on and the user is told.
                                    if (replacedValue.Key == "NumberOfCopies" && ((int)oldValue) > 0)
                                    {
                                        StaticHelpers.DataModelHelper.SetProperty<bool>(e.Context, reference, "RenumberMeshElementsAutomatically", true);
                                        ErrorHelper.PublishInfoMessage(Message.Format("Mesh nodes and elements must be renumbered automatically when the number of copies is more than one. The property will be changed."));
                                        
                                    }
                                    changed = true;
                                    break;
                                }
                            }
                            // Any detected difference marks the model's cell as modified due to an
                            // assembly property change.
                            if (changed)
                            {
                                DataReference cellDataReference = ProjectHierarchyHelpers.GetCellReference(e.Context, reference.Container);
                                if (cellDataReference != null)
                                {
                                    StaticHelpers.DataModelHelper.SetProperty<bool>(e.Context, cellDataReference, "IsModifiedDueToModelAssemblyPropertyChange", true);
                                }
                            }
                        }

                        // Runs after the option-change handling, so an ACP TransferType change can
                        // first mark the cell modified and then rewires the ACP transfer
                        // connection.
                        if (reference.Type.Equals("ACPImportOptions") &&
                           modifiedProperties.Contains("TransferType"))
                        {
                            UpdateTransferConnectionFromACP(e.Context, reference);
                            return;
                        }
                    }
                }
            }
            else if (reference != null && reference.Type.Equals("MeshConversionOptionsEntity"))
            {
                // Mesh conversion options inside a SimulationModel container. The three checks
                // below keep dependent options consistent, and each publishes an info message when
                // it changes one.
                if (reference.IsAlive && reference.Container != null && reference.Container.IsAlive)
                {
                    string containerType = e.Context.Project.GetContainerType(reference.Container);
                    if (containerType == "Melmedex.Simulation.Core.Addin:SimulationModel")
                    {
                        var dictionary = (Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object>)e.EventInformation.GetData("ReplacedValues");
                        object obj;
                        if (dictionary != null)
                        {
                            // Compares the value from ReplacedValues with the value read from the
                            // entity. If the entity holds TwoDimensional, the two differ and body
                            // grouping is NoGrouping, grouping is switched to MaterialNumber.
                            if (dictionary.TryGetValue("GeometryImportAnalysisType", out obj))
                            {
                                GeometryAttachType newVal = (GeometryAttachType)obj;
                                GeometryAttachType oldVal = (GeometryAttachType)StaticHelpers.DataModelHelper.GetProperty<GeometryAttachType>(e.Context, reference, "GeometryImportAnalysisType");
                                if (oldVal == GeometryAttachType.TwoDimensional && (newVal != oldVal) &&
                                    ((BodyGroupingType)StaticHelpers.DataModelHelper.GetProperty<BodyGroupingType>(e.Context, reference, "BodyGroupingType") == BodyGroupingType.NoGrouping))
                                {
                                    StaticHelpers.DataModelHelper.SetProperty<BodyGroupingType>(e.Context, reference, "BodyGroupingType", BodyGroupingType.MaterialNumber);
                                    ErrorHelper.PublishInfoMessage(Message.Format("No Grouping option is not supported for 2D analysis. The property will be changed."));
                                    
                                }
                            }
                            // Same pattern for body grouping: leaving NoGrouping while
                            // ProcessLineBodies is on turns ProcessLineBodies off. This check
                            // reads BodyGroupingType after the previous check may have just
                            // changed it.
                            if (dictionary.TryGetValue("BodyGroupingType", out obj))
                            {
                                BodyGroupingType newVal = (BodyGroupingType)obj;
                                BodyGroupingType oldVal = (BodyGroupingType)StaticHelpers.DataModelHelper.GetProperty<BodyGroupingType>(e.Context, reference, "BodyGroupingType");
                                if ((oldVal == BodyGroupingType.NoGrouping) && (newVal != oldVal) &&
                                    ((bool)StaticHelpers.DataModelHelper.GetProperty<bool>(e.Context, reference, "ProcessLineBodies")))
                                {
                                    StaticHelpers.DataModelHelper.SetProperty<bool>(e.Context, reference, "ProcessLineBodies", false);
                                    ErrorHelper.PublishInfoMessage(Message.Format("Process Line Bodies is not supported with No Grouping option for Body Grouping. The property will be changed."));
                                }
                                
                            }
                            // If the entity's CreateGeometry is false, the replaced value is true
                            // and ProcessLineBodies is on, ProcessLineBodies is turned off.
                            if (dictionary.TryGetValue("CreateGeometry", out obj))
                            {
                                bool oldVal = (bool)StaticHelpers.DataModelHelper.GetProperty<bool>(e.Context, reference, "CreateGeometry");
                                if (!oldVal && (bool)obj &&
                                    ((bool)StaticHelpers.DataModelHelper.GetProperty<bool>(e.Context, reference, "ProcessLineBodies")))
                                {
                                    StaticHelpers.DataModelHelper.SetProperty<bool>(e.Context, reference, "ProcessLineBodies", false);
                                    ErrorHelper.PublishInfoMessage(Message.Format("Process Line Bodies is not supported with No Geometry option. The property will be changed."));
                                }
                                
                            }
                        }

                        // Runs for every mesh conversion change, not only the three above. The
                        // warning is published once and the cell flag is set; while the flag stays
                        // true, later changes publish nothing.
                        DataReference cellDataReference = ProjectHierarchyHelpers.GetCellReference(e.Context, reference.Container);
                        if (cellDataReference != null)
                        {
                            bool modifiedByExtDB = StaticHelpers.DataModelHelper.GetProperty<bool>(e.Context, cellDataReference, "IsModifiedDueToExternalModelPropertyChange");
                            if (modifiedByExtDB == false)
                            {
                                ErrorHelper.PublishInfoMessage(Message.Format("This operation will cause recreation of geometry from meshes provided by External Model or ACP. " +
                                                                               "As a result, all geometric scoping on bodies from External Model or ACP will be lost."));
                                StaticHelpers.DataModelHelper.SetProperty<bool>(e.Context, cellDataReference, "IsModifiedDueToExternalModelPropertyChange", true);
                            }
                        }
                    }
                }
                return;
            }
            else if (reference != null && reference.Type.Equals("SimulationMeshProperties"))
            {
                if (reference.IsAlive && reference.Container != null && reference.Container.IsAlive)
                {
                    string containerType = e.Context.Project.GetContainerType(reference.Container);
                    if (containerType == "Melmedex.Simulation.Core.Addin:SimulationModel")
                    {
                        ReadOnlyCollection<string> modifiedProperties = (ReadOnlyCollection<string>)e.EventInformation.GetData("Properties");
                        // A change of saveMeshFileInSeparateFile is pushed to the simulation
                        // connection as refreshed preferences. Only the first SimulationConnection
                        // of the container is used, and nothing happens while it isn't running.
                        if (modifiedProperties.Contains("saveMeshFileInSeparateFile"))
                        {
                            DataReference simConnection = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(e.Context, reference.Container, "SimulationConnection").FirstOrDefault();
                            if (simConnection != null)
                            {
                                Simulation.Core.DataModel.SimulationConnection connection = Addin.GetSimulationConnectionObject(e.Context, simConnection);
                                if (connection.IsRunning())
                                {
                                    Dictionary<string, object> prefs = Addin.PreferenceHandler.GetWB1Preferences(e.Context);
                                    PreferenceHelper.UpdatePreferences(e.Context, simConnection, prefs);
                                }
                            }
                        }
                    }
                }
            }
            else if ((reference != null) && (reference.Type.Equals("PhysicsType")))
            {
                if (reference.IsAlive && (reference.Container != null) && reference.Container.IsAlive)
                {
                    string containerType = e.Context.Project.GetContainerType(reference.Container);
                    // A physics type change on a setup updates physics in the setup's upstream
                    // SimulationModel container. The container lookup may return null, which is
                    // passed on unchanged.
                    if (containerType == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                    {
                        DataSourceHelper setupHelper = new DataSourceHelper(e.Context);
                        DataContainerReference modelContainer = setupHelper.GetSourceContainer(reference.Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
                        MultiphysicsHelper.UpdatePhysicsForMechanical(e.Context, modelContainer, reference);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the Transfer name on every source entry, across all source lists of the downstream
        /// component, whose Component equals targetSourceComponent (compared with ==). A component
        /// whose Sources value is null is left alone.
        /// </summary>
        private static void UpdateTransferForConnection(IFullContext context, string transferName, DataReference targetSourceComponent, DataReference downstreamComponent)
        {
            ComponentSourceCollection sources = StaticHelpers.DataModelHelper.GetProperty<ComponentSourceCollection>(context, downstreamComponent, "Sources");
            if (sources == null)
            {
                return;
            }

            foreach (ComponentSource source in sources.Sources.SelectMany(sourceList => sourceList.Where(sourceComponent => sourceComponent.Component == targetSourceComponent)))
            {
                source.Transfer = transferName;
            }
        }

        /// <summary>
        /// Rewires the transfer from an ACP source to a model to match its TransferType. For
        /// EnhancedModel, an existing enhanced connection is deleted and re-added, while an
        /// existing solid-section connection is first deleted with CompositeEngineeringData and
        /// SolidSectionData declared internally provided; the entries are then named
        /// EnhancedModelData. For Solid, nothing happens if a solid-section source exists.
        /// Otherwise an enhanced connection is removed the same way and a plain connection is
        /// added. Other types only toggle the static flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Complexity based on the establisehd pattern of the switching between solid and enhanced model date")]
        internal static void UpdateTransferConnectionFromACP(Melmedex.Core.Commands.IFullContext context, DataReference dref)
        {
            /// Prepare
            DataReference acpSource = StaticHelpers.DataModelHelper.GetProperty<DataReference>(context, dref, "Source");
            TransferType newTransferType = (TransferType)StaticHelpers.DataModelHelper.GetProperty<TransferType>(context, dref, "TransferType");
            // The target type is published in a static field while the commands run, so code
            // reached from them can see it. The finally block resets it to None even when a
            // command throws.
            Simulation.Core.Addin.StaticHelper._SwitchingTransferTypeFromACPTo = newTransferType;
            try
            {
                if (newTransferType == TransferType.EnhancedModel)
                {
                    /// First do we already have a transfer connection of enhanced type ? 
                    DataReference targetComponent = ProjectSchematicQuery.GetMasterComponentForContainerQuery.InvokeAndWait(context, dref.Container);
                    DataReference targetSourceComponent = ProjectSchematicQuery.GetMasterComponentForContainerQuery.InvokeAndWait(context, acpSource.Container);
                    List<DataContainerReference> enhancedSources = ModelSourceHelper.GetSourcesOfTypes(dref.Container, new string[] { "EnhancedModelData" });
                    // An existing enhanced connection is removed and added again, then its source
                    // entries are renamed.
                    bool alreadyTransferred = enhancedSources != null && enhancedSources.Contains(acpSource.Container);
                    if (alreadyTransferred)
                    {
                        ProjectSchematicCommand.DeleteTransferConnectionCommand.InvokeAndWait(context,
                            targetSourceComponent, targetComponent);

                        ProjectSchematicCommand.AddSourceToComponentCommand.InvokeAndWait(context,
                                targetSourceComponent, targetComponent);

                        UpdateTransferForConnection(context, "EnhancedModelData", targetSourceComponent, targetComponent);
                    }
                    else
                    {
                        List<DataContainerReference> solidSources = ModelSourceHelper.GetSourcesOfTypes(dref.Container, new string[] { "SolidSectionData" });
                        // Otherwise, any solid-section connection from the same ACP container is
                        // removed before the enhanced one is added.
                        bool transferredToSection = solidSources != null && solidSources.Contains(acpSource.Container);
                        if (transferredToSection)
                        {
                            // The internally provided list is set before the solid connection is
                            // deleted. It is cleared with an empty array only after the new
                            // connection exists.
                            ProjectSchematicCommand.SetInternallyProvidedDataCommand.InvokeAndWait(context, dref.Container, new string[] { "CompositeEngineeringData", "SolidSectionData" }, false);
                            ProjectSchematicCommand.DeleteTransferConnectionCommand.InvokeAndWait(context,
                                targetSourceComponent, targetComponent);
                        }

                        ProjectSchematicCommand.AddSourceToComponentCommand.InvokeAndWait(context,
                                targetSourceComponent, targetComponent);

                        UpdateTransferForConnection(context, "EnhancedModelData", targetSourceComponent, targetComponent);

                        if (transferredToSection)
                        {
                            // An empty array clears the internally provided list that was set
                            // above.
                            ProjectSchematicCommand.SetInternallyProvidedDataCommand.InvokeAndWait(context, dref.Container, new string[] { }, false);
                        }
                    }
                }
                else if (newTransferType == TransferType.Solid)
                {
                    /// First do we already have a transfer connection of enhanced type ?
                    List<DataContainerReference> solidSources = ModelSourceHelper.GetSourcesOfTypes(dref.Container, new string[] { "SolidSectionData" });
                    bool alreadyTransferred = solidSources != null && solidSources.Contains(acpSource.Container);
                    if (!alreadyTransferred)
                    {
                        // In this branch targetComponent is the ACP master and
                        // targetSourceComponent is the model master, the reverse of the enhanced
                        // branch. The calls below therefore still pass the ACP side first and the
                        // model side second.
                        DataReference targetComponent = ProjectSchematicQuery.GetMasterComponentForContainerQuery.InvokeAndWait(context, acpSource.Container);
                        DataReference targetSourceComponent = ProjectSchematicQuery.GetMasterComponentForContainerQuery.InvokeAndWait(context, dref.Container);

                        List<DataContainerReference> enhancedSources = ModelSourceHelper.GetSourcesOfTypes(dref.Container, new string[] { "EnhancedModelData" });
                        bool transferredToEnhanced = enhancedSources != null && enhancedSources.Contains(acpSource.Container);
                        if (transferredToEnhanced)
                        {
                            // Mirrors the enhanced branch: the container declares engineering data
                            // and generated mesh as internally provided while the enhanced
                            // connection is removed.
                            ProjectSchematicCommand.SetInternallyProvidedDataCommand.InvokeAndWait(context, dref.Container, new string[] { "SimulationEngineeringData", "SimulationModelGeneratedMesh" }, false);
                            ProjectSchematicCommand.DeleteTransferConnectionCommand.InvokeAndWait(context,
                                targetComponent, targetSourceComponent);
                        }

                        ProjectSchematicCommand.AddSourceToComponentCommand.InvokeAndWait(context,
                                targetComponent, targetSourceComponent);


                        if (transferredToEnhanced)
                        {
                            // This branch does not call UpdateTransferForConnection, so the source
                            // entries keep whatever transfer name the add command gives them.
                            ProjectSchematicCommand.SetInternallyProvidedDataCommand.InvokeAndWait(context, dref.Container, new string[] { }, false);
                        }
                    }
                }
            }
            finally
            {
                Simulation.Core.Addin.StaticHelper._SwitchingTransferTypeFromACPTo = TransferType.None;
            }
        }

        /// <summary>
        /// Reacts to a system being moved or connected on the schematic. A system that can consume
        /// enhanced model data is handled as a consumer; otherwise it is checked as a provider, and
        /// systems that are neither are ignored. Both paths collect every component, sub-components
        /// included, of the container that owns the system's Model cell. They then either delete an
        /// existing Section Data set that no longer has a provider upstream, or create one when
        /// none exists.
        /// </summary>
        private void Addin_SystemMoved(object sender, SystemMovedEventArgs e)
        {
            if (e.System == null)
            {
                return;
            }

            bool applySystemCanProvideEnhancedModelData = false;
            bool applyCanUseEnhancedModelDataInSystem = CanUseEnhancedModelDataInSystem(e.System);
            if (!applyCanUseEnhancedModelDataInSystem)
            {
                applySystemCanProvideEnhancedModelData = SystemCanProvideEnhancedModelData(e.System);
            }

            if (!applyCanUseEnhancedModelDataInSystem && !applySystemCanProvideEnhancedModelData)
            {
                return;
            }

            DataReference modelReference = null;
            DataReference oldEnhancedModelCell = null;
            IEnumerable<DataReference> modelComponents = null;
            // Consumer path: a Section Data cell that already shares from another cell means this
            // system is already wired, so nothing is done.
            if (applyCanUseEnhancedModelDataInSystem)
            {
                /// Handle the case where we process systems one at a time. This can happen e.g. in the 
                /// case of multi-cell copy. First see if this is a case where a enhanced model component has
                /// already been created.

                /// This can also happen in the case where the component can consume enhanced model but 
                /// doesn't have a downstream transfer consumer.
                try
                {
                    // The component query throws when the system has no component with that name,
                    // which is treated the same as not found. The Model queries below follow the
                    // same pattern.
                    oldEnhancedModelCell = ProjectSchematicQuery.GetComponentQuery.InvokeAndWait(e.Context, e.System, "Section Data");
                }
                catch (Exception)
                {
                    oldEnhancedModelCell = null;
                }
                if (oldEnhancedModelCell != null && (StaticHelpers.DataModelHelper.GetProperty<DataReference>(e.Context, oldEnhancedModelCell, "DataSharedFrom") != null))
                {
                    return;
                }

                /// Otherwise we need to create one if there are model providers in the system
                try
                {
                    // Without a Model cell there is nothing to share from, so the handler stops.
                    modelReference = ProjectSchematicQuery.GetComponentQuery.InvokeAndWait(e.Context, e.System, "Model");
                }
                catch (Exception)
                {
                    modelReference = null;
                }

                if (modelReference == null)
                {
                    return;
                }

                DataContainerReference containerOfModel = ProjectSchematicQuery.GetContainerForComponentQuery.InvokeAndWait(e.Context, modelReference);
                modelComponents = ProjectSchematicQuery.GetComponentsForContainerQuery.InvokeAndWait(e.Context, containerOfModel, true);
            }
            else
            {
                try
                {
                    modelReference = ProjectSchematicQuery.GetComponentQuery.InvokeAndWait(e.Context, e.System, "Model");
                }
                catch (Exception)
                {
                    modelReference = null;
                }

                if (modelReference == null)
                {
                    return;
                }

                var systemContainer = ProjectSchematicQuery.GetContainerForComponentQuery.InvokeAndWait(e.Context, modelReference);
                // Provider path: the existing cell is looked up across every system that shares
                // this model container, giving the master of the first Section Data found.
                modelComponents = ProjectSchematicQuery.GetComponentsForContainerQuery.InvokeAndWait(e.Context, systemContainer, true);
                // Scenario 2. If the system has one incoming model feed and is not Enhanced Model capable:
                // If an upstream enhanced model producer exists, at connection time, add an Enhanced Model Data Cell to the upstream system, 
                // create a new "CellSource" share connection to the SimulationModel (new) from the Enhanced Model Data Cell (new).
                // If another incoming model exists which doesn't follow an enhanced model producer, move the enhanced model data cell to the new model 
                // so that it feeds the second produceer connection.
                oldEnhancedModelCell = GetMasterEnhancedModelComponent(modelComponents);
            }

            // A valid existing cell is left untouched, and an invalid one is removed along with
            // its whole shared set. Creation is attempted only when no cell exists.
            if (oldEnhancedModelCell != null && !IsEnhancedModelComponentValid(oldEnhancedModelCell))
            {
                DataContainerReference container = ProjectSchematicQuery.GetContainerForComponentQuery.InvokeAndWait(e.Context, oldEnhancedModelCell);
                var allOldComponents = ProjectSchematicQuery.GetComponentsForContainerQuery.InvokeAndWait(e.Context, container, true);
                // Deletion starts from every component of the invalid cell's container,
                // sub-components included.
                DeleteEnhancedModelComponentsIfNecessary(allOldComponents);
            }
            else if (oldEnhancedModelCell == null)
            {
                CreateEnhancedModelComponentsIfNecessary(modelComponents);
            }
        }

        /// <summary>
        /// Walks the model chain upward from the Model cell of the enhanced component's system,
        /// following DataSharedFrom, and returns true at the first system that can provide enhanced
        /// model data. For example, if the component sits in system C, whose Model shares from B's
        /// Model, which shares from A's, the systems are checked in the order C, B, A. The result
        /// is false when the chain ends without a provider or the system has no Model.
        /// </summary>
        private static bool IsEnhancedModelComponentValid(DataReference enhancedModelComponent)
        {
            DataReference system = ProjectSchematicQuery.GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, enhancedModelComponent);
            DataReference dataSharedFromCell = null;
            try
            {
                dataSharedFromCell = ProjectSchematicQuery.GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, system, "Model");
            }
            catch (Exception)
            {
                dataSharedFromCell = null;
            }

            while (dataSharedFromCell != null)
            {
                system = ProjectSchematicQuery.GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, dataSharedFromCell);
                if (SystemCanProvideEnhancedModelData(system))
                {
                    return true;
                }
                dataSharedFromCell = StaticHelpers.DataModelHelper.GetProperty<DataReference>(CurrentContext.AsQueryContext, dataSharedFromCell, "DataSharedFrom");
            }

            return false;
        }

        /// <summary>
        /// Decides recursively whether a Section Data cell may be placed in the branch rooted at
        /// model. A branch whose model container already receives SolidSectionData or
        /// EnhancedModelData is refused, as is one whose system itself consumes enhanced data. A
        /// providing system accepts; otherwise the answer is true if any sharing child in
        /// sortedComponents accepts.
        /// </summary>
        private static bool CanInsertEnhancedModelInBranch(DataReference model,
            Dictionary<DataReference, List<DataReference>> sortedComponents)
        {
            DataContainerReference container = ProjectSchematicQuery.GetContainerForComponentQuery.InvokeAndWait(model);
            if (ModelHasUpstreamSectionDataProvider(container))
            {
                return false;
            }
            DataReference modelComponentSystem = ProjectSchematicQuery.GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, model);
            if (CanUseEnhancedModelDataInSystem(modelComponentSystem))
            {
                return false;
            }

            if (SystemCanProvideEnhancedModelData(modelComponentSystem))
            {
                return true;
            }

            /// Find if there is a downstream model consumer which can produce enhanced model
            List<DataReference> items = null;
            // A model with no children in the tree and no earlier verdict is refused.
            if (sortedComponents.TryGetValue(model, out items) && (items != null))
            {
                foreach (var item in items)
                {
                    if (CanInsertEnhancedModelInBranch(item, sortedComponents))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Removes a whole shared set of enhanced model components. The first component's container
        /// gives the master component, SortSharedComponents arranges the set into a tree, and the
        /// tree is removed from the master downward. An empty sequence does nothing.
        /// </summary>
        private static void DeleteEnhancedModelComponentsIfNecessary(IEnumerable<DataReference> enhancedModelComponents)
        {
            DataReference firstEnhancedModelCellComponent = ListOperations.TryFirst(enhancedModelComponents);
            if (firstEnhancedModelCellComponent != null)
            {
                DataContainerReference container = ProjectSchematicQuery.GetContainerForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, firstEnhancedModelCellComponent);
                // Debug.Assert checks only in debug builds; release builds pass a null container
                // on to the next query.
                Debug.Assert(container != null, "Container for a component canot be null");
                firstEnhancedModelCellComponent = ProjectSchematicQuery.GetMasterComponentForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container);
            }

            if (firstEnhancedModelCellComponent != null)
            {
                Dictionary<DataReference, List<DataReference>> sortedComponents = SortSharedComponents(enhancedModelComponents);
                DeleteEnhancedModelComponentsIfNecessary(firstEnhancedModelCellComponent, sortedComponents);
            }
        }

        /// <summary>
        /// Post-order: every child branch is removed before its parent, so each component is
        /// deleted from its system only after the components that share from it. Every node reached
        /// from root is removed, with no further condition.
        /// </summary>
        private static void DeleteEnhancedModelComponentsIfNecessary(DataReference root, Dictionary<DataReference, List<DataReference>> sortedComponents)
        {
            List<DataReference> items = null;
            if (sortedComponents.TryGetValue(root, out items))
            {
                if (items != null)
                {
                    foreach (var item in items)
                    {
                        DeleteEnhancedModelComponentsIfNecessary(item, sortedComponents);
                    }
                }
            }
            DataReference system = ProjectSchematicQuery.GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, root);
            // It's ok to delete if one of the components was previously transferred but now can no longer be
            ProjectSchematicCommand.RemoveComponentFromProjectCommand.InvokeAndWait(
                CurrentContext.AsCommandContext, root, system);
        }

        /// <summary>
        /// Creates Section Data cells for a set of components that share one model container,
        /// starting from that container's master component. It returns null when there is no first
        /// component or when the branch check refuses. Otherwise, an existing master Section Data
        /// cell found among the components' systems is used as the upstream cell for the recursive
        /// pass, and that pass's result is returned.
        /// </summary>
        private static DataReference CreateEnhancedModelComponentsIfNecessary(IEnumerable<DataReference> modelComponents)
        {
            DataReference firstModelComponent = ListOperations.TryFirst(modelComponents);
            if (firstModelComponent != null)
            {
                DataContainerReference container = ProjectSchematicQuery.GetContainerForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, firstModelComponent);
                // The container can be null in the case where we are creating new systems while loading xml. More
                // investigation is necessary to determine if we truly need this
                firstModelComponent = ProjectSchematicQuery.GetMasterComponentForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container);
            }

            if (firstModelComponent != null)
            {
                Dictionary<DataReference, List<DataReference>> sortedComponents = SortSharedComponents(modelComponents);
                if (CanInsertEnhancedModelInBranch(firstModelComponent, sortedComponents))
                {
                    DataReference enhancedModelComponent = null;
                    // An existing master cell, if any, becomes the upstream cell that new cells
                    // share from.
                    enhancedModelComponent = GetMasterEnhancedModelComponent(modelComponents);
                    enhancedModelComponent = CreateEnhancedModelComponentsIfNecessary(firstModelComponent, sortedComponents, enhancedModelComponent);
                    return enhancedModelComponent;
                }
            }
            return null;
        }

        /// <summary>
        /// Pre-order walk: each consumer system on the way gets a Section Data cell, and the cell
        /// returned for it becomes the upstream cell handed to its children. A child's result
        /// replaces the upstream only while the upstream is still null. For example, take root A
        /// (not a consumer) with consumer children B and C and no existing cell. A passes null, B
        /// creates cell SB and returns it, and C is then called with SB as upstream, so C's cell
        /// shares from SB.
        /// </summary>
        private static DataReference CreateEnhancedModelComponentsIfNecessary(DataReference root, Dictionary<DataReference, List<DataReference>> modelComponents, DataReference enhancedModelComponent)
        {
            DataReference system = ProjectSchematicQuery.GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, root);
            DataReference sectionDataComponent;
            if (CanUseEnhancedModelDataInSystem(system))
            {
                // An existing cell in the system is reused and becomes the upstream for the
                // children; a null return keeps the previous upstream.
                sectionDataComponent = InsertEnhancedModelComponent(system, enhancedModelComponent);
                if (sectionDataComponent != null)
                {
                    enhancedModelComponent = sectionDataComponent;
                }
            }

            List<DataReference> items = null;
            if (modelComponents.TryGetValue(root, out items))
            {
                if (items != null)
                {
                    foreach (var item in items)
                    {
                        DataReference enhancedModelComponentForItem = CreateEnhancedModelComponentsIfNecessary(item, modelComponents, enhancedModelComponent);
                        if (enhancedModelComponent == null)
                        {
                            enhancedModelComponent = enhancedModelComponentForItem;
                        }
                    }
                }
            }

            return enhancedModelComponent;
        }

        /// <summary>
        /// For the first component whose system has a "Section Data" component, returns the master
        /// component of that cell's container, or null when no system has one. The query throws for
        /// absent components, which counts as not found.
        /// </summary>
        private static DataReference GetMasterEnhancedModelComponent(IEnumerable<DataReference> modelComponents)
        {
            DataReference masterEnhancedModelComponent = null;
            foreach (DataReference modelComponent in modelComponents)
            {
                DataReference system = ProjectSchematicQuery.GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, modelComponent);
                try
                {
                    masterEnhancedModelComponent = ProjectSchematicQuery.GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, system, "Section Data");
                }
                catch (Exception)
                {
                    masterEnhancedModelComponent = null;
                }

                if (masterEnhancedModelComponent != null)
                {
                    DataContainerReference containerOfOldEnhancedModelComponent = ProjectSchematicQuery.GetContainerForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, masterEnhancedModelComponent);
                    masterEnhancedModelComponent = ProjectSchematicQuery.GetMasterComponentForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, containerOfOldEnhancedModelComponent);
                    break;
                }
            }

            return masterEnhancedModelComponent;
        }

        /// <summary>
        /// Adds a Section Data cell to a consumer system, or returns the existing one. A new cell
        /// is created from the enhanced model template, given its display text, placed in the
        /// system together with the Setup component, fed by the system's Model and made a source of
        /// the Setup. When an upstream enhanced cell is given, the two cells are joined by a share
        /// connection whose direction is decided by IsUpstream.
        /// </summary>
        private static DataReference InsertEnhancedModelComponent(DataReference system, DataReference upStreamEnhancedModel)
        {
            DataReference enhancedModelComponent = null;
            // At add connection time scenario #2 
            try
            {
                enhancedModelComponent = ProjectSchematicQuery.GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, system, "Section Data");
            }
            catch (Exception)
            {
                enhancedModelComponent = null;
            }
            if (enhancedModelComponent != null)
            {
                return enhancedModelComponent;
            }

            DataReference modelComponent = ProjectSchematicQuery.GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, system, "Model");
            // The template is looked up by name and reused later to toggle IsReplaceable.
            DataReference enhancedModelTemplate = ProjectSchematicQuery.GetComponentTemplateByNameQuery.InvokeAndWait(CurrentContext.AsQueryContext, "SimulationEnhancedModelCellTemplate");


            Output<DataReference> newDRef = new Output<DataReference>();
            // The new component comes back through the Output holder; no input sources or system
            // properties are passed.
            ProjectSchematicCommand.CreateComponentFromTemplateCommand.InvokeAndWait(CurrentContext.AsCommandContext,
                enhancedModelTemplate, "Section Data", system, new List<DataReference>(), new SystemPropertyDictionary(), newDRef);

            enhancedModelComponent = newDRef.Get();
            Standard.SetEntityDisplayTextCommand.InvokeAndWait(CurrentContext.AsCommandContext,
                enhancedModelComponent, Message.Format("Section Data"));

            DataReference setup = ProjectSchematicQuery.GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, system, "Setup");
            ProjectSchematicCommand.AddComponentToSystemCommand.InvokeAndWait(CurrentContext.AsCommandContext, newDRef.Get(), system, setup);

            // The Model feeds the new cell; this is the first of two source links.
            ProjectSchematicCommand.AddSourceToComponentCommand.InvokeAndWait(CurrentContext.AsCommandContext, modelComponent, enhancedModelComponent);

            try
            {
                SetupCanUseTransferData.AllowEnhancedModel = true;
                // The source link into Setup is added while AllowEnhancedModel is raised. The
                // finally block lowers it even if the command throws, so the flag does not stay
                // raised after this call.
                ProjectSchematicCommand.AddSourceToComponentCommand.InvokeAndWait(CurrentContext.AsCommandContext, enhancedModelComponent, setup);
            }
            finally
            {
                SetupCanUseTransferData.AllowEnhancedModel = false;
            }

            // The same VOLATILE:SystemName attribute is written here as after system creation.
            AddSystemNameToSystemPropertiesDictionary(system);

            if (upStreamEnhancedModel != null)
            {
                DataReference upStreamSystem = ProjectSchematicQuery.GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, upStreamEnhancedModel);
                DataReference upStreamModel = ProjectSchematicQuery.GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, upStreamSystem, "Model");

                // IsUpstream returns false when the upstream system's model shares, directly or
                // indirectly, from this system's model. That means this system sits above the
                // existing cell, and in that case the roles are reversed.
                bool transferToEnhancedModelSection = IsUpstream(upStreamModel, modelComponent);
                DataReference targetComponent = null;
                if (!transferToEnhancedModelSection)
                {
                    // Before the roles are reversed, the first EnhancedModelData source of the
                    // existing cell's container is found and its transfer into the existing cell
                    // is removed. After the share is made, it is reattached to the cell that ends
                    // up upstream.
                    DataContainerReference sourceContainer = null;
                    DataContainerReference oldEnhancedModelContainer = ProjectSchematicQuery.GetContainerForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, upStreamEnhancedModel);
                    SourceContainerDictionary sources = ProjectSchematicQuery.GetSourcesForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, oldEnhancedModelContainer);
                    foreach (KeyValuePair<string, List<DataContainerReference>> sourceGroup in sources)
                    {
                        // Only the EnhancedModelData group is used, and only its first container.
                        if (sourceGroup.Key == "EnhancedModelData")
                        {
                            if (sourceGroup.Value != null && sourceGroup.Value.Count > 0)
                            {
                                sourceContainer = sourceGroup.Value[0];
                                break;
                            }
                        }
                    }

                    if (sourceContainer != null)
                    {
                        targetComponent = ProjectSchematicQuery.GetMasterComponentForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, sourceContainer);
                        ProjectSchematicCommand.DeleteTransferConnectionCommand.InvokeAndWait(CurrentContext.AsCommandContext, targetComponent, upStreamEnhancedModel);
                    }

                    /// Swap 
                    var temp = system;
                    // After the swap, the existing cell shares from the new one, and the method
                    // returns the existing cell rather than the new one.
                    system = upStreamSystem;
                    upStreamSystem = temp;
                    temp = enhancedModelComponent;
                    enhancedModelComponent = upStreamEnhancedModel;
                    upStreamEnhancedModel = temp;
                }

                // The template is marked replaceable only while the share connection is created,
                // and is reset in finally.
                StaticHelpers.DataModelHelper.SetProperty<bool>(CurrentContext.AsWriteContext, enhancedModelTemplate, "IsReplaceable", true);
                try
                {
                    try
                    {
                        // An InvalidOperationException from the share command is swallowed, which
                        // leaves the cells unshared. Other exceptions still propagate after the
                        // finally block restores IsReplaceable.
                        ProjectSchematicCommand.CreateSharesConnectionCommand.InvokeAndWait(CurrentContext.AsCommandContext,
                            enhancedModelComponent, system, upStreamEnhancedModel, upStreamSystem
                        );
                    }
                    catch (InvalidOperationException)
                    {
                        // Ignore the exception generated for non-upstream connection
                    }
                }
                finally
                {
                    StaticHelpers.DataModelHelper.SetProperty<bool>(CurrentContext.AsWriteContext, enhancedModelTemplate, "IsReplaceable", false);
                }

                if (targetComponent != null)
                {
                    // targetComponent is set only when the roles were swapped and a source was
                    // found. It is reattached to the upstream cell through AddSourceToComponent,
                    // which reports ordering problems as a message instead of throwing.
                    AddSourceToComponent(targetComponent, upStreamEnhancedModel);
                }
            }

            return enhancedModelComponent;
        }

        /// <summary>
        /// Follows DataSharedFrom from upStreamModel, without comparing the start itself. It
        /// returns false as soon as model is reached and true when the chain ends first. For
        /// example, if B shares from A, IsUpstream(B, A) is false, and IsUpstream(A, B) is true as
        /// long as A's chain never reaches B.
        /// </summary>
        private static bool IsUpstream(DataReference upStreamModel, DataReference model)
        {
            bool transferToEnhancedModelSection = true;
            while (upStreamModel != null)
            {
                upStreamModel = StaticHelpers.DataModelHelper.GetProperty<DataReference>(CurrentContext.AsQueryContext, upStreamModel, "DataSharedFrom");
                if (upStreamModel == model)
                {
                    transferToEnhancedModelSection = false;
                    break;
                }
            }
            return transferToEnhancedModelSection;
        }

        /// <summary>
        /// Runs when a system's component list changes. The first Results or Setup component
        /// decides the system class, whose LastCell expression expands to the record name of the
        /// system's last cell. Every Results or Setup component built from a template with that
        /// name has its upstream solution and results containers signalled as refreshed and gets
        /// simulation branches added. With no Results or Setup component the name stays empty and
        /// nothing is signalled.
        /// </summary>
        private static void HandleCellsPropertyChange(FrameworkEventArgs e, DataReference dref)
        {
            List<DataReference> components = StaticHelpers.DataModelHelper.GetProperty<List<DataReference>>(e.Context, dref, "Components");
            string currentCellRecordName = string.Empty;

            foreach (DataReference item in components)
            {
                DataContainerReference container = StaticHelpers.DataModelHelper.GetProperty<DataContainerReference>(e.Context, item, "DataContainer");
                string containerType = e.Context.Project.GetContainerType(container);
                if (containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationResults")
                    || containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationSetup"))
                {
                    DataSourceHelper helper = new DataSourceHelper(e.Context);
                    string type = helper.GetSystemTypeName(container);
                    SystemClass systemClass = Addin.SystemHandler.GetSystem(type);
                    // LastCell is a template expression evaluated against the system class; the
                    // loop stops at the first Results or Setup component.
                    currentCellRecordName = TemplateExpressionEvaluator.ExpandExpressionString(systemClass.LastCell, systemClass);
                    break;
                }
            }

            foreach (DataReference item in components)
            {
                DataContainerReference container = StaticHelpers.DataModelHelper.GetProperty<DataContainerReference>(e.Context, item, "DataContainer");
                string containerType = e.Context.Project.GetContainerType(container);
                string cellRecordName = string.Empty;
                if (containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationResults")
                    || containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationSetup"))
                {
                    DataSourceHelper helper = new DataSourceHelper(e.Context);
                    DataReference templateEntity = StaticHelpers.DataModelHelper.GetProperty<DataReference>(e.Context, item, "Template");
                    cellRecordName = templateEntity.Name;
                }

                // If the record names match, it means that the last cell of the current system was modified
                if (container != null && !string.IsNullOrEmpty(cellRecordName) && cellRecordName.Equals(currentCellRecordName))
                {
                    DataSourceHelper sourceIdProvider = new DataSourceHelper(e.Context);
                    DataContainerReference solutionContainer = sourceIdProvider.GetSourceContainer(container, "Melmedex.Simulation.Core.Addin:SimulationSolution", false);
                    if (solutionContainer != null)
                    {
                        StateSignaling.SignalRefreshed(e.Context, solutionContainer);
                    }
                    DataContainerReference resultsContainer = sourceIdProvider.GetSourceContainer(container, "Melmedex.Simulation.Core.Addin:SimulationResults", false);
                    if (resultsContainer != null)
                    {
                        StateSignaling.SignalRefreshed(e.Context, resultsContainer);
                    }
                    // Runs after both refresh signals, for the container of the matching
                    // component.
                    AddSimulationBranchesInvoker.InvokeAndWait(e.Context, container);
                }
            }
        }

        /// <summary>
        /// True only when the event's PropertyChangeUsages holds a Value entry whose usage is not
        /// Output; a missing dictionary or key gives false.
        /// </summary>
        bool ParameterValueChanged(FrameworkEventArgs e, DataReference dref)
        {
            bool valueChanged = false;
            var usageDict = (Melmedex.Utilities.Collections.ReadOnlyDictionary<string, SpecUsage>)e.EventInformation.GetData("PropertyChangeUsages");

            if ((usageDict != null) && usageDict.ContainsKey("Value"))
            {
                valueChanged = (usageDict["Value"] != SpecUsage.Output);
            }

            return valueChanged;
        }

        /// <summary>
        /// Steps run in a fixed order after a system is fully created. The two parameter steps
        /// consume static lists left by earlier operations and null them even on failure, so each
        /// list is applied only to the next completed system. The steps from cached cell state
        /// events through licensing catch and trace their own exceptions. The others can throw and
        /// stop the steps that follow them.
        /// </summary>
        private void frameworkEvents_SystemFullyCreated(object sender, FrameworkEventArgs e)
        {
            DataReference drSystem = (DataReference)e.EventInformation.GetData("System");
            AddSystemNameToSystemPropertiesDictionary(drSystem);
            ResetCachedDuplicateData();
            ProcessCachedCellStateEvents(e, drSystem);
            CreateParameters(e, drSystem);
            CreateParametersForReplace(e, drSystem);
            RemoveAddedAttribute(e, drSystem);
            VerifyLicensingState(e, drSystem);
            CreateEnhancedModelComponentIfNecessary(drSystem);
            DisplayMultiphysicsMessageIfNecessary(drSystem);
        }

        /// <summary>
        /// Shows an informational dialog after a multiphysics system is created. It is skipped when
        /// prompt dialogs are suppressed by the feature flag, when the UI isn't interactive, or
        /// when the system's Attributes lack a PhysicsType equal to MechanicalMultiphysics. The
        /// dialog is queued as an async operation, so this handler returns before the dialog
        /// appears. It offers a do-not-show-again choice keyed MultiphysicsDisplayDialog.
        /// </summary>
        private static void DisplayMultiphysicsMessageIfNecessary(DataReference drSystem)
        {
            if (Melmedex.Utilities.Features.Current.GetFeatureState("Mechanical.SuppressPromptDialogs").IsEnabled)
            {
                return;
            }

            if (!Melmedex.UI.UIManager.IsRunningInteractively)
            {
                return; 
            }
            var attributes = StaticHelpers.DataModelHelper.GetProperty<Dictionary<string, string>>(CurrentContext.AsQueryContext, drSystem, "Attributes");
            if (!(attributes.ContainsKey("PhysicsType")))
            {
                return;
            }
            if (attributes["PhysicsType"] != "MechanicalMultiphysics")
            {
                return;
            }
            // The dialog is built and shown inside the queued operation, not on the event's call
            // stack.
            CurrentContext.AsWriteContext.InvokeOperationAsync("ShowDialog", new Operation(() =>
            {
                MessageDialog dialog = new MessageDialog(MessageType.Message, "Acoustics System Created", Message.Format("Physics types may be added or removed in the Properties View of the Setup Cell or on the environment in Mechanical."), string.Empty, MessageDialogButtons.OK);
                dialog.OfferDoNotShowAgain("MultiphysicsDisplayDialog");
                dialog.StartLocation = Dialog.DialogStartLocation.CenterMainWindow;
                dialog.ShowDialog();
            }));
        }

        /// <summary>
        /// For non-parametric systems, records the system's name under VOLATILE:SystemName in its
        /// Attributes. Nothing is written when the stored name already matches; otherwise the key
        /// is updated or added and the dictionary is written back.
        /// </summary>
        private static void AddSystemNameToSystemPropertiesDictionary(DataReference drSystem)
        {
            bool parametric = StaticHelpers.DataModelHelper.GetProperty<bool>(CurrentContext.AsQueryContext, drSystem, "IsParametric");
            if (!(parametric))
            {
                var attributes = StaticHelpers.DataModelHelper.GetProperty<Dictionary<string, string>>(CurrentContext.AsQueryContext, drSystem, "Attributes");
                string key = string.Format("{0}SystemName", "VOLATILE:");
                if (attributes.ContainsKey(key))
                {
                    if (attributes[key] == drSystem.Name)
                    {
                        return;
                    }
                    attributes[key] = drSystem.Name;
                }
                else
                {
                    attributes.Add(key, drSystem.Name);
                }
                StaticHelpers.DataModelHelper.SetProperty<System.Collections.Generic.Dictionary<string, string>>(CurrentContext.AsWriteContext, drSystem, "Attributes", attributes);
            }
        }

        /// <summary>
        /// For a system that provides enhanced model data, checks the direct sharing children of
        /// its Model container's master component, last first, for a component found by the
        /// enhanced model template's name. On the first match the new system is deleted and a
        /// user-readable failure is thrown. Exceptions inside the loop, including one from the
        /// delete, are swallowed and the search goes on.
        /// </summary>
        private static void RemoveNewSystemIfNecessary(DataReference drSystem)
        {
            if (!SystemCanProvideEnhancedModelData(drSystem))
            {
                return;
            }

            DataReference model = null;
            try
            {
                model = ProjectSchematicQuery.GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, drSystem, "Model");
            }
            catch (Exception)
            {
                return;
            }
            DataContainerReference container = ProjectSchematicQuery.GetContainerForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, model);

            DataReference masterModel = ProjectSchematicQuery.GetMasterComponentForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container);
            ReadOnlyCollection<DataReference> componentsOfContainer = ProjectSchematicQuery.GetComponentsForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container, true);
            List<DataReference> sharingChildren = GetSharingChildren(masterModel, componentsOfContainer);
            // Children are checked last to first. The outcome is the same whichever child matches,
            // since the system deleted is always drSystem.
            sharingChildren.Reverse();

            bool isConnectionFound = false;
            foreach (DataReference dref in sharingChildren)
            {
                DataReference system = ProjectSchematicQuery.GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, dref);
                try
                {
                    DataReference sectionDataComponent = ProjectSchematicQuery.GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, system, "SimulationEnhancedModelCellTemplate");
                    if (sectionDataComponent != null)
                    {
                        ProjectSchematicCommand.DeleteSystemCommand.InvokeAndWait(CurrentContext.AsCommandContext,
                            drSystem);
                        isConnectionFound = true;
                        break;
                    }
                }
                catch (Exception)
                {
                }
            }
            if (isConnectionFound)
            {
                string message = Message.Format("One of the upstream systems already contains enhanced model data. New enhaned model data provider system cannot be created");
                // The exception carries a user-readable message and no call stack.
                throw (new UserReadableFailureException(message)
                .SetIncludeCallStack(false));
            }
        }

        /// <summary>
        /// Builds the share tree for a set of components, rooted at the ones with no
        /// DataSharedFrom.
        /// </summary>
        private static Dictionary<DataReference, List<DataReference>> SortSharedComponents(IEnumerable<DataReference> components)
        {
            return SortSharedComponents(null, components);
        }

        /// <summary>
        /// Maps each component that has sharing children to the list of those children, found among
        /// the components through DataSharedFrom; roots, as children of a null parent, are not
        /// added as keys. Each call copies the list, so removals in a nested call don't touch the
        /// caller's list. For example, with root A, B and D sharing from A, and C sharing from B,
        /// the result is {A:[B,D], B:[C]}. Components whose source lies outside the set are never
        /// reached.
        /// </summary>
        private static Dictionary<DataReference, List<DataReference>> SortSharedComponents(DataReference parent, IEnumerable<DataReference> components)
        {
            Dictionary<DataReference, List<DataReference>> sortedComponents = new Dictionary<DataReference, List<DataReference>>();
            List<DataReference> remainingComponents = new List<DataReference>(components);
            List<DataReference> topLevelConnections = GetSharingChildren(parent, remainingComponents);
            if (parent != null && topLevelConnections.Count > 0)
            {
                sortedComponents.Add(parent, topLevelConnections);
            }
            foreach (DataReference dref in topLevelConnections)
            {
                remainingComponents.Remove(dref);
            }

            foreach (DataReference dref in topLevelConnections)
            {
                // Each root's subtree is built from what remains after all roots were removed, and
                // its entries are merged into the result.
                var subgraph = SortSharedComponents(dref, remainingComponents);
                foreach (var entry in subgraph)
                {
                    foreach (var v in entry.Value)
                    {
                        // Removing placed children from the caller's list keeps them out of later
                        // sibling subtrees.
                        remainingComponents.Remove(v);
                    }
                    sortedComponents.Add(entry.Key, entry.Value);
                }
            }

            return sortedComponents;
        }

        /// <summary>
        /// Returns, in input order, the components whose DataSharedFrom equals parent (compared
        /// with ==). A null parent selects the components that share from nothing.
        /// </summary>
        private static List<DataReference> GetSharingChildren(DataReference parent, IEnumerable<DataReference> components)
        {
            List<DataReference> childrenReferences = new List<DataReference>();
            foreach (DataReference dref in components)
            {
                DataReference sharedFrom = StaticHelpers.DataModelHelper.GetProperty<DataReference>(CurrentContext.AsQueryContext, dref, "DataSharedFrom");
                if (parent == sharedFrom)
                {
                    childrenReferences.Add(dref);
                }
            }
            return childrenReferences;
        }

        /// <summary>
        /// Determines whether the specified system can provide access to enhanced model data.
        /// </summary>
        /// <param name="drSystem">A reference which points to the system in the datamodel that is to be checked for enhanced model data providers.</param>
        /// <returns>True, if the passed in system can provide enhanced model data, False otherwise.</returns>
        public static bool SystemCanProvideEnhancedModelData(DataReference drSystem)
        {
            // True as soon as any component of the system passes
            // ComponentCanProvideEnhancedModelData.
            var components = StaticHelpers.DataModelHelper.GetProperty<List<DataReference>>(CurrentContext.AsQueryContext, drSystem, "Components");
            return components.Any(ComponentCanProvideEnhancedModelData);
        }

        /// <summary>
        /// Determines whether the specified component can provide access to enhanced model data.
        /// </summary>
        /// <param name="drComponent">A reference which points to the component in the datamodel that is to be checked for enhanced model data providing capability.</param>
        /// <returns>True, if the passed in component can provide enhanced model data, False otherwise.</returns>
        public static bool ComponentCanProvideEnhancedModelData(DataReference drComponent)
        {
            return ComponentCanProvideDataOfType(drComponent, "EnhancedModelData");
        }

        /// <summary>
        /// Determines whether the specified component can provide access to the specified type of data.
        /// </summary>
        /// <param name="drComponent">A reference which points to the component in the datamodel that is to be checked for enhanced model data providing capability.</param>
        /// <param name="type">Type of which the check should be performed.</param>
        /// <returns>True, if the passed in component can provide enhanced model data, False otherwise.</returns>
        public static bool ComponentCanProvideDataOfType(DataReference drComponent, string type)
        {
            /*
             * A component can give out multiple outputs. In order for a component
             * to give enhanced model data it has to be from a certain schema. When writing component
             * XMLs we would not know the supported output types so they have to be computed.
             */
            Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> properties = Standard.GetEntityPropertiesQuery.InvokeAndWait(CurrentContext.AsQueryContext, drComponent);
            // After the component's Template is read, properties is replaced by the template's
            // properties, so both checks below look at the template, not the component. The first
            // looks for the type in the template's OutputTypes lists, the second in the
            // ExposedTypes of each AvailableTransferComponents entry; an exact string match
            // decides.
            DataReference templateEntity = (DataReference)properties["Template"];
            properties = Standard.GetEntityPropertiesQuery.InvokeAndWait(CurrentContext.AsQueryContext, templateEntity);
            Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> outputTypes = properties["OutputTypes"] as Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object>;
            if (outputTypes != null)
            {
                // The expected shape is an OutputTypes value that holds a nested OutputTypes entry
                // with a sequence of string lists, which ComponentOutputTypeCollection flattens
                // through All(). Any other shape skips to the second check.
                IEnumerable<IList<string>> outputTypeDictionaries = outputTypes["OutputTypes"] as IEnumerable<IList<string>>;
                if (outputTypeDictionaries != null)
                {
                    ComponentOutputTypeCollection outputTypesCollection = new ComponentOutputTypeCollection(outputTypeDictionaries);
                    List<string> outputs = outputTypesCollection.All();
                    if (outputs.Count > 0)
                    {
                        if (outputs.Any(outputType => outputType == type))
                        {
                            return true;
                        }
                    }
                }
            }

            object availableTransferComponents;
            if (properties.TryGetValue("AvailableTransferComponents", out availableTransferComponents))
            {
                if (availableTransferComponents != null)
                {
                    // Direct cast: the value must be a list of read-only dictionaries, or this
                    // throws.
                    List<Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object>> componentsList = (List<Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object>>)availableTransferComponents;
                    foreach (var component in componentsList)
                    {
                        object exposedTypes;
                        if (component.TryGetValue("ExposedTypes", out exposedTypes))
                        {
                            IEnumerable<string> types = exposedTypes as IEnumerable<string>;
                            if (types != null)
                            {
                                if (types.Contains(type))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Runs after a system is created. A system that can't consume enhanced model data is
        /// replaced by the first consumer system found downstream along its Model container's share
        /// tree; if none is found, or a query throws, nothing happens. In the consumer, every
        /// EnhancedModelData transfer into Setup is deleted. An existing Section Data cell is then
        /// kept, or removed with its whole set if it no longer has a provider upstream. Without
        /// one, cells are created.
        /// </summary>
        private static void CreateEnhancedModelComponentIfNecessary(DataReference drSystem)
        {
            IEnumerable<DataReference> modelComponentsOnPeer = null;
            if (!CanUseEnhancedModelDataInSystem(drSystem))
            {
                /// If we are the topmost provider of model data system with no upstream model data then create the cell
                /// Search for other Model data beginning with this cell copy and continuing downstream
                /// Based on setupCanUseSolidsAndEnhancedDataCheck only enhanced models will be found downstream
                try
                {
                    var peerModelReference = ProjectSchematicQuery.GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, drSystem, "Model");
                    var modelContainer = ProjectSchematicQuery.GetContainerForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, peerModelReference);
                    modelComponentsOnPeer = ProjectSchematicQuery.GetComponentsForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, modelContainer, true);
                    // An exception leaves drSystem as the original non-consumer, which the check
                    // below rejects.
                    drSystem = GetFirstDownstreamSystemWhichCanConsumeEnhancedModel(modelComponentsOnPeer, peerModelReference);
                }
                catch (Exception)
                {
                }
            }

            if (drSystem == null || !CanUseEnhancedModelDataInSystem(drSystem))
            {
                return;
            }

            DataReference setupComponent = ProjectSchematicQuery.GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, drSystem, "Setup");

            /// Now find any existing transfers of Solid model data and delete them. This is required because in case of enhanced
            /// data transfer coming after solid transfer. We will be switching off the solid transfer stright away.

            DataReference srcComponent = null;
            bool transferFound = false;
            // Deletes each EnhancedModelData source connection into Setup. srcComponent ends up as
            // the last one removed, which is the only one that may be reattached later.
            var sources = StaticHelpers.DataModelHelper.GetProperty<ComponentSourceCollection>(CurrentContext.AsQueryContext, setupComponent, "Sources");
            if (sources != null)
            {
                var byDataType = sources.ByDataType();
                if (byDataType.ContainsKey("EnhancedModelData"))
                {
                    // Only the EnhancedModelData group is touched; other source types into Setup
                    // stay connected.
                    var enhData = byDataType["EnhancedModelData"];
                    foreach (var comp in enhData)
                    {
                        ProjectSchematicCommand.DeleteTransferConnectionCommand.InvokeAndWait(CurrentContext.AsCommandContext, comp,
                            setupComponent);
                        transferFound = true;
                        srcComponent = comp;
                    }
                }
            }

            DataReference oldEnhancedModelCell = null;
            try
            {
                // It is Possible that we would be transitioning out of enhanced thermal transfer - in which case 
                // we must delete the enhanced model data which is now not needed
                oldEnhancedModelCell = ProjectSchematicQuery.GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, drSystem, "Section Data");
            }
            catch (Exception)
            {
            }

            // An existing cell ends this method in both cases, so the transfers removed above are
            // not restored on this path.
            if (oldEnhancedModelCell != null)
            {
                if (!IsEnhancedModelComponentValid(oldEnhancedModelCell))
                {
                    DataContainerReference container = ProjectSchematicQuery.GetContainerForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, oldEnhancedModelCell);
                    var allOldComponents = ProjectSchematicQuery.GetComponentsForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container, true);
                    DeleteEnhancedModelComponentsIfNecessary(allOldComponents);
                }
                return;
            }

            /// if we are the downstream provide with no upstream model data then create the cell, otherwise if we are the consumer/provider then we Don't 
            DataReference modelReference = null;
            IEnumerable<DataReference> modelComponents = null;
            try
            {
                modelReference = ProjectSchematicQuery.GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, drSystem, "Model");
                DataContainerReference container = ProjectSchematicQuery.GetContainerForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, modelReference);
                modelComponents = ProjectSchematicQuery.GetComponentsForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container, true);
            }
            catch (Exception)
            {
                return;
            }
           
            DataReference enhancedModelComponent = CreateEnhancedModelComponentsIfNecessary(modelComponents);
            // Reattaches only when a transfer was removed above and a cell was created or found.
            // For example, a Setup that was fed by P gets a new Section Data cell with no sources,
            // and that cell receives P as its source.
            if (transferFound && enhancedModelComponent != null && srcComponent != null)
            {
                DataContainerReference container = ProjectSchematicQuery.GetContainerForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, enhancedModelComponent);
                SourceContainerDictionary sources1 = ProjectSchematicQuery.GetSourcesForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container);
                if (sources1 != null)
                {
                    foreach (KeyValuePair<string, List<DataContainerReference>> sourceGroup in sources1)
                    {
                        if (sourceGroup.Key == "EnhancedModelData")
                        {
                            if (sourceGroup.Value != null && sourceGroup.Value.Count > 0)
                            {
                                // An existing EnhancedModelData source on the cell's container
                                // means it is already fed, so no reattachment happens.
                                transferFound = false;
                                break;
                            }
                        }
                    }
                }
                if (transferFound)
                {
                    AddSourceToComponent(srcComponent, enhancedModelComponent);
                }
            }
        }

        private static DataReference GetFirstDownstreamSystemWhichCanConsumeEnhancedModel(IEnumerable<DataReference> modelComponents, DataReference modelComponent)
        {
            var sortedComponents = SortSharedComponents(modelComponents);
            return GetFirstDownstreamSystemWhichCanConsumeEnhancedModel(sortedComponents, modelComponent);
        }

        /// <summary>
        /// Depth-first: returns modelComponent's own system if it consumes enhanced data, otherwise
        /// the first consumer found among its children in list order, or null.
        /// </summary>
        private static DataReference GetFirstDownstreamSystemWhichCanConsumeEnhancedModel(Dictionary<DataReference, List<DataReference>> sortedModelComponents, DataReference modelComponent)
        {
            DataReference system = ProjectSchematicQuery.GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, modelComponent);
            if (CanUseEnhancedModelDataInSystem(system))
            {
                return system;
            }

            List<DataReference> items = null;
            if (sortedModelComponents.TryGetValue(modelComponent, out items))
            {
                if (items != null)
                {
                    foreach (var item in items)
                    {
                        system = GetFirstDownstreamSystemWhichCanConsumeEnhancedModel(sortedModelComponents, item);
                        if (system != null)
                        {
                            return system;
                        }
                    }
                }
            }


            return null;
        }

        /// <summary>
        /// Adds masterProvider as a source of the enhanced component. A CommandFailedException
        /// wrapping an InvalidOperationException becomes an error message when the provider's Model
        /// shares, directly or indirectly, from the target's Model. In that case the transfer is
        /// deleted if possible and the user is told how to reorder the systems. Any other failure
        /// is rethrown with throw, keeping its stack trace.
        /// </summary>
        static void AddSourceToComponent(DataReference masterProvider, DataReference enhancedModelComponent)
        {
            try
            {
                ProjectSchematicCommand.AddSourceToComponentCommand.InvokeAndWait(CurrentContext.AsCommandContext,
                    masterProvider, enhancedModelComponent);
            }
            catch (CommandFailedException cfe)
            {
                if (cfe.InnerException is InvalidOperationException)
                {
                    DataReference toProvider = ProjectSchematicQuery.GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, enhancedModelComponent);
                    DataReference toModel = ProjectSchematicQuery.GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, toProvider, "Model");

                    DataReference fromProvider = ProjectSchematicQuery.GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, masterProvider);
                    DataReference fromModel = ProjectSchematicQuery.GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, fromProvider, "Model");

                    // IsUpstream returns false when fromModel's DataSharedFrom chain reaches
                    // toModel.
                    bool upstream = IsUpstream(fromModel, toModel);
                    if (!upstream)
                    {
                        try
                        {
                            ProjectSchematicCommand.DeleteTransferConnectionCommand.InvokeAndWait(CurrentContext.AsCommandContext, masterProvider, enhancedModelComponent);
                        }
                        catch (Exception)
                        {
                            // silently skip
                            /// This enhanced model might have just been created in the recursion IF(true)..Skip adding the error because
                            /// it won;t even be visible as the configuration cannot be achieved i.e. connection cannot be deleted as
                            /// the enhanced model is not yet created. this can happen in the example cited in when custom sections are in a 
                            /// consecutive chain with a model in the beginning : A -> Model
                            ///                                                   D -> Model
                            ///                                                   C -> Model
                            ///                                                    -> Upstream Model

                        }

                        // Names with coordinates come from the project schematic view. The message
                        // names the provider system first and the target system second.
                        UI.Views.View view = CellUIDisplayHelper.PSView;
                        string toCoordinates = CellUIDisplayHelper.BuildNameWithCoordinate(view, enhancedModelComponent, false);
                        string fromCoordinates = CellUIDisplayHelper.BuildNameWithCoordinate(view, masterProvider, false);
                        string toSystemCoordinates = CellUIDisplayHelper.BuildNameWithCoordinate(view, toProvider, true);
                        string fromSystemCoordinates = CellUIDisplayHelper.BuildNameWithCoordinate(view, fromProvider, true);
                        string message = Message.Format("{0} is to the right of {1}. Move {0} to the left of {1} and then create the connection between {2} and {3}.",
                            fromSystemCoordinates, toSystemCoordinates, toCoordinates, fromCoordinates);
                        ErrorHelper.PublishErrorMessage(message);
                    }
                    else
                    {
                        // Rethrown when the provider is not downstream of the target.
                        throw;
                    }
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// True when any live component template lists, in its RequiredInputTypes groups, an entry
        /// whose Type is exactly "EnhancedMechanicalModel". A system without a Components value
        /// gives false. Dead templates and entries without a Type are skipped.
        /// </summary>
        public static bool CanUseEnhancedModelDataInSystem(DataReference systemReference)
        {
            List<DataReference> components = StaticHelpers.DataModelHelper.GetProperty<List<DataReference>>(CurrentContext.AsQueryContext, systemReference, "Components");
            if (components == null)
            {
                return false;
            }

            foreach (DataReference component in components)
            {
                DataReference templateReference = StaticHelpers.DataModelHelper.GetProperty<DataReference>(CurrentContext.AsQueryContext, component, "Template");
                if (templateReference != null && templateReference.IsAlive)
                {
                    List<List<Dictionary<string, object>>> inputTypes = StaticHelpers.DataModelHelper.GetProperty<List<List<Dictionary<string, object>>>>(CurrentContext.AsQueryContext, templateReference, "RequiredInputTypes");
                    foreach (List<Dictionary<string, object>> inputTypeArray in inputTypes)
                    {
                        foreach (Dictionary<string, object> inputType in inputTypeArray)
                        {
                            object typeString;
                            if (inputType.TryGetValue("Type", out typeString))
                            {
                                if (typeString != null)
                                {
                                    if ((string)typeString == "EnhancedMechanicalModel")
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the duplicate-data cache only when the flag says it was filled, clearing the flag
        /// first.
        /// </summary>
        private static void ResetCachedDuplicateData()
        {
            if (Simulation.Core.Addin.StaticHelper._bCachedDataDuringDuplicate)
            {
                Simulation.Core.Addin.StaticHelper._bCachedDataDuringDuplicate = false;
                Simulation.Core.Addin.StaticHelper._cachedDuplicateData.Reset();
            }
        }

        /// <summary>
        /// Only during a CopySystem event, removes the VOLATILE:NumUpstreamSteadyStateThermal and
        /// VOLATILE:NumUpstreamTransientThermal attributes from the copy, writing the dictionary
        /// back after each removal. The context cast sits inside the try, so a context of another
        /// type is traced like any other failure.
        /// </summary>
        private static void RemoveAddedAttribute(FrameworkEventArgs e, DataReference drSystem)
        {
            try
            {
                if (((Melmedex.Core.Commands.IProtectedContext)e.Context).EventManager.Name.Equals("CopySystem"))
                {
                    var attributes = StaticHelpers.DataModelHelper.GetProperty<Dictionary<string, string>>(e.Context, drSystem, "Attributes");
                    string keyName = string.Format("{0}NumUpstreamSteadyStateThermal", "VOLATILE:");

                    if (attributes.ContainsKey(keyName))
                    {
                        attributes.Remove(keyName);
                        StaticHelpers.DataModelHelper.SetProperty<System.Collections.Generic.Dictionary<string, string>>(e.Context, drSystem, "Attributes", attributes);
                    }

                    keyName = string.Format("{0}NumUpstreamTransientThermal", "VOLATILE:");

                    if (attributes.ContainsKey(keyName))
                    {
                        attributes.Remove(keyName);
                        StaticHelpers.DataModelHelper.SetProperty<System.Collections.Generic.Dictionary<string, string>>(e.Context, drSystem, "Attributes", attributes);
                    }
                }
            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
        }

        /// <summary>
        /// Asks the event handlers of the system's MechanicalModel simulation connection to process
        /// their cached cell state events. Missing references skip this step, and failures are only
        /// traced.
        /// </summary>
        private static void ProcessCachedCellStateEvents(FrameworkEventArgs e, DataReference drSystem)
        {
            try
            {
                if (drSystem != null)
                {
                    DataReference simConnectionReference = ProjectHierarchyHelpers.GetSimulationDataReference("MechanicalModel", e.Context, drSystem);
                    if (simConnectionReference != null)
                    {
                        SimulationEventHandlers eventHandler = Addin.GetSimulationEventHandlers(simConnectionReference.Container);
                        if (eventHandler != null)
                        {
                            eventHandler.ProcessCachedCellStateEvents();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
        }

        /// <summary>
        /// Consumes the parameter list left on the export result. The outer finally nulls the field
        /// even when creation failed and was traced, so the list is used by this one system only.
        /// </summary>
        private static void CreateParameters(FrameworkEventArgs e, DataReference drSystem)
        {
            try
            {
                try
                {
                    if (Addin.StaticHelper._exportDBResult != null)
                    {
                        List<CreateParameterArgs> listParamArgs = Addin.StaticHelper._exportDBResult.ListCreateParameterArgs;

                        CreateParameters(e, drSystem, listParamArgs);
                    }
                }
                catch (Exception ex)
                {
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
                }
            }
            finally
            {
                // Cleared in finally, so a failure cannot leave the list behind for the next
                // created system.
                Addin.StaticHelper._exportDBResult = null;
            }
        }

        /// <summary>
        /// Does the same for the replace list. When both lists are set, both are applied in turn.
        /// </summary>
        private static void CreateParametersForReplace(FrameworkEventArgs e, DataReference drSystem)
        {
            try
            {
                try
                {
                    if (Addin.StaticHelper._listCreateParamArgs != null)
                    {
                        List<CreateParameterArgs> listParamArgs = Addin.StaticHelper._listCreateParamArgs;
                        CreateParameters(e, drSystem, listParamArgs);
                    }
                }
                catch (Exception ex)
                {
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
                }
            }
            finally
            {
                Addin.StaticHelper._listCreateParamArgs = null;
            }
        }

        /// <summary>
        /// Each entry is created against the system's SimulationConnection. An empty list, or a
        /// system without a connection, creates nothing, and since the callers clear the lists,
        /// those entries are dropped.
        /// </summary>
        private static void CreateParameters(FrameworkEventArgs e, DataReference drSystem, List<CreateParameterArgs> listCreateParamArgs)
        {
            if (listCreateParamArgs.Count > 0)
            {
                DataReference simulationSolutionReference = ProjectHierarchyHelpers.GetSimulationDataReference("SimulationConnection", e.Context, drSystem);

                if (simulationSolutionReference != null)
                {
                    foreach (CreateParameterArgs createParamArgs in listCreateParamArgs)
                    {                       
                        ParameterHelper.DoCreateParameter(e.Context, simulationSolutionReference, createParamArgs);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the environment id from the setup definition and the simulation connection from
        /// the model container; with several setups or models, the last one scanned wins. After a
        /// replace, the flag is cleared and licensing is verified whenever the UI is running, even
        /// if no environment id was found (-1). Otherwise the check runs only when the model
        /// container has components, the UI is running and an id was found.
        /// </summary>
        private static void VerifyLicensingState(FrameworkEventArgs e, DataReference drSystem)
        {
            try
            {
                IFullContext context = e.Context;
                List<DataReference> components = StaticHelpers.DataModelHelper.GetProperty<List<DataReference>>(context, drSystem, "Components");
                if (components == null)
                {
                    return;
                }
                bool appIsRunningUI = false;
                int environmentId = -1;
                SimulationConnection sc = null;
                DataContainerReference targetModelContainer = null;
                DataSourceHelper helper = new DataSourceHelper(context);
                foreach (DataReference item in components)
                {
                    DataContainerReference container = StaticHelpers.DataModelHelper.GetProperty<DataContainerReference>(context, item, "DataContainer");
                    string containerType = context.Project.GetContainerType(container);
                    if (containerType == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                    {
                        DataContainerReference setupContainer = container;
                        DataReference definition = helper.GetEntity(setupContainer, helper.GetSimulationSetupEntityType(setupContainer));
                        if (definition != null)
                        {
                            environmentId = StaticHelpers.DataModelHelper.GetProperty<int>(context, definition, "EnvironmentId");
                        }
                    }
                    else if (containerType == "Melmedex.Simulation.Core.Addin:SimulationModel")
                    {
                        targetModelContainer = container;
                        DataReference mechSim = helper.GetEntity(targetModelContainer, "SimulationConnection");
                        if (mechSim != null)
                        {
                            sc = Addin.GetSimulationConnectionObject(context, mechSim);
                            if (sc != null && sc.IsRunningUI())
                            {
                                appIsRunningUI = true;
                            }
                        }
                    }
                }
                if (Addin.HasReplaceWithOccurred())
                {
                    // The replace flag is cleared before any licensing call, so a failure in that
                    // call still leaves it cleared.
                    Addin.SetReplaceWithOccurred(false);
                    if (appIsRunningUI)
                    {
                        sc.MechanicalApplicationApi.VerifyLicensingState(environmentId);
                    }
                }
                else
                {
                    if (targetModelContainer != null)
                    {
                        bool includeSubComponents = true;
                        // Components are counted with sub-components included; an empty container
                        // skips the check.
                        ReadOnlyCollection<DataReference> modelComps = ProjectSchematicQuery.GetComponentsForContainerQuery.InvokeAndWait(context, targetModelContainer, includeSubComponents);
                        if (modelComps.Count > 0)
                        {
                            if (appIsRunningUI && environmentId != -1)
                            {
                                sc.MechanicalApplicationApi.VerifyLicensingState(environmentId);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
        }

        /// <summary>
        /// True when the model container has any SolidSectionData or EnhancedModelData source.
        /// </summary>
        private static bool ModelHasUpstreamSectionDataProvider(DataContainerReference modelContainer)
        {
            return ModelSourceHelper.GetSourcesOfTypes(modelContainer, new string[] { "SolidSectionData", "EnhancedModelData" }).Count > 0;
        }
        #endregion
    }
}
