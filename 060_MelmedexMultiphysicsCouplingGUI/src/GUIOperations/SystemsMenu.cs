/*
 * Provides the context-menu operations of the coupling tree: creating convergence charts, chart
 * variables, data transfers and solution information entries. Each operation pairs an Invoke that
 * issues core commands through the command context with a GuiItemCallBack that sets visibility and
 * enablement from the active view and its selection. Data transfers are described by a six-slot
 * reference array addressed by the index constants. That array is filled from the Property view or
 * Data view selection and handed to CallCreateDataTransferCommand. For region pairs,
 * ProcessTwoRegions picks the transfer direction from the participant types, and
 * CreateMultiTransfers creates one transfer per matched variable pair. Unique names are computed
 * under a container read lock, and the create command runs after that lock is released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Preference.Queries;
using Melmedex.MultiphysicsCoupling.GUI.Models;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Chart;
using Melmedex.Utilities;
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.Core.Locale;
using Melmedex.MultiphysicsCoupling.Core.Rules;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.MultiphysicsCoupling.Core.Queries;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using System.Globalization;

namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
    /// <summary>
    /// Adds a convergence chart to the solution coupling container, offered only from a
    /// ChartMonitors node in the Data view.
    /// </summary>
    [GuiOperation("Create Chart", ImageName = "ConvergenceChart", IsNestableOperation = true, AllowNestedOperations = false)]
    [ContextMenuEntry(Priority = 30.8f)]
    [Visibility(AttributeOptions.SC | AttributeOptions.Model | AttributeOptions.NestedCoupling | AttributeOptions.MultiLicense)]
    public class CreateChart : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            SCTreeModel model = SCTreeModel.GetSCTreeModel(context.Workspace);
            // Charts belong to the "Solution" coupling container, not to the container of the tree
            // model, so that container is looked up from the model's reference.
            DataContainerReference containerRef = CommandUtilities.GetOtherCouplingContainer(model.ContainerReference, "Solution");
            string uniqueDisplayName;
            // The read lock covers only the name lookup; it is disposed before
            // CreateConvergenceChart runs, so the command is never issued while this operation
            // holds the lock.
            using (context.CommandContext.ContainerReadLock(containerRef))
            {
                uniqueDisplayName = ConvergenceChartUtils.BuildUniqueDisplayName(context.CommandContext, containerRef, Message.Format("Chart"));
            }
            CreateConvergenceChart.InvokeAndWait(context.CommandContext, containerRef, uniqueDisplayName);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Starts hidden and disabled; only a single selected ChartMonitors node in the Data
            // view turns the entry on.
            context.Visible = context.Enabled = false;

            if ((context.View != null) && (context.View.Name == "Data"))
            {
                SCTagInfo tag = context.View.GetSingleUISelection<SCTagInfo>();
                context.Visible = context.Enabled = ((tag != null) && (tag.NodeType == SCTreeNodeType.ChartMonitors));
                // On the Mono runtime the entry may stay visible but is disabled unless
                // Addin.ShowCharts allows charts for the solution container.
                if (ApplicationConfiguration.DefaultConfiguration.IsRuntimeMono && context.Visible && context.Enabled)
                {
                    SCTreeModel model = SCTreeModel.GetSCTreeModel(context.Workspace);
                    var containerRef = CommandUtilities.GetOtherCouplingContainer(model.ContainerReference, "Solution");
                    context.Enabled &= Core.Addin.ShowCharts(containerRef);
                }

                // While a design point update is running the entry remains visible but cannot be
                // used.
                if (context.Enabled && Addin.IsDesignPointUpdating)
                {
                    context.Enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Adds a named variable to the convergence chart selected in the Data view; it has no
    /// GuiOperation attribute, so each instance gets its variable, display text, menu text and
    /// optional image through the internal constructor.
    /// </summary>
    public class CreateChartVariable : GuiOperation
    {
        /// <summary>
        /// Internal value name that replaces the display text inside the unique display name to
        /// form the stored value name.
        /// </summary>
        private readonly string variable;
        private readonly string variableDisplayText;
        private readonly string text;
        private readonly string imageName;

        /// <summary>
        /// Text and ImageName expose the constructor values to the rest of the assembly; both are
        /// fixed after construction.
        /// </summary>
        internal string Text
        {
            get { return text; }
        }

        internal string ImageName
        {
            get { return imageName; }
        }

        internal CreateChartVariable(string variable, string variableDisplayText, string text, string imageName = null)
        {
            this.variable = variable;
            this.variableDisplayText = variableDisplayText;
            this.text = text;
            this.imageName = imageName;
        }

        public override void Invoke(GuiOperationContext context)
        {
            View view = context.View;
            // When run from the Property view the chart selection is read from the Data view
            // instead, because the chart node is selected there.
            if (context.View.Name == "Property")
            {
                view = context.Workspace.GetView("Data", true);
            }

            if (view != null)
            {
                // Expects exactly one selected SCTagInfo whose DataReference binds to a
                // ConvergenceChartEntity.
                SCTagInfo tag = view.GetSingleUISelection<SCTagInfo>();
                string valueName;
                string displayName;
                using (context.CommandContext.ContainerReadLock(tag.DataReference.Container))
                {
                    ConvergenceChartEntity convergenceChart = context.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                    // The value name mirrors the unique display name: with display text "Label",
                    // variable "var" and a returned display name "Label 2", Replace yields "var
                    // 2". Replace swaps every occurrence of the display text.
                    displayName = convergenceChart.BuildUniqueVariableDisplayName(context.CommandContext, variableDisplayText);
                    valueName = displayName.Replace(variableDisplayText, variable);
                }

                // The create command runs after the read lock is released; the last argument is
                // passed as null.
                Core.Commands.CreateChartVariable.InvokeAndWait(context.CommandContext, tag.DataReference, valueName, displayName, null);
            }
        }
    }

    /// <summary>
    /// Creates data transfers from the current selection, either a single variable in the Property
    /// view or one or more nodes in the Data view.
    /// </summary>
    [GuiOperation("Create Data Transfer", ImageName = "transferdata")]
    [Preferences("Create Data Transfer", AttributePreferences.VisibleToBillingController)]
    [ContextMenuEntry(Priority = 30.8f)]
    [Visibility(AttributeOptions.SC | AttributeOptions.Model | AttributeOptions.NestedCoupling | AttributeOptions.MultiLicense)]
    public class CreateDataTransfer : IGuiOperation, IGuiOperationContainer
    {
        // Indexes for referencing the transferReferences array
        internal const int SOURCEPARTICIPANT = 0;
        /// <summary>
        /// Slots 0 to 2 describe the source side and slots 3 to 5 the target side; every array
        /// built here has length 6, and any slot not set stays null when passed to the create
        /// command.
        /// </summary>
        internal const int SOURCEREGION = 1;
        internal const int SOURCEVARIABLE = 2;
        internal const int TARGETPARTICIPANT = 3;
        internal const int TARGETREGION = 4;
        internal const int TARGETVARIABLE = 5;

        public void Invoke(GuiOperationContext context)
        {
            var model = SCTreeModel.GetSCTreeModel(context.Workspace);
            var container = model.ContainerReference;

            // Dispatches on the model behind the active view; an active view whose model is
            // neither a detail model nor a tree table adapter makes Invoke do nothing.
            if (context.Workspace.ActiveView.Model is SCDetailModel)
            {
                ProcessSelectionsForPropertyView(context, container);
            }
            else if (context.Workspace.ActiveView.Model is SCTreeTableAdapter)
            {
                ProcessSelectionsForDataView(context, container);
            }

        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Any model other than SCDetailModel goes to the Data view check, which only changes
            // the flags when the active view is a DataView.
            if (context.Workspace.ActiveView.Model is SCDetailModel)
                ShouldEnableForPropertyView(context);
            else
                ShouldEnableForDataView(context);
        }

        /// <summary>
        /// If no Property view exists the flags are left untouched; otherwise the entry is enabled
        /// only for exactly one selected item of an input or output variable or subnode type.
        /// </summary>
        internal static void ShouldEnableForPropertyView(GuiInformationContext context)
        {
            var focusedView = context.Workspace.GetView("Property", true) as PropertyView;
            if (focusedView != null)
            {
                context.Visible = context.Enabled = false;
                UISelection<SCDetailTag> selection = focusedView.GetSelection<SCDetailTag>();
                if (selection != null && selection.Items.Count == 1)
                {

                    var inputOutput = selection.Items[0].SelectionType;
                    switch (inputOutput)
                    {
                        case ESelectionType.eInputVariable:
                        case ESelectionType.eOutputVariable:
                        case ESelectionType.eInputSubNode:
                        case ESelectionType.eOutputSubNode:
                            context.Visible = context.Enabled = true;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Enables for one DataTransfers or Region node; for two regions with different,
        /// not-both-static parents and equal topology; and, with the beta preference on, for more
        /// than two regions drawn from exactly two participants.
        /// </summary>
        internal static void ShouldEnableForDataView(GuiInformationContext context)
        {
            var focusedView = context.Workspace.ActiveView as DataView;
            if (focusedView != null)
            {
                context.Visible = context.Enabled = false;
                UISelection<SCTagInfo> selection = focusedView.GetSelection<SCTagInfo>();

                if (selection != null)
                {
                    if (selection.Items.Count == 1)
                    {
                        if (selection.Items[0].NodeType == SCTreeNodeType.DataTransfers)
                        {
                            context.Visible = context.Enabled = true;
                        }
                        else if (selection.Items[0].NodeType == SCTreeNodeType.Region)
                        {
                            context.Visible = context.Enabled = true;
                        }
                    }
                    else if (selection.Items.Count == 2)
                    {
                        var visible = false;
                        if (selection.Items[0].NodeType == SCTreeNodeType.Region
                            && selection.Items[1].NodeType == SCTreeNodeType.Region)
                        {
                            // Regions are bound through the current command context's project so
                            // their Topology values can be compared below.
                            List<Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses.SystemCouplingRegion> regions =
                                new List<SystemCouplingRegion>();
                            regions.Add(CurrentContext.AsCommandContext.Project.TryBind<SystemCouplingRegion>(selection.Items[0].DataReference));
                            regions.Add(CurrentContext.AsCommandContext.Project.TryBind<SystemCouplingRegion>(selection.Items[1].DataReference));

                            // Each region tag's parent node is its participant, so these
                            // references identify the two participants.
                            DataReference[] participantReferences = { selection.Items[0].Parent.DataReference, selection.Items[1].Parent.DataReference };

                            // Allow only when parents differ and are not both static participants
                            if (!participantReferences[0].Equals(participantReferences[1]))
                            {
                                bool firstCheck = true;
                                // Only a pair of two static participants is rejected here; a pair
                                // with one static participant still passes to the topology check.
                                if (IsStaticParticipantType(participantReferences[0])
                                    && IsStaticParticipantType(participantReferences[1]))
                                    firstCheck = false;

                                if (firstCheck)
                                {
                                    // Second check: verify topologies match
                                    if (regions[0].Topology == regions[1].Topology)
                                        visible = true;
                                }
                            }
                        }
                        context.Visible = context.Enabled = visible;
                    }
                    // Beta feature -> Allow for more than two selections of regions. But all of the regions must
                    // come only two participant i.e. 4 regions can be selected for two participants 2 for each
                    else if (selection.Items.Count > 2)
                    {
                        var regionsOfTwoParticipantsSelected = false;
                        var betaEnabled = false;

                        // Checking that the preference exists first keeps beta off when it is
                        // missing; its stored value is then cast to bool.
                        if (DoesPreferenceExistQuery.InvokeAndWait(CurrentContext.AsQueryContext, "ShowBetaOptions"))
                        {
                            betaEnabled = (bool)GetPreferenceValueQuery.InvokeAndWait(CurrentContext.AsQueryContext, "ShowBetaOptions");
                        }

                        if (betaEnabled)
                        {
                            if (AllTagsAreRegions(selection))
                            {
                                // Distinct parents are gathered with a linear Equals scan;
                                // selecting regions A1, A2, B1 and B2 gives two parents and
                                // enables the entry, while regions under three participants leave
                                // it hidden.
                                var regionParentsDataRef = new List<DataReference>();
                                foreach (var tag in selection)
                                {
                                    var regionDataRef = tag.Parent.DataReference;
                                    bool addToList = true;
                                    foreach (var dataRef in regionParentsDataRef)
                                    {
                                        if (dataRef.Equals(regionDataRef))
                                        {
                                            addToList = false;
                                            break;
                                        }
                                    }
                                    if (addToList)
                                        regionParentsDataRef.Add(tag.Parent.DataReference);
                                }

                                if (regionParentsDataRef.Count == 2)
                                    regionsOfTwoParticipantsSelected = true;
                            }
                        }
                        if (regionsOfTwoParticipantsSelected)
                        {
                            context.Visible = true;
                            context.Enabled = true;
                            // Only this beta branch changes the menu text.
                            context.Text = "Create Data Transfer (Beta)";
                        }
                        else
                        {
                            context.Visible = false;
                            context.Enabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills one side of a transfer from the single Property view variable: output variables
        /// and subnodes become the source, every other selection type becomes the target. The
        /// region and participant come from the Data view region, if one is selected.
        /// </summary>
        internal static void ProcessSelectionsForPropertyView(GuiOperationContext context, DataContainerReference container)
        {
            var transferReferences = new DataReference[6];
            var propertyView = context.Workspace.GetView("Property", true) as PropertyView;
            if (propertyView != null)
            {
                UISelection<SCDetailTag> selection = propertyView.GetSelection<SCDetailTag>();
                if (selection != null && selection.Items.Count == 1)
                {
                    var dataView = context.Workspace.GetView("Data", true) as DataView;
                    // If the Data view holds no single region tag, only the variable slot is set,
                    // and the command is still invoked with the other five slots null.
                    if (selection.Items[0].SelectionType == ESelectionType.eOutputVariable ||
                        selection.Items[0].SelectionType == ESelectionType.eOutputSubNode)
                    {
                        transferReferences[SOURCEVARIABLE] = selection.Items[0].Reference;
                        if (dataView != null)
                        {
                            SCTagInfo tag = dataView.GetSingleUISelection<SCTagInfo>();
                            if (tag != null && tag.NodeType == SCTreeNodeType.Region)
                            {
                                transferReferences[SOURCEREGION] = tag.DataReference;
                                transferReferences[SOURCEPARTICIPANT] = tag.Parent.DataReference;
                            }
                        }
                    }
                    else
                    {
                        transferReferences[TARGETVARIABLE] = selection.Items[0].Reference;
                        if (dataView != null)
                        {
                            SCTagInfo tag = dataView.GetSingleUISelection<SCTagInfo>();
                            if (tag != null && tag.NodeType == SCTreeNodeType.Region)
                            {
                                transferReferences[TARGETREGION] = tag.DataReference;
                                transferReferences[TARGETPARTICIPANT] = tag.Parent.DataReference;
                            }
                        }
                    }
                    CallCreateDataTransferCommand(context.CommandContext, container, transferReferences);
                }
            }
        }

        /// <summary>
        /// Handles Data view selections: one region or DataTransfers node, a pair of regions, or
        /// more than two regions spread over two participants.
        /// </summary>
        internal static void ProcessSelectionsForDataView(GuiOperationContext context, DataContainerReference container)
        {
            var transferReferences = new DataReference[6];
            var dataView = context.Workspace.GetView("Data", true) as DataView;
            if (dataView == null)
                return;

            UISelection<SCTagInfo> selection = dataView.GetSelection<SCTagInfo>();
            if (selection == null)
                return;

            if (selection.Items.Count == 1)
            {
                // A single region can yield two transfers: one with the region as target when it
                // has input variables, and one with it as source when it has output variables.
                // Each transfer has only its own side filled.
                if (selection.Items[0].NodeType == SCTreeNodeType.Region)
                {
                    var inputVariables = GetVariables.InvokeAndWait(CurrentContext.AsQueryContext, selection.Items[0].DataReference, InputOutput.Input);
                    if (inputVariables.Count > 0)
                    {
                        // Every slot is assigned explicitly because the same array is reused for
                        // the second command below.
                        transferReferences[SOURCEPARTICIPANT] = null;
                        transferReferences[SOURCEREGION] = null;
                        transferReferences[SOURCEVARIABLE] = null;
                        transferReferences[TARGETREGION] = selection.Items[0].DataReference;
                        transferReferences[TARGETPARTICIPANT] = selection.Items[0].Parent.DataReference;
                        transferReferences[TARGETVARIABLE] = null;
                        CallCreateDataTransferCommand(context.CommandContext, container, transferReferences);
                    }

                    var outputVariables = GetVariables.InvokeAndWait(CurrentContext.AsQueryContext, selection.Items[0].DataReference, InputOutput.Output);
                    if (outputVariables.Count > 0)
                    {
                        transferReferences[SOURCEPARTICIPANT] = selection.Items[0].Parent.DataReference;
                        transferReferences[SOURCEREGION] = selection.Items[0].DataReference;
                        transferReferences[SOURCEVARIABLE] = null;
                        transferReferences[TARGETREGION] = null;
                        transferReferences[TARGETPARTICIPANT] = null;
                        transferReferences[TARGETVARIABLE] = null;
                        CallCreateDataTransferCommand(context.CommandContext, container, transferReferences);
                    }
                }
                else if (selection.Items[0].NodeType == SCTreeNodeType.DataTransfers)
                {
                    // A DataTransfers node leaves all six slots null, so the transfer is created
                    // without any source or target.
                    CallCreateDataTransferCommand(context.CommandContext, container, transferReferences);
                }
            }
            else if (selection.Items.Count == 2)
            {
                // Two selected items go straight to ProcessTwoRegions, which throws when neither
                // parent is a co-simulation participant.
                ProcessTwoRegions(context, container, selection.Items[0], selection.Items[1]);
            }
            // If more than two selections exist
            // check if they are only from two participants
            // and create transfers for all combinations
            else
            {
                // Create a unique list of parent references
                List<DataReference> regionParentsDataRef = new List<DataReference>();
                // Collects distinct parent participants in selection order with the same Equals
                // scan used by the enablement check.
                foreach (var tag in selection)
                {
                    var regionDataRef = tag.Parent.DataReference;
                    bool addToList = true;
                    foreach (var dataRef in regionParentsDataRef)
                    {
                        if (dataRef.Equals(regionDataRef))
                        {
                            addToList = false;
                            break;
                        }
                    }
                    if (addToList)
                        regionParentsDataRef.Add(tag.Parent.DataReference);
                }

                // Now create a list of regions for each of the two participants
                Dictionary<DataReference, List<SCTagInfo>> regionParentMap = new Dictionary<DataReference, List<SCTagInfo>>();
                // Indexing this map with each tag's parent relies on every selected region
                // belonging to one of the first two distinct parents, the condition the beta
                // enablement check requires before the entry can be used.
                regionParentMap.Add(regionParentsDataRef[0], new List<SCTagInfo>()); // There will be only 2 keys (0 and 1)
                regionParentMap.Add(regionParentsDataRef[1], new List<SCTagInfo>()); // There will be only 2 keys (0 and 1)
                foreach (var tag in selection)
                {
                    regionParentMap[tag.Parent.DataReference].Add(tag);
                }

                // Now create transfers for each of region pairs of these two participants
                foreach (var regionTag1 in regionParentMap[regionParentsDataRef[0]])
                {
                    foreach (var regionTag2 in regionParentMap[regionParentsDataRef[1]])
                    {
                        ProcessTwoRegions(context, container, regionTag1, regionTag2);
                    }
                }
            }
        }

        /// <summary>
        /// Decides transfer direction from the two parents' participant types, creates one transfer
        /// per matched variable pair, and throws a user-readable failure when nothing could be
        /// created.
        /// </summary>
        internal static void ProcessTwoRegions(GuiOperationContext context, DataContainerReference container, SCTagInfo region1tag, SCTagInfo region2tag)
        {
            var transferReferences = new DataReference[6];
            DataReference[] sourceTargetParticipantRef = { region1tag.Parent.DataReference, region2tag.Parent.DataReference };

            // Check if one of the two participants involved is static 
            var participantCanBeSource = new bool[2];
            participantCanBeSource[0] = true;
            participantCanBeSource[1] = true;

            // Only the three co-simulation type names allow a participant to be a source; any
            // other participant type is treated as target-only.
            if (!IsCoSimulationType(sourceTargetParticipantRef[0]))
                participantCanBeSource[0] = false;

            if (!IsCoSimulationType(sourceTargetParticipantRef[1]))
                participantCanBeSource[1] = false;

            int createdTransfers = 0;

            // If both participants are participants of type co-simulation
            // both of them can be source and target to each other
            // so create transfers in both directions here
            if (participantCanBeSource[0] && participantCanBeSource[1])
            {
                transferReferences[SOURCEPARTICIPANT] = sourceTargetParticipantRef[0];
                transferReferences[SOURCEREGION] = region1tag.DataReference;
                transferReferences[TARGETPARTICIPANT] = sourceTargetParticipantRef[1];
                transferReferences[TARGETREGION] = region2tag.DataReference;
                createdTransfers = CreateMultiTransfers(transferReferences, container);

                transferReferences[SOURCEPARTICIPANT] = sourceTargetParticipantRef[1];
                transferReferences[SOURCEREGION] = region2tag.DataReference;
                transferReferences[TARGETPARTICIPANT] = sourceTargetParticipantRef[0];
                transferReferences[TARGETREGION] = region1tag.DataReference;
                createdTransfers += CreateMultiTransfers(transferReferences, container);
            }

            // Only participant:1 can be source, so create transfers in one direction
            else if (participantCanBeSource[0])
            {
                transferReferences[SOURCEPARTICIPANT] = sourceTargetParticipantRef[1];
                transferReferences[TARGETPARTICIPANT] = sourceTargetParticipantRef[0];
                transferReferences[SOURCEREGION] = region2tag.DataReference;
                transferReferences[TARGETREGION] = region1tag.DataReference;
                createdTransfers = CreateMultiTransfers(transferReferences, container);
            }

            // participant:0 can be source, so create transfers in one direction
            else if (participantCanBeSource[1])
            {
                transferReferences[SOURCEPARTICIPANT] = sourceTargetParticipantRef[0];
                transferReferences[TARGETPARTICIPANT] = sourceTargetParticipantRef[1];
                transferReferences[SOURCEREGION] = region1tag.DataReference;
                transferReferences[TARGETREGION] = region2tag.DataReference;
                createdTransfers = CreateMultiTransfers(transferReferences, container);
            }

            // Neither can be a source, so raise an exception
            else
            {
                // Raised before anything is created; SetIncludeCallStack(false) keeps the call
                // stack out of the reported failure.
                var exception = new UserReadableFailureException(Message.Format("Auto-creation of data transfers for two static participants is not supported."));
                exception.SetIncludeCallStack(false);
                throw exception;
            }

            // The message names the participants and regions in selection order (first tag, then
            // second), whatever direction was attempted.
            if (createdTransfers == 0)
            {
                IDisposable readLock = null;
                try
                {
                    // The read lock is taken only to bind names for the message; the finally block
                    // releases it even though the try block always ends by throwing.
                    readLock = context.CommandContext.ContainerReadLock(container);

                    var participantSource = context.CommandContext.Project.Bind<SystemCouplingParticipant>(sourceTargetParticipantRef[0]);
                    var participantTarget = context.CommandContext.Project.Bind<SystemCouplingParticipant>(sourceTargetParticipantRef[1]);
                    var regionSource = context.CommandContext.Project.Bind<SystemCouplingRegion>(region1tag.DataReference);
                    var regionTarget = context.CommandContext.Project.Bind<SystemCouplingRegion>(region2tag.DataReference);

                    var exception = new UserReadableFailureException(Message.Format("No matching source and target variables exist between ({0},{1}) and ({2},{3}). No data transfers created",
                            participantSource.DisplayText, regionSource.DisplayText, participantTarget.DisplayText, regionTarget.DisplayText));
                    exception.SetIncludeCallStack(false);
                    throw exception;
                }
                finally
                {
                    if (readLock != null)
                    {
                        readLock.Dispose();
                    }
                }
            }
        }
        /// <summary>
        /// MatchVariablesForRegions returns parallel sets, and entry i of the source set is paired
        /// with entry i of the target set. The caller's array has its variable slots overwritten on
        /// each iteration. With three matched pairs, three transfers are created, all three are
        /// validated only after creation, and 3 is returned.
        /// </summary>
        internal static int CreateMultiTransfers(DataReference[] transferReferences, DataContainerReference container)
        {
            DataReferenceSet sourceVarRefArray, targetVarRefArray;
            UtilitiesRules.MatchVariablesForRegions(transferReferences[SOURCEREGION], transferReferences[TARGETREGION], out sourceVarRefArray, out targetVarRefArray);
            int i = 0;
            List<DataReference> createdTransfers = new List<DataReference>();
            for (i = 0; i < sourceVarRefArray.Count; i++)
            {
                DataReference sourceVarRef = sourceVarRefArray[i];
                DataReference targetVarRef = targetVarRefArray[i];
                transferReferences[SOURCEVARIABLE] = sourceVarRef;
                transferReferences[TARGETVARIABLE] = targetVarRef;
                // Each command call recomputes the unique name, so transfers created in one loop
                // get successive names.
                createdTransfers.Add(CallCreateDataTransferCommand(CurrentContext.AsCommandContext, container, transferReferences));
            }
            foreach (var transfer in createdTransfers)
            {
                SCRulesManager.GetInstance().Validate(transfer);
            }
            return i;
        }

        /// <summary>
        /// Exact, case-sensitive comparison of the reference's type name against the three
        /// co-simulation participant types.
        /// </summary>
        internal static bool IsCoSimulationType(Melmedex.Core.DataModel.DataReference reference)
        {
            bool isCosimParticipantType = false;

            if (reference.Type == "SystemCouplingCoSimulationParticipant"
                || reference.Type == "SystemCouplingSteadyCoSimulationParticipant"
                || reference.Type == "SystemCouplingTransientCoSimulationParticipant")
            {
                isCosimParticipantType = true;
            }

            return isCosimParticipantType;
        }

        /// <summary>
        /// Exact comparison against the three static data participant type names; any other type
        /// returns false.
        /// </summary>
        internal static bool IsStaticParticipantType(Melmedex.Core.DataModel.DataReference participantReference)
        {
            bool isStaticParticipant = false;

            if ((participantReference.Type == "SystemCouplingStaticDataParticipant")
                || (participantReference.Type == "SystemCouplingSteadyStaticDataParticipant")
                || (participantReference.Type == "SystemCouplingTransientStaticDataParticipant"))
            {
                isStaticParticipant = true;
            }

            return isStaticParticipant;
        }

        /// <summary>
        /// Returns the prefix unchanged unless a transfer already has exactly that name. Otherwise
        /// it takes the highest number matched after the prefix and adds one: with "Data Transfer",
        /// "Data Transfer 2" and "Data Transfer 5", the result is "Data Transfer 6". With only
        /// "Data Transfer", the list is empty, index starts at 1, and the result is "Data Transfer
        /// 2".
        /// </summary>
        private static string BuildUniqueDisplayName(IExecutionContext context, DataContainerReference container, string prefix)
        {
            var containerObj = context.Project.GetContainerObject(container, SCConstants.MagicKey) as DataObjectContainer;
            var transferDataObjs = containerObj.GetDataObjectsByType<DataTransferEntity>();
            List<string> displayNames = new List<string>();
            foreach (DataTransferEntity transferData in transferDataObjs)
            {
                displayNames.Add(transferData.DisplayText);
            }

            // A lone "Data Transfer 3" without a plain "Data Transfer" still returns the bare
            // prefix, because this test needs an exact match.
            if (displayNames.IndexOf(prefix) != -1)
            {
                // The prefix is placed into the pattern as written, and Match is unanchored, so a
                // number may follow the prefix anywhere inside a name.
                string pattern = prefix + @"\s*(?<index>\d+)\s*";
                var regEx = new System.Text.RegularExpressions.Regex(pattern);
                List<int> list = new List<int>();
                foreach (string name in displayNames)
                {
                    var match = regEx.Match(name);
                    if (match.Success)
                    {
                        // Parsed with the invariant culture so the digits are read the same way
                        // under any UI locale.
                        list.Add(int.Parse(match.Groups["index"].Value, System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
                list.Sort();
                // Sorting puts the largest number last; when no name carries a number, the count
                // starts from 1, so the first suffixed name is 2.
                int index = list.Count == 0 ? 1 : list[list.Count - 1];
                return prefix + " " + ++index;
            }
            else
            {
                return prefix;
            }
        }

        /// <summary>
        /// Computes the unique name, runs the create command with the six slots as given, sets the
        /// display text on the bound entity to the same name, and returns the entity's reference so
        /// callers can validate it.
        /// </summary>
        private static DataReference CallCreateDataTransferCommand(IProtectedContext context, DataContainerReference container, DataReference[] transferReferences)
        {
            string name = BuildUniqueDisplayName(context, container, Message.Format("Data Transfer"));
            var transferEntity = context.Project.TryBind<DataTransferEntity>(Core.Commands.CreateDataTransferInvoker.InvokeAndWait(context,
                container, name,
                transferReferences[SOURCEPARTICIPANT],
                transferReferences[SOURCEREGION],
                transferReferences[SOURCEVARIABLE],
                transferReferences[TARGETPARTICIPANT],
                transferReferences[TARGETREGION],
                transferReferences[TARGETVARIABLE]));

            transferEntity.DisplayText = name;
            return transferEntity.GetDataReference();
        }

        /// <summary>
        /// Returns true only when every tag is a Region node; an empty selection also returns true.
        /// </summary>
        private static bool AllTagsAreRegions(UISelection<SCTagInfo> scTags)
        {
            foreach (var tag in scTags)
            {
                if (tag.NodeType != SCTreeNodeType.Region)
                {
                    return false;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Registers a solution information entry built from a file the user picks; the entry is
    /// offered only when beta options are on.
    /// </summary>
    [GuiOperation("Create Solution Information", ImageName = "filemonitor", IsNestableOperation = true)]
    [ContextMenuEntry(Priority = 30.8f)]
    [Visibility(AttributeOptions.SC | AttributeOptions.Model | AttributeOptions.NestedCoupling | AttributeOptions.MultiLicense)]
    public class CreateSolutionInformation : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            SCTreeModel model = SCTreeModel.GetSCTreeModel(context.Workspace);
            DataContainerReference containerRef = CommandUtilities.GetOtherCouplingContainer(model.ContainerReference, "Solution");
            CouplingSolutionComponent component = (CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(containerRef);

            // The dialog starts two directory levels above the add-in directory; GetFullPath
            // resolves the ".." segments and keeps the trailing separator.
            var defaultPath = component.FilesHandler.AddinDirectory;
            defaultPath = System.IO.Path.Combine(defaultPath, "..");
            defaultPath = System.IO.Path.Combine(defaultPath, "..");
            defaultPath += System.IO.Path.DirectorySeparatorChar;
            defaultPath = System.IO.Path.GetFullPath(defaultPath);
            string fileName;
            // Cancelling the dialog leaves the project unchanged.
            var result = FileDialog.ShowOpenDialog(null, defaultPath, out fileName);
            if (result == DialogResult.OK)
            {
                string uniqueDisplayName;
                using (context.CommandContext.ContainerReadLock(containerRef))
                {
                    // As with charts, the name is computed under the read lock, and the create
                    // command runs after the lock is released.
                    uniqueDisplayName = SolutionInformationEntity.BuildUniqueDisplayName(context.CommandContext, containerRef, Message.Format("Solution Information"));
                }

                var entityRef = Core.Commands.CreateSolutionInformation.InvokeAndWait(context.CommandContext, containerRef, uniqueDisplayName, fileName);
                // The new entity is stored on the model instance for the solution container after
                // the command returns its reference.
                var infoModel = SolutionInformationModel.GetInstance(containerRef);
                infoModel.SolutionInformation = context.CommandContext.Project.TryBind<SolutionInformationEntity>(entityRef);
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // With && short-circuiting, the preference value is read only when the preference
            // exists, and any outcome other than true leaves the entry hidden.
            context.Visible = context.Enabled = false;
            // Only offered when beta options are enabled, so the text is marked as beta
            if (DoesPreferenceExistQuery.InvokeAndWait(context.QueryContext, "ShowBetaOptions")
                && (bool)GetPreferenceValueQuery.InvokeAndWait(context.QueryContext, "ShowBetaOptions"))
            {
                // The beta label is set whenever beta options are on, even if the selection below
                // keeps the entry hidden.
                context.Text = Message.Format("Create Solution Information (Beta)");
                if ((context.View != null) && (context.View.Name == "Data"))
                {
                    SCTagInfo tag = context.View.GetSingleUISelection<SCTagInfo>();
                    // Only a single selected LogFile node in the Data view makes the entry visible
                    // and enabled.
                    context.Visible = context.Enabled = ((tag != null) && (tag.NodeType == SCTreeNodeType.LogFile));
                }
            }
        }
    }
}
