/*
 * Reacts to project-wide entity and system events for meshing systems. The constructor subscribes
 * two handlers to the shared FrameworkEvents instance. The modification handler picks one branch
 * from the modified entity's type and then from the changed property names, and each branch
 * updates data-source ids, sets modified flags, pushes preferences or posts info messages. The
 * system-creation handler runs a fixed sequence of independent steps, each catching its own
 * exceptions. Pending parameter lists are passed in through static fields on Addin.StaticHelper,
 * and each step that reads one clears it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Addins.Infrastructure.Events;
using System.Collections.ObjectModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic;
using Melmedex.Meshing.Core.DataModel.Parameters;
using Melviren.Meshing.RemoteItf;

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// Keeps no fields; the subscribed delegates reference this instance, so it stays reachable
    /// while the events object holds them, and this class never unsubscribes.
    /// </summary>
    internal class EntityEventHandler
    {
        /// <summary>
        /// Subscription happens on construction, so creating a second instance registers the
        /// handlers again and every event would then be handled twice.
        /// </summary>
        public EntityEventHandler()
        {
            FrameworkEvents events = FrameworkEvents.Instance;
            events.EntityModified += new EventHandler<FrameworkEventArgs>(frameworkEvents_EntityModified);
            events.SystemFullyCreated += new EventHandler<FrameworkEventArgs>(frameworkEvents_SystemFullyCreated);
        }

        /// <summary>
        /// Only the first branch whose type test matches runs: "System" exactly, any type
        /// containing "ParameterAdapter", then three exact type names. A null reference or any
        /// other type makes the handler do nothing.
        /// </summary>
        void frameworkEvents_EntityModified(object sender, FrameworkEventArgs e)
        {
            DataReference dref = e.EventInformation.GetData("Entity") as DataReference;
            if (dref != null && dref.Type.Equals("System"))
            {
                // Expects the event to carry a "Properties" collection; a null one would make the
                // LINQ Contains call below throw.
                IEnumerable<string> changedProperties = (IEnumerable<string>)e.EventInformation.GetData("Properties");
                // A Components change takes precedence, so DisplayText is not examined in the same
                // event.
                if (changedProperties.Contains("Components"))
                {
                    HandleCellsPropertyChange(e, dref);
                }
                else
                {
                    // DisplayText is a local property on System that gets modified when export occurs . At this point use this property to update any level 2
                    // Named selections that got their scope based on a level 0/1 entity from the mesh assembly
                    if (changedProperties.Contains("DisplayText"))
                    {
                        // Finds the SimulationModel container belonging to this system; when there
                        // is none, the rename is ignored.
                        var containerRef = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Meshing.Core.Addin:SimulationModel", e.Context, dref);
                        if(containerRef != null)
                        {
                            // This one-item list names the renamed system's container as the
                            // source whose ids each downstream consumer refreshes.
                            List<DataContainerReference> references = new List<DataContainerReference> { containerRef };
                            // Only consumers of type MeshingGeneratedMeshOutputProvider are
                            // updated; a null result skips the loop but still updates the caption.
                            var children = ProjectHierarchyHelpers.GetDownstreamConsumersOfType(e.Context, containerRef, "MeshingGeneratedMeshOutputProvider");
                            if (children != null)
                            {
                                foreach (DataContainerReference child in children)
                                {
                                    ModelSourceHelper.UpdateModelAssemblyDataSourcesIds(e.Context, child, references);
                                }
                            }

                            // For when a system is renamed directly in CAD, while hooked up to a meshing system, Display Text needs to be updated
                            CellUIDisplayHelper.UpdateSystemCaption(e.Context, containerRef);
                        }
                    }
                }
            }
            else if (dref != null && dref.Type.Contains("ParameterAdapter"))
            {
                // Acts only when the parameter's Value changed with a usage other than Input, as
                // decided by ParameterValueChanged.
                if (ParameterValueChanged(e, dref))
                {
                    // Only simulation-parameter-input adapters are flagged; the adapter is always
                    // marked, and its model object is marked as well when the adapter lives in a
                    // SimulationModel container.
                    if (dref != null && DataModelHelper.GetProperty<ParameterAccess>(e.Context, dref, "Access") == ParameterAccess.eSimulationParameterInput)
                    {
                        DataModelHelper.SetProperty<bool>(e.Context, dref, "IsParameterValueModified", true);
                        DataReference drModel = null;
                        string containerType = e.Context.Project.GetContainerType(dref.Container);
                        if (containerType == "Melmedex.Meshing.Core.Addin:SimulationModel")
                        {
                            drModel = ProjectHierarchyHelpers.GetModelObjectDataReference(e.Context, dref.Container);
                        }
                        if (drModel != null)
                        {
                            DataModelHelper.SetProperty<bool>(e.Context, drModel, "ParameterValueModified", true);
                        }
                    }
                }
            }
            else if (dref != null && dref.Type.Equals("GeneralMeshAssemblyProperties"))
            {
                // The entity and its container must both still be alive before any property is
                // read from them.
                if (dref.IsAlive && dref.Container != null && dref.Container.IsAlive)
                {
                    // Here the collection is cast to ReadOnlyCollection, so a "Properties" value
                    // of another type would throw InvalidCastException.
                    var changedProperties = (ReadOnlyCollection<string>)e.EventInformation.GetData("Properties");
                    if (changedProperties.Contains("ObjectRenaming"))
                    {
                        // Reads the value after the change, which decides whether tags must be
                        // initialised and whether a scoping warning applies.
                        var newObjectRenaming = dref.GetProperty<GeneralMeshAssemblyProperties.ObjectRenamingTypeInMeshing>(e.Context, "ObjectRenaming");
                        // With renaming enabled, ids downstream are refreshed at once; with it
                        // disabled, only messages are posted and the change waits for the next
                        // reassembly.
                        if (dref.GetProperty<Boolean>(e.Context, "ObjectRenamingEnabled"))
                        {
                            // When object renaming expression property is changed OR Object Renaming option is changed to basedOnSpecificCADData,
                            // need to update ID of cell(s) on downstream model assembly system
                            if (newObjectRenaming == GeneralMeshAssemblyProperties.ObjectRenamingTypeInMeshing.BasedOnUserInput)
                            {
                                // Tags are initialised before the id refresh below, so that
                                // refresh can already use them.
                                ModelSourceHelper.InitializeUserSpecifiedTagsIfNeeded(e.Context, dref.Container, null);
                            }

                            ModelSourceHelper.UpdateModelAssemblyDataSourcesIds(e.Context, dref.Container);
                        }
                        else
                        {
                            ErrorHelper.PublishInfoMessage(Message.Format("Object Renaming will be available on {0} once it is reassembled.", dref.Container.Name));
                            // A warning about lost scoping is posted only for non-native renaming
                            // and only when at least one downstream consumer exists.
                            if (newObjectRenaming != GeneralMeshAssemblyProperties.ObjectRenamingTypeInMeshing.BasedOnNativeCAD)
                            {
                                var children = ProjectHierarchyHelpers.GetDownstreamConsumersOfType(e.Context, dref.Container, "MeshingGeneratedMeshOutputProvider");
                                if (children != null && children.Count > 0)
                                {
                                    ErrorHelper.PublishInfoMessage(Message.Format("As a result of Object Renaming, any objects in downstream systems scoped to named selections will lose scoping.", dref.Container.Name));
                                }
                            }
                        }
                    }
                    // Checked separately from ObjectRenaming, so a single event can post both
                    // messages.
                    if (changedProperties.Contains("GroupObjectsBySource"))
                    {
                        ErrorHelper.PublishInfoMessage(Message.Format("Objects will be Grouped by Source / Ungrouped based on Objects By Source option on next refresh."));
                    }
                }
            }
            else if (dref != null && dref.Type.Equals("MeshingImportOptions"))
            {
                if (dref.IsAlive && dref.Container != null && dref.Container.IsAlive)
                {
                    string containerType = e.Context.Project.GetContainerType(dref.Container);
                    if (containerType == "Melmedex.Meshing.Core.Addin:SimulationModel")
                    {
                        ReadOnlyCollection<string> changedProperties = (ReadOnlyCollection<string>)e.EventInformation.GetData("Properties");
                        // UserSpecifiedTag and LastAssemblyVersion are treated as bookkeeping
                        // changes that do not by themselves mark the cell as modified.
                        bool userSpecifiedTagChanged = changedProperties.Contains("UserSpecifiedTag");
                        bool lastAssemblyVersionChanged = changedProperties.Contains("LastAssemblyVersion");

                        if (userSpecifiedTagChanged)
                        {
                            // The Source entity's container is the one whose ids are refreshed;
                            // with no Source, the refresh is skipped.
                            DataReference sourceDataReference = dref.GetProperty<DataReference>(e.Context, "Source");
                            if (sourceDataReference != null)
                            {
                                List<DataContainerReference> sourceContainers = new List<DataContainerReference> { sourceDataReference.Container };
                                ModelSourceHelper.UpdateModelAssemblyDataSourcesIds(e.Context, dref.Container, sourceContainers);
                            }
                        }

                        // Counts the bookkeeping properties present. For example, changes
                        // {UserSpecifiedTag, LastAssemblyVersion} give 2 > 2, which is false, so
                        // nothing is reset; changes {UserSpecifiedTag, one other} give 2 > 1,
                        // which is true.
                        int numberOfExpectedSpecialChangesForMeshingImportOptions = 0;
                        if (userSpecifiedTagChanged)
                        {
                            numberOfExpectedSpecialChangesForMeshingImportOptions += 1;
                        }
                        if (lastAssemblyVersionChanged)
                        {
                            numberOfExpectedSpecialChangesForMeshingImportOptions += 1;
                        }

                        bool foundRealPropertyChanges = changedProperties.Count > numberOfExpectedSpecialChangesForMeshingImportOptions;
                        if (foundRealPropertyChanges)
                        {
                            bool shouldSetReset = false;
                            // Fully qualified because System.Collections.ObjectModel, also
                            // imported, declares a ReadOnlyDictionary type as well.
                            Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> replacedValues = (Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object>)e.EventInformation.GetData("ReplacedValues");
                            foreach (var kvp in replacedValues)
                            {
                                object oldValue = dref.GetProperty<object>(e.Context, kvp.Key);
                                object newValue = kvp.Value;

                                // A null new value never counts as a change. Every entry whose new
                                // value differs from the value currently read from the entity is
                                // acted on.
                                if (newValue != null && !(newValue.Equals(oldValue)))
                                {
                                    // Unboxes the value read from the entity as int, so a non-int
                                    // value would throw. For example, a read value of 2 forces
                                    // automatic renumbering and posts the message, while 0 leaves
                                    // it alone.
                                    if (kvp.Key == "NumberOfCopies")
                                    {
                                        int copy = (int)oldValue;
                                        if (copy > 0)
                                        {
                                            dref.SetProperty(e.Context, "RenumberMeshElementsAutomatically", true);
                                            ErrorHelper.PublishInfoMessage(Message.Format("Mesh nodes and elements must be renumbered automatically when the number of copies is more than one. The property will be changed."));
                                        }
                                    }

                                    // Any differing entry, NumberOfCopies included, is enough to
                                    // mark the cell.
                                    shouldSetReset = true;
                                }
                            }

                            if (shouldSetReset)
                            {
                                // The cell is flagged once, however many entries differed; a
                                // container without a cell is skipped.
                                DataReference drCell = ProjectHierarchyHelpers.GetCellReference(e.Context, dref.Container);
                                if (drCell != null)
                                {
                                    drCell.SetProperty(e.Context, "IsModifiedDueToModelAssemblyPropertyChange", true);
                                }
                            }

                        }
                    }
                }
            }
            else if (dref != null && dref.Type.Equals("MeshProperties"))
            {
                if (dref.IsAlive && dref.Container != null && dref.Container.IsAlive)
                {
                    string containerType = e.Context.Project.GetContainerType(dref.Container);
                    if (containerType == "Melmedex.Meshing.Core.Addin:SimulationModel")
                    {
                        ReadOnlyCollection<string> changedProperties = (ReadOnlyCollection<string>)e.EventInformation.GetData("Properties");
                        // Matches the property name exactly, including its lower-case first
                        // letter.
                        if (changedProperties.Contains("saveMeshFileInSeparateFile"))
                        {
                            // Uses the first SimulationConnection in the container; when none is
                            // found, nothing is pushed.
                            DataReference drSimCon = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(e.Context, dref.Container, "SimulationConnection"));
                            if (drSimCon != null)
                            {                               
                                var simCon = Addin.GetSimulationConnectionObject(e.Context, drSimCon);
                                // Preferences are sent only to a running connection; a stopped one
                                // is left as it is.
                                if (simCon.IsRunning())
                                {
                                    Dictionary<string, object> preferences = Addin.PreferenceHandler.GetWB1Preferences(e.Context);
                                    PreferenceHelper.UpdatePreferences(e.Context, drSimCon, preferences);
                                }
                            }
                        }

                    }
                }
            }

        }
        private static void HandleCellsPropertyChange(FrameworkEventArgs e, DataReference dref)
        {
        }
        /// <summary>
        /// Returns true only when the dictionary exists, has a "Value" key and that usage is not
        /// Input. For example, {"Value": Output} gives true, {"Value": Input} gives false, and a
        /// missing key or missing dictionary gives false.
        /// </summary>
        private bool ParameterValueChanged(FrameworkEventArgs e, DataReference dref)
        {
            var changedUsages = (Melmedex.Utilities.Collections.ReadOnlyDictionary<string, SpecUsage>)e.EventInformation.GetData("PropertyChangeUsages");
            return (changedUsages != null && changedUsages.ContainsKey("Value") && (changedUsages["Value"] != SpecUsage.Input));
        }
        /// <summary>
        /// The steps run in this order whatever happens, because each helper catches its own
        /// exceptions. drSystem can be null, and only ProcessCachedCellStateEvents checks for that
        /// before using it.
        /// </summary>
        private void frameworkEvents_SystemFullyCreated(object sender, FrameworkEventArgs e)
        {
            //When an archived system gets unarchived, this event gets called, so we have to gracefully handle that scenario            
            DataReference drSystem = (DataReference)e.EventInformation.GetData("System");

            ChangePhysicsTypeForImportedMeshSystem(e, drSystem);
            ProcessCachedCellStateEvents(e, drSystem);
            CreateParameters(e, drSystem);
            CreateParametersForReplace(e, drSystem);
            RemoveAddedAttribute(e, drSystem);
            VerifyLicensingState(e, drSystem);
        }

        /// <summary>
        /// Runs only for a CopySystem event. It strips the two thermal upstream-count attributes
        /// from the copy and writes the dictionary back after each removal.
        /// </summary>
        static void RemoveAddedAttribute(FrameworkEventArgs e, DataReference drSystem)
        {
            try
            {
                if (e.Context.EventManager.Name.Equals("CopySystem"))
                {
                    // A missing Attributes property would throw inside the try and only be traced.
                    var attributes = DataModelHelper.GetProperty<Dictionary<string, string>>(e.Context, drSystem, "Attributes");
                    if (attributes.ContainsKey("NumUpstreamSteadyStateThermal"))
                    {
                        attributes.Remove("NumUpstreamSteadyStateThermal");
                        DataModelHelper.SetProperty<Dictionary<string, string>>(e.Context, drSystem, "Attributes", attributes);
                    }

                    if (attributes.ContainsKey("NumUpstreamTransientThermal"))
                    {
                        attributes.Remove("NumUpstreamTransientThermal");
                        DataModelHelper.SetProperty<Dictionary<string, string>>(e.Context, drSystem, "Attributes", attributes);
                    }
                }
            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
        }

        private static void ProcessCachedCellStateEvents(FrameworkEventArgs e, DataReference drSystem)
		{
			try
			{
				if (drSystem != null)
				{
					// Looks up the MechanicalModel simulation reference for this system and lets
					// its event handlers replay the cell-state events they cached, now that the
					// system exists.
					var dr = ProjectHierarchyHelpers.GetSimulationDataReference("MechanicalModel", e.Context, drSystem);
					if (dr != null)
					{
						var eventHandlers = Addin.GetSimulationEventHandlers(dr.Container);
						if (eventHandlers != null)
						{
							eventHandlers.ProcessCachedCellStateEvents();
						}
					}
				}
			}
			catch (Exception ex)
			{
				AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
			}
		}

        private static void CreateParameters(FrameworkEventArgs e, DataReference drSystem)
        {
            try
            {
                // The export result is a static hand-off from elsewhere in the add-in. The finally
                // clears it even when creation fails, so the same parameters are never created for
                // a later system.
                if (Addin.StaticHelper._exportDBResult != null)
                {
                    var listCreateParameterArgs = Addin.StaticHelper._exportDBResult.ListCreateParameterArgs;
                    CreateParameters(e, drSystem, listCreateParameterArgs);
                }
            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
            finally
            {
                Addin.StaticHelper._exportDBResult = null;
            }
        }

        private static void CreateParametersForReplace(FrameworkEventArgs e, DataReference drSystem)
        {
            try
            {
                // Same hand-off rule as above, for the parameter list gathered during a replace.
                if (Addin.StaticHelper._listCreateParamArgs != null)
                {
                    var listCreateParameterArgs = Addin.StaticHelper._listCreateParamArgs;
                    CreateParameters(e, drSystem, listCreateParameterArgs);
                }
            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
            finally
            {
                Addin.StaticHelper._listCreateParamArgs = null;
            }
        }

        /// <summary>
        /// An empty list skips the lookup. Each entry creates one parameter on the system's
        /// SimulationConnection, and when no connection exists the entries are dropped, because the
        /// callers clear the list either way.
        /// </summary>
        static void CreateParameters(FrameworkEventArgs e, DataReference drSystem, List<CreateParameterArgs> listCreateParamArgs)
        {
            if (listCreateParamArgs.Count > 0)
            {
                var mechSimCon = ProjectHierarchyHelpers.GetSimulationDataReference("SimulationConnection", e.Context, drSystem);
                if (mechSimCon != null)
                {
                    foreach (var args in listCreateParamArgs)
                    {
                        ParameterHelper.DoCreateParameter(e.Context, mechSimCon, args);
                    }

                }
            }
        }

        private static void ChangePhysicsTypeForImportedMeshSystem(FrameworkEventArgs e, DataReference drSystem)
        {
            try
            {
                // Any failure here is swallowed without tracing, so later steps still run.
                Addin.ChangePhysicsTypeForImportedMeshSystem(drSystem, e.Context);
            }
            catch (Exception)
            {
            }
        }

        private static void VerifyLicensingState(FrameworkEventArgs e, DataReference drSystem)
        {
            try
            {
                IFullContext iContext = e.Context;


                // A system without a Components list skips the licensing check entirely.
                List<DataReference> listComponents = DataModelHelper.GetProperty<List<DataReference>>(iContext, drSystem, "Components");
                if (listComponents == null)
                {
                    return;
                }

                bool matchedLastWB1Session = false;
                int mapdlSessionId = -1;
                SimulationConnection simCon = null;
                DataContainerReference matchedModelContainer = null;
                DataContainerReference tmpContainer = null;
                DataSourceHelper dataSourceHelper = new DataSourceHelper(iContext);
                // Every SimulationModel component is visited. matchedLastWB1Session stays true
                // once any connection reports a running UI, while simCon and matchedModelContainer
                // keep the values from the last matching component.
                foreach (DataReference drComp in listComponents)
                {
                    tmpContainer = DataModelHelper.GetProperty<DataContainerReference>(iContext, drComp, "DataContainer");
                    if (iContext.Project.GetContainerType(tmpContainer) == "Melmedex.Meshing.Core.Addin:SimulationModel")
                    {
                        matchedModelContainer = tmpContainer;

                        DataReference drSimulationConnection = dataSourceHelper.GetEntity(matchedModelContainer, "SimulationConnection");
                        if (drSimulationConnection != null)
                        {
                            simCon = Addin.GetSimulationConnectionObject(iContext, drSimulationConnection);
                            if (simCon != null && simCon.IsRunningUI())
                            {
                                matchedLastWB1Session = true;
                            }
                        }
                    }
                }

                //check if upstream component is the last WB1 session
                if (Addin.HasReplaceWithOccurred())
                {
                    // The flag is cleared before verifying, so the next system creation takes the
                    // other branch unless a replace happens again.
                    Addin.SetReplaceWithOccurred(false);
                    if (matchedLastWB1Session)
                    {
                        simCon.MeshingApplicationApi.VerifyLicensingState(mapdlSessionId);
                    }
                }
                else
                {
                    //check if upstream component is from a different WB1 session
                    if (matchedModelContainer != null)
                    {
                        bool skipViewCheck = true;
                        // Queries the components of the last matched model container with the view
                        // check skipped; verification is considered only when that query returns
                        // at least one component.
                        var dataReferences = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(iContext, matchedModelContainer, skipViewCheck);
                        if (dataReferences.Count > 0)
                        {
                            if (matchedLastWB1Session && mapdlSessionId != -1)
                            {
                                simCon.MeshingApplicationApi.VerifyLicensingState(mapdlSessionId);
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
    }
}
