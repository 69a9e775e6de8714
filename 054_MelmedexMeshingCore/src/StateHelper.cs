using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Meshing.Core.Commands;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Common.Interop.DSObjectsAuto;
using Melviren.Meshing.RemoteItf;

namespace Melmedex.Meshing.Core
{
    public static class StateHelper
    {
        /// <summary>
        /// This method is called when either a converter or a core Meshing command finishes, and
        /// the model data within the command has been changed.
        /// This method will signal that either the design point has changed or some data has changed.
        /// This method will also mark all data transfer data as out of date.
        /// </summary>
        public static void SetCellModified(IFullContext context, DataReference dr)
        {
            SetCellModified(context, dr, false, false, false, null, null);
        }

        /// <summary>
        /// The method set the cell to be modified after which this method checks whether the modified
        /// state would change become of the downstream containers should reset. This check is done on the basis 
        /// of their 'DataTransfer' status. If the flag onlyIfContainerHasDataTransfer is set this method ensures
        /// that the signal of modified is changed only when downstream container takes data from upstream.
        /// This was done so that if only graphics is modifiedDownstream cells are not reset.
        /// Also, this method accomplished the function of also modifying other cells depending on the type of the incoming container (SimulationModel, MechnaicalModel, MechanicalMesh)
        /// </summary>
        /// <param name="context">Command context</param>
        /// <param name="dr">Container cell that needs to be set modified</param>
        /// <param name="onlyIfContainerHasDataTransfer">Flag to determine if data on the downstream container needs to be dependent on whether the downstream container takes in any data completed by the data transfer feature.</param>
        public static void SetCellModified(IFullContext context, DataReference dr, bool onlyIfContainerHasDataTransfer, bool isContactToolOnlyChange, bool isParameterValueChange, List<uint> objectCLSIDs, List<uint> propertyDISPIDs)
        {
            // A null reference is ignored, with no signal and no error.
            if(dr!=null)
            {
                var containerType = context.Project.GetContainerType(dr.Container);
                // Without the filter flag, every modification is treated as affecting downstream
                // cells.
                bool containerHasTransferData = true;
                if (onlyIfContainerHasDataTransfer)
                {
                    // Electromagnetics transfers data from SimulationModel components to its own cell during GetInputs, so modifying a SimulationModel's outputs 
                    // doesn't always imply an upstream change for Electromagnetics' Mesher component. The appropriate set of outputs to consider for a 
                    // SimulationModel depends on what the consumer is taking as input.
                    containerHasTransferData = containerType == "Melmedex.Meshing.Core.Addin:SimulationModel" 
                        ? ModelNeedsToGenerateNewOutputs(context, dr.Container, objectCLSIDs, propertyDISPIDs)
                        : ContainerHasTransferData(context, dr.Container);
                }

                if (containerHasTransferData)
                {
                    // Always reset, update, or set AttentionRequired when a cell is modified
                    DataModelHelper.SetProperty<bool>(context, dr, "AttentionRequired", false);
                    // A cell still waiting on upstream external data is not refreshed, since the
                    // refresh would show it current before that data is consumed.
                    if (!Addin.UnconsumedUpstreamExternalDataExists(context, dr.Container) && !HasPendingChangeDueToMechanicalBusy(context, dr))
                    {
                        StateSignaling.SignalRefreshed(context, dr.Container);
                    }

                    // Transfer data goes stale on every accepted modification, even when the
                    // modified signal below is skipped for a parameter change.
                    MarkAllTransferDataOutOfDate(context, dr.Container);

                    // Parameter value changes still refresh the cell and mark transfer data stale,
                    // but send no modified signal.
                    if (!isParameterValueChange)
                    {
                        // When the flag is set, the modified signal carries
                        // AutomatedResetStateOnly so the change is not kept as a new design point
                        // and the current one stays current.
                        if(DataModelHelper.GetProperty<bool>(context, dr, "IsModifiedDueToDesignPointZeroOnlyDataChange"))
                        {
                            // Ask workbench to not save this as a design point and leave this one as current design point
                            StateSignaling.SignalModified(context, dr.Container, SpecUsage.AutomatedResetStateOnly);
                        }
                        else
                        {
                            StateSignaling.SignalModified(context, dr.Container);
                        }
                    }
                }
            }
        }

