/*
 * Builds a tree-table detail view for the system-coupling entities whose references sit in
 * entityRefs, and writes the user's cell edits back to those entities. The reference list decides
 * the column header, the view label and which GetChildrenFor* builder produces the rows. Each row
 * carries an SCDetailTag, and CreateAppendixCells dispatches on that tag to build the row's value
 * cell with an option, real, integer or string editor, plus error highlighting. SetCellData
 * dispatches edits by the tag's reference type to a Set*CellData method, which compares the text
 * with the current value and runs a property command only when it differs. The static
 * Get/Set/RemoveSCDetailModel helpers attach one instance to a workspace as custom data,
 * SaveForContext and RestoreContext persist the reference list, and chart entities are handed to
 * SCDetailModelChartExtension.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Units;
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Queries;
using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI;
using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI.Chart;
using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI.Models;
using Melmedex.ProjectSchematic;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;

#endregion

namespace Melmedex.MultiphysicsCoupling.GUI
{
    /// <summary>
    /// The attributes name only two entity types, yet the class handles many more (data transfers,
    /// sequence control, debug and expert settings and others) through whatever references are
    /// placed in entityRefs, so the rows shown follow the list contents.
    /// </summary>
    [TreeModelEntity("SystemCouplingRegion", true)]
    [TreeModelEntity("AnalysisSettings", true)]
    public class SCDetailModel : TreeTableModel
    {
        #region Fields

        protected const string SCDetailViewName = "Detail view model";

        /// <summary>
        /// Filled only by the ColumnLabels getter, which replaces it on every read.
        /// AdjustSavedUIState reads its Count, so ColumnLabels must have been read at least once
        /// before the saved UI state is adjusted.
        /// </summary>
        protected List<string> columns;

        /// <summary>
        /// Created empty on the first ColumnImages read; nothing in this class adds images to it.
        /// </summary>
        protected List<Image> colImages;

        protected string selectedCellDisplayText = string.Empty;

        protected int propertiesRowStartIndex = -1;

        /// <summary>
        /// Localized labels for the analysis types. They serve both as option values and as option
        /// labels in the Analysis Type dropdown, so SetAnalysisSettingsEntityCellData maps an
        /// edited value back by comparing it against these same strings.
        /// </summary>
        private static readonly Dictionary<CoupledAnalysisType, string> AnalysisTypeStrings = new Dictionary<CoupledAnalysisType, string>
        {
            { CoupledAnalysisType.General, Message.Format("General") },
            { CoupledAnalysisType.Transient, Message.Format("Transient") },
            { CoupledAnalysisType.Harmonic, Message.Format("Harmonic") }
        };

        /// <summary>
        /// Localized labels for the duration modes, used as both option values and labels. When an
        /// edit is parsed back, only the NumberOfSteps label is tested, and any other text maps to
        /// EndTime.
        /// </summary>
        private static readonly Dictionary<DurationType, string> DurationTypeStrings = new Dictionary<DurationType, string>
        {
            { DurationType.NumberOfSteps, Message.Format("Number Of Steps") },
            { DurationType.EndTime, Message.Format("End Time") }
        };

        /// <summary>
        /// Maps each editable analysis-settings row to the property name used as a key in the
        /// entity's Errors dictionary. Rows missing from this map, such as the group headings,
        /// never get error highlighting. Every key here has a matching case in
        /// CreateAppendixCellsForAnalysisSettings that adds a cell, which keeps the
        /// appendixCells[0] access there in range.
        /// </summary>
        private static readonly Dictionary<ESelectionType, string> AnalysisSettingProperties = new Dictionary<ESelectionType, string>
        {
            { ESelectionType.eAnalysisSettingsAnalysisType, "AnalysisType" },
            { ESelectionType.eAnalysisSettingsCouplingInitialization, "Initialization" },
            { ESelectionType.eAnalysisSettingsDurationDefinedBy, "DurationDefinedBy" },
            { ESelectionType.eAnalysisSettingsDurationEndTime, "EndTime" },
            { ESelectionType.eAnalysisSettingsDurationSteps, "NumberOfSteps" },
            { ESelectionType.eAnalysisSettingsMaximumIterations, "MaximumIteration" },
            { ESelectionType.eAnalysisSettingsMinimumIterations, "MinimumIteration" },
            { ESelectionType.eAnalysisSettingsStepSize, "StepSize" },
            { ESelectionType.eAnalysisSettingsStartTime, "StartTime" }
        };

        /// <summary>
        /// Same role as AnalysisSettingProperties, for data transfer rows. The settings rows
        /// (TransferAt, UnderRelaxationFactor, ConvergenceTarget, Ramping) are looked up in the
        /// settings entity's errors, and the others in the transfer entity's errors. Each key has a
        /// case in CreateAppendixCellsForDataTransferEntities that adds a cell.
        /// </summary>
        private static readonly Dictionary<ESelectionType, string> DataTransferProperties = new Dictionary<ESelectionType, string>
        {
            { ESelectionType.eDTSourceParticipant, "SourceParticipant" },
            { ESelectionType.eDTSourceRegion, "SourceRegion" },
            { ESelectionType.eDTSourceVariable, "SourceVariable" },
            { ESelectionType.eDTTargetParticipant, "TargetParticipant" },
            { ESelectionType.eDTTargetRegion, "TargetRegion" },
            { ESelectionType.eDTTargetVariable, "TargetVariable" },
            { ESelectionType.eDTSettingsTransferAt, "TransferAt" },
            { ESelectionType.eDTSettingsUnderRelaxation, "UnderRelaxationFactor" },
            { ESelectionType.eDTSettingsConvergenceTarget, "ConvergenceTarget" },
            { ESelectionType.eDTSettingsRamping, "Ramping" }
        };

        /// <summary>
        /// Labels only: the option values in the Transfer At dropdown are the enum names from
        /// ToString, and SetDataTransferSettingsEntityCellData compares edits against those names.
        /// Every value returned by GetValidTransferAtOptions needs an entry here, or the dictionary
        /// indexer throws KeyNotFoundException while the row is built.
        /// </summary>
        private static readonly Dictionary<TransferAtType, string> TransferAtTypeStrings = new Dictionary<TransferAtType, string>
        {
            { TransferAtType.StartOfIteration, Message.Format("Start Of Iteration") },
            { TransferAtType.StartOfStep, Message.Format("Start Of Step") }
        };

        /// <summary>
        /// Labels for the ramping dropdown. As with TransferAtTypeStrings, the option values are
        /// enum names, and every value from GetValidRampingOptions must have an entry here.
        /// </summary>
        private static readonly Dictionary<RampingType, string> RampingTypeStrings = new Dictionary<RampingType, string>
        {
            { RampingType.None, Message.Format("None") },
            { RampingType.Linear, Message.Format("Linear to Minimum Iteration") }
        };

        /// <summary>
        /// Static, so it is shared by every instance. It is replaced with a new cell each time
        /// TreeColumnTitle is read.
        /// </summary>
        private static TableCellInfo treeColumnHeader = null;

        /// <summary>
        /// The entities shown in the view. Order matters: the first entry's Type decides the
        /// Sequence/Participant headers and the empty result for multi-selection data transfers.
        /// AddEntityReference keeps entries distinct.
        /// </summary>
        private List<DataReference> entityRefs;

        /// <summary>
        /// Receives a fresh copy of entityRefs before each chart GetChildren call, and handles cell
        /// edits for chart rows.
        /// </summary>
        private SCDetailModelChartExtension scDetailModelChartExtension;

        #endregion

        #region Constructors

        /// <summary>
        /// The chart helper is given this model at construction. With the empty list, GetChildren
        /// yields nothing and ColumnLabels reports the "Value" header until references are added.
        /// </summary>
        public SCDetailModel()
        {
            scDetailModelChartExtension = new SCDetailModelChartExtension(this);
            entityRefs = new List<DataReference>();
        }

        #endregion

        #region Properties

        public override List<string> ColumnLabels
        {
            get
            {
                // A new single-entry list is built on every read and stored in columns for
                // AdjustSavedUIState. Exactly one SequenceControl reference gives "Sequence";
                // anything else, including an empty list, gives "Value".
                columns = new List<string>();
                if (entityRefs != null)
                {
                    // With [SequenceControl, AnalysisSettings] the count is 2, so the header falls
                    // back to "Value".
                    if ((entityRefs.Count == 1) && (entityRefs[0].Type == "SequenceControl"))
                    {
                        columns.Add((Message.Format("Sequence")));
                    }
                    else
                    {
                        columns.Add((Message.Format("Value")));
                    }
                }

                return columns;
            }
        }

        public override List<Image> ColumnImages
        {
            get
            {
                // Created lazily; it stays empty because this class never adds images.
                if (colImages == null)
                {
                    colImages = new List<Image>();
                }

                return colImages;
            }
        }

        public override TableCellInfo TreeColumnTitle
        {
            get
            {
                // Uses the same test as ColumnLabels. The tree column reads "Participant" for
                // sequence control because GetChildrenForSequenceControl names each row after a
                // participant's DisplayText; every other selection shows property names.
                if ((entityRefs != null) && (entityRefs.Count == 1) && (entityRefs[0].Type == "SequenceControl"))
                {
                    treeColumnHeader = new TableCellInfo(Message.Format("Participant"), true);
                    return treeColumnHeader;
                }

                treeColumnHeader = new TableCellInfo(Message.Format("Property"), true);
                return treeColumnHeader;
            }
        }

        public override string Label
        {
            get
            {
                // Builds a comma-separated label from every reference in order. For example,
                // [AnalysisSettings, SequenceControl] becomes the localized "Analysis Settings,
                // Solution Control".
                string newLabel = string.Empty;
                if (entityRefs != null)
                {
                    foreach (DataReference entityRef in entityRefs)
                    {
                        // A dead reference adds base.Label and skips the separator check below, so
                        // its text is joined to the neighbouring part without a comma.
                        if (!entityRef.IsAlive)
                        {
                            newLabel += base.Label;
                            continue;
                        }

                        // The separator goes only before the second and later parts, so a single
                        // live reference produces no leading comma.
                        if (newLabel.Length > 0)
                        {
                            newLabel += ", ";
                        }

                        switch (entityRef.Type)
                        {
                            case "SystemCouplingRegion":
                                // Binds through the command context's project and uses the
                                // region's DisplayText, giving, for example, "Region : " followed
                                // by the region name.
                                var region = CurrentContext.AsCommandContext.Project.TryBind<SystemCouplingRegion>(entityRef);
                                newLabel += Message.Format("Region") + " : " + region.DisplayText;
                                break;
                            // All six participant kinds are bound as the common
                            // SystemCouplingParticipant base type, so only DisplayText is used
                            // here.
                            case "SystemCouplingCoSimulationParticipant":
                            case "SystemCouplingStaticDataParticipant":
                            case "SystemCouplingSteadyCoSimulationParticipant":
                            case "SystemCouplingSteadyStaticDataParticipant":
                            case "SystemCouplingTransientCoSimulationParticipant":
                            case "SystemCouplingTransientStaticDataParticipant":
                                var participant = CurrentContext.AsCommandContext.Project.TryBind<SystemCouplingParticipant>(entityRef);
                                newLabel += Message.Format("Participant") + " : " + participant.DisplayText;
                                break;
                            case "AnalysisSettings":
                                newLabel += Message.Format("Analysis Settings");
                                break;
                            case "SequenceControl":
                                newLabel += Message.Format("Solution Control");
                                break;
                            case "DataTransfer":
                                // A data transfer is bound through the query context, and its name
                                // may get a beta or expert marker from its message keys.
                                var dte = CurrentContext.AsQueryContext.Project.TryBind<DataTransferEntity>(entityRef);
                                var achievedName = dte.DisplayText;

                                // The keys are scanned in dictionary order and compared
                                // upper-cased, so "Beta", "BETA" and "isBetaFeature" all match.
                                // The first key that matches BETA or EXPERT decides the marker and
                                // ends the loop, and BETA is tested first within each key. A
                                // suppressed transfer is never marked, although the loop still
                                // runs.
                                if (dte.Messages.Count > 0)
                                {
                                    foreach (var key in dte.Messages.Keys)
                                    {
                                        if (key.ToUpperInvariant().Contains("BETA") && !dte.IsSuppressed)
                                        {
                                            achievedName = Utils.MarkAsBeta(achievedName);
                                            break;
                                        }
                                        else if (key.ToUpperInvariant().Contains("EXPERT") && !dte.IsSuppressed)
                                        {
                                            achievedName = Utils.MarkAsExpert(achievedName);
                                            break;
                                        }
                                    }
                                }

                                newLabel += Message.Format("DataTransfer") + " : " + achievedName;

                                break;
                            case "DebugOutputControls":
                                newLabel += Message.Format("Debug Output");
                                break;
                            case "ConvergenceChart":
                                var convergenceChart = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(entityRef);
                                newLabel += Message.Format("Convergence Chart") + " : " + convergenceChart.DisplayText;
                                break;
                            case "ChartVariable":
                                var variable = CurrentContext.AsQueryContext.Project.TryBind<ChartVariableEntity>(entityRef);
                                newLabel += Message.Format("Chart Variable") + " : " + variable.DisplayText;
                                break;
                            case "ExpertSettings":
                                newLabel += Message.Format("Expert Settings");
                                break;
                            case "IntermediateResultFilesOutputControls":
                                newLabel += Message.Format("Intermediate Restart Data Output");
                                break;
                            case "SolutionInformation":
                                var solutionInformation = CurrentContext.AsQueryContext.Project.TryBind<SolutionInformationEntity>(entityRef);
                                newLabel += Message.Format("Solution Information") + " : " + solutionInformation.DisplayText;
                                break;
                            // An unrecognised reference type contributes the base label text.
                            default:
                                newLabel += base.Label;
                                break;
                        }
                    }

                    return newLabel;
                }

                // Reached only when entityRefs is null; otherwise the composed label above is
                // returned.
                return base.Label;
            }

            set
            {
                // The stored base label is used by the getter only for dead references, unknown
                // types, or a null list.
                base.Label = value;
            }
        }

        public List<DataReference> EntityReferences
        {
            // Returns the live list rather than a copy. Callers such as the chart extension setup
            // and RestoreContext change the model's state directly through it. The list is
            // recreated if it was ever null.
            get
            {
                if (entityRefs == null)
                {
                    entityRefs = new List<DataReference>();
                }

                return entityRefs;
            }
        }

        public SCDetailModelChartExtension DetailModelChartExtension
        {
            get
            {
                return scDetailModelChartExtension;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Ignores a reference already present, as judged by List.Contains, and raises no observer
        /// notification; callers refresh the view themselves.
        /// </summary>
        public void AddEntityReference(DataReference entityToAdd)
        {
            if ((entityRefs != null) && !entityRefs.Contains(entityToAdd))
            {
                entityRefs.Add(entityToAdd);
            }
        }

        /// <summary>
        /// The Contains check makes removing an absent reference a no-op. Like AddEntityReference,
        /// it does not notify observers.
        /// </summary>
        public void RemoveEntityReference(DataReference entityToRemove)
        {
            if ((entityRefs != null) && entityRefs.Contains(entityToRemove))
            {
                entityRefs.Remove(entityToRemove);
            }
        }

        /// <summary>
        /// Get the child nodes of a parent node.
        /// </summary>
        /// <param name="parent">The node to get children for.
        /// If this is null, the root elements of the
        /// model are returned.</param>
        /// <returns>A sequence of child nodes.</returns>
        public override IEnumerable<TreeNodeInfo> GetChildren(TreeNodeInfo parent)
        {
            // As an iterator, none of this runs until the caller enumerates the result, so all the
            // checks see entityRefs as it is at enumeration time. An empty list yields no rows.
            if (entityRefs == null || entityRefs.Count == 0)
            {
                yield break;
            }

            // Dead references are counted; only when every reference is dead does the view go
            // empty. A mix of live and dead references continues with all of them in the loop
            // below.
            var deadEntitiesCount = 0;
            foreach (var entity in entityRefs)
            {
                if (!entity.IsAlive)
                {
                    deadEntitiesCount++;
                }
            }

            if (deadEntitiesCount == entityRefs.Count)
            {
                yield break;
            }

            var children = new List<TreeNodeInfo>();

            // When several references are selected and the first is a data transfer, no rows are
            // produced at all.
            if ((entityRefs.Count > 1) && (entityRefs[0].Type == "DataTransfer"))
            {
                yield break;
            }

            // children is reassigned, not appended to, on each pass, so the rows yielded at the
            // end are the ones built for the last reference. The builders read entityRefs
            // themselves when parent is null.
            foreach (DataReference entityRef in entityRefs)
            {
                switch (entityRef.Type)
                {
                    case "SystemCouplingRegion":
                        children = GetChildrenForParticipant(parent);
                        break;
                    case "DataTransfer":
                        children = GetChildrenForDataTransferEntity(parent);
                        break;
                    case "AnalysisSettings":
                        children = GetChildrenForAnalysisSettings(parent);
                        break;
                    case "SequenceControl":
                        children = GetChildrenForSequenceControl(parent);
                        break;
                    case "DebugOutputControls":
                        children = GetChildrenForDebugControls(parent);
                        break;
                    case "ExpertSettings":
                        children = GetChildrenForExpertSettings(parent);
                        break;
                    case "IntermediateResultFilesOutputControls":
                        children = GetChildrenForResultFileOutputControls(parent);
                        break;
                    case "SolutionInformation":
                        children = GetChildrenForSolutionInformation(parent);
                        break;
                    case "ConvergenceChart":
                    case "ChartVariable":
                        // The extension keeps its own reference list, so it is reloaded from the
                        // current selection before every query for chart rows.
                        this.scDetailModelChartExtension.EntityReferences.Clear();
                        this.scDetailModelChartExtension.EntityReferences.AddRange(this.EntityReferences);
                        children = this.scDetailModelChartExtension.GetChildren(parent);
                        break;
                    // Any reference type not listed ends enumeration immediately, with nothing
                    // yielded, even if an earlier reference already produced rows.
                    default:
                        yield break;
                }
            }

            // Rows are yielded one at a time from the fully built list, so the builder work is
            // done before the first row reaches the caller.
            foreach (var child in children)
            {
                yield return child;
            }
        }
        
        #endregion 

        #region CellData
        /// <summary>
        /// Applies an edited cell value to the entity behind the given tree node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="index">The column index.</param>
        /// <param name="value">The new cell value.</param>
        /// <returns><c>True</c> if the value was handled, else <c>False</c>.</returns>
        public override bool SetCellData(TreeNodeInfo node, int index, string value)
        {
            var modified = false;
            // The node must be a TableCellInfo or the cast throws; a tag that is not an
            // SCDetailTag leaves modified false, so the method returns false.
            var tag = ((TableCellInfo)node).Tag as SCDetailTag;

            if (tag != null)
            {
                // Dispatches on the type of the referenced entity, not on the row's selection
                // type. The Data Transfer Control rows are tagged with entity.TransferSettings
                // (see GetChildrenForDataTransferEntity), so their edits arrive under
                // "DataTransferSettings" rather than "DataTransfer".
                switch (tag.Reference.Type)
                {
                    case "DataTransfer":
                        modified = SetDataTransferEntityCellData(node, value);
                        break;
                    case "DataTransferSettings":
                        modified = SetDataTransferSettingsEntityCellData(node, value);
                        break;
                    case "AnalysisSettings":
                        modified = SetAnalysisSettingsEntityCellData(node, value);
                        break;
                    case "SequenceControl":
                        modified = SetSequenceControlEntityCellData(node, value);
                        break;
                    case "DebugOutputControls":
                        modified = SetDebugControlEntityCellData(node, value);
                        break;
                    case "ExpertSettings":
                        modified = SetExpertSettingsEntityCellData(node, value);
                        break;
                    case "ConvergenceChart":
                    case "ChartVariable":
                        modified = this.scDetailModelChartExtension.SetCellData(node, value);
                        break;
                    case "IntermediateResultFilesOutputControls":
                        modified = SetResultFilesOutputControlsEntityCellData(node, value);
                        break;
                    default:
                        // Row types with no setter here, such as region, participant or solution
                        // information rows, report the edit as unhandled.
                        return false;
                }
            }

            return modified;
        }
        #endregion

        #region Internal Methods

        internal static SCDetailModel GetSCDetailModel(Workspace workspace)
        {
            // A null workspace means the current workspace. The model is stored as typed custom
            // data under an empty key, so each workspace holds at most one of these models under
            // that key.
            return workspace == null ? Workspace.GetCurrentCustomData<SCDetailModel>(string.Empty) : workspace.GetCustomData<SCDetailModel>(string.Empty);
        }

        internal static void SetSCDetailModel(Workspace workspace, SCDetailModel value)
        {
            // Mirrors GetSCDetailModel: null attaches to the current workspace, otherwise to the
            // given one.
            if (workspace == null)
            {
                Workspace.AttachCustomDataToCurrentWorkspace(value);
            }
            else
            {
                workspace.AttachCustomData(value);
            }
        }

        internal static void RemoveSCDetailModel(Workspace workspace)
        {
            // Returns early when no model is attached, so calling this twice, or before any Set,
            // does nothing.
            var data = GetSCDetailModel(workspace);
            if (data == null)
            {
                return;
            }

            if (workspace == null)
            {
                Workspace.RemoveCustomDataFromCurrentWorkspace<SCDetailModel>();
            }
            else
            {
                workspace.RemoveCustomData<SCDetailModel>();
            }
        }

        /// <summary>
        /// Builds the value cell for region and variable rows. Each of the six handled selection
        /// types adds exactly one cell; any other selection type leaves the node with an empty cell
        /// list.
        /// </summary>
        internal static void CreateAppendixCellsForParticipant(TreeNodeInfo node, IExecutionContext context, SCDetailTag tag)
        {
            var appendixCells = new List<TableCellInfo>(1);
            switch (tag.SelectionType)
            {
                case ESelectionType.eRegionHeading:
                    {
                        // A region heading gets a blank group-coloured string cell that carries
                        // the tag, so the heading can still be traced back to its region.
                        var cell = new TableCellInfo(string.Empty, true) { Tag = tag, Spec = new StringSpec(), BackColor = TableView.GroupColor };
                        appendixCells.Add(cell);
                    }
                    break;

                case ESelectionType.eTopology:
                    {
                        // The tag's reference is the region itself for topology rows.
                        var region = context.Project.TryBind<SystemCouplingRegion>(tag.Reference);
                        var value = string.Empty;
                        // Curve, Point and Surface map to their own labels; any other topology
                        // value is shown as "Volume".
                        switch (region.Topology)
                        {
                            case TopologyType.Curve:
                                value = Message.Format("Curve");
                                break;
                            case TopologyType.Point:
                                value = Message.Format("Point");
                                break;
                            case TopologyType.Surface:
                                value = Message.Format("Surface");
                                break;
                            default:
                                value = Message.Format("Volume");
                                break;
                        }

                        var cell = new TableCellInfo(value, true) { BackColor = TableView.ReadWriteCellColor, Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eInputVariable:
                case ESelectionType.eOutputVariable:
                    {
                        // For variable rows the tag references the variable, and the cell shows
                        // its DisplayText.
                        var variable = context.Project.TryBind<SystemCouplingVariable>(tag.Reference);
                        var cell = new TableCellInfo(variable.DisplayText, true) { BackColor = TableView.ReadWriteCellColor, Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eInputSubNode:
                case ESelectionType.eOutputSubNode:
                    {
                        // Sub-node rows hold the same variable reference as their parent variable
                        // row but show the variable's PhysicalType instead of its name.
                        var variable = context.Project.TryBind<SystemCouplingVariable>(tag.Reference);
                        var cell = new TableCellInfo(variable.PhysicalType, true) { BackColor = TableView.ReadWriteCellColor, Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;
            }

            // Replaces any existing cells on the node instead of merging.
            node.Cells = appendixCells;
        }

        internal static void CreateAppendixCellsForDataTransferEntities(TreeNodeInfo node, IExecutionContext context, SCDetailTag tag)
        {
            // Builds the value cell for one data transfer row. The dropdowns use display names as
            // both option values and labels, which is why the setters turn the chosen text back
            // into a reference through the Get*Invoker lookups.
            var appendixCells = new List<TableCellInfo>();
            // Bound from the tag's reference even for settings rows, where that reference is the
            // settings entity rather than a transfer; the settings cases bind their own entity
            // below.
            var entity = context.Project.TryBind<DataTransferEntity>(tag.Reference);
            DataTransferSettingsEntity settingsEntity = null;
            var value = string.Empty;
            OptionSpec optionSpec = null;
            OptionSpec participantOptionSpec = null;
            switch (tag.SelectionType)
            {
                case ESelectionType.eDTSourceHeading:
                case ESelectionType.eDTTargetHeading:
                case ESelectionType.eDataTransferHeading:
                    {
                        var cell = new TableCellInfo(string.Empty, true);
                        // The Source and Target headings get the group colour, while the
                        // whole-transfer heading used in multi-selection gets the read-only
                        // colour.
                        cell.BackColor = tag.SelectionType != ESelectionType.eDataTransferHeading ? TableView.GroupColor : TableView.ReadOnlyCellColor;
                        cell.Tag = tag;
                        cell.Spec = new StringSpec();
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eDTSourceParticipant:
                    {
                        // Candidates come from the container that holds the transfer, and each is
                        // turned into its DisplayText for the dropdown.
                        var availableSourceParticipants = DataTransferUtilities.GetAvailableSourceParticipants(tag.Reference.Container);
                        var participantslist = new List<string>();
                        var participant = string.Empty;
                        foreach (var availableSourceParticipant in availableSourceParticipants)
                        {
                            var candidateParticipant = context.Project.TryBind<SystemCouplingParticipant>(availableSourceParticipant);
                            participantslist.Add(candidateParticipant.DisplayText);
                        }

                        // The spec is built from the candidates first and rebuilt only when the
                        // current value is missing from them.
                        optionSpec = SCDetailModelUtils.CreateBasicOptionSpec(
                            participantslist.ToArray(), participantslist.ToArray());

                        // existing connection may not be valid to currently selectable values
                        if (entity.SourceParticipant != null)
                        {
                            var curParticipant = context.Project.TryBind<SystemCouplingParticipant>(entity.SourceParticipant);
                            if (!participantslist.Contains(curParticipant.DisplayText))
                            {
                                participantslist.Add(curParticipant.DisplayText);
                                optionSpec = SCDetailModelUtils.CreateBasicOptionSpec(
                                    participantslist.ToArray(), participantslist.ToArray());
                            }

                            participant = curParticipant.DisplayText;
                            optionSpec.Default = participant;
                        }

                        // With no source participant set, the cell shows an empty value and the
                        // spec has no default.
                        var cell = new TableCellInfo(optionSpec, participant) { Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eDTTargetParticipant:
                    {
                        // The target list depends on the chosen source participant, so changing
                        // the source changes which targets are offered.
                        var availableSourceParticipants = DataTransferUtilities.GetAvailableTargetParticipants(tag.Reference.Container, entity.SourceParticipant);
                        var participantslist = new List<string>();
                        var participant = string.Empty;
                        foreach (var availableSourceParticipant in availableSourceParticipants)
                        {
                            var candidateParticipant = context.Project.TryBind<SystemCouplingParticipant>(availableSourceParticipant);
                            participantslist.Add(candidateParticipant.DisplayText);
                        }

                        participantOptionSpec = SCDetailModelUtils.CreateBasicOptionSpec(
                            participantslist.ToArray(), participantslist.ToArray());

                        // existing connection may not be valid to currently selectable values
                        if (entity.TargetParticipant != null)
                        {
                            var curParticipant = CurrentContext.AsCommandContext.Project.TryBind<SystemCouplingParticipant>(entity.TargetParticipant);
                            if (!participantslist.Contains(curParticipant.DisplayText))
                            {
                                participantslist.Add(curParticipant.DisplayText);
                                participantOptionSpec = SCDetailModelUtils.CreateBasicOptionSpec(
                                    participantslist.ToArray(), participantslist.ToArray());
                            }

                            participant = curParticipant.DisplayText;
                            participantOptionSpec.Default = participant;
                        }

                        var cell = new TableCellInfo(participantOptionSpec, participant) { Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eDTSourceRegion:
                    // Region choices exist only once a participant is set. Otherwise an empty
                    // option list and empty value are shown, which forces the participant, region,
                    // variable order of selection.
                    if (entity.SourceParticipant != null)
                    {
                        var availableSourceRegions = DataTransferUtilities.GetAvailableSourceRegions(entity.SourceParticipant);
                        var available = new List<string>();
                        foreach (var availableSourceRegion in availableSourceRegions)
                        {
                            var name = context.Project.TryBind<SystemCouplingRegion>(availableSourceRegion);
                            available.Add(name.DisplayText);
                        }

                        optionSpec = SCDetailModelUtils.CreateBasicOptionSpec(available.ToArray(), available.ToArray());

                        // The current region is kept visible even if it is no longer offered,
                        // using the same append-and-rebuild step as for participants.
                        if (entity.SourceRegion != null)
                        {
                            var curRegion = context.Project.TryBind<SystemCouplingRegion>(entity.SourceRegion);
                            if (!available.Contains(curRegion.DisplayText))
                            {
                                available.Add(curRegion.DisplayText);
                                optionSpec = SCDetailModelUtils.CreateBasicOptionSpec(
                                    available.ToArray(), available.ToArray());
                            }

                            value = curRegion.DisplayText;
                            optionSpec.Default = value;
                        }
                    }
                    else
                    {
                        optionSpec = SCDetailModelUtils.CreateBasicOptionSpec(new string[0], new string[0]);
                    }

                    {
                        // This block runs for both branches, so a cell is always added for this
                        // row.
                        var cell = new TableCellInfo(optionSpec, value) { Tag = tag, BackColor = TableView.ReadWriteCellColor };
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eDTTargetRegion:
                    if (entity.TargetParticipant != null)
                    {
                        // Target regions are filtered by the target participant and also by the
                        // source variable, so the source side must be filled in first for a
                        // narrowed list.
                        var availableTargetRegions = DataTransferUtilities.GetAvailableTargetRegions(entity.TargetParticipant, entity.SourceVariable);
                        List<string> available = new List<string>();
                        foreach (var availableTargetRegion in availableTargetRegions)
                        {
                            var region = context.Project.TryBind<SystemCouplingRegion>(availableTargetRegion);
                            available.Add(region.DisplayText);
                        }

                        participantOptionSpec = SCDetailModelUtils.CreateBasicOptionSpec(available.ToArray(), available.ToArray());

                        if (entity.TargetRegion != null)
                        {
                            var curRegion = context.Project.TryBind<SystemCouplingRegion>(entity.TargetRegion);
                            if (!available.Contains(curRegion.DisplayText))
                            {
                                available.Add(curRegion.DisplayText);
                                participantOptionSpec = SCDetailModelUtils.CreateBasicOptionSpec(available.ToArray(), available.ToArray());
                            }

                            value = curRegion.DisplayText;
                            participantOptionSpec.Default = value;
                        }
                    }
                    else
                    {
                        participantOptionSpec = SCDetailModelUtils.CreateBasicOptionSpec(new string[0], new string[0]);
                    }

                    {
                        var cell = new TableCellInfo(participantOptionSpec, value) { Tag = tag, BackColor = TableView.ReadWriteCellColor };
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eDTSourceVariable:
                    // Source variables are offered only once a source region is chosen.
                    if (entity.SourceRegion != null)
                    {
                        var availableSourceVariables = DataTransferUtilities.GetAvailableSourceVariables(entity.SourceRegion);
                        List<string> available = new List<string>();
                        foreach (var availableSourceVariable in availableSourceVariables)
                        {
                            var variable = context.Project.TryBind<SystemCouplingVariable>(availableSourceVariable);
                            available.Add(variable.DisplayText);
                        }

                        optionSpec = SCDetailModelUtils.CreateBasicOptionSpec(available.ToArray(), available.ToArray());

                        if (entity.SourceVariable != null)
                        {
                            var curVar = context.Project.TryBind<SystemCouplingVariable>(entity.SourceVariable);
                            if (!available.Contains(curVar.DisplayText))
                            {
                                available.Add(curVar.DisplayText);
                                optionSpec = SCDetailModelUtils.CreateBasicOptionSpec(available.ToArray(), available.ToArray());
                            }

                            value = curVar.DisplayText;
                            optionSpec.Default = value;
                        }
                    }
                    else
                    {
                        optionSpec = SCDetailModelUtils.CreateBasicOptionSpec(new string[0], new string[0]);
                    }

                    {
                        var cell = new TableCellInfo(optionSpec, value) { Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eDTTargetVariable:
                    if (entity.TargetRegion != null)
                    {
                        // Target variables depend on both the target region and the chosen source
                        // variable.
                        var availableTargetVariables = DataTransferUtilities.GetAvailableTargetVariables(entity.TargetRegion, entity.SourceVariable);
                        var available = new List<string>();
                        foreach (var availableTargetVariable in availableTargetVariables)
                        {
                            var name = context.Project.TryBind<SystemCouplingVariable>(availableTargetVariable);
                            available.Add(name.DisplayText);
                        }

                        participantOptionSpec = SCDetailModelUtils.CreateBasicOptionSpec(
                            available.ToArray(), available.ToArray());

                        if (entity.TargetVariable != null)
                        {
                            var curVar = context.Project.TryBind<SystemCouplingVariable>(entity.TargetVariable);
                            if (!available.Contains(curVar.DisplayText))
                            {
                                available.Add(curVar.DisplayText);
                                participantOptionSpec = SCDetailModelUtils.CreateBasicOptionSpec(
                                    available.ToArray(), available.ToArray());
                            }

                            value = curVar.DisplayText;
                            participantOptionSpec.Default = value;
                        }
                    }
                    else
                    {
                        participantOptionSpec = SCDetailModelUtils.CreateBasicOptionSpec(new string[0], new string[0]);
                    }

                    {
                        var cell = new TableCellInfo(participantOptionSpec, value) { Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;

                // The Data Transfer Control heading gets a blank group cell; its tag references
                // the settings entity, not the transfer.
                case ESelectionType.eDTSetting:
                    {
                        var cell = new TableCellInfo(string.Empty, true) { Tag = tag, BackColor = TableView.GroupColor };
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eDTSettingsTransferAt:
                    // For settings rows the tag's reference is the settings entity, which also
                    // supplies the errors checked after the switch.
                    settingsEntity = context.Project.TryBind<DataTransferSettingsEntity>(tag.Reference);
                    {
                        optionSpec = new OptionSpec();
                        // The option list comes from a member accessed on the type itself, so it
                        // does not depend on this instance. Values are enum names and labels come
                        // from TransferAtTypeStrings.
                        var ps = DataTransferSettingsEntity.GetValidTransferAtOptions;
                        var options = new List<string>();
                        var labels = new List<string>();
                        foreach (var o in ps)
                        {
                            options.Add(o.ToString());
                            labels.Add(TransferAtTypeStrings[o]);
                        }

                        optionSpec.Options = options.ToArray();
                        optionSpec.OptionLabels = labels.ToArray();
                    }

                    // The default and the cell value are both the enum name, which is the form
                    // SetDataTransferSettingsEntityCellData compares against.
                    optionSpec.Default = settingsEntity.TransferAt.ToString();
                    {
                        var cell = new TableCellInfo(optionSpec, settingsEntity.TransferAt.ToString())
                        {
                            Tag = tag
                        };
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eDTSettingsUnderRelaxation:
                    settingsEntity = context.Project.TryBind<DataTransferSettingsEntity>(tag.Reference);
                    {
                        var curValue = new RealSpec<double>();
                        // Formatted with the invariant culture, so a factor of 0.75 appears as
                        // "0.75" in every locale, matching the invariant parse in
                        // SetDataTransferSettingsEntityCellData.
                        var cell = new TableCellInfo(curValue, settingsEntity.UnderRelaxationFactor.ToString(CultureInfo.InvariantCulture)) { Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eDTSettingsConvergenceTarget:
                    settingsEntity = context.Project.TryBind<DataTransferSettingsEntity>(tag.Reference);
                    {
                        // The spec default of 0.01 applies only to the editor; the cell still
                        // shows the stored convergence target.
                        var curValue = new RealSpec<double> { Default = 0.01 };
                        var cell = new TableCellInfo(curValue, settingsEntity.ConvergenceTarget.ToString(CultureInfo.InvariantCulture)) { Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eDTSettingsRamping:
                    settingsEntity = context.Project.TryBind<DataTransferSettingsEntity>(tag.Reference);

                    {
                        optionSpec = new OptionSpec();
                        // Unlike TransferAt, the ramping options are asked of this settings
                        // instance, so they may vary per transfer.
                        var ps = settingsEntity.GetValidRampingOptions();
                        var options = new List<string>();
                        var labels = new List<string>();
                        foreach (var o in ps)
                        {
                            options.Add(o.ToString());
                            labels.Add(RampingTypeStrings[o]);
                        }

                        optionSpec.Options = options.ToArray();
                        optionSpec.OptionLabels = labels.ToArray();
                    }

                    optionSpec.Default = settingsEntity.Ramping.ToString();
                    {
                        var cell = new TableCellInfo(optionSpec, settingsEntity.Ramping.ToString()) { Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;
            }

            // Settings rows report errors from the settings entity; all other rows use the
            // transfer's errors, and an empty dictionary stands in when neither was bound.
            Dictionary<string, string> errors = settingsEntity != null ? settingsEntity.Errors : entity != null ? entity.Errors : new Dictionary<string, string>();
            
            {
                // Only rows listed in DataTransferProperties are checked. Each of them has a case
                // above that adds a cell, so appendixCells[0] exists here, and a matching error
                // recolours that cell and sets its tooltip to the error text.
                if (DataTransferProperties.TryGetValue(tag.SelectionType, out var prop6))
                {
                    if (errors.TryGetValue(prop6, out var error))
                    {
                        appendixCells[0].BackColor = TableView.UnderdefinedColor;
                        appendixCells[0].ToolTipText = error;
                    }
                }

                node.Cells = appendixCells;
            }
        }

        /// <summary>
        /// Builds the value cell for one analysis-settings row; the tag's reference is the analysis
        /// settings entity.
        /// </summary>
        internal static void CreateAppendixCellsForAnalysisSettings(TreeNodeInfo node, IExecutionContext context, SCDetailTag tag)
        {
            var appendixCells = new List<TableCellInfo>();
            var entity = context.Project.TryBind<AnalysisSettingsEntity>(tag.Reference);
            OptionSpec optionSpec = null;
            switch (tag.SelectionType)
            {
                case ESelectionType.eAnalysisSettingsAnalysisType:
                    {
                        // The current analysis type is added when it is not among the valid ones,
                        // so a now-invalid choice still shows and can be changed away from.
                        var ps = entity.GetValidAnalysisTypes();
                        if (!ps.Contains(entity.AnalysisType))
                        {
                            ps.Add(entity.AnalysisType);
                        }

                        // Options are the localized labels in the valid-list order. Both the
                        // values and the labels of the spec are these labels, as the setter
                        // expects.
                        var options = new string[ps.Count];
                        var i = 0;
                        foreach (var t in ps)
                        {
                            options[i] = AnalysisTypeStrings[t];
                            i++;
                        }

                        var value = AnalysisTypeStrings[entity.AnalysisType];
                        optionSpec = SCDetailModelUtils.CreateBasicOptionSpec(options, options);
                        {
                            // A single option makes the cell read-only and read-only coloured. For
                            // example, valid [Transient] with current Transient gives one option
                            // and no choice.
                            var cell = new TableCellInfo(optionSpec, value, options.Length == 1)
                            {
                                BackColor = options.Length > 1 ? TableView.ReadWriteCellColor : TableView.ReadOnlyCellColor,
                                Tag = tag
                            };
                            appendixCells.Add(cell);
                        }
                    }

                    break;

                case ESelectionType.eAnalysisSettingsInitializationControls:
                case ESelectionType.eAnalysisSettingsDurationControls:
                case ESelectionType.eAnalysisSettingsIterationControls:
                    {
                        // The three group headings get blank group cells so that they can be
                        // expanded by GetChildrenForAnalysisSettings.
                        var cell = new TableCellInfo(string.Empty, true) { BackColor = TableView.GroupColor, Tag = tag, Spec = new StringSpec() };
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eAnalysisSettingsCouplingInitialization:
                    {
                        // Unlike the other dropdowns, initialization has separate option values
                        // and labels, and the helper also supplies the current selection.
                        Utils.GetInitializationOptions(entity, out var labels, out var options, out var selection);
                        optionSpec = SCDetailModelUtils.CreateBasicOptionSpec(options.ToArray(), labels.ToArray());
                        var cell = new TableCellInfo(optionSpec, selection) { BackColor = TableView.ReadWriteCellColor, Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eAnalysisSettingsDurationDefinedBy:
                    {
                        // Same pattern as the analysis type: the current mode is appended if no
                        // longer valid, and labels double as values.
                        var ps = entity.GetValidDurationOptions();
                        if (!ps.Contains(entity.DurationDefinedBy))
                        {
                            ps.Add(entity.DurationDefinedBy);
                        }

                        var options = new string[ps.Count];
                        var i = 0;
                        foreach (var t in ps)
                        {
                            options[i] = DurationTypeStrings[t];
                            i++;
                        }

                        var value = DurationTypeStrings[entity.DurationDefinedBy];
                        optionSpec = SCDetailModelUtils.CreateBasicOptionSpec(options, options);
                        {
                            var cell = new TableCellInfo(optionSpec, value) { BackColor = TableView.ReadWriteCellColor, Tag = tag };
                            appendixCells.Add(cell);
                        }
                    }

                    break;

                case ESelectionType.eAnalysisSettingsStartTime:
                    {
                        var spec = new RealSpec<double>();
                        string curValue = string.Empty;
                        // An unset start time shows as an empty cell. Only the number is shown,
                        // formatted invariantly; the unit stays with the stored quantity and is
                        // reused by the setter.
                        if (entity.StartTime != null)
                        {
                            var t = entity.StartTime.Value;
                            curValue = t.ToString(CultureInfo.InvariantCulture);
                        }

                        var cell = new TableCellInfo(spec, curValue) { Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eAnalysisSettingsDurationEndTime:
                    {
                        var spec = new RealSpec<double>();
                        string curValue = string.Empty;
                        if (entity.EndTime != null)
                        {
                            var t = entity.EndTime.Value;
                            curValue = t.ToString(CultureInfo.InvariantCulture);
                        }

                        var cell = new TableCellInfo(spec, curValue) { Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eAnalysisSettingsDurationSteps:
                    {
                        var spec = new IntegerSpec<int>();
                        // Integer rows format the stored count invariantly so that
                        // SetAnalysisSettingsEntityCellData can read it back with Convert.ToInt32.
                        var cell = new TableCellInfo(spec, entity.NumberOfSteps.ToString(CultureInfo.InvariantCulture)) { Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eAnalysisSettingsStepSize:
                    {
                        var spec = new RealSpec<double>();
                        string curValue = string.Empty;
                        if (entity.StepSize != null)
                        {
                            // Same as start time: the number only, and empty when unset. The row
                            // label adds " [s]".
                            curValue = entity.StepSize.Value.ToString(CultureInfo.InvariantCulture);
                        }

                        var cell = new TableCellInfo(spec, curValue) { Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eAnalysisSettingsMinimumIterations:
                    {
                        var spec = new IntegerSpec<int>();
                        var cell = new TableCellInfo(spec, entity.MinimumIteration.ToString(CultureInfo.InvariantCulture)) { Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;

                case ESelectionType.eAnalysisSettingsMaximumIterations:
                    {
                        var spec = new IntegerSpec<int>();
                        var cell = new TableCellInfo(spec, entity.MaximumIteration.ToString(CultureInfo.InvariantCulture)) { Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;
            }

            {
                // Every key in AnalysisSettingProperties has a case above that adds a cell, so
                // appendixCells[0] is present whenever this lookup succeeds.
                if (AnalysisSettingProperties.TryGetValue(tag.SelectionType, out var prop5))
                {
                    if (entity.Errors.TryGetValue(prop5, out var error))
                    {
                        appendixCells[0].BackColor = TableView.UnderdefinedColor;
                        appendixCells[0].ToolTipText = error;
                    }
                }

                node.Cells = appendixCells;
            }
        }

        /// <summary>
        /// Builds the dropdown cell for one row of the solution sequence, selected by tag.Index.
        /// </summary>
        internal static void CreateAppendixCellsForSequenceControl(TreeNodeInfo node, SCDetailTag tag)
        {
            var appendixCells = new List<TableCellInfo>();
            var entity = CurrentContext.AsQueryContext.Project.TryBind<SequenceControlEntity>(tag.Reference);
            switch (tag.SelectionType)
            {
                case ESelectionType.eSequenceControlEntry:
                    {
                        // The allowed sequence numbers become invariant strings, used as both
                        // values and labels, which SetSequenceControlEntityCellData parses back
                        // with Convert.ToInt32.
                        var ps = entity.GetValidSequenceOptions();
                        var possibleValues = new string[ps.Length];
                        for (var i = 0; i < ps.Length; i++)
                        {
                            possibleValues[i] = ps[i].ToString(CultureInfo.InvariantCulture);
                        }

                        // The sequence values are copied to an array so the row can be read by
                        // position. This relies on enumerating Sequence in the same order as
                        // GetChildrenForSequenceControl did when it assigned indexes; for example,
                        // {P1: 1, P2: 2} with index 1 shows "2".
                        var valueArray = new int[entity.Sequence.Count];
                        entity.Sequence.Values.CopyTo(valueArray, 0);
                        var value = valueArray[tag.Index].ToString(CultureInfo.InvariantCulture);

                        var optionSpec = SCDetailModelUtils.CreateBasicOptionSpec(possibleValues, possibleValues);
                        var cell = new TableCellInfo(optionSpec, value) { BackColor = TableView.ReadWriteCellColor, Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;
            }

            node.Cells = appendixCells;
        }

        /// <summary>
        /// Builds the debug-level dropdown for one visible DebugOutputControls property, chosen by
        /// tag.Index.
        /// </summary>
        internal static void CreateAppendixCellsForDebugControl(TreeNodeInfo node, SCDetailTag tag)
        {
            var appendixCells = new List<TableCellInfo>();
            var entity = CurrentContext.AsQueryContext.Project.TryBind<DebugOutputControls>(tag.Reference);
            switch (tag.SelectionType)
            {
                case ESelectionType.eDebugControlEntity:
                    {
                        // Starts from every DebugLevel name. GlobalLevel has Default removed from
                        // its choices, while every other property keeps it.
                        var possibleValues = Enum.GetNames(typeof(DebugLevel));
                        var property = DebugOutputControls.VisibleProperties[tag.Index];
                        if (property == nameof(DebugOutputControls.GlobalLevel))
                        {
                            var l = new List<string>(possibleValues);
                            l.Remove(DebugLevel.Default.ToString());
                            possibleValues = l.ToArray();
                        }

                        var debugLevelStrings = DebugOutputControls.DebugLevelStrings;
                        // Properties in the "DataTransfers" group, apart from DataTransfersLevel
                        // itself, use the separate data-transfer label table; each offered level
                        // must have an entry in whichever table is chosen.
                        if ((DebugOutputControls.PropertyGroups[property] == "DataTransfers") && (property != nameof(DebugOutputControls.DataTransfersLevel)))
                        {
                            debugLevelStrings = DebugOutputControls.DataTransferDebugLevelStrings;
                        }

                        var supported = new string[possibleValues.Length];
                        for (var i = 0; i < possibleValues.Length; i++)
                        {
                            supported[i] = debugLevelStrings[(DebugLevel)Enum.Parse(typeof(DebugLevel), possibleValues[i])];
                        }

                        var properties = entity.GetProperties();
                        // The cell value is the enum name of the current level, which is also what
                        // SetDebugControlEntityCellData parses with Enum.Parse.
                        var value = properties[DebugOutputControls.VisibleProperties[tag.Index]].ToString();
                        var optionSpec = SCDetailModelUtils.CreateBasicOptionSpec(supported, possibleValues);
                        var cell = new TableCellInfo(optionSpec, value) { BackColor = TableView.ReadWriteCellColor, Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;
            }

            node.Cells = appendixCells;
        }

        /// <summary>
        /// Builds the cell for one intermediate restart-data property, named by tag.OptionalKey.
        /// </summary>
        internal static void CreateAppendixCellsForResultFilesOutputControls(TreeNodeInfo node, SCDetailTag tag)
        {
            var appendixCells = new List<TableCellInfo>();
            switch (tag.SelectionType)
            {
                case ESelectionType.eIntermediateResultFileOutputControlsEntity:
                    {
                        var outputControls = CurrentContext.AsQueryContext.Project.TryBind<IntermediateResultFilesOutputControls>(tag.Reference);
                        var property = tag.OptionalKey;

                        switch (property)
                        {
                            case "OutputFrequency":
                                {
                                    // Every OutputFrequencyType name is offered; labels come from
                                    // OutputFrequencyStrings, and the value is the enum name that
                                    // the setter parses back.
                                    var possibleValues = Enum.GetNames(typeof(OutputFrequencyType));
                                    var supported = new string[possibleValues.Length];
                                    for (var i = 0; i < possibleValues.Length; i++)
                                    {
                                        supported[i] =
                                            IntermediateResultFilesOutputControls.OutputFrequencyStrings[
                                            (OutputFrequencyType)Enum.Parse(
                                                typeof(OutputFrequencyType),
                                                possibleValues[i])];
                                    }

                                    var curValue = outputControls.OutputFrequency.ToString();
                                    var optionSpec = SCDetailModelUtils.CreateBasicOptionSpec(supported, possibleValues);
                                    var cell = new TableCellInfo(optionSpec, curValue)
                                    {
                                        BackColor = TableView.ReadWriteCellColor,
                                            Tag = tag
                                    };
                                    appendixCells.Add(cell);
                                }

                                break;

                            case "StepInterval":
                                {
                                    // The step interval is a plain cell built from the stored
                                    // value rather than a dropdown;
                                    // SetResultFilesOutputControlsEntityCellData reads it back
                                    // with int.Parse.
                                    var cell = new TableCellInfo(outputControls.StepInterval, false)
                                    {
                                        BackColor = TableView.ReadWriteCellColor,
                                            Tag = tag
                                    };
                                    appendixCells.Add(cell);
                                }

                                break;
                        }

                        // Errors are keyed by the same property name held in OptionalKey, and a
                        // match recolours the first cell and sets its tooltip.
                        if (outputControls.Errors.TryGetValue(property, out var error))
                        {
                            appendixCells[0].BackColor = TableView.UnderdefinedColor;
                            appendixCells[0].ToolTipText = error;
                        }

                        node.Cells = appendixCells;
                    }
                    break;
            }

            node.Cells = appendixCells;
        }

        /// <summary>
        /// Builds region rows. At the top level, several regions each get an expanded heading; a
        /// single region gets its Topology row followed by one row per input variable and one per
        /// output variable. When expanding, a region heading yields those same rows, and a variable
        /// row yields its Physical Type row.
        /// </summary>
        internal List<TreeNodeInfo> GetChildrenForParticipant(TreeNodeInfo parent)
        {
            var children = new List<TreeNodeInfo>();
            SCDetailTag tag = null;
            TreeNodeInfo parentNode = null;
            if (parent == null)
            {
                if (entityRefs.Count > 1)
                {
                    foreach (var entityRef in entityRefs)
                    {
                        // Each region is read under its own container's read lock while its node
                        // is built.
                        using (CurrentContext.AsQueryContext.ContainerReadLock(entityRef.Container))
                        {
                            switch (entityRef.Type)
                            {
                                case "SystemCouplingRegion":
                                    {
                                        tag = new SCDetailTag(entityRef, ESelectionType.eRegionHeading);
                                        var region = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingRegion>(entityRef);
                                        parentNode = SCDetailModelUtils.AddNode(tag,region.DisplayText, "facecomp", true, TableView.GroupColor);
                                        parentNode.IsExpanded = true;
                                        CreateAppendixCells(parentNode, CurrentContext.AsQueryContext, tag);
                                        children.Add(parentNode);
                                        break;
                                    }
                            }
                        }
                    }
                }
                else
                {
                    // Only entityRefs[0] is used in the single-selection case.
                    using (CurrentContext.AsQueryContext.ContainerReadLock(entityRefs[0].Container))
                    {
                        switch (entityRefs[0].Type)
                        {
                            case "SystemCouplingRegion":
                                tag = new SCDetailTag(entityRefs[0], ESelectionType.eTopology);
                                parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Topology"), null, true, TableView.ReadWriteCellColor);
                                CreateAppendixCells(parentNode, CurrentContext.AsQueryContext, tag);
                                children.Add(parentNode);

                                IEnumerable<DataReference> availableVariables;
                                // The variable query runs inside a SuspendContainerLock scope for
                                // the same container whose read lock is held by the enclosing
                                // using, and the result is iterated only after that scope ends.
                                using (CurrentContext.AsQueryContext.SuspendContainerLock(entityRefs[0].Container))
                                {
                                    availableVariables = GetVariables.InvokeAndWait(
                                        CurrentContext.AsQueryContext, entityRefs[0], InputOutput.Input);
                                }

                                foreach (var availableVariable in availableVariables)
                                {
                                    tag = new SCDetailTag(availableVariable, ESelectionType.eInputVariable);
                                    parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Input"), "inputvariable", true, TableView.ReadWriteCellColor);
                                    parentNode.IsExpanded = true;
                                    CreateAppendixCells(parentNode, CurrentContext.AsQueryContext, tag);
                                    children.Add(parentNode);
                                }

                                IEnumerable<DataReference> availableOutputVariables;
                                using (CurrentContext.AsQueryContext.SuspendContainerLock(entityRefs[0].Container))
                                {
                                    availableOutputVariables = GetVariables.InvokeAndWait(
                                        CurrentContext.AsQueryContext, entityRefs[0], InputOutput.Output);
                                }

                                foreach (var availableVariable in availableOutputVariables)
                                {
                                    tag = new SCDetailTag(availableVariable, ESelectionType.eOutputVariable);
                                    parentNode = SCDetailModelUtils.AddNode(
                                        tag, Message.Format("Output"), "outputvariable", true, TableView.ReadWriteCellColor);
                                    parentNode.IsExpanded = true;
                                    CreateAppendixCells(parentNode, CurrentContext.AsQueryContext, tag);
                                    children.Add(parentNode);
                                }

                                break;
                        }
                    }
                }
            }
            else
            {
                // The parent's tag decides which level is being expanded; a parent whose tag is
                // not an SCDetailTag yields no children.
                tag = ((TableCellInfo)parent).Tag as SCDetailTag;
                if (tag != null)
                {
                    switch (tag.Selection)
                    {
                        case ESelectionType.eRegionHeading:
                            // Saved because tag is overwritten with variable tags in the input
                            // loop below. The input query still uses the region through the
                            // topology tag, while the output query needs this saved reference.
                            var regionReference = tag.Reference;
                            tag = new SCDetailTag(tag.Reference, ESelectionType.eTopology);
                            parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Topology"), null, true, TableView.ReadWriteCellColor);
                            CreateAppendixCells(parentNode, CurrentContext.AsQueryContext, tag);
                            children.Add(parentNode);

                            var availableInputVariables = GetVariables.InvokeAndWait(
                                CurrentContext.AsQueryContext, tag.Reference, InputOutput.Input);
                            foreach (var availableVariable in availableInputVariables)
                            {
                                tag = new SCDetailTag(
                                    availableVariable, ESelectionType.eInputVariable);
                                parentNode = SCDetailModelUtils.AddNode(tag, "Input", "inputvariable", true, TableView.ReadWriteCellColor);
                                parentNode.IsExpanded = true;
                                CreateAppendixCells(parentNode, CurrentContext.AsQueryContext, tag);
                                children.Add(parentNode);
                            }

                            var availableOutputVariables = GetVariables.InvokeAndWait(
                                CurrentContext.AsQueryContext, regionReference, InputOutput.Output);
                            foreach (var availableVariable in availableOutputVariables)
                            {
                                tag = new SCDetailTag(
                                    availableVariable, ESelectionType.eOutputVariable);
                                parentNode = SCDetailModelUtils.AddNode(tag, "Output", "outputvariable", true, TableView.ReadWriteCellColor);
                                parentNode.IsExpanded = true;
                                CreateAppendixCells(parentNode, CurrentContext.AsQueryContext, tag);
                                children.Add(parentNode);
                            }

                            break;

                        case ESelectionType.eInputVariable:
                            // The sub-node keeps the variable reference, so
                            // CreateAppendixCellsForParticipant shows that variable's physical
                            // type.
                            tag = new SCDetailTag(tag.Reference, ESelectionType.eInputSubNode);
                            parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Physical Type"), null, true, TableView.ReadWriteCellColor);
                            parentNode.TextAlignment = Alignment.MiddleCenter;
                            CreateAppendixCells(parentNode, CurrentContext.AsQueryContext, tag);
                            children.Add(parentNode);
                            break;

                        case ESelectionType.eOutputVariable:
                            tag = new SCDetailTag(tag.Reference, ESelectionType.eOutputSubNode);
                            parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Physical Type"), null, true, TableView.ReadWriteCellColor);
                            parentNode.TextAlignment = Alignment.MiddleCenter;
                            CreateAppendixCells(parentNode, CurrentContext.AsQueryContext, tag);
                            children.Add(parentNode);
                            break;
                    }
                }
            }

            return children;
        }

        /// <summary>
        /// Builds data transfer rows. At the top level, several transfers each get a heading with a
        /// state image; a single transfer gets Source, Target and Data Transfer Control rows.
        /// Expanding a Source or Target heading gives Participant, Region and Variable rows, and
        /// expanding the control heading gives the settings rows.
        /// </summary>
        internal List<TreeNodeInfo> GetChildrenForDataTransferEntity(TreeNodeInfo parent)
        {
            var children = new List<TreeNodeInfo>();
            SCDetailTag tag = null;
            TreeNodeInfo parentNode = null;
            if (parent == null)
            {
                if (entityRefs.Count > 1)
                {
                    foreach (var entityRef in entityRefs)
                    {
                        using (CurrentContext.AsQueryContext.ContainerReadLock(entityRef.Container))
                        {
                            switch (entityRef.Type)
                            {
                                case "DataTransfer":
                                    {
                                        tag = new SCDetailTag(entityRef, ESelectionType.eDataTransferHeading);

                                        var dateTransferEntity = CurrentContext.AsQueryContext.Project.TryBind<DataTransferEntity>(entityRef);
                                        parentNode = SCDetailModelUtils.AddNode(tag, dateTransferEntity.DisplayText, "transferdata24x16", true, TableView.ReadOnlyCellColor);
                                        // Suppressed takes priority over attention-required when
                                        // both hold, so only one state image is set.
                                        if (dateTransferEntity.IsSuppressed)
                                        {
                                            parentNode.StateImage = "Suppress24x16";
                                        }
                                        else if (dateTransferEntity.ObjectState == State.AttentionRequired)
                                        {
                                            parentNode.StateImage = "AttentionRequired24x16";
                                        }

                                        parentNode.IsExpanded = true;
                                        CreateAppendixCells(parentNode, CurrentContext.AsQueryContext, tag);
                                        children.Add(parentNode);
                                    }

                                    break;
                            }
                        }
                    }
                }
                else
                {
                    tag = new SCDetailTag(entityRefs[0], ESelectionType.eDTSourceHeading);
                    parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Source"), null, true, TableView.GroupColor);
                    parentNode.IsExpanded = true;
                    CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                    children.Add(parentNode);

                    tag = new SCDetailTag(entityRefs[0], ESelectionType.eDTTargetHeading);
                    parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Target"), null, true, TableView.GroupColor);
                    CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                    parentNode.IsExpanded = true;
                    children.Add(parentNode);

                    var entity = CurrentContext.AsCommandContext.Project.TryBind<DataTransferEntity>(entityRefs[0]);

                    // The control heading is tagged with the transfer's settings reference, so its
                    // children and edits work on the settings entity; SetCellData routes them by
                    // that reference's type.
                    tag = new SCDetailTag(entity.TransferSettings, ESelectionType.eDTSetting);
                    parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Data Transfer Control"), null, true, TableView.GroupColor);
                    parentNode.IsExpanded = true;
                    CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                    children.Add(parentNode);
                }
            }
            else
            {
                tag = ((TableCellInfo)parent).Tag as SCDetailTag;
                if (tag != null)
                {
                    using (CurrentContext.AsQueryContext.ContainerReadLock(tag.Reference.Container))
                    {
                        switch (tag.Selection)
                        {
                            case ESelectionType.eDTSourceHeading:
                                // Each new tag is built from the previous tag's Reference, so all
                                // three rows share the transfer reference and differ only in
                                // selection type.
                                tag = new SCDetailTag(tag.Reference, ESelectionType.eDTSourceParticipant);
                                parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Participant"), null, true, TableView.ReadWriteCellColor);
                                CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                children.Add(parentNode);

                                tag = new SCDetailTag(tag.Reference, ESelectionType.eDTSourceRegion);
                                parentNode = SCDetailModelUtils.AddNode(
                                    tag, Message.Format("Region"), null, true, TableView.ReadWriteCellColor);
                                CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                children.Add(parentNode);

                                tag = new SCDetailTag(tag.Reference, ESelectionType.eDTSourceVariable);
                                parentNode = SCDetailModelUtils.AddNode(
                                    tag, Message.Format("Variable"), null, true, TableView.ReadWriteCellColor);
                                CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                children.Add(parentNode);
                                break;

                            case ESelectionType.eDTTargetHeading:
                                tag = new SCDetailTag(tag.Reference, ESelectionType.eDTTargetParticipant);
                                parentNode = SCDetailModelUtils.AddNode(
                                    tag, Message.Format("Participant"), null, true, TableView.ReadWriteCellColor);
                                CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                children.Add(parentNode);

                                tag = new SCDetailTag(
                                    tag.Reference, ESelectionType.eDTTargetRegion);
                                parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Region"), null, true, TableView.ReadWriteCellColor);
                                CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                children.Add(parentNode);

                                tag = new SCDetailTag(
                                    tag.Reference, ESelectionType.eDTTargetVariable);
                                parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Variable"), null, true, TableView.ReadWriteCellColor);
                                CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                children.Add(parentNode);

                                break;
                            case ESelectionType.eDTSetting:
                                {
                                    var settingsEntity =
                                        CurrentContext.AsCommandContext.Project.TryBind<DataTransferSettingsEntity>(
                                            tag.Reference);
                                    tag = new SCDetailTag(
                                        tag.Reference,
                                        ESelectionType.eDTSettingsTransferAt);
                                    parentNode = SCDetailModelUtils.AddNode(
                                        tag, Message.Format("Transfer At"), null, true, TableView.ReadWriteCellColor);
                                    CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                    children.Add(parentNode);

                                    // Under relaxation, convergence target and ramping rows appear
                                    // only for StartOfIteration; with StartOfStep the control
                                    // group shows the Transfer At row alone.
                                    if (settingsEntity.TransferAt == TransferAtType.StartOfIteration)
                                    {
                                        tag = new SCDetailTag(
                                            tag.Reference, ESelectionType.eDTSettingsUnderRelaxation);
                                        parentNode = SCDetailModelUtils.AddNode(
                                            tag,
                                            Message.Format("Under Relaxation Factor"),
                                            null, true, TableView.ReadWriteCellColor);
                                        CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                        children.Add(parentNode);

                                        tag = new SCDetailTag(
                                            tag.Reference, ESelectionType.eDTSettingsConvergenceTarget);
                                        parentNode = SCDetailModelUtils.AddNode(
                                            tag, Message.Format("RMS Convergence Target"), null, true, TableView.ReadWriteCellColor);
                                        CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                        children.Add(parentNode);

                                        tag = new SCDetailTag(
                                            tag.Reference, ESelectionType.eDTSettingsRamping);
                                        var tooltip = Message.Format("Ramping");
                                        parentNode = SCDetailModelUtils.AddNode(
                                            tag, Message.Format("Ramping"), null,
                                            true, TableView.ReadWriteCellColor, tooltip);
                                        CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                        children.Add(parentNode);
                                    }
                                }

                                break;

                            // A transfer heading from a multi-selection expands to the same three
                            // rows that a single selection shows at the top level.
                            case ESelectionType.eDataTransferHeading:
                                {
                                    tag = new SCDetailTag(tag.Reference, ESelectionType.eDTSourceHeading);
                                    parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Source"), null, true, TableView.GroupColor);
                                    parentNode.IsExpanded = true;
                                    CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                    children.Add(parentNode);

                                    tag = new SCDetailTag(tag.Reference, ESelectionType.eDTTargetHeading);
                                    parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Target"), null, true, TableView.GroupColor);
                                    CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                    parentNode.IsExpanded = true;
                                    children.Add(parentNode);

                                    var entity = CurrentContext.AsCommandContext.Project.TryBind<DataTransferEntity>(tag.Reference);

                                    tag = new SCDetailTag(entity.TransferSettings, ESelectionType.eDTSetting);
                                    parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Data Transfer Control"), null, true, TableView.GroupColor);
                                    parentNode.IsExpanded = true;
                                    CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                    children.Add(parentNode);
                                }

                                break;
                        }
                    }
                }
            }

            return children;
        }

        /// <summary>
        /// Builds analysis-settings rows: at the top level the Analysis Type row and three expanded
        /// group headings; each heading then expands to rows that depend on the current settings.
        /// </summary>
        internal List<TreeNodeInfo> GetChildrenForAnalysisSettings(TreeNodeInfo parent)
        {
            var children = new List<TreeNodeInfo>();
            SCDetailTag tag = null;
            TreeNodeInfo parentNode = null;
            if (parent == null)
            {
                foreach (var entityRef in entityRefs)
                {
                    using (CurrentContext.AsQueryContext.ContainerReadLock(entityRef.Container))
                    {
                        switch (entityRef.Type)
                        {
                            case "AnalysisSettings":
                                tag = new SCDetailTag(entityRef, ESelectionType.eAnalysisSettingsAnalysisType);
                                parentNode = SCDetailModelUtils.AddNode(
                                    tag, Message.Format("Analysis Type"), null, true, TableView.ReadWriteCellColor);
                                CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                children.Add(parentNode);

                                tag = new SCDetailTag(entityRef, ESelectionType.eAnalysisSettingsInitializationControls);
                                parentNode = SCDetailModelUtils.AddNode(
                                    tag, Message.Format("Initialization Controls"), null, true, TableView.GroupColor);
                                CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                parentNode.IsExpanded = true;
                                children.Add(parentNode);

                                tag = new SCDetailTag(
                                    entityRef, ESelectionType.eAnalysisSettingsDurationControls);
                                parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Duration Controls"), null, true, TableView.GroupColor);
                                CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                parentNode.IsExpanded = true;
                                children.Add(parentNode);

                                tag = new SCDetailTag(
                                    entityRef, ESelectionType.eAnalysisSettingsIterationControls);
                                parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Step Controls"), null, true, TableView.GroupColor);
                                CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                parentNode.IsExpanded = true;
                                children.Add(parentNode);

                                break;
                        }
                    }
                }
            }
            else
            {
                tag = ((TableCellInfo)parent).Tag as SCDetailTag;
                if (tag != null)
                {
                    using (CurrentContext.AsQueryContext.ContainerReadLock(tag.Reference.Container))
                    {
                        var entity = CurrentContext.AsQueryContext.Project.TryBind<AnalysisSettingsEntity>(tag.Reference);
                        // The entity is bound from the parent's tag reference, and nothing is
                        // added if the binding yields null.
                        if (entity != null)
                        {
                            switch (tag.SelectionType)
                            {
                                case ESelectionType.eAnalysisSettingsInitializationControls:
                                    {
                                        tag = new SCDetailTag(
                                            tag.Reference, ESelectionType.eAnalysisSettingsCouplingInitialization);
                                        parentNode = SCDetailModelUtils.AddNode(
                                            tag, Message.Format("Coupling Initialization"), null, true, TableView.ReadWriteCellColor);
                                        CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                        children.Add(parentNode);

                                        // The Start Time row appears only for a transient analysis
                                        // that restarts from a step or time.
                                        if ((entity.AnalysisType == CoupledAnalysisType.Transient)
                                            && (entity.Initialization == InitializationType.RestartStepTime))
                                        {
                                            tag = new SCDetailTag(
                                                tag.Reference, ESelectionType.eAnalysisSettingsStartTime);
                                            parentNode = SCDetailModelUtils.AddNode(
                                                tag, Message.Format("Start Time"), null, true, TableView.ReadWriteCellColor);
                                            CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                            children.Add(parentNode);
                                        }
                                    }
                                    break;

                                case ESelectionType.eAnalysisSettingsDurationControls:
                                    {
                                        tag = new SCDetailTag(tag.Reference, ESelectionType.eAnalysisSettingsDurationDefinedBy);
                                        parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Duration Defined By"), null, true, TableView.ReadWriteCellColor);
                                        CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                        children.Add(parentNode);

                                        // Exactly one of Number Of Steps or End Time follows
                                        // Duration Defined By, matching the current mode; the End
                                        // Time label carries " [s]".
                                        switch (entity.DurationDefinedBy)
                                        {
                                            case DurationType.NumberOfSteps:
                                                tag = new SCDetailTag(tag.Reference, ESelectionType.eAnalysisSettingsDurationSteps);
                                                parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Number Of Steps"), null, true, TableView.ReadWriteCellColor);
                                                break;

                                            case DurationType.EndTime:
                                                tag = new SCDetailTag(tag.Reference, ESelectionType.eAnalysisSettingsDurationEndTime);
                                                parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("End Time") + " [s]",null, true, TableView.ReadWriteCellColor);
                                                break;
                                        }

                                        CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                        children.Add(parentNode);
                                    }

                                    break;

                                case ESelectionType.eAnalysisSettingsIterationControls:
                                    // Step Size is shown only for transient analyses; the minimum
                                    // and maximum iteration rows always follow.
                                    if (entity.AnalysisType == CoupledAnalysisType.Transient)
                                    {
                                        tag = new SCDetailTag(
                                            tag.Reference, ESelectionType.eAnalysisSettingsStepSize);
                                        parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Step Size") + " [s]", null, true, TableView.ReadWriteCellColor);
                                        CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                        children.Add(parentNode);
                                    }

                                    tag = new SCDetailTag(
                                        tag.Reference, ESelectionType.eAnalysisSettingsMinimumIterations);
                                    parentNode = SCDetailModelUtils.AddNode(
                                        tag, Message.Format("Minimum Iterations"), null, true, TableView.ReadWriteCellColor);
                                    CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                    children.Add(parentNode);

                                    tag = new SCDetailTag(
                                        tag.Reference, ESelectionType.eAnalysisSettingsMaximumIterations);
                                    parentNode = SCDetailModelUtils.AddNode(
                                        tag, Message.Format("Maximum Iterations"), null, true, TableView.ReadWriteCellColor);
                                    CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                    children.Add(parentNode);

                                    break;
                            }
                        }
                    }
                }
            }

            return children;
        }

        /// <summary>
        /// One row per sequence entry, named by its participant. The running index stored in each
        /// tag is what CreateAppendixCellsForSequenceControl and SetSequenceControlEntityCellData
        /// use to find the entry again.
        /// </summary>
        internal List<TreeNodeInfo> GetChildrenForSequenceControl(TreeNodeInfo parent)
        {
            var children = new List<TreeNodeInfo>();
            if (parent == null)
            {
                foreach (var entityRef in entityRefs)
                {
                    using (CurrentContext.AsQueryContext.ContainerReadLock(entityRef.Container))
                    {
                        switch (entityRef.Type)
                        {
                            case "SequenceControl":
                                var entity = CurrentContext.AsQueryContext.Project.TryBind<SequenceControlEntity>(entityRef);
                                var index = 0;
                                foreach (var sequenceEntry in entity.Sequence)
                                {
                                    var participant =
                                        CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingCoSimulationParticipant>(sequenceEntry.Key);
                                    SCDetailTag tag = new SCDetailTag(
                                        entityRef, ESelectionType.eSequenceControlEntry, index);
                                    TreeNodeInfo parentNode = SCDetailModelUtils.AddNode(
                                        tag, participant.DisplayText, null, true, TableView.ReadWriteCellColor);
                                    CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                    children.Add(parentNode);
                                    index++;
                                }

                                break;
                        }

                        // This break leaves the foreach, so only the first reference is read.
                        break;
                    }
                }
            }

            return children;
        }

        /// <summary>
        /// One row per visible debug property, with the property's position stored as the tag
        /// index.
        /// </summary>
        internal List<TreeNodeInfo> GetChildrenForDebugControls(TreeNodeInfo parent)
        {
            var children = new List<TreeNodeInfo>();
            if (parent == null)
            {
                foreach (var entityRef in entityRefs)
                {
                    using (CurrentContext.AsQueryContext.ContainerReadLock(entityRef.Container))
                    {
                        switch (entityRef.Type)
                        {
                            case "DebugOutputControls":
                                for (var i = 0; i < DebugOutputControls.VisibleProperties.Count; i++)
                                {
                                    var property = DebugOutputControls.VisibleProperties[i];
                                    SCDetailTag tag = new SCDetailTag(
                                        entityRef, ESelectionType.eDebugControlEntity, i);
                                    TreeNodeInfo parentNode = SCDetailModelUtils.AddNode(
                                        tag, DebugOutputControls.PropertyLabels[property], null, true, TableView.ReadWriteCellColor);
                                    // Properties with a group name get a DataReferenceSpec
                                    // carrying that group; the same group name also picks the
                                    // label table in CreateAppendixCellsForDebugControl.
                                    if (!string.IsNullOrEmpty(DebugOutputControls.PropertyGroups[property]))
                                    {
                                        parentNode.Spec = new DataReferenceSpec { Group = DebugOutputControls.PropertyGroups[property] };
                                    }

                                    // The name column is marked read-only; the level is edited
                                    // through the value cell built next.
                                    parentNode.ReadOnly = true;
                                    CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                    children.Add(parentNode);
                                }

                                break;
                        }

                        break;
                    }
                }
            }

            return children;
        }

        /// <summary>
        /// A single read-only Path row whose cell shows the solution file's full path; the spec's
        /// group is the entity's display text.
        /// </summary>
        internal List<TreeNodeInfo> GetChildrenForSolutionInformation(TreeNodeInfo parent)
        {
            var children = new List<TreeNodeInfo>();
            if (parent == null)
            {
                foreach (var entityRef in entityRefs)
                {
                    using (CurrentContext.AsQueryContext.ContainerReadLock(entityRef.Container))
                    {
                        switch (entityRef.Type)
                        {
                            case "SolutionInformation":
                                var entity = CurrentContext.AsQueryContext.Project.TryBind<SolutionInformationEntity>(entityRef);
                                SCDetailTag tag = new SCDetailTag(entityRef, ESelectionType.eSolutionInformationEntity);
                                TreeNodeInfo parentNode = SCDetailModelUtils.AddNode(tag, Message.Format("Path"), null, true, TableView.ReadWriteCellColor);
                                parentNode.Spec = new DataReferenceSpec { Group = entity.DisplayText };
                                parentNode.ReadOnly = true;
                                CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                children.Add(parentNode);
                                break;
                        }

                        break;
                    }
                }
            }

            return children;
        }

        /// <summary>
        /// One row per property returned by GetVisibleProperties, with the property name carried in
        /// OptionalKey for both cell building and editing.
        /// </summary>
        internal List<TreeNodeInfo> GetChildrenForResultFileOutputControls(TreeNodeInfo parent)
        {
            var children = new List<TreeNodeInfo>();
            if (parent == null)
            {
                foreach (var entityRef in entityRefs)
                {
                    using (CurrentContext.AsQueryContext.ContainerReadLock(entityRef.Container))
                    {
                        switch (entityRef.Type)
                        {
                            case "IntermediateResultFilesOutputControls":
                                var outputControls = CurrentContext.AsQueryContext.Project.TryBind<IntermediateResultFilesOutputControls>(entityRef);
                                var properties = outputControls.GetVisibleProperties();
                                foreach (var property in properties)
                                {
                                    SCDetailTag tag = new SCDetailTag(
                                        entityRef, ESelectionType.eIntermediateResultFileOutputControlsEntity) { OptionalKey = property };
                                    TreeNodeInfo parentNode = SCDetailModelUtils.AddNode(
                                        tag, IntermediateResultFilesOutputControls.PropertyLabels[property],
                                        null, true, TableView.ReadWriteCellColor);
                                    parentNode.ReadOnly = true;
                                    CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                    children.Add(parentNode);
                                }

                                break;
                        }

                        break;
                    }
                }
            }

            return children;
        }

        /// <summary>
        /// One row per key in the expert settings dictionary, named by the key, which is also
        /// stored in OptionalKey for later lookup.
        /// </summary>
        internal List<TreeNodeInfo> GetChildrenForExpertSettings(TreeNodeInfo parent)
        {
            var children = new List<TreeNodeInfo>();
            if (parent == null)
            {
                foreach (var entityRef in entityRefs)
                {
                    using (CurrentContext.AsQueryContext.ContainerReadLock(entityRef.Container))
                    {
                        switch (entityRef.Type)
                        {
                            case "ExpertSettings":
                                var settingsEntity = CurrentContext.AsQueryContext.Project.TryBind<ExpertSettingsEntity>(entityRef);
                                foreach (var keyValuePair in settingsEntity.Settings)
                                {
                                    SCDetailTag tag = new SCDetailTag(
                                        entityRef, ESelectionType.eExpertSettingsEntity) { OptionalKey = keyValuePair.Key };
                                    TreeNodeInfo parentNode = SCDetailModelUtils.AddNode(
                                        tag, keyValuePair.Key, null, true, TableView.ReadWriteCellColor);
                                    CreateAppendixCells(parentNode, CurrentContext.AsCommandContext, tag);
                                    children.Add(parentNode);
                                }

                                break;
                        }

                        break;
                    }
                }
            }

            return children;
        }

        /// <summary>
        /// Central dispatch used by every builder: the selection type picks the cell factory. A
        /// null tag, or a selection type not listed, leaves the node's cells untouched.
        /// </summary>
        protected static void CreateAppendixCells(TreeNodeInfo node, IExecutionContext context, SCDetailTag tag)
        {
            if (tag == null)
            {
                return;
            }

            switch (tag.Selection)
            {
                case ESelectionType.eInputVariable:
                case ESelectionType.eOutputVariable:
                case ESelectionType.eTopology:
                case ESelectionType.eInputSubNode:
                case ESelectionType.eOutputSubNode:
                case ESelectionType.eRegionHeading:
                    CreateAppendixCellsForParticipant(node, context, tag);
                    break;

                case ESelectionType.eDTSetting:
                // eDTTransferName has no case in the data transfer factory, so it ends up with an
                // empty cell list.
                case ESelectionType.eDTTransferName:
                case ESelectionType.eDTSettingsTransferAt:
                case ESelectionType.eDTSettingsUnderRelaxation:
                case ESelectionType.eDTSettingsConvergenceTarget:
                case ESelectionType.eDTSourceHeading:
                case ESelectionType.eDTTargetHeading:
                case ESelectionType.eDTSourceParticipant:
                case ESelectionType.eDTSourceRegion:
                case ESelectionType.eDTSourceVariable:
                case ESelectionType.eDTTargetParticipant:
                case ESelectionType.eDTTargetRegion:
                case ESelectionType.eDTTargetVariable:
                case ESelectionType.eDataTransferHeading:
                case ESelectionType.eDTSettingsRamping:
                    CreateAppendixCellsForDataTransferEntities(node, context, tag);
                    break;

                case ESelectionType.eAnalysisSettingsAnalysisType:
                case ESelectionType.eAnalysisSettingsInitializationControls:
                case ESelectionType.eAnalysisSettingsDurationControls:
                case ESelectionType.eAnalysisSettingsIterationControls:
                case ESelectionType.eAnalysisSettingsCouplingInitialization:
                case ESelectionType.eAnalysisSettingsDurationDefinedBy:
                case ESelectionType.eAnalysisSettingsStartTime:
                case ESelectionType.eAnalysisSettingsDurationEndTime:
                case ESelectionType.eAnalysisSettingsDurationSteps:
                case ESelectionType.eAnalysisSettingsStepSize:
                case ESelectionType.eAnalysisSettingsMinimumIterations:
                case ESelectionType.eAnalysisSettingsMaximumIterations:
                    CreateAppendixCellsForAnalysisSettings(node, context, tag);
                    break;

                case ESelectionType.eSequenceControlEntry:
                    CreateAppendixCellsForSequenceControl(node, tag);
                    break;

                case ESelectionType.eDebugControlEntity:
                    CreateAppendixCellsForDebugControl(node, tag);
                    break;

                case ESelectionType.eIntermediateResultFileOutputControlsEntity:
                    CreateAppendixCellsForResultFilesOutputControls(node, tag);
                    break;

                case ESelectionType.eExpertSettingsEntity:
                    CreateAppendixCellsForExpertSettings(node, tag);
                    break;

                case ESelectionType.eSolutionInformationEntity:
                    CreateAppendixCellsForSolutionInformation(node, tag);
                    break;
            }
        }

        private static void CreateAppendixCellsForExpertSettings(TreeNodeInfo node, SCDetailTag tag)
        {
            var appendixCells = new List<TableCellInfo>();
            switch (tag.SelectionType)
            {
                case ESelectionType.eExpertSettingsEntity:
                    {
                        var entity = CurrentContext.AsQueryContext.Project.TryBind<ExpertSettingsEntity>(tag.Reference);
                        // The current value is read straight from Settings, so the key in
                        // OptionalKey must still exist there.
                        var value = entity.Settings[tag.OptionalKey];
                        var valueOptions = ExpertSettingsEntity.GetValueOptions(tag.OptionalKey);
                        TableCellInfo cell;
                        // With known value options the cell becomes a dropdown, made read-only
                        // only when there is exactly one option and it equals the current value.
                        // Otherwise the setting is shown as a plain text cell.
                        if (valueOptions != null && valueOptions.Count != 0)
                        {
                            var options = valueOptions.ToArray();
                            var optionSpec = SCDetailModelUtils.CreateBasicOptionSpec(options, options);
                            cell = new TableCellInfo(optionSpec, value, options.Length == 1 && valueOptions.Contains(value));
                        }
                        else
                        {
                            cell = new TableCellInfo(value, false);
                        }

                        cell.BackColor = TableView.ReadWriteCellColor;
                        cell.Tag = tag;
                        appendixCells.Add(cell);
                    }

                    break;
            }

            node.Cells = appendixCells;
        }

        private static void CreateAppendixCellsForSolutionInformation(TreeNodeInfo node, SCDetailTag tag)
        {
            var appendixCells = new List<TableCellInfo>();
            switch (tag.SelectionType)
            {
                case ESelectionType.eSolutionInformationEntity:
                    {
                        var entity = CurrentContext.AsQueryContext.Project.TryBind<SolutionInformationEntity>(tag.Reference);
                        // A null path shows as empty. Otherwise Path.GetFullPath expands a
                        // relative path against the process's current directory.
                        var value = entity.FilePath;
                        value = value == null ? string.Empty : Path.GetFullPath(value);
                        var cell = new TableCellInfo(value, true) { BackColor = TableView.ReadWriteCellColor, Tag = tag };
                        appendixCells.Add(cell);
                    }

                    break;
            }

            node.Cells = appendixCells;
        }
        #endregion Internal Methods

        #region SetCellData
        internal bool SetDataTransferEntityCellData(TreeNodeInfo node, string value)
        {
            // Handles edits on rows whose tag references a data transfer. Display names typed or
            // picked in the cell are turned back into references before any property is set.
            var tag = ((TableCellInfo)node).Tag as SCDetailTag;
            var changes = new Dictionary<string, object>();
            var entity = CurrentContext.AsQueryContext.Project.TryBind<DataTransferEntity>(tag.Reference);
            switch (tag.Selection)
            {
                case ESelectionType.eDTSourceParticipant:
                    {
                        var referenceName = GetParticipantInvoker.InvokeAndWait(CurrentContext.AsQueryContext, tag.Reference.Container, value);
                        // Choosing a new source participant also clears the source region and
                        // variable, since they belong to the old participant. If the new source is
                        // the current target, the whole target side is cleared as well. For
                        // example, source A and target B, with B chosen as source, leaves source B
                        // and an empty target.
                        if ((entity.SourceParticipant == null) || !referenceName.Equals(entity.SourceParticipant))
                        {
                            changes.Clear();
                            changes.Add("SourceParticipant", referenceName);
                            changes.Add("SourceRegion", null);
                            changes.Add("SourceVariable", null);
                            SetEntityPropertiesCommand.InvokeAndWait(CurrentContext.AsCommandContext, tag.Reference, changes);

                            if ((entity.TargetParticipant != null) && entity.TargetParticipant.Equals(referenceName))
                            {
                                changes.Clear();
                                changes.Add("TargetParticipant", null);
                                changes.Add("TargetRegion", null);
                                changes.Add("TargetVariable", null);
                                SetEntityPropertiesCommand.InvokeAndWait(CurrentContext.AsCommandContext, tag.Reference, changes);
                            }
                        }
                    }

                    break;

                case ESelectionType.eDTTargetParticipant:
                    {
                        var referenceName = GetParticipantInvoker.InvokeAndWait(CurrentContext.AsQueryContext, tag.Reference.Container, value);
                        if ((entity.TargetParticipant == null) || !entity.TargetParticipant.Equals(referenceName))
                        {
                            changes.Clear();
                            changes.Add("TargetParticipant", referenceName);
                            changes.Add("TargetRegion", null);
                            changes.Add("TargetVariable", null);
                            SetEntityPropertiesCommand.InvokeAndWait(CurrentContext.AsCommandContext, tag.Reference, changes);

                            // The mirror rule for targets: picking the current source participant
                            // as target clears the source side.
                            if ((entity.SourceParticipant != null) && entity.SourceParticipant.Equals(referenceName))
                            {
                                changes.Clear();
                                changes.Add("SourceParticipant", null);
                                changes.Add("SourceRegion", null);
                                changes.Add("SourceVariable", null);
                                SetEntityPropertiesCommand.InvokeAndWait(CurrentContext.AsCommandContext, tag.Reference, changes);
                            }
                        }
                    }

                    break;

                case ESelectionType.eDTSourceRegion:
                    changes.Clear();
                    // The region is resolved within the current source participant by name.
                    var referenceName2 = GetRegionInvoker.InvokeAndWait(CurrentContext.AsQueryContext, entity.SourceParticipant, value);
                    if ((entity.SourceRegion == null) || !referenceName2.Equals(entity.SourceRegion))
                    {
                        changes.Add("SourceRegion", referenceName2);
                        DataReference referenceName3 = null;
                        // The source variable is kept when the new region has a variable of the
                        // same name, for example "Force" moving from the old region to the new
                        // region's "Force". Any exception from the lookup clears it instead.
                        if (entity.SourceVariable != null)
                        {
                            try
                            {
                                referenceName3 = GetVariableInvoker.InvokeAndWait(
                                    CurrentContext.AsQueryContext, referenceName2, entity.SourceVariable.Name);
                            }
                            catch
                            {
                                referenceName3 = null;
                            }
                        }

                        changes.Add("SourceVariable", referenceName3);
                        SetEntityPropertiesCommand.InvokeAndWait(CurrentContext.AsCommandContext, tag.Reference, changes);
                    }

                    break;

                case ESelectionType.eDTTargetRegion:
                    {
                        changes.Clear();
                        var tmpRegion = GetRegionInvoker.InvokeAndWait(
                            CurrentContext.AsQueryContext, entity.TargetParticipant, value);
                        if ((entity.TargetRegion == null) || !tmpRegion.Equals(entity.TargetRegion))
                        {
                            changes.Add("TargetRegion", tmpRegion);
                            DataReference tmpVariable = null;
                            if (entity.TargetVariable != null)
                            {
                                try
                                {
                                    tmpVariable = GetVariableInvoker.InvokeAndWait(
                                        CurrentContext.AsQueryContext, tmpRegion, entity.TargetVariable.Name);
                                }
                                catch
                                {
                                    tmpVariable = null;
                                }
                            }

                            changes.Add("TargetVariable", tmpVariable);
                            // With alpha features enabled, a static-data target participant has
                            // its target variables managed for the new region and the source
                            // variable. This runs before the region and variable change is
                            // written.
                            if (Melmedex.MultiphysicsCoupling.Core.Utilities.AlphaFeatures())
                            {
                                var part = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingParticipant>(entity.TargetParticipant);
                                if ((part is SystemCouplingStaticDataParticipant)
                                    && (entity.SourceVariable != null))
                                {
                                    ManageStaticTargetVariablesInvoker.InvokeAndWait(CurrentContext.AsCommandContext,
                                        tmpRegion.Container,
                                        entity.TargetParticipant,
                                        tmpRegion,
                                        entity.SourceVariable);
                                }
                            }

                            SetEntityPropertiesCommand.InvokeAndWait(CurrentContext.AsCommandContext, tag.Reference, changes);
                        }
                    }

                    break;

                case ESelectionType.eDTSourceVariable:
                    {
                        changes.Clear();
                        var tmpVariable = GetVariableInvoker.InvokeAndWait(
                            CurrentContext.AsQueryContext, entity.SourceRegion, value);
                        if ((entity.SourceVariable == null) || !tmpVariable.Equals(entity.SourceVariable))
                        {
                            changes.Add("SourceVariable", tmpVariable);
                            SetEntityPropertiesCommand.InvokeAndWait(CurrentContext.AsCommandContext, tag.Reference, changes);
                        }
                    }

                    break;

                case ESelectionType.eDTTargetVariable:
                    {
                        var tmpVariable = GetVariableInvoker.InvokeAndWait(
                            CurrentContext.AsQueryContext, entity.TargetRegion, value);
                        if ((entity.TargetVariable == null) || !tmpVariable.Equals(entity.TargetVariable))
                        {
                            // Only the target variable changes here, so the single-property
                            // command is used.
                            SetEntityPropertyCommand.InvokeAndWait(
                                CurrentContext.AsCommandContext, tag.Reference, "TargetVariable", tmpVariable);
                        }
                    }

                    break;

                case ESelectionType.eDTTransferName:
                    SetEntityPropertyCommand.InvokeAndWait(
                        CurrentContext.AsCommandContext, tag.Reference, "DisplayText", value);
                    break;

                default:
                    // Any other selection reports false; every handled case returns true even when
                    // nothing differed.
                    return false;
            }

            return true;
        }

        internal bool SetDataTransferSettingsEntityCellData(TreeNodeInfo node, string value)
        {
            // Handles settings rows. The cell values are enum names, so edits are compared with
            // ToString of each enum value; unmatched text changes nothing yet still returns true,
            // as does a null tag.
            var tag = ((TableCellInfo)node).Tag as SCDetailTag;
            if (tag != null)
            {
                switch (tag.Selection)
                {
                    case ESelectionType.eDTSettingsTransferAt:
                        if (value.Equals(TransferAtType.StartOfIteration.ToString()))
                        {
                            SetEntityPropertyCommand.InvokeAndWait(
                                CurrentContext.AsCommandContext, tag.Reference, "TransferAt", TransferAtType.StartOfIteration);
                        }
                        else if (value.Equals(TransferAtType.StartOfStep.ToString()))
                        {
                            SetEntityPropertyCommand.InvokeAndWait(
                                CurrentContext.AsCommandContext, tag.Reference, "TransferAt", TransferAtType.StartOfStep);
                        }

                        break;

                    case ESelectionType.eDTSettingsUnderRelaxation:
                        // Parsed with the invariant culture to match how the cell was formatted;
                        // non-numeric text throws FormatException.
                        var fVal = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                        SetEntityPropertyCommand.InvokeAndWait(
                            CurrentContext.AsCommandContext, tag.Reference, "UnderRelaxationFactor", fVal);
                        break;

                    case ESelectionType.eDTSettingsConvergenceTarget:
                        fVal = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, tag.Reference, "ConvergenceTarget", fVal);
                        break;

                    case ESelectionType.eDTSettingsRamping:
                        if (value.Equals(RampingType.None.ToString()))
                        {
                            SetEntityPropertyCommand.InvokeAndWait(
                                CurrentContext.AsCommandContext, tag.Reference, "Ramping", RampingType.None);
                        }
                        else if (value.Equals(RampingType.Linear.ToString()))
                        {
                            SetEntityPropertyCommand.InvokeAndWait(
                                CurrentContext.AsCommandContext, tag.Reference, "Ramping", RampingType.Linear);
                        }

                        break;

                    default:
                        return false;
                }
            }

            return true;
        }

        internal bool SetAnalysisSettingsEntityCellData(TreeNodeInfo node, string value)
        {
            var tag = ((TableCellInfo)node).Tag as SCDetailTag;
            var changedProperty = string.Empty;

            if (tag != null)
            {
                // The analysis settings entity is looked up from the tag's container and used for
                // comparisons and error checks, while the commands below write to tag.Reference.
                var reference = GetAnalysisSettings.InvokeAndWait(CurrentContext.AsQueryContext, tag.Reference.Container);
                var entity = CurrentContext.AsQueryContext.Project.TryBind<AnalysisSettingsEntity>(reference);
                switch (tag.Selection)
                {
                    case ESelectionType.eAnalysisSettingsAnalysisType:
                        {
                            CoupledAnalysisType analysisType;
                            // The localized label is mapped back to the enum. Any text other than
                            // the General or Transient label becomes Harmonic.
                            if (value == AnalysisTypeStrings[CoupledAnalysisType.General])
                            {
                                analysisType = CoupledAnalysisType.General;
                            }
                            else if (value == AnalysisTypeStrings[CoupledAnalysisType.Transient])
                            {
                                analysisType = CoupledAnalysisType.Transient;
                            }
                            else
                            {
                                analysisType = CoupledAnalysisType.Harmonic;
                            }

                            if (entity.AnalysisType != analysisType)
                            {
                                changedProperty = "AnalysisType";
                                SetEntityPropertyCommand.InvokeAndWait(
                                    CurrentContext.AsCommandContext, tag.Reference, changedProperty, analysisType);
                            }
                        }

                        break;

                    case ESelectionType.eAnalysisSettingsCouplingInitialization:
                        {
                            InitializationType initializationType;
                            int restartStep;
                            Quantity restartTime;
                            // The chosen initialization label is decoded into the initialization
                            // type plus a restart step and time, which depend on the analysis
                            // type.
                            Utils.GetInitializationOptions(entity.AnalysisType, value, out initializationType, out restartStep, out restartTime);

                            if (initializationType != entity.Initialization)
                            {
                                changedProperty = "Initialization";
                                SetEntityPropertyCommand.InvokeAndWait(
                                    CurrentContext.AsCommandContext, tag.Reference, changedProperty, initializationType);
                            }

                            // Restart step and time are written only when entity.Initialization,
                            // as read at this point, is RestartStepTime; the restart time applies
                            // only to transient analyses.
                            if (entity.Initialization == InitializationType.RestartStepTime)
                            {
                                if (restartStep != entity.RestartStep)
                                {
                                    changedProperty = "RestartStep";
                                    SetEntityPropertyCommand.InvokeAndWait(
                                        CurrentContext.AsCommandContext,
                                        tag.Reference, changedProperty, restartStep);
                                }

                                if ((entity.AnalysisType == CoupledAnalysisType.Transient)
                                    && (restartTime != entity.RestartTime))
                                {
                                    changedProperty = "RestartTime";
                                    SetEntityPropertyCommand.InvokeAndWait(
                                        CurrentContext.AsCommandContext,
                                        tag.Reference, changedProperty, restartTime);
                                }
                            }

                            // The warning is published without stopping the edit.
                            if (entity.Messages.ContainsKey("NotLatestRestartStepSelected"))
                            {
                                ErrorHelper.PublishWarningMessage(
                                    entity.Messages["NotLatestRestartStepSelected"]);
                            }
                        }

                        break;

                    case ESelectionType.eAnalysisSettingsStartTime:
                        {
                            var units = entity.StartTime;
                            // The edited number keeps the unit of the stored start time, or
                            // seconds when none is set. For example, a stored 2 s with the text
                            // "2" compares equal, so no command is sent.
                            var durationType = "s";
                            if (units != null)
                            {
                                durationType = entity.StartTime.Unit;
                            }

                            var curValue = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                            var curValueQuantity = new Quantity(curValue, durationType);
                            if (!curValueQuantity.Equals(units))
                            {
                                changedProperty = "StartTime";
                                SetEntityPropertyCommand.InvokeAndWait(
                                    CurrentContext.AsCommandContext, tag.Reference, changedProperty, curValueQuantity);
                            }
                        }

                        break;

                    case ESelectionType.eAnalysisSettingsDurationDefinedBy:
                        {
                            // Any text other than the Number Of Steps label selects EndTime.
                            var ds = value == DurationTypeStrings[DurationType.NumberOfSteps] ? DurationType.NumberOfSteps : DurationType.EndTime;
                            if (ds != entity.DurationDefinedBy)
                            {
                                changedProperty = "DurationDefinedBy";
                                SetEntityPropertyCommand.InvokeAndWait(
                                    CurrentContext.AsCommandContext,
                                    tag.Reference, changedProperty, ds);
                            }
                        }

                        break;

                    case ESelectionType.eAnalysisSettingsDurationEndTime:
                        {
                            var units = entity.EndTime;
                            var durationType = "s";
                            if (units != null)
                            {
                                durationType = entity.EndTime.Unit;
                            }

                            var curValue = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                            var curValueQuantity = new Quantity(curValue, durationType);
                            if (!curValueQuantity.Equals(units))
                            {
                                changedProperty = "EndTime";
                                SetEntityPropertyCommand.InvokeAndWait(
                                    CurrentContext.AsCommandContext,
                                    tag.Reference, changedProperty, curValueQuantity);
                            }
                        }

                        break;

                    case ESelectionType.eAnalysisSettingsDurationSteps:
                        {
                            // Convert.ToInt32 with the invariant culture throws on non-integer
                            // text, and the edit then fails before any command is sent.
                            var fSteps = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                            if (!entity.NumberOfSteps.Equals(fSteps))
                            {
                                changedProperty = "NumberOfSteps";
                                SetEntityPropertyCommand.InvokeAndWait(
                                    CurrentContext.AsCommandContext, tag.Reference,
                                    changedProperty, fSteps);
                            }
                        }

                        break;

                    case ESelectionType.eAnalysisSettingsStepSize:
                        {
                            var units = entity.StepSize;
                            var durationType = "s";
                            if (units != null)
                            {
                                durationType = entity.StepSize.Unit;
                            }

                            var curValue = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                            var curValueQuantity = new Quantity(curValue, durationType);
                            if (!curValueQuantity.Equals(units))
                            {
                                changedProperty = "StepSize";
                                SetEntityPropertyCommand.InvokeAndWait(
                                    CurrentContext.AsCommandContext, tag.Reference, changedProperty,
                                    curValueQuantity);
                            }
                        }

                        break;

                    case ESelectionType.eAnalysisSettingsMinimumIterations:
                        {
                            var fIter = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                            if (!entity.MinimumIteration.Equals(fIter))
                            {
                                changedProperty = "MinimumIteration";
                                SetEntityPropertyCommand.InvokeAndWait(
                                    CurrentContext.AsCommandContext, tag.Reference,
                                    changedProperty, fIter);
                            }
                        }

                        break;

                    case ESelectionType.eAnalysisSettingsMaximumIterations:
                        {
                            var fIter = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                            if (!entity.MaximumIteration.Equals(fIter))
                            {
                                changedProperty = "MaximumIteration";
                                SetEntityPropertyCommand.InvokeAndWait(
                                    CurrentContext.AsCommandContext, tag.Reference,
                                    changedProperty, fIter);
                            }
                        }

                        break;

                    default:
                        return false;
                }

                // The check runs after the command, so the new value is already stored. If the
                // entity then reports an error for that property, it is raised to the user as a
                // warning through UserReadableFailureException.
                if (!string.IsNullOrEmpty(changedProperty) && entity.Errors.ContainsKey(changedProperty))
                {
                    var ure = new UserReadableFailureException(entity.Errors[changedProperty]);
                    ure.OverrideVisibility(MessageType.Warning);
                    throw ure;
                }
            }

            return true;
        }

        internal bool SetSequenceControlEntityCellData(TreeNodeInfo node, string value)
        {
            // Changes the sequence number of the entry at tag.Index, sending SetSequence only when
            // the number actually differs.
            var tag = ((TableCellInfo)node).Tag as SCDetailTag;
            if (tag != null)
            {
                var systemCouplingSequence = CurrentContext.AsQueryContext.Project.TryBind<SequenceControlEntity>(tag.Reference);
                switch (tag.Selection)
                {
                    case ESelectionType.eSequenceControlEntry:
                        {
                            var sequenceValue = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                            var sequenceEntry = systemCouplingSequence.GetSequenceEntry(tag.Index);
                            if (sequenceEntry.Value != sequenceValue)
                            {
                                SetSequence.InvokeAndWait(
                                    CurrentContext.AsCommandContext, tag.Reference, sequenceEntry.Key, sequenceValue);
                            }
                        }

                        break;
                }
            }

            return true;
        }

        internal bool SetDebugControlEntityCellData(TreeNodeInfo node, string value)
        {
            var tag = ((TableCellInfo)node).Tag as SCDetailTag;
            if (tag != null)
            {
                var debugOutputControlsEntity = CurrentContext.AsQueryContext.Project.TryBind<DebugOutputControls>(tag.Reference);
                switch (tag.Selection)
                {
                    case ESelectionType.eDebugControlEntity:
                        {
                            // The cell value is an enum name; the boxed current value is compared
                            // with object.Equals so that the command runs only on a real change.
                            var levelValue = Enum.Parse(typeof(DebugLevel), value);
                            var properties = debugOutputControlsEntity.GetProperties();
                            var val = properties[DebugOutputControls.VisibleProperties[tag.Index]];
                            if (!object.Equals(val, levelValue))
                            {
                                SetEntityPropertyCommand.InvokeAndWait(
                                    CurrentContext.AsCommandContext, tag.Reference, DebugOutputControls.VisibleProperties[tag.Index], levelValue);
                            }
                        }

                        break;
                }
            }

            return true;
        }

        internal bool SetResultFilesOutputControlsEntityCellData(TreeNodeInfo node, string value)
        {
            var tag = ((TableCellInfo)node).Tag as SCDetailTag;
            if (tag != null)
            {
                switch (tag.Selection)
                {
                    case ESelectionType.eIntermediateResultFileOutputControlsEntity:
                        var outputControls = CurrentContext.AsQueryContext.Project.TryBind<IntermediateResultFilesOutputControls>(tag.Reference);
                        var property = tag.OptionalKey;

                        switch (property)
                        {
                            case "OutputFrequency":
                                // OutputFrequency text is an enum name, and StepInterval is parsed
                                // with int.Parse, which throws on non-integer text.
                                var frequency = (OutputFrequencyType)Enum.Parse(typeof(OutputFrequencyType), value);
                                if (frequency != outputControls.OutputFrequency)
                                {
                                    SetEntityPropertyCommand.InvokeAndWait(
                                        CurrentContext.AsCommandContext, tag.Reference, property, frequency);
                                }

                                break;
                            case "StepInterval":
                                var stepInterval = int.Parse(value, CultureInfo.InvariantCulture);
                                if (stepInterval != outputControls.StepInterval)
                                {
                                    SetEntityPropertyCommand.InvokeAndWait(
                                        CurrentContext.AsCommandContext, tag.Reference, property, stepInterval);
                                }

                                break;
                        }
                        break;
                }
            }

            return true;
        }

        internal bool SetExpertSettingsEntityCellData(TreeNodeInfo node, string value)
        {
            var tag = ((TableCellInfo)node).Tag as SCDetailTag;

            if (tag != null)
            {
                switch (tag.Selection)
                {
                    case ESelectionType.eExpertSettingsEntity:
                        var curValue = string.Empty;

                        // The current value is read under a container read lock, and the lock is
                        // released before the set command is issued.
                        using (CurrentContext.AsQueryContext.ContainerReadLock(tag.Reference.Container))
                        {
                            var entity = CurrentContext.AsQueryContext.Project.TryBind<ExpertSettingsEntity>(tag.Reference);
                            curValue = entity.GetParameterValue(tag.OptionalKey);
                        }

                        // An ordinal string comparison; only a different value sends
                        // SetPropertyValue.
                        if (curValue != value)
                        {
                            SetPropertyValue.InvokeAndWait(CurrentContext.AsCommandContext, tag.Reference, tag.OptionalKey, value);
                        }

                        break;
                }
            }

            return true;
        }

        #endregion SetCellData

        protected override void AdjustSavedUIState(View view, bool forModelHook)
        {
            // Resets column autosizing after the base adjustment. There is one entry per value
            // column plus the tree column, and only index 1, the first value column, autosizes to
            // the displayed cells.
            base.AdjustSavedUIState(view, forModelHook);
            var uistate = this.UIState as TableViewUIState;
            var autosizes = uistate.ColumnAutoSizeMode;
            autosizes.Clear();
            // Relies on columns having been filled by ColumnLabels. With its single header, count
            // is 2, giving [None, DisplayedColumns].
            var count = this.columns.Count + 1;
            for (var i = 0; i < count; ++i)
            {
                if (i == 1)
                {
                    autosizes.Add(GridViewAutoSizeMode.DisplayedColumns);
                }
                else
                {
                    autosizes.Add(GridViewAutoSizeMode.None);
                }
            }
        }

        protected override void SaveForContext(View view, IDictionary<string, object> dict)
        {
            // A copy is saved so that later changes to entityRefs do not alter the stored context.
            dict["Entities"] = new List<DataReference>(this.EntityReferences);
            base.SaveForContext(view, dict);
        }

        /// <summary>
        /// Restore the model information from the provided dictionary.
        /// </summary>
        /// <param name="view">The current view.</param>
        /// <param name="dict">Dictionary containing the saved information.</param>
        protected override void RestoreContext(View view, IDictionary<string, object> dict)
        {
            // A missing key or a value of another type leaves the current references alone.
            if (dict.ContainsKey("Entities"))
            {
                var list = dict["Entities"] as List<DataReference>;
                if (list != null)
                {
                    this.EntityReferences.Clear();
                    foreach (var refEntity in list)
                    {
                        // Only live references are restored, so entities deleted since the save
                        // drop out of the view.
                        if (refEntity.IsAlive)
                        {
                            this.EntityReferences.Add(refEntity);
                        }
                    }

                    // Observers are notified because the reference list was replaced directly
                    // rather than through AddEntityReference.
                    NotifyObservers(ViewModelEvent.UPDATE);
                }
            }

            base.RestoreContext(view, dict);
        }
    }
}
