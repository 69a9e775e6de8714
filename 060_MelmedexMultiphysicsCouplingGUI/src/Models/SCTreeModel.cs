/*
 * Builds the System Coupling navigation tree for a coupling container. GetRoots returns at most
 * one "System Coupling" root, and only when the tree context is a live Setup or Solution
 * container. GetChildren then expands each node by the node type in its SCTagInfo tag. It reads
 * project data objects under container read locks and attaches a state icon and an alert text made
 * by joining error strings. Every query in GetChildren uses ContainerReference, which
 * RestoreContext restores from the view's context dictionary. Chart monitor nodes come from one
 * shared chart extension. AdjustUIState uses that extension's LastProject to collapse chart nodes
 * when the project changes. Drag, drop, copy and paste are all disabled, and static helpers
 * attach, fetch and remove the model as workspace custom data.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.Graphics;
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Queries;
using Melmedex.MultiphysicsCoupling.Core.Rules;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI;
using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI.Chart;
using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI.Models;
using Melmedex.ProjectSchematic;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.Utilities;

namespace Melmedex.MultiphysicsCoupling.GUI.Models
{
    /// <summary>
    /// Tree model class for SC System Tree
    /// </summary>
    public class SCTreeModel: TreeModel
    {
        /// <inheritdoc />
        public override List<string> ColumnLabels =>  new List<string>();

        /// <inheritdoc />
        public override IEnumerable<TreeNodeInfo> GetRoots(object treeContext)
        {
            //Coupling Container
            DataContainerReference container = treeContext as DataContainerReference;
            // Only a live container reference can produce a root. A null context, a context of
            // another type or a dead container gives an empty sequence.
            if (container != null && container.IsAlive)
            {
                string containerTypeId = CurrentContext.AsQueryContext.Project.GetContainerType(container);
                // The container type id must match one of these exact strings. A Setup container
                // and a Solution container both get the same single root.
                if (containerTypeId == "Melmedex.MultiphysicsCoupling.Core.Addin:Setup"  || containerTypeId == "Melmedex.MultiphysicsCoupling.Core.Addin:Solution")
                {
                    // The root has no parent tag and no data reference. Its SystemCoupling node
                    // type is what GetChildren switches on to produce the Setup and Solution
                    // children.
                    yield return SCTreeModelUtils.AddNode(null, SCTreeNodeType.SystemCoupling, null, 
                        Message.Format("System Coupling"), "system_coupling", true);
                }
            }
        }
        /// <summary>
        /// This is the container that every GetChildren query runs against. While it is null,
        /// GetChildren yields nothing at all. RestoreContext sets it, and it is copied into the
        /// chart extension before chart nodes are delegated.
        /// </summary>
        internal DataContainerReference ContainerReference { get; set; }
        internal SCTreeModelChartExtension ChartModelExtension => m_chartModelExtension;
        /// <summary>
        /// One extension instance lives as long as the model. This lets its LastProject and
        /// ChartNodes persist between GetChildren and AdjustUIState calls.
        /// </summary>
        SCTreeModelChartExtension m_chartModelExtension = new SCTreeModelChartExtension();

        /// <inheritdoc />
        public override IEnumerable<TreeNodeInfo> GetChildren(TreeNodeInfo parent)
        {
            // With no parent node or no container reference, the iterator ends at once with no
            // children.
            if (parent != null && ContainerReference != null)
            {
                // Only nodes tagged with SCTagInfo can have children here. Nodes with any other
                // tag, or no tag, come back empty.
                SCTagInfo tag = parent.Tag as SCTagInfo;
                if (tag!=null)
                {
                    // This local copy of the container is used by the lookups in every case below.
                    var containerRef = ContainerReference;
                    switch (tag.NodeType)
                    {
                        case SCTreeNodeType.SystemCoupling:
                        {
                            // The tooltip stays null unless the setup state is NeedsAttention, so
                            // only that state gets a tooltip.
                            string iconTooltip = null;
                            var iconName = string.Empty;
                            // setupIconName is the node's fixed icon. iconName is the state icon
                            // chosen below, and it stays empty for any state not listed.
                            var setupIconName = "setup_mpc24x16";

                            List<string> errorList = new List<string>();
                            List<string> warningList = new List<string>();
                            // The rules manager fills errorList and warningList. Only errorList is
                            // used, to build the tooltip, while the displayed state comes from
                            // GetComponentState on the next line.
                            SCRulesManager.CheckSCSetupEntitiesStates(containerRef, errorList, warningList);
                            var setupState = Melmedex.MultiphysicsCoupling.Core.Addin.GetComponentState(containerRef);

                            // States map to icons as follows: NeedsAttention gives the attention
                            // icon, AtLeastOneUpstreamEntityHasChanged gives refresh, the two
                            // unsatisfied states give update, and UpToDate gives the up-to-date
                            // icon.
                            if (setupState == State.NeedsAttention)
                            {
                                iconName = "AttentionRequired24x16";
                                iconTooltip = String.Empty;
                                // Each error is appended followed by a newline. For example,
                                // errors "A" and "B" give "A\nB\n". With no errors the tooltip
                                // stays an empty string, not null.
                                foreach (var str in errorList)
                                {
                                    iconTooltip += str + "\n";
                                }

                                // Only the final newline is removed, so "A\nB\n" becomes "A\nB".
                                // The same join-and-trim pattern builds every alert text below.
                                if (iconTooltip.Contains("\n"))
                                {
                                    iconTooltip = iconTooltip.Remove(iconTooltip.LastIndexOf("\n"));
                                }
                            }

                            else if (setupState == State.AtLeastOneUpstreamEntityHasChanged)
                            {
                                iconName = "RefreshRequired24x16";
                            }
                            else if (setupState == State.NumberDependencyUnsatisfied ||
                                     setupState == State.RequiredEntityUnsatisfied)
                            {
                                iconName = "UpdateRequired24x16";
                            }
                            else if(setupState == State.UpToDate)
                            {
                                iconName = "UpToDate24x16";
                            }
                           
                            // The Setup node has no parent tag. The joined error text is passed
                            // both as the alert message and as the last argument, together with
                            // setupState.
                            yield return SCTreeModelUtils.AddNode(null,SCTreeNodeType.Setup, null, Message.Format("Setup"), setupIconName, true,iconName,iconTooltip,setupState,iconTooltip);

                            string solutioniconName = string.Empty;
                            string solutionIcon = "solution_mpc24x16";
                            // The Solution node's state is read from the sibling "Solution"
                            // container found from the current one. This holds even when the tree
                            // was opened from the Setup container.
                            var solutionContainer = Melmedex.MultiphysicsCoupling.Core.Commands.CommandUtilities.GetOtherCouplingContainer(containerRef, "Solution");
                            State solutionState = Melmedex.MultiphysicsCoupling.Core.Addin.GetComponentState(solutionContainer);

                            // This uses the same state-to-icon mapping as Setup, plus an
                            // Interrupted icon that only the Solution node can show.
                            if (solutionState == State.NeedsAttention)
                            {
                                solutioniconName = "AttentionRequired24x16";
                            }
                            else if (solutionState == State.AtLeastOneUpstreamEntityHasChanged)
                            {
                                solutioniconName = "RefreshRequired24x16";
                            }
                            else if (solutionState == State.NumberDependencyUnsatisfied ||
                                     solutionState == State.RequiredEntityUnsatisfied)
                            {
                                solutioniconName = "UpdateRequired24x16";
                            }
                            else if (solutionState == State.UpToDate)
                            {
                                solutioniconName = "UpToDate24x16";
                            }
                            else if (solutionState == State.Interrupted)
                            {
                                solutioniconName = "Interrupted24x16";
                            }  

                            // The Solution node gets no alert text; null is passed in both message
                            // positions.
                            yield return SCTreeModelUtils.AddNode(null, SCTreeNodeType.Solution, null, Message.Format("Solution"), solutionIcon, true, solutioniconName, null, solutionState, null);
                            break;
                        }

                        case SCTreeNodeType.Setup:
                        {
                            // The Setup node's children are always yielded in this order: Analysis
                            // Settings, Participants, Data Transfers, then Execution Control.
                            var analysisSettingsRef = Melmedex.Utilities.ListOperations.TryFirst(Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper
                                .GetDataReferencesByType(CurrentContext.AsQueryContext, containerRef, "AnalysisSettings"));
                            string iconName = string.Empty;
                            string analysisIconName = "analysis24x16";
                            string alertMessage = null;
                            // This default is overwritten with the bound object's ObjectState
                            // inside the lock.
                            State analysisState = State.UpToDate;

                            // A read lock on the analysis settings' own container is held while
                            // the object is bound and its state and errors are read. It is
                            // released before the node is yielded.
                            using (CurrentContext.AsQueryContext.ContainerReadLock(analysisSettingsRef.Container))
                            {
                                var analysisSettings = CurrentContext.AsQueryContext.Project.TryBind<AnalysisSettingsEntity>(analysisSettingsRef);
                                analysisState = analysisSettings.ObjectState;
                                if (analysisState == State.NeedsAttention)
                                {
                                    iconName = "AttentionRequired24x16";
                                    alertMessage = string.Empty;
                                    // Errors is enumerated by its values here. The Setup node's
                                    // errors are joined and trimmed the same way as above.
                                    foreach (string error in analysisSettings.Errors.Values)
                                    {
                                        alertMessage += error + "\n";
                                    }

                                    if (alertMessage.Contains("\n"))
                                    {
                                        alertMessage = alertMessage.Remove(alertMessage.LastIndexOf("\n"));
                                    }
                                }
                            }

                            // The node carries the analysis settings reference, and the alert text
                            // fills both message arguments.
                            yield return SCTreeModelUtils.AddNode(null, SCTreeNodeType.AnalysisInformation, analysisSettingsRef, Message.Format("Analysis Settings"),
                                analysisIconName, true, iconName, alertMessage, analysisState, alertMessage);

                            // The Participants folder has no state and no data reference. Its
                            // children are listed by the Participants case.
                            yield return SCTreeModelUtils.AddNode(null, SCTreeNodeType.Participants, null, Message.Format("Participants"), "folder24x16", true);

                            iconName = string.Empty;
                            string folderIconName = "folder24x16";
                            string transfersAlertMessage = null;
                            List<string> errorList = new List<string>();
                            // ValidateDataTransfers returns the folder's state and fills
                            // errorList. Warnings go into a list that is thrown away.
                            State transfersState = SCRulesManager.GetInstance().ValidateDataTransfers(containerRef, errorList, new List<string>());
                            if (transfersState == State.NeedsAttention)
                            {
                                iconName = "AttentionRequired24x16";
                                transfersAlertMessage = string.Empty;
                                foreach (string error in errorList)
                                {
                                    transfersAlertMessage += error + "\n";
                                }

                                if (transfersAlertMessage.Contains("\n"))
                                {
                                    transfersAlertMessage = transfersAlertMessage.Remove(transfersAlertMessage.LastIndexOf("\n"));
                                }
                            }

                            yield return SCTreeModelUtils.AddNode(null, SCTreeNodeType.DataTransfers, null, Message.Format("Data Transfers"), folderIconName, true,
                                iconName, transfersAlertMessage, transfersState, transfersAlertMessage);

                            iconName = string.Empty;
                            State controlsState = State.UpToDate;
                            // This is the same intermediate-results output controls lookup as the
                            // ExecutionControl case. As a result, the Execution Control folder
                            // under Setup shows that object's state and errors as well as its
                            // child node.
                            var outputControlsRef = Melmedex.Utilities.ListOperations.TryFirst(Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper
                                .GetDataReferencesByType(CurrentContext.AsQueryContext, containerRef, "IntermediateResultFilesOutputControls"));
                            // Unlike the other alert texts, this one starts as an empty string.
                            // The node therefore gets an empty message, not null, when there is no
                            // attention state.
                            string controlsAlertMessage = string.Empty;

                            // A read lock on the coupling container is held while the output
                            // controls are bound and read. It is released before the yield.
                            using (CurrentContext.AsQueryContext.ContainerReadLock(containerRef))
                            {
                                var outputControls = CurrentContext.AsQueryContext.Project.TryBind<IntermediateResultFilesOutputControls>(outputControlsRef);
                                controlsState = outputControls.ObjectState;
                                if (controlsState == State.NeedsAttention)
                                {
                                    iconName = "AttentionRequired24x16";
                                    controlsAlertMessage = string.Empty;
                                    // Errors are read by key and then indexed, which gives the
                                    // same joined text as enumerating the values.
                                    foreach (string key in outputControls.Errors.Keys)
                                    {
                                        controlsAlertMessage += outputControls.Errors[key] + "\n";
                                    }

                                    if (controlsAlertMessage.Contains("\n"))
                                    {
                                        controlsAlertMessage = controlsAlertMessage.Remove(controlsAlertMessage.LastIndexOf("\n"));
                                    }
                                }
                            }

                            yield return SCTreeModelUtils.AddNode(null, SCTreeNodeType.ExecutionControl, null, Message.Format("Execution Control"), "new_control24x16", true,
                                iconName, controlsAlertMessage, controlsState, controlsAlertMessage);
                            break;
                        }
                        // A Solution node always has these two fixed children, both parented to
                        // its tag.
                        case SCTreeNodeType.Solution:
                        {
                            yield return SCTreeModelUtils.AddNode(tag, SCTreeNodeType.LogFile, null, Message.Format("Solution Information"), "filemonitor", true);
                            yield return SCTreeModelUtils.AddNode(tag, SCTreeNodeType.ChartMonitors, null, Message.Format("Chart Monitors"), "filemonitor", true);
                            break;
                        }
                        case SCTreeNodeType.Participants:
                        {
                            // The data object type is looked up by this exact string. If no such
                            // object exists, or binding it fails, the Participants folder is left
                            // empty.
                            var referenceSet = Melmedex.Utilities.ListOperations.TryFirst(Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper
                                .GetDataReferencesByType(CurrentContext.AsQueryContext, containerRef, "CouplingPartcipantConnectionsDataObject"));
                            if (referenceSet != null)
                            {
                                var dataObject = (CurrentContext.AsQueryContext).Project.TryBind<ParticipantConnectionsDataObject>(referenceSet);
                                if (dataObject != null)
                                {
                                    // Participants are yielded in the order that GetParticipants
                                    // returns them.
                                    var participantRefs = dataObject.GetParticipants();

                                    foreach (DataReference participantRef in participantRefs)
                                    {
                                        // Each participant is bound to get its display text. Its
                                        // icon is chosen from the reference alone.
                                        SystemCouplingParticipant participant = QueryHelper.GetDataObjectFromReference<SystemCouplingParticipant>(CurrentContext.AsQueryContext, participantRef);
                                        
                                        yield return SCTreeModelUtils.AddNode(tag, SCTreeNodeType.Participant, participantRef, participant.DisplayText,
                                            Utils.GetIconForParticipant(participantRef),true);
                                        
                                    }
                                }
                            }
                            break;
                        }
                        case SCTreeNodeType.Participant:
                        {
                            // A participant has exactly one child, a Regions folder. The folder
                            // carries the participant's data reference so the Regions case can
                            // find that participant again.
                            yield return SCTreeModelUtils.AddNode(null, SCTreeNodeType.Regions, tag.DataReference, Message.Format("Regions"), "folder", true);
                            break;
                        }
                        case SCTreeNodeType.Regions:
                        {
                            // The Regions case receives the participant through the data reference
                            // on the folder node's tag.
                            SystemCouplingParticipant participant = QueryHelper.GetDataObjectFromReference<SystemCouplingParticipant>(CurrentContext.AsQueryContext, tag.DataReference);
                            // The regions are copied into a new list so that sorting them by
                            // display name does not reorder the participant's own
                            // RegionReferences.
                            List<DataReference> regionRefs = new List<DataReference>(participant.RegionReferences);
                            regionRefs.Sort(Utils.CompareDataReferencesByDisplayName);

                            // This lock sits around a yield, so it stays held between yields until
                            // the caller moves past the loop or disposes the enumerator.
                            using (CurrentContext.AsQueryContext.ContainerReadLock(tag.DataReference.Container))
                            {
                                foreach (DataReference regionRef in regionRefs)
                                {
                                    var region = QueryHelper.GetDataObjectFromReference<SystemCouplingRegion>(CurrentContext.AsQueryContext, regionRef);
                                    // Regions whose topology fails IsValidTopology are left out of
                                    // the tree.
                                    if (!Melmedex.MultiphysicsCoupling.Core.Utilities.IsValidTopology(region))
                                    {
                                        continue;
                                    }

                                    // Each region node's icon is chosen from the region's Topology
                                    // value.
                                    yield return SCTreeModelUtils.AddNode(tag, SCTreeNodeType.Region, regionRef, region.DisplayText,
                                        Utils.GetIconForRegion(region.Topology), true);
                                }
                            }
                            break;
                        }
                        case SCTreeNodeType.DataTransfers:
                        {
                            // One node is made for each DataTransfer object in the container, in
                            // the order the lookup returns them.
                            var dataTransfers = Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(CurrentContext.AsQueryContext, containerRef, "DataTransfer");
                            // The lock is held across every yield in the loop, as in the Regions
                            // case.
                            using (var readLock = CurrentContext.AsQueryContext.ContainerReadLock(this.ContainerReference))
                            {
                                foreach (DataReference dataTransferRef in dataTransfers)
                                {
                                    var transferEntity = CurrentContext.AsQueryContext.Project.TryBind<DataTransferEntity>(dataTransferRef);
                                    var transferState = transferEntity.ObjectState;

                                    string alertMessage = null;
                                    string transferName = transferEntity.DisplayText;
                                    string alertIconName = string.Empty;

                                    // Suppression takes precedence over NeedsAttention for the
                                    // icon. A suppressed transfer also gets struck-out text and no
                                    // beta or expert marking.
                                    if (transferEntity.IsSuppressed)
                                    {
                                        alertIconName = "Suppress24x16";
                                    }
                                    else if (transferEntity.ObjectState == State.NeedsAttention)
                                    {
                                        alertIconName = "AttentionRequired24x16";
                                    }

                                    // Errors come first and messages are appended after them. For
                                    // example, error "E1" and message "M1" give "E1", then "E1\n",
                                    // then "E1\nM1\n", which is trimmed to "E1\nM1".
                                    if (transferEntity.Errors.Count > 0)
                                    {
                                        alertMessage = String.Empty;
                                        foreach (string key in transferEntity.Errors.Keys)
                                        {
                                            alertMessage += transferEntity.Errors[key] + "\n";
                                        }

                                        if (alertMessage.Contains("\n"))
                                        {
                                            alertMessage = alertMessage.Remove(alertMessage.LastIndexOf("\n"));
                                        }
                                    }

                                    if (transferEntity.Messages.Count > 0)
                                    {
                                        // When there were no errors, the text starts empty so the
                                        // first message has no leading newline.
                                        if (alertMessage == null)
                                        {
                                            alertMessage = string.Empty;
                                        }

                                        if (alertMessage != string.Empty)
                                        {
                                            alertMessage += "\n";
                                        }

                                        foreach (string key in transferEntity.Messages.Keys)
                                        {
                                            alertMessage += transferEntity.Messages[key] + "\n";
                                            // Marking depends on the message key, not its text,
                                            // and uses a case-insensitive substring test.
                                            // MarkAsBeta is applied once for each key that
                                            // contains BETA.
                                            if (key.ToUpperInvariant().Contains("BETA".ToUpperInvariant()) && !transferEntity.IsSuppressed)
                                            {
                                                transferName = Utils.MarkAsBeta(transferName);
                                            }

                                            // The expert check runs independently of the beta
                                            // check, so one name can receive both marks.
                                            if (key.ToUpperInvariant().Contains("EXPERT".ToUpperInvariant()) && !transferEntity.IsSuppressed)
                                            {
                                                transferName = Utils.MarkAsExpert(transferName);
                                            }
                                        }

                                        if (alertMessage.Contains("\n"))
                                        {
                                            alertMessage = alertMessage.Remove(alertMessage.LastIndexOf("\n"));
                                        }
                                    }

                                    // The node is built before it is yielded so that the
                                    // strike-out flag can be set on suppressed transfers. The
                                    // entity state is passed even when the transfer is suppressed.
                                    var node = SCTreeModelUtils.AddNode(tag, SCTreeNodeType.DataTransfer, dataTransferRef,
                                        transferName,
                                        "transferdata24x16", false,alertIconName, alertMessage, transferState,alertMessage);

                                    if (transferEntity.IsSuppressed)
                                    {
                                        node.FontStrikeOut = true;
                                    }

                                    yield return node;

                                }
                            }

                            break;
                        }
                        case SCTreeNodeType.ExecutionControl:
                        {
                            //Logic to check if additional co-sim simulations are present.
                            int numWBCoSimProds = 0;
                            // This counts co-simulation participants and stops as soon as it
                            // reaches two, because only "more than one" matters below.
                            var wbDataTransferSet = Melmedex.Utilities.ListOperations.TryFirst(Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(CurrentContext.AsQueryContext, containerRef, "CouplingPartcipantConnectionsDataObject"));
                            if(wbDataTransferSet != null)
                            {
                                var dataObj = (CurrentContext.AsQueryContext).Project.TryBind<ParticipantConnectionsDataObject>(wbDataTransferSet);
                                if (dataObj!=null)
                                {
                                    var dataRef = dataObj.GetParticipants();
                                    foreach (DataReference d in dataRef)
                                    {
                                        var participant = QueryHelper.GetDataObjectFromReference<SystemCouplingParticipant>(CurrentContext.AsQueryContext, d);
                                        // The participant counts only if it is of type
                                        // SystemCouplingCoSimulationParticipant; other participant
                                        // types are skipped.
                                        if (participant is SystemCouplingCoSimulationParticipant)
                                        {
                                            numWBCoSimProds++;
                                            if(numWBCoSimProds>1)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            
                            // The Co-Sim. Sequence node appears only with two or more
                            // co-simulation participants. The other children always follow in this
                            // order: Debug Output, Expert Settings, then Intermediate Restart Data
                            // Output.
                            if (numWBCoSimProds > 1)
                            {
                                var sequenceControlRef = Melmedex.Utilities.ListOperations.TryFirst(Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(
                                    CurrentContext.AsQueryContext, containerRef, "SequenceControl"));
                                yield return SCTreeModelUtils.AddNode(tag, SCTreeNodeType.SequenceControls, sequenceControlRef, Message.Format("Co-Sim. Sequence"), "new_control24x16", true);
                            }

                            var debugOutputRef = Melmedex.Utilities.ListOperations.TryFirst(Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(
                                CurrentContext.AsQueryContext, containerRef, "DebugOutputControls"));
                            // The Debug Output and Expert Settings nodes carry their data
                            // references but no state or alert text.
                            yield return SCTreeModelUtils.AddNode(tag, SCTreeNodeType.DebugOutputControls, debugOutputRef, Message.Format("Debug Output"), "new_control24x16", true);

                            var expertSettingsRef = Melmedex.Utilities.ListOperations.TryFirst(Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(
                                CurrentContext.AsQueryContext, containerRef, "ExpertSettings"));
                            yield return SCTreeModelUtils.AddNode(tag, SCTreeNodeType.ExpertSettings, expertSettingsRef, Message.Format("Expert Settings"), "new_control24x16", true);

                            string alertIconName = string.Empty;
                            string alertMessage = null;
                            State outputControlsState = State.UpToDate;
                            var outputControlsRef = Melmedex.Utilities.ListOperations.TryFirst(Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(
                                CurrentContext.AsQueryContext, containerRef, "IntermediateResultFilesOutputControls"));

                            // Here the lock is taken on the output controls' own container and
                            // released before the node is yielded.
                            using (CurrentContext.AsQueryContext.ContainerReadLock(outputControlsRef.Container))
                            {
                                var outputControls = CurrentContext.AsQueryContext.Project.TryBind<IntermediateResultFilesOutputControls>(outputControlsRef);
                                outputControlsState = outputControls.ObjectState;
                                if (outputControlsState == State.NeedsAttention)
                                {
                                    alertMessage = string.Empty;
                                    alertIconName = "AttentionRequired24x16";
                                    foreach (string key in outputControls.Errors.Keys)
                                    {
                                        alertMessage += outputControls.Errors[key] + "\n";
                                    }

                                    if (alertMessage.Contains("\n"))
                                    {
                                        alertMessage = alertMessage.Remove(alertMessage.LastIndexOf("\n"));
                                    }
                                }
                            }

                            // Only this child of Execution Control carries a state icon and alert
                            // text.
                            yield return SCTreeModelUtils.AddNode(tag, SCTreeNodeType.IntermediateResultFilesOutputControls, outputControlsRef,
                                Message.Format("Intermediate Restart Data Output"), "new_control24x16", true, alertIconName, alertMessage, outputControlsState, alertMessage);
                            break;
                        }

                        // Both chart node types are handed to the chart extension. The current
                        // ContainerReference is copied into it on every call, so it works on the
                        // same container as this model.
                        case SCTreeNodeType.ChartMonitors:
                        case SCTreeNodeType.ChartMonitor:
                        {
                            this.m_chartModelExtension.ContainerReference = ContainerReference;
                            foreach (TreeNodeInfo node in this.m_chartModelExtension.GetChildren(parent))
                            {
                                yield return node;
                            }

                            break;
                        }

                        case SCTreeNodeType.LogFile:
                        {
                            // Solution Information lists SolutionInformation objects from the
                            // sibling Solution container, not from ContainerReference.
                            var solutionContainer = Melmedex.MultiphysicsCoupling.Core.Commands.CommandUtilities.GetOtherCouplingContainer(containerRef, "Solution");
                            var solutionInformationRefs = Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(CurrentContext.AsQueryContext, solutionContainer, "SolutionInformation");
                            using (CurrentContext.AsQueryContext.ContainerReadLock(solutionContainer))
                            {
                                foreach (DataReference solutionInformationRef in solutionInformationRefs)
                                {
                                    var solutionInformation = CurrentContext.AsQueryContext.Project.TryBind<SolutionInformationEntity>(solutionInformationRef);
                                    var node = SCTreeModelUtils.AddNode(tag, SCTreeNodeType.SolutionInformation, solutionInformationRef,
                                        solutionInformation.DisplayText, "filemonitor", false);
                                    // Each solution information node is marked with
                                    // CanEditDuringBusy, which no other node in this model sets.
                                    node.CanEditDuringBusy = true;
                                    yield return node;
                                }
                            }

                            break;
                        }


                    }
                }
            }
        }

        /// <inheritdoc />
        public override void OnDragDrop(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse)
        {
            //no drag drop in scm
        }

        /// <inheritdoc />
        public override bool OnDragEnter(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse)
        {
            //no drag drop in scm
            return false;
        }

        /// <inheritdoc />
        public override void OnDragMove(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse)
        {
            //no drag drop in scm
        }

        /// <inheritdoc />
        public override void GetCopyOption(TreeModelClipboardOperationArgs args)
        {
            // Copying is turned off for every node.
            args.AllowedOperation = ClipboardOption.None;
        }

        /// <inheritdoc />
        public override void GetPasteOption(TreeModelClipboardOperationArgs args)
        {
            // Pasting is turned off as well, so the clipboard never acts on this tree.
            args.AllowedOperation = ClipboardOption.None;
        }

        /// <inheritdoc />
        protected override void AdjustUIState(View view, bool forModelHook)
        {
            // The base UI state is adjusted first, and then chart node collapse is handled.
            base.AdjustUIState(view, forModelHook);

            // When the project name differs from the one last seen, every chart node the extension
            // tracks is marked collapsed.
            if(CurrentContext.AsQueryContext.Project.FileManager.ProjectName!=this.m_chartModelExtension.LastProject)
            {
                foreach (var chartNode in this.m_chartModelExtension.ChartNodes)
                {
                    this.UIState.SetNodeCollapsedState(chartNode, TreeViewUIState.NodeCollapsedState.Collapsed, true);
                }
            }
            
	        // LastProject is updated on every call, so the collapse runs only on the first call
	        // after the project name changes.
	        this.m_chartModelExtension.LastProject = CurrentContext.AsQueryContext.Project.FileManager.ProjectName;
        }
                
        /// <inheritdoc />
        protected override void SaveForContext(View view, IDictionary<string, object> dict)
        {
            // The container is stored only when it is set. A model saved without one restores to a
            // null reference because the key is absent.
            if (ContainerReference != null)
            {
                dict["Container"] = ContainerReference;

            }
            base.SaveForContext(view, dict);
        }

        /// <inheritdoc />
        protected override void RestoreContext(View view, IDictionary<string, object> dict)
        {
            if (dict.ContainsKey("Container"))
            {
                // The stored value is cast back with "as". If it is no longer alive, the reference
                // is cleared, and GetChildren then yields nothing.
                DataContainerReference container = dict["Container"] as DataContainerReference;
                if (container.IsAlive)
                {
                    ContainerReference = container;
                }
                else
                {
                    ContainerReference = null;
                }
            }
            else
            {
                ContainerReference = null;
            }
            // The base context is restored after the container reference is settled.
            base.RestoreContext(view, dict);
        }

        /// <summary>
        /// A null workspace means the current workspace. The model is looked up by its type, with
        /// an empty name.
        /// </summary>
        internal static SCTreeModel GetSCTreeModel(Workspace workspace)
        {
            if (workspace == null)
            {
                return Workspace.GetCurrentCustomData<SCTreeModel>(string.Empty);
            }
            else
            {
                return workspace.GetCustomData<SCTreeModel>(string.Empty);
            }
        }

        /// <summary>
        /// A null workspace attaches the model to the current workspace; otherwise it is attached
        /// to the one given.
        /// </summary>
        internal static void SetSCTreeModel(Workspace workspace, SCTreeModel value)
        {
            if (workspace == null)
            {
                Workspace.AttachCustomDataToCurrentWorkspace<SCTreeModel>(value);
            }
            else
            {
                workspace.AttachCustomData<SCTreeModel>(value);
            }
        }

        internal static void RemoveSCTreeModel(Workspace workspace)
        {
            // If no model is attached, this returns without calling either remove method.
            SCTreeModel currentModel = SCTreeModel.GetSCTreeModel(workspace);
            if (currentModel == null)
            {
                return;
            }

            // A null workspace removes the model from the current workspace, the same rule the
            // getter and setter follow.
            if (workspace == null)
            {
                Workspace.RemoveCustomDataFromCurrentWorkspace<SCTreeModel>();
            }
            else
            {
                workspace.RemoveCustomData<SCTreeModel>();
            }
        }
    }
}