        private static bool ModelNeedsToGenerateNewOutputs(IFullContext context, DataContainerReference container, List<uint> objectClsiDs, List<uint> propertyDispiDs)
        {
            // Without transfer data no consumer can need new outputs, so the change is ignored.
            if (!ContainerHasTransferData(context, container))
            {
                return false;
            }

            Set<string> requiredOutputTypes = DataTransferHelper.GetRequiredOutputTypes(context, container);
            if (requiredOutputTypes == null || requiredOutputTypes.Count == 0)
            {
                return false;
            }

            // An empty or missing CLSID list describes no change, so no output is affected.
            if (objectClsiDs == null || objectClsiDs.Count == 0)
            {
                return false;
            }

            // One output type and one changed object that match are enough; every pair is tried
            // until one does.
            foreach (var outputType in requiredOutputTypes)
            {
                for (int i = 0; i < objectClsiDs.Count; i++)
                {
                    // The DISPID list is read in step with the CLSID list, so entry i of one pairs
                    // with entry i of the other. When no DISPIDs are given, 0 stands in for every
                    // change, which matches only the cases that ignore the property or return true
                    // for a whole class.
                    if (IsOutputModifiedOnChange(outputType, objectClsiDs[i], propertyDispiDs == null || propertyDispiDs.Count == 0 ? 0 : propertyDispiDs[i]))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        // Returns true if the type of output given by meshType would need to update its data given a change represented by the clsid-dispid combo.
        private static bool IsOutputModifiedOnChange(string meshType, uint clsid, uint dispid)
        {
            // Each case lists the class and property changes that one output type depends on.
            // Unknown output types and unlisted pairs return false, so a new output type counts as
            // unaffected until a case is added here.
            switch (meshType)
            {
                case "StandardMesh":
                    switch ((DSCLSID)clsid)
                    {
                        case DSCLSID.DSMESHSIZING_CLSID:
                            switch ((kDispId_BodyGroup)dispid)
                            {
                                case kDispId_BodyGroup.kDispId_BodySelect: // meshing mode
                                case kDispId_BodyGroup.kDispId_BodyUpdateMethod: // update option
                                    return true;
                            }

                            break;

                        case DSCLSID.ST_PROTOTYPE_CLSID:
                            switch ((kDispId_ProtoType)dispid)
                            {
                                case kDispId_ProtoType.kDispId_Update:
                                case kDispId_ProtoType.kDispId_DiscardPR:
                                case kDispId_ProtoType.kDispId_DiscardAllPR:
                                case kDispId_ProtoType.kDispId_DoVersion:
                                case kDispId_ProtoType.kDispId_Reset:
                                    return true;
                            }

                            break;

                        case DSCLSID.DS_CONTACT_CLSID:
                            switch ((kDispId_ContactRegion)dispid)
                            {
                                case kDispId_ContactRegion.kDispId_Update:
                                case kDispId_ContactRegion.kDispId_UserFaceSideAlgorithm:
                                case kDispId_ContactRegion.kDispId_UserContactBehavior:
                                case kDispId_ContactRegion.kDispId_UserFaceSideAlgorithmBothFaces:
                                case kDispId_ContactRegion.kDispId_UserTargetSideAlgorithm:
                                case kDispId_ContactRegion.kDispId_ContactSolverMatrixFormulation:
                                case kDispId_ContactRegion.kDispId_ContactSolverPinballRegion:
                                case kDispId_ContactRegion.kDispId_UserContactOffset:
                                case kDispId_ContactRegion.kDispId_UserAdjustShell:
                                case kDispId_ContactRegion.kDispId_UserMaterialId:
                                case kDispId_ContactRegion.kDispId_SignatureId:
                                case kDispId_ContactRegion.kDispId_UserContactAlgorithm:
                                case kDispId_ContactRegion.kDispId_UserRigidBodyHandling:
                                case kDispId_ContactRegion.kDispId_MemberUserFaceSideAlgorithm:
                                case kDispId_ContactRegion.kDispId_MemberSignatureId:
                                case kDispId_ContactRegion.kDispId_MemberContactSolverMatrixFormulation:
                                case kDispId_ContactRegion.kDispId_MemberContactController:
                                case kDispId_ContactRegion.kDispId_MemberPinballController:
                                case kDispId_ContactRegion.kDispId_MemberUserContactBehavior:
                                case kDispId_ContactRegion.kDispId_MemberUserContactAlgorithm:
                                case kDispId_ContactRegion.kDispId_UserMaterialProperties:
                                    return true;
                            }

                            if (dispid == 1) // Geometry, which is "side" data
                            {
                                return true;
                            }

                            break;

                        case DSCLSID.DS_MATERIAL_CLSID:
                            // Material and multi-body part changes count whatever the property.
                            return true;

                        case DSCLSID.DS_MULTI_BODY_PART_CELL_CLSID:
                            return true;
                    }

                    break;

                // Directly consumes the entire mesh output from any upstream cell.
                case "FluentMesh":
                case "AssemblyFluentMesh":
                case "POLYFLOWMesh":
                case "CGNSMesh":
                case "CMDBMesh":
                    return true;

                case "ANSYSHDF5Model":
                    switch ((DSCLSID)clsid)
                    {
                         case DSCLSID.DSMESHSIZING_CLSID:
                            switch ((kDispId_BodyGroup)dispid)
                            {
                                case kDispId_BodyGroup.kDispId_BodySelect: // meshing mode
                                case kDispId_BodyGroup.kDispId_BodyNumElementsParam: // Target #Elements
                                    return true;
                            }

                            break;

                        case DSCLSID.ST_PROTOTYPE_CLSID:
                            switch ((kDispId_ProtoType)dispid)
                            {
                                case kDispId_ProtoType.kDispId_Update:
                                    return true;
                            }

                            break;

                        case DSCLSID.DSSIM_SIMCONTROLSET_CLSID:
                            switch ((kDispId_Component)dispid)
                            {
                                case kDispId_Component.kDispId_SimDataRevision:
                                    // A SimDataRevision change alone does not affect this output,
                                    // but every other property change on the control set does.
                                    return false; // This seems to be only internal forcing function
                            }

                            // Apart from the revision property above, any control-set change
                            // counts.
                            return true;

                        case DSCLSID.DS_MULTI_BODY_PART_CELL_CLSID:
                            return true;
                    }

                    break;
                // MelmedexMesh is effectively equal to a POLYFLOWMesh or a CGNSMesh - it directly consumes everything in an upstream cell.
                case "MelmedexMesh":
                case "MelmedexMeshAsCDB":
                case "CAERepresentation":
                    return true;
                case "MeshingGeneratedMeshOutputProvider":
                    switch ((DSCLSID)clsid)
                    {
                        case DSCLSID.DSMESHSIZING_CLSID:
                            switch ((kDispId_BodyGroup)dispid)
                            {
                                case kDispId_BodyGroup.kDispId_BodySelect: // meshing mode
                                case kDispId_BodyGroup.kDispId_BodyUpdateMethod: // update option
                                case kDispId_BodyGroup.kDispId_BodyNumElementsParam: // Target #Elements
                                    return true;
                            }

                            break;

                        case DSCLSID.ST_PROTOTYPE_CLSID:
                            switch ((kDispId_ProtoType)dispid)
                            {
                                case kDispId_ProtoType.kDispId_Update:
                                case kDispId_ProtoType.kDispId_DoVersion:
                                    return true;
                            }

                            break;

                        case DSCLSID.DSSIM_SIMCONTROLSET_CLSID:
                            switch ((kDispId_Component)dispid)
                            {
                                case kDispId_Component.kDispId_SimDataRevision:
                                    return false; // This seems to be only internal forcing function
                            }

                            return true;

                        case DSCLSID.DS_MULTI_BODY_PART_CELL_CLSID:
                            return true;

                        case DSCLSID.DS_CONTACT_CLSID:
                            switch ((kDispId_ContactRegion)dispid)
                            {
                                case kDispId_ContactRegion.kDispId_Update:
                                    return true;
                            }

                            break;

                        case DSCLSID.DS_MATERIAL_CLSID:
                            return true;

                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// This method is called when the command is in progress and we ask to Refresh the parts of the project
        /// while the command is in progress. That causes the schematic and the project tree to 'wait' and not reset the cell data.
        /// While this method works specific to Simulation's use case, the idea is simple, to only wait cells will pending change due to Mechanical being busy.
        /// </summary>
        public static bool ContainerHasPendingChangeDueToMechanicalBusy(IFullContext context, DataContainerReference container)
        {
            DataReference dr = ProjectHierarchyHelpers.GetCellReference(context, container);
            if (dr == null) return false;

            return HasPendingChangeDueToMechanicalBusy(context, dr);
        }

        private static bool HasPendingChangeDueToMechanicalBusy(IFullContext context, DataReference dr)
        {
            return false;
        }

        /// <summary>
        /// This method is called when either a converter or a core Meshing command finishes, and
        /// the model data within the command has been changed.
        /// This method will signal that all data and outputs are up to date.
        /// Use when the cell generates outputs - NOT when cells are signaled selectively (which call SetStateFromState
        /// </summary>
        public static void SetCellOutputsGenerated(IFullContext context, DataReference dr)
        {
            SetCellOutputsGenerated(context, dr, false, false, false, null, null);
        }


        /// <summary>
        /// Use when the cell generates outputs - NOT when cells are signaled selectively (which call SetStateFromState
        /// The method set the cell to be refreshed after which this method checks whether the refreshed state would 
        /// change become of the downstream containers should reset. This check is done on the basis 
        /// of their 'DataTransfer' status. If the flag onlyIfContainerHasDataTransfer is set this method ensures
        /// that the signal of refreshed is changed only when downstream container takes data from upstream.
        /// 
        /// If the cell was in the unfulfilled state before this, then setting it to refresh would only activate downstream cells if onlyIfContainerHasDataTransfer flag is set.
        /// Otherwise, we don't set their state to refreshed and wait for the downstream cells to update when they actually get the data.
        /// This is the situation when the attachment of upstream cells change, in which case we don't signal the refresh right away. Upstream cells are updated via signal modified there.
        /// 
        /// Also, this method accomplished the function of also modifying other cells depending on the type of the incoming container (SimulationModel, MechnaicalModel, MechanicalMesh)
        /// This is necessary because Electromagnetics and other OEM applications don't support the idea of current upstream Simulation/Mechanical setup. So whenever an upstream SimulationModel sends in update, Electromagnetics expects to switch into a fresh state - no matter whether this SimualtionModel was downstream of Electromagnetics or not earlier.
        /// </summary>
        /// <param name="context">Command context</param>
        /// <param name="dr">Container cell that needs to be set modified</param>
        /// <param name="onlyIfContainerHasDataTransfer">Flag to determine if data on the downstream container needs to be dependent on whether the downstream container takes in any data completed by the data transfer feature.</param>
        public static void SetCellOutputsGenerated(IFullContext context, DataReference dr, bool onlyIfContainerHasDataTransfer, bool isContactToolOnlyChange = false, bool isParameterValueChange = false, List<uint> objectCLSIDs = null, List<uint> propertyDISPIDs = null)
        {
            if (dr != null)
            {
                bool containerHasTransferData = ContainerHasTransferData(context, dr.Container);
                // The two flags must agree: a call with onlyIfContainerHasDataTransfer set acts
                // only on cells that feed transfer data, and a call without it acts only on cells
                // that feed none. For example, a cell with transfer entries reached by a plain
                // call skips this branch and may fall through to the modified path below.
                if ((onlyIfContainerHasDataTransfer && containerHasTransferData) || (!onlyIfContainerHasDataTransfer && !containerHasTransferData))
                {
                    // Always update AttentionRequired when setting data generated
                    DataModelHelper.SetProperty(context, dr, "AttentionRequired", false);

                    // UpToDate is the default so that, with no consumer, the state part of the
                    // test below is false.
                    State prevState = State.UpToDate;
                    // If containterHasDataTransfer is false, then there is no guarantee that this cell did not fulfill inputs from downtream cell (or vice versa)
                    DataContainerReference downstreamInternalConsumer = GetDownstreamInternalConsumer(context, dr.Container);
                    if (downstreamInternalConsumer != null)
                    {
                        // save the downstream cell state so that it's not lost inside signal refreshed below.
                        prevState = GetCellState(context, downstreamInternalConsumer);
                    }

                    // Update schematic, if the cell is not in receive mode
                    if (!Addin.UnconsumedUpstreamExternalDataExists(context, dr.Container))
                    {
                        StateSignaling.SignalRefreshed(context, dr.Container);
                    }

                    StateSignaling.SignalOutputsGenerated(context, dr.Container);

                    // we last reset the state of a downstream cell just to update the design point id for the cell manually.
                    // we do that to avoid getting a refreshed signal on the downstream cell that was not intended
                    if (downstreamInternalConsumer != null && (prevState != State.UpToDate && prevState != State.Unknown || onlyIfContainerHasDataTransfer || isContactToolOnlyChange))
                    {
                        // Check if container and the container immediate downstream are consuming the same upstream reference.
                        // In that case, signal refreshed on the downstream container if it not waiting for any upstream external data
                        SignalRefreshedOnContainerIfNecessary(context, downstreamInternalConsumer);
                    }
                }
                else if(containerHasTransferData && DataModelHelper.GetProperty<bool>(context, dr, "AttentionRequired"))
                {
                    // Signal modified here
                    StateHelper.SetCellModified(context, dr, onlyIfContainerHasDataTransfer, isContactToolOnlyChange, isParameterValueChange, objectCLSIDs, propertyDISPIDs);
                }
            }
        }

        /// <summary>
        /// This method is called when attachments are re-done in the Geometry/DesignModeler, such that new geometry data comes in (or goes out) and
        /// the downstream cell's normal 'signal modified' handling won't be triggered (since that happens during GetInputs).
        /// This call is used to handle marking the cell as AttentionRequired and signalling that outputs are no longer up to date
        /// </summary>
        public static void SetCellAttentionRequired(IFullContext context, DataReference dr)
        {
            SetCellAttentionRequired(context, dr, false, false, false, null, null);
        }

        /// <summary>
        /// This method is used to handle updates of AttentionRequired and StateHelper.SetCellModified when attachments change on the Meshing cell
        /// </summary>
        public static void SetCellAttentionRequired(IFullContext context, DataReference dr, bool onlyIfContainerHasDataTransfer, bool isContactToolOnlyChange, bool isParameterValueChange, List<uint> objectCLSIDs, List<uint> propertyDISPIDs)
        {
            if (dr != null)
            {
                // While nobody is listening for the attachment changes and this signaling isn't really visible across SimulationModel cells, making these state matches what we see in the GUI right now
                if (!onlyIfContainerHasDataTransfer || ContainerHasTransferData(context, dr.Container)) // Except need to wait a little longer here - normally we signal this right after GetGraphics, but if we don't do that we can't signal modified at all. So if we have no classes that need data from us, don't signal modified, instead we'll do the modifition later on after GetInputs happens on that downstream, causeing the cell state logic to notice (GUI won't reflect this without app restart today tho)
                {
                    // The flag is set to true here, unlike the generated and modified paths, which
                    // clear it. SetCellOutputsGenerated later reads it to choose the modified
                    // path.
                    DataModelHelper.SetProperty(context, dr, "AttentionRequired", true);
                    if (!Addin.UnconsumedUpstreamExternalDataExists(context, dr.Container))
                    {
                        StateSignaling.SignalRefreshed(context, dr.Container);
                    }
                    // As in SetCellModified, parameter value changes send no modified signal.
                    if (!isParameterValueChange)
                    {
                        StateSignaling.SignalModified(context, dr.Container);
                    }
                }
            }
        }

        public static void SetStateWhenDuplicatedWithResults(IFullContext context, DataContainerReference srcContainer, DataContainerReference dstContainer)
        {
            // set the Meshing cell state via signalling
            var dataCMPs = GetComponentsForContainerQuery.InvokeAndWait(context, srcContainer);
            if (dataCMPs != null)
            {
                // should be only one component data object per project item, per case in this schema.
                DataReference componentDataObjectReference = dataCMPs.TryFirst();

                // The component data object doesn't exist for externally duplicated (Simucloud check in case it comes back in and it breaks)
                if (componentDataObjectReference != null)
                {
                    // Whether the source still has unconsumed upstream data decides whether the
                    // copy is refreshed, because the copy has not been processed yet.
                    if (!Addin.UnconsumedUpstreamExternalDataExists(context, srcContainer))
                    {
                        StateSignaling.SignalRefreshed(context, dstContainer);
                    }

                    // The copy is marked generated only when the source component is up to date;
                    // in any other state the copy keeps just the refresh.
                    var dataComponentState = GetComponentStateQuery.InvokeAndWait(context, componentDataObjectReference);
                    if (dataComponentState != null && dataComponentState.State == State.UpToDate)
                    {
                        StateSignaling.SignalOutputsGenerated(context, dstContainer);
                    }
                }
            }
        }

        public static State GetCellState(IQueryContext context, DataContainerReference container)
        {
            var dataCMPs = GetComponentsForContainerQuery.InvokeAndWait(context, container);
            if (dataCMPs != null)
            {
                // should be only one component data object per project item, per case in this schema.
                DataReference componentDataObjectReference = dataCMPs.TryFirst();
                if (componentDataObjectReference != null)
                {
                    var dataComponentState = GetComponentStateQuery.InvokeAndWait(context, componentDataObjectReference);
                    if (dataComponentState != null)
                    {
                        return dataComponentState.State;
                    }
                }
            }

            // A missing component list, component or state gives Error, never a null state.
            return State.Error;
        }

        public static State GetCellStateFromMechanical(IProtectedContext context, DataContainerReference container)
        {
            var dataSourceHelper = new DataSourceHelper(context);
            DataReference simulationConnectionReference = dataSourceHelper.GetEntity(
                container, "SimulationConnection");
            if (simulationConnectionReference != null)
            {
                SimulationConnection simConnObject = Addin.GetSimulationConnectionObject(context,
                    simulationConnectionReference);
                if (simConnObject != null)
                {
                    if (simConnObject.IsRunning())
                    {
                        // Cell type and id are worked out from the container type. Types other
                        // than SimulationModel are sent as Unknown with id -1.
                        WB2CellState cellState = simConnObject.MeshingApplicationApi.GetCellState(GetCellTypeForContainer(context, container), GetDSIdForContainer(context, container));
                        return GetSchematicCellStateFromRemotingCellState(cellState);
                    }
                }
            }
            // This is thrown both when the cell has no simulation connection and when the
            // application is not running, so callers must check first or catch it.
            throw new InvalidOperationException("Unable to get cell state from Mechanical if Mechanical is not running.");
        }

        /// <summary>
        /// Both pending and generating states map to NeedsUpdate. Any remote state not listed here
        /// maps to Error.
        /// </summary>
        private static State GetSchematicCellStateFromRemotingCellState(WB2CellState cellState)
        {
            switch (cellState)
            {
                case WB2CellState.NeedsAction:
                    return State.AttentionRequired;
                case WB2CellState.UpToDate:
                    return State.UpToDate;
                case WB2CellState.UpdatePending:
                case WB2CellState.ProcessingGenerate:
                    return State.NeedsUpdate;
                default:
                    return State.Error;
            }
        }

        /// <summary>
        /// Stops at the first container in Refresh state. An empty list gives false.
        /// </summary>
        public static bool IsAnyContainerRefreshRequired(IProtectedContext context, List<DataContainerReference> containers)
        {
            foreach (var container in containers)
            {
                if (GetCellState(context, container) == State.Refresh)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// An empty list gives true, since no container breaks the rule.
        /// </summary>
        public static bool AreAllContainersUnfulfilled(IProtectedContext context, List<DataContainerReference> containers)
        {
            foreach (var container in containers)
            {
                if (GetCellState(context, container) != State.Unfulfilled)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only SimulationModel containers are signalled, and only for the MechanicalModel and
        /// MechanicalMesh transfer types. Other types are left unchanged.
        /// </summary>
        public static void SignalOutputsGeneratedOnInternalTypes(IFullContext context, DataContainerReference dcr)
        {
            var containerType = context.Project.GetContainerType(dcr);
            // Equals throws if the container type is null.
            if (containerType.Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                var transferTypes = new List<string>(new string[] {"MechanicalModel",
                    "MechanicalMesh"});
                StateSignaling.SignalOutputsGenerated(context, dcr, transferTypes);
            }
        }

        /// <summary>
        /// If the project container sends out an update signal all containers connected
        /// to its mesh inputs should send out update signals as well.
        /// </summary>
        public static void SignalRefreshedOnAllDownstreamMechanicalContainers(IFullContext context,
            DataContainerReference startingContainer)
        {
            // The walk recurses depth-first, refreshing each container before the ones it feeds. A
            // container reached by two paths is refreshed once per path, and a cycle in the
            // hierarchy would not end.
            var downstreamContainers = ProjectHierarchyHelpers.GetDownstreamReferencingMechanicalContainers(context,
                startingContainer);
            foreach (var downstreamContainer in downstreamContainers)
            {
                StateSignaling.SignalRefreshed(context, downstreamContainer);
                SignalRefreshedOnAllDownstreamMechanicalContainers(context, downstreamContainer);
            }
        }

        private static DataContainerReference GetDownstreamInternalConsumer(IFullContext context, DataContainerReference upstreamContainer)
        {
            return null;
        }

        private static void SignalRefreshedOnContainerIfNecessary(IFullContext context, DataContainerReference container)
        {
            if (!Addin.UnconsumedUpstreamExternalDataExists(context, container))
            {
                StateSignaling.SignalRefreshed(context, container);
            }
        }

        /// <summary>
        /// Marks the transfer data on one container out-of-date
        /// </summary>
        private static void MarkAllTransferDataOutOfDate(IFullContext context, DataContainerReference container)
        {
            Dictionary<string, TransferData> transferDataMap = null;

            var containerType = context.Project.GetContainerType(container);
            // Only SimulationModel containers own a transfer map here, so other container types
            // are left unchanged.
            switch (containerType)
            {
                case "Melmedex.Meshing.Core.Addin:SimulationModel":
                {
                    var generatedMeshDataObject = DataTransferHelper.FindGeneratedMeshDataObject(context, container);
                    // A missing generated mesh object leaves the map null, as in
                    // ContainerHasTransferData.
                    transferDataMap = generatedMeshDataObject != null ? generatedMeshDataObject.transferDataMap : null;
                    break;
                }
                default:
                    break;
            }

            if (transferDataMap != null)
            {
                MarkTransferDataOutOfDate(transferDataMap);
            }
        }

        /// <summary>
        /// Mark all TransferData entries in the given map as out-of-date
        /// </summary>
        private static void MarkTransferDataOutOfDate(Dictionary<string, TransferData> transferDataMap)
        {
            // Only the UpToDate flag on each entry is changed; the map itself keeps the same keys.
            foreach (var item in transferDataMap)
            {
                item.Value.UpToDate = false;
            }
        }

        /// <summary>
        /// Determines if a project container has transfer data
        /// The transfer data map of the generated mesh data object is checked first;
        /// if it holds no entries, the data connections of the data transfer providers are counted
        /// </summary>
        internal static bool ContainerHasTransferData(IFullContext context, DataContainerReference container)
        {
            int associationCount = 0;

            var generatedMeshDataObject = DataTransferHelper.FindGeneratedMeshDataObject(context, container);
            if (generatedMeshDataObject != null && generatedMeshDataObject.transferDataMap != null)
            {
                associationCount = generatedMeshDataObject.transferDataMap.Count;
            }

            // The provider connections are counted only when the map is missing or empty, so a
            // non-empty map decides the answer by itself.
            if (associationCount == 0)
            {
                var dataTransferProviderCells = ProjectSchematicHelper.GetDataReferencesByType(context, container, "DataTransferProviderType");

                foreach (var dataTransferProviderCell in dataTransferProviderCells)
                {
                    var dataTransferProvider = context.Project.Bind<DataTransferProvider>(dataTransferProviderCell);
                    // Connections from all provider cells are added together; any non-zero total
                    // counts as having transfer data.
                    associationCount += dataTransferProvider.DataConnections.Count;
                }
            }

            return associationCount != 0;
        }

        private static int GetDSIdForContainer(IProtectedContext context, DataContainerReference container)
        {
            DataReference cellDataReference = ProjectHierarchyHelpers.GetCellReference(context, container);
            if (cellDataReference != null)
            {
                var containerType = context.Project.GetContainerType(container);
                switch (containerType)
                {
                    case "Melmedex.Meshing.Core.Addin:SimulationModel":
                        {
                            return DataModelHelper.GetProperty<int>(context, cellDataReference, "ModelId");
                        }
                    default:
                        break;
                }
            }

            // -1 is returned when there is no cell or the container is not a SimulationModel.
            return -1;
        }

        private static WB2CellType GetCellTypeForContainer(IProtectedContext context, DataContainerReference container)
        {
            var containerType = context.Project.GetContainerType(container);
            switch (containerType)
            {
                case "Melmedex.Meshing.Core.Addin:SimulationModel":
                    {
                        return WB2CellType.GenerateMesh;
                    }
                default:
                    return WB2CellType.Unknown;
            }

        }

        /// <summary>
        /// Initially needed for Meshing to take stateTakeover feedback synchronously on Mechanical side while setting schematic to busy.
        /// This functionality became obsolete. But a similar helper class is set to be used in Mechanical to make sure we do not send go invalidates or sync largeup stuff,
        /// as normally we would via <see cref="ModificationDueToDesignPointZeroOnlyDataChange"/>, while doing large up in SimulationOnlyDesignPointDataTransfer.
        /// We keep the similar functionality in case we need it again.
        /// </summary>
        public class SetEventSynchronousStateEventsHelper : IDisposable
        {
            /// <summary>
            /// The same container is used at construction and at disposal, so both calls reach the
            /// same connection.
            /// </summary>
            private DataContainerReference modelContainer;

            public SetEventSynchronousStateEventsHelper(DataContainerReference modelContainer)
            {
                this.modelContainer = modelContainer;
                // Switched on at construction and off in Dispose; callers should wrap this in a
                // using block so the flag is reset even when an exception is thrown.
                SetAllStateEventsSynchronous(this.modelContainer, true);
            }

            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                if (disposing)
                {
                    SetAllStateEventsSynchronous(modelContainer, false);
                }
            }

            private void SetAllStateEventsSynchronous(DataContainerReference modelContainer, bool eventsSynchronous)
            {
                DataSourceHelper dataSourceHelper = new DataSourceHelper(Melmedex.Core.Commands.CurrentContext.AsCommandContext);
                DataReference simConnDataReference = dataSourceHelper.GetEntity(modelContainer, "SimulationConnection");
                if (simConnDataReference != null)
                {
                    SimulationConnection simConnObject = Addin.GetSimulationConnectionObject(Melmedex.Core.Commands.CurrentContext.AsQueryContext, simConnDataReference);
                    // The flag is changed only while the application is running; otherwise
                    // creation and disposal do nothing remotely.
                    if (simConnObject != null && simConnObject.IsRunning())
                    {
                        simConnObject.MeshingApplicationApi.SetAllStateEventsSynchronous(eventsSynchronous);
                    }
                }
            }
        }

        /// <summary>
        /// Initially needed for Meshing to take stateTakeover feedback synchronously on Mechanical side while setting schematic to busy.
        /// The idea behind the helper class was that for a given connection subgraph, we set a flag to 'true' when this helper
        /// instance is created, and then set the flag to 'false' when disposed. When a subgraph's flag is set, the signal modified
        /// calls during sending large up, etc. won't trigger the digraph signal modified on Mechanical side unless the caller
        /// specifically asked bypass the flag.
        /// That way, the automatically sent stateTakeover does not take the schematic from busy to modified state.
        /// This functionality became obsolete. But a similar helper class is used to make sure we do not send go invalidates in Mechanical.
        /// We keep the similar functionality in case we need it again.
        /// </summary>
        public class ModificationDueToDesignPointZeroOnlyDataChange : IDisposable
        {
            private DataReference startingComponentDataObjectReference;
            private SetEventSynchronousStateEventsHelper stateEventsSynchronousHelper;

            public ModificationDueToDesignPointZeroOnlyDataChange(DataReference componentDataObjectReference)
            {
                // A null reference builds an inert helper, and Dispose then does nothing, because
                // the start reference stays null.
                if (componentDataObjectReference != null)
                {
                    DataSourceHelper dataSourceHelper = new DataSourceHelper(Melmedex.Core.Commands.CurrentContext.AsCommandContext);
                    DataContainerReference modelContainer = dataSourceHelper.GetSourceContainer(componentDataObjectReference.Container,
                        "Melmedex.Meshing.Core.Addin:SimulationModel");
                    // The synchronous-events helper is created before the flags are set and
                    // disposed after they are cleared, so the whole flagged period runs with
                    // synchronous events.
                    stateEventsSynchronousHelper = new SetEventSynchronousStateEventsHelper(modelContainer);

                    startingComponentDataObjectReference = componentDataObjectReference;
                    // The flag is set on the start cell and on every downstream mechanical cell.
                    // SetCellModified reads it to send a state-only reset.
                    DataModelHelper.SetProperty(Melmedex.Core.Commands.CurrentContext.AsWriteContext, startingComponentDataObjectReference, "IsModifiedDueToDesignPointZeroOnlyDataChange", true);
                    SetIsModifiedDueToDesignPointZeroOnlyDataChangeOnDownstreamMechanicalContainers(startingComponentDataObjectReference.Container, true);
                }
            }

            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                if (disposing && startingComponentDataObjectReference != null)
                {
                    // The flags are cleared in the same places they were set, starting with the
                    // start cell and then walking downstream.
                    DataModelHelper.SetProperty(Melmedex.Core.Commands.CurrentContext.AsWriteContext, startingComponentDataObjectReference, "IsModifiedDueToDesignPointZeroOnlyDataChange", false);
                    SetIsModifiedDueToDesignPointZeroOnlyDataChangeOnDownstreamMechanicalContainers(startingComponentDataObjectReference.Container, false);
                    stateEventsSynchronousHelper.Dispose();
                }
            }

            private void SetIsModifiedDueToDesignPointZeroOnlyDataChangeOnDownstreamMechanicalContainers(DataContainerReference startingContainer, bool value)
            {
                var downstreamContainers = ProjectHierarchyHelpers.GetDownstreamReferencingMechanicalContainers(Melmedex.Core.Commands.CurrentContext.AsCommandContext, startingContainer);
                foreach (var downstreamContainer in downstreamContainers)
                {
                    // Containers without a cell are skipped, but the cells below them are still
                    // visited.
                    var cell = ProjectHierarchyHelpers.GetCellReference(Melmedex.Core.Commands.CurrentContext.AsQueryContext, downstreamContainer);
                    if (cell != null)
                    {
                        DataModelHelper.SetProperty(Melmedex.Core.Commands.CurrentContext.AsWriteContext, cell, "IsModifiedDueToDesignPointZeroOnlyDataChange", value);
                    }

                    // The recursion runs depth-first through everything downstream. A cell reached
                    // twice is simply written with the same value again.
                    SetIsModifiedDueToDesignPointZeroOnlyDataChangeOnDownstreamMechanicalContainers(downstreamContainer, value);
                }
            }
        }

    }
}
