/*
 * Builds the Data view's outline tree for the model behind the selected container: root, groups,
 * parameter rows, state icons, the extra Enabled/Monitoring/Message cells, drag-and-drop of
 * charts, response points and goodness-of-fit objects, and in-place edits. GetRoots resolves the
 * model into _selectedModel. Later GetChildren calls dispatch on the parent's tag type and name
 * and fill shared fields (_hasParent, _inputSystems, _outputSystems, _optimizationCriteria,
 * _parameterRelationships) that deeper expansions read back, so a group must be expanded before
 * its children. Every yielded node passes through CheckNodeForSelection, and AdjustUIState then
 * refocuses the matches and collapses queued groups. Monitoring callbacks and a sparkline cache
 * feed the Monitoring column.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignXplorer.API.Common;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.Queries;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Help;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.Utilities;
using Melmedex.Core.Locale;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// The TreeModelEntity attributes split into model kinds, which pass true, and parameter,
    /// status and search entities, which pass false.
    /// </summary>
    [TreeModelEntity("OutputParameter", false)]
    [TreeModelEntity("DOEModel", true)]
    [TreeModelEntity("ResponseSurfaceModel", true)]
    [TreeModelEntity("SixSigmaModel", true)]
    [TreeModelEntity("CorrelationModel", true)]
    [TreeModelEntity("OptimizationModel", true)]
    [TreeModelEntity("DesignPointsStatus", false)]
    [TreeModelEntity("RomBuilder", true)]
    [TreeModelEntity("InputParameter", false)]
    [TreeModelEntity("MinMaxSearch", false)]
    public class DXTreeModel : TreeModel
    {
        #region Constructor
        /// <summary>
        /// All state comes from field initialisers and from GetRoots, so the constructor does
        /// nothing.
        /// </summary>
        public DXTreeModel()
        {
        }
        #endregion

        #region Structure

        #region Model
        /// <summary>
        /// Wraps GetChildrenInternal so that every child, from whichever branch, is checked against
        /// the pending selection before the view receives it. As an iterator it runs only when the
        /// view enumerates it.
        /// </summary>
        public override IEnumerable<TreeNodeInfo> GetChildren(TreeNodeInfo parent)
        {
            foreach (var info in GetChildrenInternal(parent))
            {
                CheckNodeForSelection(info);
                yield return info;
            }
        }

        /// <summary>
        /// Dispatches on the parent's tag. The model root (DXMetaModelNodeTag) yields the top-level
        /// groups, a DXTreeParentNodeTag is routed by its Name constant, and a DXSystemNodeTag
        /// yields that system's parameters. Field assignments in the branches run eagerly here,
        /// before the returned iterators are enumerated, which is how those iterators see fresh
        /// criteria, relationships and system maps.
        /// </summary>
        IEnumerable<TreeNodeInfo> GetChildrenInternal(TreeNodeInfo parent)
        {
            // With no selected model (GetRoots found no suitable container), every parent gets an
            // empty child list.
            if (_selectedModel != null)
            {
                IQueryContext context = CurrentContext.AsQueryContext;
                IDXTreeNodeTag tag = parent.Tag as IDXTreeNodeTag;
                if (tag != null)
                {
                    if (tag is DXMetaModelNodeTag)
                    {
                        // If the root tag has lost its entity, the root gets no children instead
                        // of a query on a null reference.
                        DataReference model = tag.GetOutlineEntity();
                        if (model == null)
                            return new TreeNodeInfo[0];
                        // HasParent is read under the container's read lock. It later decides
                        // whether disabled inputs are hidden and which input filter the model
                        // container applies.
                        using (context.ContainerReadLock(model.Container))
                        {
                            _hasParent = (bool)context.Project.GetProperty(model, "HasParent");
                        }
                        return GetModelNodes(context);
                    }
                    else if (tag is DXTreeParentNodeTag)
                    {
                        DXTreeParentNodeTag paramTag = tag as DXTreeParentNodeTag;
                        string tagString = paramTag.Name;
                        switch (tagString)
                        {
                            // A single response point node lists the charts that depend on that
                            // response point, which is taken from the parent tag's outline entity.
                            case DXTreeModel.ResponsePointTag:
                                return GetResponsePointChartsNodes(context, paramTag.GetOutlineEntity());
                            case DXTreeModel.ResponsePointsTag:
                                return GetResponsePointNodes(context);
                            case DXTreeModel.RefinementTag:
                                return GetRefinementNodes(context);
                            case DXTreeModel.QualityTag:
                                return GetQualityNodes(context);
                            case DXTreeModel.ObjectivesAndConstraintsTag:
                                // The criteria are queried here, before GetObjectiveNodes
                                // enumerates _optimizationCriteria. This call passes true, while
                                // the input-group branch passes false into the same field, so the
                                // last group expanded decides its content.
                                _optimizationCriteria = GetOptimizationCriteriaQuery.InvokeAndWait(context, _selectedModel, true);
                                return GetObjectiveNodes(context);
                            case DXTreeModel.ParameterRelationshipsTag:
                                // _parameterRelationships is filled here and read by
                                // GetParameterRelationshipNodes when the returned iterator runs.
                                _parameterRelationships = GetParameterRelationshipsQuery.InvokeAndWait(context, _selectedModel, null);
                                return GetParameterRelationshipNodes(context);
                            case DXTreeModel.ChartsTag:
                                // Optimization models route this group to GetResultNodes, which
                                // adds the candidates table before the remaining charts.
                                if (_selectedModel.Type == DXFrameworkExtensions.ModelType.OptimizationModel.ToString())
                                {
                                    return GetResultNodes(context);
                                }
                                // Charts whose Type equals one of these names are left out of the
                                // Charts group. GetResultNodes uses the same list without
                                // StatisticsChart.
                                List<string> chartsTypesToIgnore = new List<string>(new string[]{
                                        DXFrameworkExtensions.ChartTypes.CandidatesChart.ToString(),
                                        DXFrameworkExtensions.ChartTypes.HistoryChart.ToString(),
                                        DXFrameworkExtensions.ChartTypes.ConvergenceCriteriaChart.ToString(),
                                        DXFrameworkExtensions.ChartTypes.ParameterRelationshipChart.ToString(),
                                        DXFrameworkExtensions.ChartTypes.StatisticsChart.ToString()});
                                return GetChartNodes(context, chartsTypesToIgnore);
                            case DXTreeModel.DXParamInputNodeTag:
                                // ROM models list their ROMVariable entities directly, split by
                                // the Input property. Other models go through the system grouping
                                // of their model container.
                                if (_selectedModel.Type == DXFrameworkExtensions.ModelType.ROModel.ToString())
                                {
                                    return GetROMParameterNodes(context, true);
                                }
                                else
                                {
                                    // The container object is fetched with a fixed key string. If
                                    // the result is not a ModelContainer, the group stays empty.
                                    ModelContainer container = context.Project.GetContainerObject(_selectedModel.Container, "DesignXplorer_MagicKey") as ModelContainer;
                                    if (container != null)
                                    {
                                        // With a parent model only enabled inputs are grouped.
                                        // GetSystemsNodes and GetParameterNodes also skip disabled
                                        // inputs when _hasParent is true.
                                        if (_hasParent)
                                        {
                                            _inputSystems = container.GetEnabledInputFilteredSystems(context);
                                        }
                                        else
                                        {
                                            _inputSystems = container.GetInputFilteredSystems(context);
                                        }
                                        // Optimization parameter rows look up their criterion in
                                        // _optimizationCriteria for sparkline cells and history
                                        // charts, so the criteria are loaded before
                                        // GetSystemsNodes runs.
                                        if (_selectedModel.Type == DXFrameworkExtensions.ModelType.OptimizationModel.ToString())
                                        {
                                            _optimizationCriteria = GetOptimizationCriteriaQuery.InvokeAndWait(context, _selectedModel, false);
                                        }
                                        // _inputSystems is kept so that a later expansion of one
                                        // of the system nodes (GetParameterNodes) can find that
                                        // system's parameters.
                                        return GetSystemsNodes(context, true, _inputSystems);
                                    }
                                    return new TreeNodeInfo[0];
                                }
                            case DXTreeModel.DXParamOutputNodeTag:
                                if (_selectedModel.Type == DXFrameworkExtensions.ModelType.ROModel.ToString())
                                {
                                    return GetROMParameterNodes(context, false);
                                }
                                else
                                {
                                    ModelContainer container = context.Project.GetContainerObject(_selectedModel.Container, "DesignXplorer_MagicKey") as ModelContainer;
                                    if (container != null)
                                    {
                                        // _outputSystems is kept in the same way for output system
                                        // nodes expanded later.
                                        _outputSystems = container.GetOutputFilteredSystems(context);
                                        return GetSystemsNodes(context, false, _outputSystems);
                                    }
                                    return new TreeNodeInfo[0];
                                }
                        }
                    }
                    else if (tag is DXSystemNodeTag)
                    {
                        // A system node with an empty id has no parameter list and falls through
                        // to the empty result.
                        DXSystemNodeTag paramTag = tag as DXSystemNodeTag;
                        if (!string.IsNullOrEmpty(paramTag.SystemId))
                        {
                            return GetParameterNodes(context, paramTag.SystemId, paramTag.IsInput);
                        }
                    }
                }
            }
            // An unknown tag, a missing system id or no selected model yields an empty list rather
            // than null. The model and container branches above also return an empty list.
            return new TreeNodeInfo[0];
        }

        /// <summary>
        /// Detaches the static WhatsThisLink handler from the Data view's control before building
        /// roots and re-attaches it after the last root when a model is selected. Removing first
        /// means repeated GetRoots calls leave at most one subscription. Because this is an
        /// iterator, the re-attachment runs only after the view has enumerated past the final root.
        /// </summary>
        public override IEnumerable<TreeNodeInfo> GetRoots(object treeContext)
        {
            // Manage WhatsThisLink hyperlink clicks
            View view = UIManager.Instance.GetActiveWorkspace().GetView("Data", true);
            Control control = view != null ? view.Control : null;
            if (control != null)
                control.WhatsThisLinkClicked -= new WhatsThisLinkClickedEventDelegate(DXTreeModel.WhatsthisLinkClicked);

            foreach (var info in GetRootsInternal(treeContext))
            {
                CheckNodeForSelection(info);
                yield return info;
            }

            if (_selectedModel != null && control != null)
                control.WhatsThisLinkClicked += new WhatsThisLinkClickedEventDelegate(DXTreeModel.WhatsthisLinkClicked);
        }

        /// <summary>
        /// Yields at most one node, the model root. A tree context that is not a live
        /// DataContainerReference, or a container whose type name does not start with the add-in
        /// prefix, clears _selectedModel and yields nothing, which in turn empties every
        /// GetChildrenInternal call.
        /// </summary>
        IEnumerable<TreeNodeInfo> GetRootsInternal(object treeContext)
        {
            DataContainerReference container = treeContext as DataContainerReference;
            if (container == null || !container.IsAlive)
            {
                _selectedModel = null;
            }
            else
            {
                IQueryContext context = CurrentContext.AsQueryContext;

                string containerType = context.Project.GetContainerType(container);
                if (!containerType.StartsWith("Melmedex.DesignXplorer.Commands.Addin"))
                {
                    _selectedModel = null;
                }
                else
                {
                    // Refreshed on every root build. _hasActiveUpdates suppresses the quick-help
                    // button and the candidate-chart button. _hasParameterMessage is reset so that
                    // the Message column appears only if this build finds a message.
                    _hasActiveUpdates = Singleton<UpdateMonitor>.Instance.HasActiveUpdates();
                    _hasParameterMessage = false;
                    DataReference newModel = Melmedex.DesignXplorer.Commands.Addin.GetMetaModelFromContainer(context, container);
                    // The sparkline cache belongs to one model. Switching model disposes the
                    // cached sparklines so that images drawn for the previous model are not
                    // reused.
                    if (newModel != _selectedModel)
                    {
                        _selectedModel = newModel;
                        ClearSparklinesCache();
                    }
                    // CreateMetaModelTreeNodeTag attaches a table or chart reference by model
                    // type. It also adds the method and report-setting entities to the tag's
                    // Property list.
                    DXTreeNodeTag tag = CreateMetaModelTreeNodeTag(context, _selectedModel);
                    TreeNodeInfo rootInfo = new TreeNodeInfo(tag, null);
                    rootInfo.ReadOnly = true;
                    rootInfo.BackColor = Theme.DataCellEditableBackColor;
                    // Display text and state come from the master component. Without one, the root
                    // has no text or state icon, and _hasMonitoringColumn keeps whatever value it
                    // had before.
                    DataReference modelComponent = GetMasterComponentForContainerQuery.InvokeAndWait(context, container);
                    if (modelComponent != null)
                    {
                        using (context.ContainerReadLock(modelComponent.Container))
                        {
                            rootInfo.DisplayText = (string)context.Project.GetProperty(modelComponent, "DisplayText");
                        }
                        // _hasMonitoringColumn must be set before UpdateMetaModelTreeNodeState,
                        // because the warning row inserts an extra leading cell when that column
                        // exists.
                        _hasMonitoringColumn = _selectedModel.HasMonitoring();
                        UpdateMetaModelTreeNodeState(context, rootInfo);
                    }
                    yield return rootInfo;
                }
            }
        }

        /// <summary>
        /// Disposes each cached Sparkline before emptying the dictionary, so dropping the entries
        /// also releases what they hold.
        /// </summary>
        private void ClearSparklinesCache()
        {
            foreach (KeyValuePair<string, Sparkline> pair in _sparklines)
            {
                pair.Value.Dispose();
            }
            _sparklines.Clear();
        }

        /// <summary>
        /// Because this method is static, the delegates built in GetRoots compare equal, so the -=
        /// there removes one added by an earlier call. The clicked link's URL is passed to
        /// HelpManager.
        /// </summary>
        static void WhatsthisLinkClicked(object sender, WhatsThisLinkClickedEventArgs args)
        {
            HelpManager.Instance.ShowHelp(args.URL);
        }

        /// <summary>
        /// Builds the trailing placeholder row of the Response Points group. IsNewDataNode lets the
        /// user type a name, and SetCellValue recognises the NewResponsePointTag name and turns
        /// that text into a CreateResponsePointCommand.
        /// </summary>
        private TreeNodeInfo BuildNewResponsePointTreeNode()
        {
            DataReference table = GetTable(CurrentContext.AsQueryContext, _selectedModel, DXFrameworkExtensions.TableType.ResponsePoints.ToString());
            TreeNodeInfo node =
                new TreeNodeInfo(new DXTreeParentNodeTag(NewResponsePointTag, null, new Tag(table), null, new List<DataReference>() { table }), null)
                {
                    IsNewDataNode = true,
                    DisplayText = Message.Format("New Response Point")
                };
            return node;
        }

        #endregion

        #region State Management
        /// <summary>
        /// Maps component states to state-icon names. Updatable and ConditionallyUpdatable share
        /// the same icon. A state without an entry yields a null icon through GetStateIcon.
        /// </summary>
        private static readonly Dictionary<State, string> _stateImageNames = new Dictionary<State, string>()
        {
            { State.NotReady, "disabled" },
            { State.UnsatisfiedDependencies, "unfulfilled" },
            { State.Updatable, "updateRequired" },
            { State.AttentionRequired, "attentionRequired" },
            { State.RefreshRequired, "refreshRequired" },
            { State.ConditionallyUpdatable, "updateRequired" },
            { State.Interrupted, "interrupted" },
            { State.UpToDate, "upToDate" },
            { State.UpstreamChangesPending, "upstreamChangesPending" }
        };

        /// <summary>
        /// Keys are flag combinations of UpdatableEntityState looked up by exact value, so an
        /// unlisted combination, for example Failed alone, gets no icon. Conditionally is OR-ed in
        /// by UpdateUpdatableEntityTreeNodeState while the model is conditionally updatable.
        /// </summary>
        private static readonly Dictionary<UpdatableEntityState, string> _updatableEntityStateImageNames = new Dictionary<UpdatableEntityState, string>()
        {
            { UpdatableEntityState.Updatable, "updateRequired_32x16" },
            { UpdatableEntityState.UpToDate, "upToDate_32x16" },
            { UpdatableEntityState.Failed | UpdatableEntityState.Updatable, "updateFailed-UpdateRequired_32x16" },
            { UpdatableEntityState.Conditionally | UpdatableEntityState.Failed | UpdatableEntityState.Updatable, "updateFailed-UpdateRequired_32x16" },
            { UpdatableEntityState.Conditionally | UpdatableEntityState.UpToDate, "upstreamChangesPending_32x16" },
            { UpdatableEntityState.Conditionally | UpdatableEntityState.Updatable, "updateRequired_32x16" },
            { UpdatableEntityState.Failed | UpdatableEntityState.UpToDate, "updateFailed-AttentionRequired_32x16" },
            { UpdatableEntityState.Conditionally | UpdatableEntityState.Failed | UpdatableEntityState.UpToDate, "updateFailed-UpdateRequired_32x16" }
        };

        /// <summary>
        /// Cache of sparklines keyed by a one-character prefix plus the object's Identifier: 'I'
        /// for input parameter rows and 'C' for objective and relationship rows. Entries are
        /// disposed by ClearSparklinesCache.
        /// </summary>
        private readonly Dictionary<string, Sparkline> _sparklines = new Dictionary<string, Sparkline>();

        private static readonly Image _infoImage = Singleton<ImageHelper>.Instance["Info_16x16"];
        private static readonly Image _warningImage = Singleton<ImageHelper>.Instance["Warning_19x16"];
        private static readonly Image _updateImage = Singleton<ImageHelper>.Instance["updateRequired"];
        /// <summary>
        /// The feature state is resolved on first use and then reused. GetSparklineImage returns no
        /// image while the feature is off.
        /// </summary>
        private static readonly Lazy<FeatureState> _sparklineFeatureState = Features.GetLazyFeatureState("DesignXplorer.Sparklines");

        /// <summary>
        /// Returns null for an unmapped state, which leaves the node without a state image.
        /// </summary>
        string GetStateIcon(State state)
        {
            string result;
            _stateImageNames.TryGetValue(state, out result);
            return result;
        }

        /// <summary>
        /// Same lookup for the per-entity flag combinations; an unlisted combination returns null.
        /// </summary>
        string GetStateIcon(UpdatableEntityState state)
        {
            string result;
            _updatableEntityStateImageNames.TryGetValue(state, out result);
            return result;
        }

        /// <summary>
        /// Refreshes a node that is already built. Model roots get the model-level refresh. Nodes
        /// whose tag is a DataReference are passed on only when the entity implements
        /// IUpdatableEntity, checked under its container's read lock. Other tags are left
        /// unchanged.
        /// </summary>
        public override void UpdateState(TreeNodeInfo info)
        {
            IQueryContext context = CurrentContext.AsQueryContext;
            DXMetaModelNodeTag metaModelTag = info.Tag as DXMetaModelNodeTag;
            if (metaModelTag != null)
            {
                UpdateMetaModelTreeNodeState(context, info);
                return;
            }
            DataReference entity = info.Tag as DataReference;
            if (entity != null)
            {
                using (context.ContainerReadLock(entity.Container))
                {
                    if (context.Project.Implements<IUpdatableEntity>(entity))
                    {
                        UpdateUpdatableEntityTreeNodeState(context, info);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the root from the component state and from the warning query. It stores
        /// _modelState, which later parameter and chart nodes read for the Conditionally flag and
        /// for sparklines, so the root must be refreshed before its descendants.
        /// </summary>
        private void UpdateMetaModelTreeNodeState(IQueryContext context, TreeNodeInfo info)
        {
            DXMetaModelNodeTag tag = info.Tag as DXMetaModelNodeTag;
            if (tag != null && tag.HasOutlineEntity())
            {
                DataReference model = tag.GetOutlineEntity();
                ComponentState state = GetCellStateQuery.InvokeAndWait(context, model.Container, null);
                WarningData warningData = GetWarningInvoker.InvokeAndWait(context, model.Container);
                _modelState = state.State;
                info.StateImage = GetStateIcon(_modelState);
                string quickHelpId = string.Empty;
                string warningMessage = warningData.Message;
                // A quick-help button appears only when the model is not up to date, no update is
                // running and the state carries a help id. Ids starting with 'wb2qh_' are resolved
                // through HelpManager, and other ids are used as they are.
                if (_modelState != State.UpToDate && !_hasActiveUpdates && !string.IsNullOrEmpty(state.ComponentQuickHelpId))
                {
                    if (state.ComponentQuickHelpId.StartsWith("wb2qh_", StringComparison.Ordinal))
                    {
                        quickHelpId = HelpManager.Instance.GetQuickHelp(state.ComponentQuickHelpId);
                    }
                    else
                    {
                        quickHelpId = state.ComponentQuickHelpId;
                    }
                }
                if (!string.IsNullOrEmpty(quickHelpId))
                {
                    tag.QuickHelpId = quickHelpId;
                    info.ButtonToolTip = Message.Format("Click to get additional information about the current state.");
                    info.ButtonImage = _infoImage;
                    info.ShowEditButton = true;
                }
                // A warning row is added only for a non-empty message that does not contain
                // 'uptodate', and only when the state is not AttentionRequired. The message is
                // converted to HTML by BuildFancyMessage and the Message column is switched on.
                if (!string.IsNullOrEmpty(warningMessage) &&
                    !warningData.Message.Contains("uptodate") &&
                    _modelState != State.AttentionRequired)
                {
                    tag.QuickWarningId = BuildFancyMessage(warningMessage);
                    _hasParameterMessage = true;
                    info.Cells = new List<TableCellInfo>();
                    // Cells line up with ColumnLabels: Enabled, an optional Monitoring, then
                    // Message, so an extra empty cell is inserted when Monitoring exists. The last
                    // cell shows the warning count and a button that OnEditButtonClick recognises
                    // by its image.
                    if (_hasMonitoringColumn)
                    {
                        info.Cells.Add(new TableCellInfo(string.Empty, true));
                    }
                    info.Cells.Add(new TableCellInfo(string.Empty, true));
                    info.Cells.Add(new TableCellInfo(string.Empty, false)
                    {
                        ShowEditButton = true,
                        ButtonToolTip = Message.Format("Click to get additional information about the current warning."),
                        ButtonImage = _warningImage,
                        DisplayText = warningData.Count.ToString()
                    });
                    return;
                }
                // Without a warning the flag is cleared here, but parameter rows built later can
                // set it again through the error-message cell builders.
                _hasParameterMessage = false;
            }
        }

        /// <summary>
        /// Sets the state icon of a node whose outline is an updatable entity. Example: entity
        /// state Updatable on a ConditionallyUpdatable model becomes Conditionally|Updatable, which
        /// maps to 'updateRequired_32x16'. A Failed state with a non-empty error message also sets
        /// the tooltip. An outline that is not an entity is handled only for the tolerances
        /// pseudo-node.
        /// </summary>
        private void UpdateUpdatableEntityTreeNodeState(IQueryContext context, TreeNodeInfo info)
        {
            IDXTreeNodeTag tag = info.Tag as IDXTreeNodeTag;
            if (tag == null || tag.Outline == null)
                return;
            if (tag.HasOutlineEntity())
            {
                IUpdatableEntity entity = context.Project.TryBind<IUpdatableEntity>(tag.GetOutlineEntity());
                if (entity != null)
                {
                    UpdatableEntityState state = entity.State;
                    if (_modelState == State.ConditionallyUpdatable)
                    {
                        state |= UpdatableEntityState.Conditionally;
                    }
                    info.StateImage = GetStateIcon(state);
                    if ((state & UpdatableEntityState.Failed) == UpdatableEntityState.Failed && !string.IsNullOrEmpty(entity.ErrorMessage))
                    {
                        info.ToolTipText = entity.ErrorMessage;
                        return;
                    }
                }
                else
                {
                    // An outline entity that does not bind to IUpdatableEntity gets no state icon.
                    info.StateImage = null;
                    return;
                }
            }
            else 
            {
                // The tolerances node has no entity of its own, so it is shown as UpToDate. On a
                // conditionally updatable model it becomes Conditionally|UpToDate, which maps to
                // 'upstreamChangesPending_32x16'.
                if (tag.Outline.String == TolerancesTag)
                {
                    UpdatableEntityState state = UpdatableEntityState.UpToDate;
                    if (_modelState == State.ConditionallyUpdatable)
                    {
                        state |= UpdatableEntityState.Conditionally;
                    }
                    info.StateImage = GetStateIcon(state);
                }
            }        
        }
        
        /// <summary>
        /// Marks a parameter row with 'parameterChart_32x16' when the parameter has a chart. For
        /// six-sigma models this means a statistics object for this parameter with a statistics
        /// chart. For DOE inputs it means the row is enabled, of design-of-experiments type and has
        /// a distribution chart. Every other case clears the state image. The caller holds the
        /// model container's read lock.
        /// </summary>
        private void UpdateParameterTreeNodeState(IQueryContext context, bool enabled, TreeNodeInfo info)
        {
            IDXTreeNodeTag tag = info.Tag as IDXTreeNodeTag;
            if (tag == null || tag.GetOutlineEntity() == null)
                return;
            DataReference parameter = tag.GetOutlineEntity();
            if (_selectedModel.Type == DXFrameworkExtensions.ModelType.SixSigmaModel.ToString())
            {
                EvaluationContainer evContainer = Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerObject(context, parameter);
                if (evContainer != null)
                {
                    foreach (ParameterStatisticsDataObject stat in evContainer.GetDataObjectsByType<ParameterStatisticsDataObject>())
                    {
                        if (stat.Parameter == parameter && stat.StatisticsChart != null)
                        {
                            info.StateImage = "parameterChart_32x16";
                            return;
                        }
                    }
                }
            }
            else if (_selectedModel.Type == DXFrameworkExtensions.ModelType.DOEModel.ToString() && parameter.Type == DXFrameworkExtensions.ParameterType.InputParameter.ToString())
            {
                if (enabled && (enumSimulationType)context.Project.GetProperty(parameter, "Type") == enumSimulationType.DesignOfExperiments &&
                    context.Project.GetProperty(parameter, "DistributionChart") != null)
                {
                    info.StateImage = "parameterChart_32x16";
                    return;
                }
            }
            info.StateImage = null;
        }
        #endregion

        #region Interest Structure
        /// <summary>
        /// Yields the groups under the model root in a fixed order: Design Points Status (when its
        /// feature is on), Objectives and Constraints (optimization only), inputs, outputs (not for
        /// optimization), raw data table, convergence chart, and correlation design points. Then
        /// come either the four response-surface groups or a Charts/Results group. Labels change
        /// with the model type.
        /// </summary>
        IEnumerable<TreeNodeInfo> GetModelNodes(IQueryContext context)
        {
            TreeNodeInfo node = null;

            // Design Points Status
            if (Features.Current.GetFeatureState("DesignXplorer.DesignPointAction").IsEnabled)
            {
                // The status table is read as an entity property named after the subset type. A
                // null result simply omits the node.
                DataReference table = (DataReference)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, _selectedModel, DXFrameworkExtensions.SubsetType.DesignPointsStatus.ToString());
                if (table != null)
                {
                    node = new TreeNodeInfo(new DXTreeNodeTag(new Tag(table)), string.Empty);
                    node.ReadOnly = true;
                    node.DisplayText = Message.Format("Design Points Status");
                    yield return node;
                }
            }

            // GetConvergenceChart swallows exceptions and returns null, so a failing query only
            // omits the convergence node further down.
            DataReference convergenceChart = GetConvergenceChart(context, _selectedModel);

            // Objectives and Constraints
            if (_selectedModel.Type == DXFrameworkExtensions.ModelType.OptimizationModel.ToString())
            {
                Tag objectivesTag = new Tag(ObjectivesAndConstraintsTag);
                node = new TreeNodeInfo(new DXTreeParentNodeTag(ObjectivesAndConstraintsTag, objectivesTag, objectivesTag, null, new List<DataReference>()), null);
                node.DisplayText = Message.Format("Objectives and Constraints");
                node.ReadOnly = true;
                node.BackColor = Theme.DataCellEditableBackColor;
                yield return node;
            }

            // Input Parameters
            Tag inputTag = new Tag(DXParamInputNodeTag);
            // The inputs group uses its own string tag for outline, table and chart.
            // GetChildrenInternal later matches the group by this name.
            DXTreeParentNodeTag inputNodeTag = new DXTreeParentNodeTag(DXParamInputNodeTag, inputTag, inputTag, inputTag, new List<DataReference>());
            node = new TreeNodeInfo(inputNodeTag, null);
            // Response-surface models drop the group's table and chart and queue the node in
            // _nodesToCollapse. AdjustUIState collapses it if it is expanded.
            if (_selectedModel.Type == DXFrameworkExtensions.ModelType.ResponseSurfaceModel.ToString())
            {
                inputNodeTag.Chart = null;
                inputNodeTag.Table = null;
                _nodesToCollapse.Add(node);
            }
            if (_selectedModel.Type == DXFrameworkExtensions.ModelType.OptimizationModel.ToString())
            {
                node.DisplayText = Message.Format("Domain");
            }
            else if (_selectedModel.Type == DXFrameworkExtensions.ModelType.ROModel.ToString())
            {
                node.DisplayText = Message.Format("Input Variables");
            }
            else
            {
                node.DisplayText = Message.Format("Input Parameters");
            }
            node.ReadOnly = true;
            node.BackColor = Theme.DataCellEditableBackColor;
            yield return node;

            // Output Parameters
            if (_selectedModel.Type != DXFrameworkExtensions.ModelType.OptimizationModel.ToString())
            {
                Tag outputTag = new Tag(DXParamOutputNodeTag);
                DXTreeParentNodeTag outputNodeTag = new DXTreeParentNodeTag(DXParamOutputNodeTag, outputTag, outputTag, outputTag, new List<DataReference>());
                node = new TreeNodeInfo(outputNodeTag, null);
                // Response-surface outputs point their table at the tolerances pseudo-table and
                // are queued for collapsing. DOE outputs point at the design points table instead.
                if (_selectedModel.Type == DXFrameworkExtensions.ModelType.ResponseSurfaceModel.ToString())
                {
                    outputNodeTag.Chart = null;
                    outputNodeTag.Table = new Tag(TolerancesTag);
                    _nodesToCollapse.Add(node);
                }
                else if (_selectedModel.Type == DXFrameworkExtensions.ModelType.DOEModel.ToString())
                {
                    outputNodeTag.Chart = null;
                    outputNodeTag.Table = new Tag(GetTable(context, _selectedModel, DXFrameworkExtensions.TableType.DesignPoints.ToString()));
                }

                if (_selectedModel.Type != DXFrameworkExtensions.ModelType.ROModel.ToString())
                {
                    node.DisplayText = Message.Format("Output Parameters");
                }
                else
                {
                    node.DisplayText = Message.Format("Output Variables");
                }
                node.ReadOnly = true;
                node.BackColor = Theme.DataCellEditableBackColor;
                yield return node;
            }

            // Raw data table
            DataReference rawDataTable = GetRawDataTable(context, _selectedModel);
            if (rawDataTable != null)
            {
                node = new TreeNodeInfo(new DXTreeNodeTag(new Tag(rawDataTable)), "DXTable_32x16");
                node.ReadOnly = true;
                node.BackColor = Theme.DataCellEditableBackColor;
                node.DisplayText = (string)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, rawDataTable, "DisplayText");
                UpdateUpdatableEntityTreeNodeState(context, node);
                yield return node;
            }

            // Convergence chart
            if (convergenceChart != null)
            {
                node = new TreeNodeInfo(new DXTreeNodeTag(new Tag(convergenceChart)), "DXConvergenceCriteriaChart_32x16");
                node.ReadOnly = true;
                node.BackColor = Theme.DataCellEditableBackColor;
                node.DisplayText = (string)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, convergenceChart, "DisplayText");
                UpdateUpdatableEntityTreeNodeState(context, node);
                yield return node;
            }

            // Design points of the correlation
            if (_selectedModel.Type == DXFrameworkExtensions.ModelType.CorrelationModel.ToString())
            {
                DataReference designPoints = GetTable(context, _selectedModel, DXFrameworkExtensions.TableType.DesignPoints.ToString());
                if (designPoints != null)
                {
                    node = new TreeNodeInfo(new DXTreeNodeTag(new Tag(designPoints)), "DXTable_32x16");
                    node.ReadOnly = true;
                    node.BackColor = Theme.DataCellEditableBackColor;
                    node.DisplayText = (string)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, designPoints, "DisplayText");
                    UpdateUpdatableEntityTreeNodeState(context, node);
                    yield return node;
                }
            }

            // Models with response points get Min-Max Search, Refinement, Quality and Response
            // Points. The Charts/Results group is offered only when the model has no response
            // points.
            if (_selectedModel.HasResponsePoints())
            {
                // Min-Max Search
                DataReference minMaxSearch;
                bool enabled;
                using (context.ContainerReadLock(_selectedModel.Container))
                {
                    // The container is expected to hold at least one MinMaxSearch object, since
                    // First() throws on an empty sequence.
                    minMaxSearch = context.Project.GetDataReferencesByType(_selectedModel.Container, DXFrameworkExtensions.ObjectType.MinMaxSearch.ToString()).First();
                    enabled = (bool)context.Project.GetProperty(minMaxSearch, "Enabled");
                }

                Tag minMaxTag = new Tag(minMaxSearch);
                DXTreeNodeTag minMaxNodeTag = new DXTreeNodeTag(minMaxTag, null, null, new List<DataReference>() { minMaxSearch });
                // A disabled search keeps its outline but gets no table. Its first cell shows
                // Enabled and is toggled through SetCellValue at index 0.
                if (enabled)
                {
                    minMaxNodeTag.Table = minMaxTag;
                }

                node = new TreeNodeInfo(minMaxNodeTag, "minmax_32x16");
                node.DisplayText = Message.Format("Min-Max Search");
                node.ReadOnly = true;
                node.BackColor = Theme.DataCellEditableBackColor;
                UpdateUpdatableEntityTreeNodeState(context, node);

                node.Cells = new List<TableCellInfo>(1);
                node.Cells.Add(new TableCellInfo(enabled, false));
                yield return node;

                // Refinement
                Tag refinementChartTag = new Tag(GetConvergenceCurvesChart(context, _selectedModel));
                ResponseSurfaceModelDataObject rsmodel = CurrentContext.AsCommandContext.Project.TryBind<ResponseSurfaceModelDataObject>(_selectedModel);
                // HasToleranceTable is called on the bind result directly, so the model must bind
                // to ResponseSurfaceModelDataObject here. Refinement shows the tolerances table if
                // there is one, else the design points table.
                Tag refinementTableTag = rsmodel.HasToleranceTable() ? new Tag(TolerancesTag) : new Tag(GetTable(context, _selectedModel, DXFrameworkExtensions.TableType.DesignPoints.ToString()));
                node = new TreeNodeInfo(new DXTreeParentNodeTag(RefinementTag, null, refinementTableTag, refinementChartTag, new List<DataReference>()), null);
                node.DisplayText = Message.Format("Refinement");
                node.ReadOnly = true;
                node.BackColor = Theme.DataCellEditableBackColor;
                yield return node;

                // Quality
                EvaluationContainer evContainer = Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerObject(context, _selectedModel);
                Tag qualityTableTag = null;
                Tag qualityChartTag = null;
                List<DataReference> entities = new List<DataReference>();
                // Quality takes the first goodness-of-fit object's table and scatter chart. With
                // none it falls back to the verification points table, and without an evaluation
                // container it carries neither.
                if (evContainer != null)
                {
                    var goFs = evContainer.GetDataObjectsByType(DXFrameworkExtensions.ObjectType.GoodnessOfFit.ToString());
                    if (goFs.Count > 0)
                    {
                        DataObject goF = goFs[0];
                        GoodnessOfFitDataObject goFobj = goF as GoodnessOfFitDataObject;
                        if (goFobj != null)
                        {
                            qualityTableTag = new Tag(goF.GetDataReference());
                            qualityChartTag = new Tag(goFobj.ScatterChart);
                            entities.Add(goFobj.ScatterChart);
                        }
                    }
                    else
                    {
                        qualityTableTag = new Tag(GetTable(context, _selectedModel, DXFrameworkExtensions.TableType.VerificationPoints.ToString()));
                    }
                }

                node = new TreeNodeInfo(new DXTreeParentNodeTag(QualityTag, null, qualityTableTag, qualityChartTag, entities), null);
                node.DisplayText = Message.Format("Quality");
                node.ReadOnly = true;
                node.BackColor = Theme.DataCellEditableBackColor;
                yield return node;

                // Response Points
                DataReference responsePointsTable = GetTable(context, _selectedModel, DXFrameworkExtensions.TableType.ResponsePoints.ToString());
                node = new TreeNodeInfo(new DXTreeParentNodeTag(ResponsePointsTag, null, new Tag(responsePointsTable), null, new List<DataReference>()), null);
                node.DisplayText = Message.Format("Response Points");
                node.ReadOnly = true;
                node.BackColor = Theme.DataCellEditableBackColor;
                yield return node;
            }
            else if (_selectedModel.HasCharts())
            {
                // Charts
                Tag charts = new Tag(ChartsTag);
                DXTreeParentNodeTag chartsTag = new DXTreeParentNodeTag(ChartsTag, charts, charts, null, new List<DataReference>());
                node = new TreeNodeInfo(chartsTag, null);
                if (_selectedModel.Type == DXFrameworkExtensions.ModelType.OptimizationModel.ToString())
                {
                    node.DisplayText = Message.Format("Results");
                }
                else
                {
                    node.DisplayText = Message.Format("Charts");
                }
                node.ReadOnly = true;
                node.BackColor = Theme.DataCellEditableBackColor;
                yield return node;
            }
        }

        /// <summary>
        /// Turns the system grouping into nodes. String keys are system ids and become system
        /// nodes. DataReference keys are parameters outside any system; they are collected and
        /// yielded afterwards as parameter rows. Optimization models also get a trailing Parameter
        /// Relationships group.
        /// </summary>
        IEnumerable<TreeNodeInfo> GetSystemsNodes(IQueryContext context, bool isInput, Dictionary<object, List<DataReference>> systems)
        {
            TreeNodeInfo node = null;
            ModelContainer roContainer = context.Project.GetContainerObject(_selectedModel.Container, "DesignXplorer_MagicKey") as ModelContainer;
            HashSet<DataReference> allParameters = new HashSet<DataReference>();
            foreach (var system in systems)
            {
                if (system.Key is DataReference)
                {
                    DataReference dataRef = system.Key as DataReference;
                    if (dataRef.Type == DXFrameworkExtensions.ParameterType.InputParameter.ToString() ||
                        dataRef.Type == DXFrameworkExtensions.ParameterType.OutputParameter.ToString())
                    {
                        allParameters.Add(dataRef);
                    }
                }
                else if (system.Key is string)
                {
                    string systemId = system.Key as string;
                    if (string.IsNullOrEmpty(systemId))
                        continue;
                    // Ids that the container does not know are skipped. systemInfo.First is the
                    // label and systemInfo.Second the node's image name.
                    Pair<string, string> systemInfo = roContainer.GetSystemInfo(systemId);
                    if (systemInfo == null)
                        continue;
                    StringBuilder sb = new StringBuilder(systemInfo.First);
                    // Appends the system's schematic cell position in parentheses. Any exception
                    // while resolving the system or the schematic view is ignored, and the node
                    // keeps its plain label.
                    try
                    {
                        DataReference schSystem = context.Project.GetPersistedDataReference(new PersistentDataId(systemId));
                        if (schSystem.IsAlive)
                        {
                            string position = Addin.GetSchematicCellCoordinates(UIManager.Instance.GetActiveWorkspace().GetView("ProjectSchematic") as Melmedex.ProjectSchematic.View.ProjectSchematicView, schSystem);
                            if (!string.IsNullOrEmpty(position))
                                sb.AppendFormat(" ({0})", position);
                        }
                    }
                    catch
                    { }

                    Tag tag = null;
                    // The system node's table is picked by model type: tolerances for
                    // response-surface outputs that have a tolerance table, design points for DOE,
                    // and the group's own string tag for the other model types.
                    if(_selectedModel.Type == DXFrameworkExtensions.ModelType.ResponseSurfaceModel.ToString())
                    {
                        if (!isInput){
                            ResponseSurfaceModelDataObject rsmodel = CurrentContext.AsCommandContext.Project.TryBind<ResponseSurfaceModelDataObject>(_selectedModel);
                            if (rsmodel.HasToleranceTable())
                            {
                                tag = new Tag(TolerancesTag);
                            }
                        }
                    }
                    else if (_selectedModel.Type == DXFrameworkExtensions.ModelType.DOEModel.ToString())
                    {
                        tag = new Tag(GetTable(context, _selectedModel, DXFrameworkExtensions.TableType.DesignPoints.ToString()));
                    }
                    else
                    {
                        tag = isInput ? new Tag(DXParamInputNodeTag) : new Tag(DXParamOutputNodeTag);
                    }

                    DXSystemNodeTag NodeTag =
                        new DXSystemNodeTag(systemId, null, tag, null, null, isInput);

                    TreeNodeInfo schNode = new TreeNodeInfo(NodeTag, systemInfo.Second, null);
                    schNode.DisplayText = sb.ToString();
                    schNode.ReadOnly = true;
                    schNode.BackColor = Theme.DataCellEditableBackColor;

                    yield return schNode;
                }
            }
            // Ungrouped inputs read Enabled under the model container lock, and with a parent
            // model disabled ones are left out. Outputs pass no enabled value, so their first cell
            // is an empty read-only text cell.
            if (isInput)
            {
                foreach (DataReference parameter in allParameters)
                {
                    bool enabled;
                    using (context.ContainerReadLock(_selectedModel.Container))
                    {
                        enabled = (bool)context.Project.GetProperty(parameter, "Enabled");
                    }
                    if (_hasParent && !enabled)
                        continue;
                    node = BuildParameterTreeNode(context, parameter, true, enabled);
                    yield return node;
                }
            }
            else
            {
                foreach (DataReference parameter in allParameters)
                {
                    node = BuildParameterTreeNode(context, parameter, false);
                    yield return node;
                }
            }
            if (_selectedModel.Type == DXFrameworkExtensions.ModelType.OptimizationModel.ToString())
            {
                // The chart tag comes from a ParameterRelationshipDataObject bound to the model
                // itself and is null when that bind fails.
                ParameterRelationshipDataObject rel = context.Project.TryBind<ParameterRelationshipDataObject>(_selectedModel);
                Tag chaTag = rel != null ? new Tag(rel.Chart) : null;
                DXTreeParentNodeTag rsmodelNodeTag =
                    new DXTreeParentNodeTag(ParameterRelationshipsTag,
                        new Tag(ParameterRelationshipsTag),
                        new Tag(ParameterRelationshipsTag),
                        chaTag,
                        new List<DataReference>());
                node = new TreeNodeInfo(rsmodelNodeTag, null);
                node.DisplayText = Message.Format("Parameter Relationships");
                node.ReadOnly = true;
                node.BackColor = Theme.DataCellEditableBackColor;
                yield return node;
            }
            yield break;
        }

        /// <summary>
        /// Lists one system's parameters from the map stored when the input or output group was
        /// expanded, so that expansion must have happened first. A system id missing from the map
        /// yields nothing, and disabled inputs are skipped when _hasParent is true.
        /// </summary>
        IEnumerable<TreeNodeInfo> GetParameterNodes(IQueryContext context, string system, bool isInput)
        {
            if (isInput)
            {
                if (_inputSystems.ContainsKey(system))
                {
                    foreach (DataReference parameter in _inputSystems[system])
                    {
                        bool enabled;
                        using (context.ContainerReadLock(_selectedModel.Container))
                        {
                            enabled = (bool)context.Project.GetProperty(parameter, "Enabled");
                        }
                        if (_hasParent && !enabled)
                            continue;
                        yield return BuildParameterTreeNode(context, parameter, true, enabled);
                    }
                }
            }
            else
            {
                if (_outputSystems.ContainsKey(system))
                {
                    foreach (DataReference parameter in _outputSystems[system])
                    {
                        yield return BuildParameterTreeNode(context, parameter, false);
                    }
                }
            }
        }

        /// <summary>
        /// Splits ROM variables by their Input property. The value passed as enabled is
        /// IsPublished, so the first cell shows and toggles publication, matching the 'P' column
        /// and the ROMVariable case of SetCellValue.
        /// </summary>
        IEnumerable<TreeNodeInfo> GetROMParameterNodes(IQueryContext context, bool isInput)
        {
            foreach (DataReference parameter in context.Project.GetDataReferencesByType(_selectedModel.Container, DXFrameworkExtensions.ParameterType.ROMVariable.ToString()))
            {
                bool match;
                using (context.ContainerReadLock(_selectedModel.Container))
                {
                    // Compares the variable's Input flag with the requested side. For example,
                    // Input=false with isInput=true skips the variable.
                    match = (bool)context.Project.GetProperty(parameter, "Input") == isInput;
                }
                if (!match)
                    continue;
                yield return BuildParameterTreeNode(context, parameter, isInput, (bool)context.Project.GetProperty(parameter, "IsPublished"));
            }
        }

        /// <summary>
        /// Yields the tolerances node when the response surface has a tolerance table, then the
        /// design points table, both paired with the convergence curves chart if one exists. A
        /// missing evaluation container or design points table ends the list early.
        /// </summary>
        IEnumerable<TreeNodeInfo> GetRefinementNodes(IQueryContext context)
        {
            TreeNodeInfo node = null;
            EvaluationContainer container = Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerObject(context, _selectedModel);
            if (container == null)
                yield break;

            DataReference chart = GetConvergenceCurvesChart(context, _selectedModel);
            ResponseSurfaceModelDataObject rsmodel = CurrentContext.AsCommandContext.Project.TryBind<ResponseSurfaceModelDataObject>(_selectedModel);
            if (rsmodel.HasToleranceTable())
            {
                Tag tolerancesTag = new Tag(TolerancesTag);
                Tag tolerancesChartTag = chart != null ? new Tag(chart) : null;
                node = new TreeNodeInfo(new DXTreeNodeTag(tolerancesTag, tolerancesTag, tolerancesChartTag, new List<DataReference>() { chart }), "DXTable_32x16");
                node.DisplayText = Message.Format("Tolerances");
                node.ReadOnly = true;
                node.BackColor = Theme.DataCellEditableBackColor;
                UpdateUpdatableEntityTreeNodeState(context, node);
                yield return node;
            }

            DataReference table = GetTable(context, _selectedModel, DXFrameworkExtensions.TableType.DesignPoints.ToString());
            if (table == null)
                yield break;
            // The read lock on the table's container stays held while the iterator is suspended at
            // the yield below.
            using (context.ContainerReadLock(table.Container))
            {
                Tag tableTag = new Tag(table);
                Tag chartTag = chart != null ? new Tag(chart) : null;
                node = new TreeNodeInfo(new DXTreeNodeTag(tableTag, tableTag, chartTag, new List<DataReference>() { chart }), "DXTable_32x16");
                node.DisplayText = (string)context.Project.GetProperty(table, "DisplayText");
                node.ReadOnly = true;
                node.BackColor = Theme.DataCellEditableBackColor;
                UpdateUpdatableEntityTreeNodeState(context, node);
                yield return node;
            }
        }

        /// <summary>
        /// Yields one deletable, duplicable node per goodness-of-fit object, then the verification
        /// points table paired with the first scatter chart found. The evaluation container's read
        /// lock is held across each yield, so it stays taken until the caller resumes or disposes
        /// the enumeration.
        /// </summary>
        IEnumerable<TreeNodeInfo> GetQualityNodes(IQueryContext context)
        {
            TreeNodeInfo node = null;
            EvaluationContainer container = Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerObject(context, _selectedModel);
            if (container == null)
                yield break;

            DataReference table = GetTable(context, _selectedModel, DXFrameworkExtensions.TableType.VerificationPoints.ToString());
            DataReference chart = null;
            using (context.ContainerReadLock(container.ContainerReference))
            {
                foreach (DataObject goF in container.GetDataObjectsByType(DXFrameworkExtensions.ObjectType.GoodnessOfFit.ToString()))
                {
                    GoodnessOfFitDataObject goFobj = goF as GoodnessOfFitDataObject;
                    // Only the first goodness-of-fit object's chart is kept for the verification
                    // table node.
                    if (chart == null && goFobj != null)
                    {
                        chart = goFobj.ScatterChart;
                    }
                    DXTreeNodeTag tag = CreateGoodnessOfFitTreeNodeTag(context, goF.GetDataReference());
                    tag.CanBeDeleted = true;
                    tag.CanBeDuplicated = true;
                    node = new TreeNodeInfo(tag, "PredictedObservedChart_32x16");
                    node.DisplayText = goF.DisplayText;
                    UpdateUpdatableEntityTreeNodeState(context, node);
                    yield return node;
                }
            }

            if (table != null)
            {
                Tag tableTag = new Tag(table);
                List<DataReference> entities = new List<DataReference>();
                Tag chartTag = null;
                if (chart != null)
                {
                    chartTag = new Tag(chart);
                    entities.Add(chart);
                }
                using (context.ContainerReadLock(table.Container))
                {
                    node = new TreeNodeInfo(new DXTreeNodeTag(tableTag, tableTag, chartTag, entities), "DXTable_32x16");
                    node.DisplayText = (string)context.Project.GetProperty(table, "DisplayText");
                    node.ReadOnly = true;
                    node.BackColor = Theme.DataCellEditableBackColor;
                    UpdateUpdatableEntityTreeNodeState(context, node);
                    yield return node;
                }
            }
        }

        /// <summary>
        /// Yields each response point that has not been removed, then the 'New Response Point'
        /// placeholder, so an expanded group shows at least that row.
        /// </summary>
        IEnumerable<TreeNodeInfo> GetResponsePointNodes(IQueryContext context)
        {
            foreach (DataReference rp in GetResponsePointsesQuery.InvokeAndWait(context, _selectedModel))
            {
                ResponsePointDataObject responsePoint = context.Project.TryBind<ResponsePointDataObject>(rp);
                if (responsePoint.AdaptedObject.IsRemoved)
                    continue;
                DXTreeNodeTag tag = CreateResponsePointTreeNodeTag(context, responsePoint.GetDataReference(), _selectedModel);
                tag.CanBeDeleted = true;
                tag.CanBeDuplicated = true;
                TreeNodeInfo rpInfo = new TreeNodeInfo(tag, "DXTable_32x16");
                rpInfo.DisplayText = responsePoint.DisplayText;
                UpdateUpdatableEntityTreeNodeState(context, rpInfo);
                yield return rpInfo;
            }
            yield return BuildNewResponsePointTreeNode();
        }

        /// <summary>
        /// Lists the charts in the response point's evaluation container that depend on this
        /// particular response point. The icon name is the chart's Icon property plus '_32x16'. A
        /// chart that does not bind to BaseChartDataObject throws InvalidCastException. The read
        /// lock is held across yields.
        /// </summary>
        IEnumerable<TreeNodeInfo> GetResponsePointChartsNodes(IQueryContext context, DataReference responsePoint)
        {
            ResponsePointDataObject responsePointObject = context.Project.TryBind<ResponsePointDataObject>(responsePoint);
            if (responsePointObject.AdaptedObject.IsRemoved)
                yield break;
            DataReference table = GetTable(context, _selectedModel, DXFrameworkExtensions.TableType.ResponsePoints.ToString());
            using (context.ContainerReadLock(responsePoint.Container))
            {
                EvaluationContainer container = context.Project.GetContainerObject(responsePoint.Container, "DesignXplorer_MagicKey") as EvaluationContainer;
                foreach (DataReference chartRef in container.ChartFeatures)
                {
                    BaseChartDataObject chart = context.Project.TryBind<BaseChartDataObject>(chartRef);
                    if (chart == null)
                        throw new InvalidCastException();
                    if (!chart.IsResponsePointDependent || chart.ResponsePoint != responsePoint)
                        continue;
                    string iconName = (string)context.Project.GetProperty(chartRef, "Icon") + TreenodeIconFormat;
                    // The response points table is fetched once above and passed in, so the
                    // per-chart tag builder does not look it up again.
                    DXTreeNodeTag tag = CreateChartTreeNodeTagNoLock(context, chartRef, table);
                    tag.CanBeDeleted = true;
                    tag.CanBeDuplicated = true;
                    TreeNodeInfo chartInfo = new TreeNodeInfo(tag, iconName);                
                    chartInfo.DisplayText = (string)context.Project.GetProperty(chartRef, "DisplayText");
                    UpdateUpdatableEntityTreeNodeState(context, chartInfo);
                    yield return chartInfo;
                }
            }
        }

        /// <summary>
        /// Yields a deletable, duplicable node for every chart in the model's evaluation container
        /// whose Type is not in chartTypesToIgnore, matched by exact string equality. The
        /// container's read lock is held across yields.
        /// </summary>
        IEnumerable<TreeNodeInfo> GetChartNodes(IQueryContext context, List<string> chartTypesToIgnore)
        {
            EvaluationContainer container = Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerObject(context, _selectedModel);
            if (container != null)
            {
                using (context.ContainerReadLock(container.ContainerReference))
                {
                    foreach (DataReference chart in container.ChartFeatures)
                    {
                        if (chartTypesToIgnore.Contains(chart.Type))
                            continue;
                        string iconName = (string)context.Project.GetProperty(chart, "Icon") + TreenodeIconFormat;
                        DXTreeNodeTag tag = CreateChartTreeNodeTag(context, chart, _selectedModel);
                        tag.CanBeDeleted = true;
                        tag.CanBeDuplicated = true;
                        TreeNodeInfo chartInfo = new TreeNodeInfo(tag, iconName);
                        chartInfo.DisplayText = (string)context.Project.GetProperty(chart, "DisplayText");
                        UpdateUpdatableEntityTreeNodeState(context, chartInfo);                        
                        yield return chartInfo;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the optimization Results group: a candidates table node once the model is solved,
        /// followed by the remaining charts. A Candidates chart lookup that fails with an inner
        /// ArgumentException yields a null chart, and any other failure propagates.
        /// </summary>
        IEnumerable<TreeNodeInfo> GetResultNodes(IQueryContext context)
        {
            EvaluationContainer container = Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerObject(context, _selectedModel);
            if (container != null)
            {
                DataReference table = GetTable(context, _selectedModel, DXFrameworkExtensions.TableType.DesignPoints.ToString());
                DataReference chart;
                try
                {
                    chart = GetChartInvoker.InvokeAndWait(context, _selectedModel, DXFrameworkExtensions.ChartTypes.Candidates.ToString());
                }
                catch (CommandFailedException ex)
                {
                    if (ex.InnerException is ArgumentException)
                    {
                        chart = null;
                    }
                    else
                    {
                        throw;
                    }
                }
                enumMMSolveStatus status;
                using (context.ContainerReadLock(_selectedModel.Container))
                {
                    status = (enumMMSolveStatus)context.Project.GetProperty(_selectedModel, "SolveStatus");
                }
                // Before the model is solved, or without a design points table, the candidates
                // node is omitted and only charts are listed.
                if (table != null && status != enumMMSolveStatus.NotSolved)
                {
                    using (context.ContainerReadLock(table.Container))
                    {
                        Tag tag = new Tag(table);

                        DXTreeNodeTag resultsTag = new DXTreeNodeTag(new Tag(chart), tag, new Tag(chart), new List<DataReference>() { chart });

                        TreeNodeInfo node = new TreeNodeInfo(resultsTag, "DXTable_32x16");
                        node.DisplayText = (string)context.Project.GetProperty(table, "DisplayText");
                        // When no update is running and the results container has no candidates
                        // chart, the node's tag is replaced by DXMissingCandidatePointsChartTag
                        // and an edit button is shown. OnEditButtonClick recognises that tag and
                        // creates the chart.
                        if (!_hasActiveUpdates)
                        {
                            IDataContainer resultsContainer = context.Project.GetContainerObject(table.Container, "DesignXplorer_MagicKey");
                            if (!resultsContainer.HasDataEntity(new TypeNamePair(DXFrameworkExtensions.ObjectType.CandidatesChart.ToString(), DXFrameworkExtensions.ChartTypes.Candidates.ToString())))
                            {
                                node.ButtonToolTip = Message.Format("The Candidate Points chart is not available. Click on the button to insert it.");
                                node.ButtonImage = _updateImage;
                                node.ShowEditButton = true;
                                node.Tag = new DXMissingCandidatePointsChartTag(new Tag(table));
                            }
                        }
                        UpdateUpdatableEntityTreeNodeState(context, node);
                        yield return node;
                    }
                }

                // This list lacks StatisticsChart, unlike the Charts group's list, so statistics
                // charts do appear under Results.
                List<string> chartsTypesToIgnore = new List<string>(new string[]
                    {
                        DXFrameworkExtensions.ChartTypes.CandidatesChart.ToString(),
                        DXFrameworkExtensions.ChartTypes.HistoryChart.ToString(),
                        DXFrameworkExtensions.ChartTypes.ConvergenceCriteriaChart.ToString(),
                        DXFrameworkExtensions.ChartTypes.ParameterRelationshipChart.ToString()
                    });
                foreach (TreeNodeInfo chartInfo in GetChartNodes(context, chartsTypesToIgnore))
                {
                    yield return chartInfo;
                }
            }
        }

        /// <summary>
        /// Builds one parameter row: label, icon by direction and model type, tag from
        /// GetTreeNodeTagForParameter, then cells in column order (first cell, optional sparkline,
        /// optional error message), and finally the chart state icon. enabled is null for outputs
        /// of non-ROM models, and UpdateParameterTreeNodeState treats null as false.
        /// </summary>
        TreeNodeInfo BuildParameterTreeNode(IQueryContext context, DataReference parameter, bool isInput, bool? enabled = null)
        {
            DXParameterDataObject dxParam = context.Project.TryBind<DXParameterDataObject>(parameter);
            string displayText;
            // ROM variables use DisplayText, while other parameters use GetDisplayName(true).
            if(parameter.Type == DXFrameworkExtensions.ParameterType.ROMVariable.ToString())
            {
                displayText = dxParam.DisplayText;
            }
            else
            {
                displayText = dxParam.GetDisplayName(true);
            }
            string imageName = "";
            if (isInput)
            {
                imageName = "inputparameter_32x16";
            }
            else
            {
                imageName = "outputparameter_32x16";
                using (context.ContainerReadLock(_selectedModel.Container))
                {
                    // Correlation outputs not excluded from filtering get the filtering icon.
                    // Response-surface outputs with auto-refinement get the scope icon, but only
                    // when the fitting type is AutoSizing.
                    if (_selectedModel.Type == DXFrameworkExtensions.ModelType.CorrelationModel.ToString()
                        && !(bool)context.Project.GetProperty(parameter, "IgnoreForFiltering"))
                    {
                        imageName = "outputparameterfiltering_32x16";
                    }
                    else if (_selectedModel.Type == DXFrameworkExtensions.ModelType.ResponseSurfaceModel.ToString()
                        && (bool)context.Project.GetProperty(parameter, "EnableAutoRefinement"))
                    {
                        ResponseSurfaceModelDataObject rsmodel = CurrentContext.AsQueryContext.Project.TryBind<ResponseSurfaceModelDataObject>(_selectedModel);
                        if (rsmodel.FittingType == enumFittingType.AutoSizing)
                        {
                            imageName = "outputparameterScope_32x16";
                        }
                    }
                }
            }

            DXTreeNodeTag tag = GetTreeNodeTagForParameter(_selectedModel, parameter, isInput);
            TreeNodeInfo info = new TreeNodeInfo(tag, imageName);
            info.DisplayText = displayText;
            info.ReadOnly = true;
            info.BackColor = Theme.DataCellEditableBackColor;
            info.Cells = new List<TableCellInfo>();

            if (isInput)
            {
                InputParameterDataObject diParam = dxParam as InputParameterDataObject;
                // The first cell shows the enabled value. Its read-only flag comes from
                // IsEnabledReadOnly of the bound input object.
                info.Cells.Add(new TableCellInfo(enabled.GetValueOrDefault(), diParam.IsEnabledReadOnly(context)));
                if (_selectedModel.Type == DXFrameworkExtensions.ModelType.OptimizationModel.ToString())
                {
                    // The criterion is matched to the parameter by Name. A loaded match adds a
                    // sparkline cell with prefix 'I' and switches on the Monitoring column.
                    DataReference criterionRef = _optimizationCriteria.FirstOrDefault(dri => dri.Name == parameter.Name);
                    OptimizationCriterionDataObject optCritDO = criterionRef != null ? context.Project.TryBind<OptimizationCriterionDataObject>(criterionRef) : null;
                    if (optCritDO != null && optCritDO.IsLoaded)
                    {
                        _hasMonitoringColumn = true;
                        TableCellInfo cell = new TableCellInfo(string.Empty, true) { ShowEditButton = false };
                        cell.Tag = tag;
                        cell.Image = GetSparklineImage(context, optCritDO, 'I');
                        info.Cells.Add(cell);
                    }
                }
            }
            else
            {
                // ROM outputs pass IsPublished and get an editable check cell. Other outputs get
                // an empty read-only cell carrying the tag.
                if (enabled != null)
                {
                    info.Cells.Add(new TableCellInfo((bool)enabled, false));
                }
                else
                {
                    info.Cells.Add(new TableCellInfo(string.Empty, true) {Tag = tag});
                }
            }

            // The parameter's own error message, if any, becomes a red Message cell and switches
            // on the Message column.
            if (dxParam.IsLoaded)
            {
                TableCellInfo messageCell = BuildParameterErrorMessageCell(dxParam.AdaptedObject);
                if (messageCell != null)
                    info.Cells.Add(messageCell);
            }

            // UpdateParameterTreeNodeState reads entity properties, so the model container's read
            // lock is taken here around the call.
            using (context.ContainerReadLock(_selectedModel.Container))
            {
                UpdateParameterTreeNodeState(context, enabled.GetValueOrDefault(), info);
            }

            return info;
        }

        /// <summary>
        /// Creates the tag whose outline is the parameter, picks a table and chart by model type,
        /// and lists in tag.Property the parameter plus any chart or statistics object it refers
        /// to. Six-sigma rows use the statistics object and its chart. Optimization rows use the
        /// parameter itself and the criterion's history chart.
        /// </summary>
        DXTreeNodeTag GetTreeNodeTagForParameter(DataReference model, DataReference parameter, bool isInput)
        {            
            // fill the tag
            IQueryContext context = CurrentContext.AsQueryContext;
            Tag parameterTag = new Tag(parameter);
            DXTreeNodeTag tag = new DXTreeNodeTag()
            {
                Outline = parameterTag
            };
            List<DataReference> tagReferencedEntities = new List<DataReference>() { parameter };

            if (model.Type == DXFrameworkExtensions.ModelType.ResponseSurfaceModel.ToString())
            {
                if (!isInput){
                    ResponseSurfaceModelDataObject rsmodel = CurrentContext.AsQueryContext.Project.TryBind<ResponseSurfaceModelDataObject>(model);
                    if (rsmodel.HasToleranceTable())
                    {
                        tag.Table = new Tag(TolerancesTag);
                    }
                }
            }
            else if (model.Type == DXFrameworkExtensions.ModelType.DOEModel.ToString())
            {
                tag.Table = new Tag(GetTable(context, model, DXFrameworkExtensions.TableType.DesignPoints.ToString()));
                if (isInput)
                {
                    InputParameterDataObject input = context.Project.TryBind<InputParameterDataObject>(parameter);
                    if (input.IsDiscreteOrContinuousUsingLevels)
                        // discrete input parameters have their own table, but do not have a distribution chart
                        tag.Table = parameterTag;                    
                    // When both conditions hold, the table is set to the same parameter tag twice,
                    // and only this branch attaches the distribution chart.
                    if (input.DistributionChart != null &&
                        input.Type == enumSimulationType.DesignOfExperiments)
                        // the table is in the same container as the chart
                    {
                        tag.Table = parameterTag;
                        tag.Chart = new Tag(input.DistributionChart);
                        tagReferencedEntities.Add(input.DistributionChart);
                    }
                }
            }
            else if (model.Type == DXFrameworkExtensions.ModelType.CorrelationModel.ToString())
            {
                if (isInput)
                {
                    tag.Table = new Tag(DXParamInputNodeTag);
                    InputParameterDataObject input = context.Project.TryBind<InputParameterDataObject>(parameter);
                    if (input.IsDiscreteOrContinuousUsingLevels)
                        // discrete input parameters have their own table, but do not have a distribution chart
                        tag.Table = parameterTag;                    
                }
                else
                {
                    tag.Table = new Tag(DXParamOutputNodeTag);
                }
            }
            else if (model.Type == DXFrameworkExtensions.ModelType.SixSigmaModel.ToString())
            {
                SixSigmaModelDataObject sixSigmaModel = context.Project.TryBind<SixSigmaModelDataObject>(model);
                DataReference statisticsItf = sixSigmaModel.GetParameterStatistics(context, parameter);
                if (statisticsItf != null)
                {
                    ParameterStatisticsDataObject statistics = context.Project.TryBind<ParameterStatisticsDataObject>(statisticsItf);
                    if (statistics != null && statistics.StatisticsChart != null)
                    {
                        tag.Table = new Tag(statisticsItf);
                        tag.Chart = new Tag(statistics.StatisticsChart);
                        tagReferencedEntities.Add(statisticsItf);
                        tagReferencedEntities.Add(statistics.StatisticsChart);
                    }
                }
            }
            else if (model.Type == DXFrameworkExtensions.ModelType.OptimizationModel.ToString())
            {
                tag.Table = parameterTag;
                // Needs _optimizationCriteria to be loaded, which the input-group expansion does
                // for optimization models before building parameter rows.
                DataReference criterionRef = _optimizationCriteria.FirstOrDefault(dri => dri.Name == parameter.Name);
                OptimizationCriterionDataObject optCritDO = criterionRef != null ? context.Project.TryBind<OptimizationCriterionDataObject>(criterionRef) : null;
                if (optCritDO != null && optCritDO.HistoryChart != null)
                {
                    tag.Chart = new Tag(optCritDO.HistoryChart);
                }
            }

            tag.Property = tagReferencedEntities;
            return tag;
        }

 
        /// <summary>
        /// One deletable node per criterion in _optimizationCriteria, as loaded when the Objectives
        /// and Constraints group was expanded. The first cell is empty and read-only. A loaded
        /// criterion adds a sparkline cell with prefix 'C' and an optional error cell from its
        /// parameter. The model container lock is held across yields.
        /// </summary>
        IEnumerable<TreeNodeInfo> GetObjectiveNodes(IQueryContext context)
        {
            TableCellInfo cell;
            using (context.ContainerReadLock(_selectedModel.Container))
            {
                foreach (DataReference criterionRef in _optimizationCriteria)
                {
                    DXTreeNodeTag tag = CreateObjectiveTreeNodeTag(context, criterionRef);
                    tag.CanBeDeleted = true;
                    TreeNodeInfo node = new TreeNodeInfo(tag, "GoalDrivenOptimization");
                    node.DisplayText = (string)context.Project.GetProperty(criterionRef, "DisplayText");
                    node.Cells = new List<TableCellInfo>(2)
                    {
                       (cell = new TableCellInfo(string.Empty, true){ Tag = tag}) 
                    };
                    OptimizationCriterionDataObject optCritDO = context.Project.TryBind<OptimizationCriterionDataObject>(criterionRef);
                    if (optCritDO != null && optCritDO.IsLoaded)
                    {
                        _hasMonitoringColumn = true;
                        cell = new TableCellInfo(string.Empty, true);
                        cell.Tag = tag;
                        cell.Image = GetSparklineImage(context, optCritDO, 'C');
                        node.Cells.Add(cell);
                        TableCellInfo messageCell = BuildParameterErrorMessageCell(optCritDO.Parameter as ParameterManager.IParameterItf);
                        if (messageCell != null)
                            node.Cells.Add(messageCell);
                    }
                    yield return node;
                }
            }
        }

        /// <summary>
        /// Like GetObjectiveNodes but for relationships, and these rows can also be duplicated. The
        /// first cell shows Enabled and is editable only when the relationship lives in the model's
        /// own container, so one from another container is read-only. Relationships that bind get a
        /// sparkline with prefix 'C'.
        /// </summary>
        IEnumerable<TreeNodeInfo> GetParameterRelationshipNodes(IQueryContext context)
        {
            TableCellInfo cell;
            using (context.ContainerReadLock(_selectedModel.Container))
            {
                foreach (DataReference relationshipRef in _parameterRelationships)
                {
                    DXTreeNodeTag tag = CreateParameterRelationshipTreeNodeTag(context, relationshipRef);
                    tag.CanBeDeleted = true;
                    tag.CanBeDuplicated = true;
                    TreeNodeInfo node = new TreeNodeInfo(tag, "DXRelationships");
                    node.DisplayText = (string)context.Project.GetProperty(relationshipRef, "DisplayText");
                    bool enabled = (bool)context.Project.GetProperty(relationshipRef, "Enabled");
                    bool isEditable = _selectedModel.Container == relationshipRef.Container;
                    node.Cells = new List<TableCellInfo>(2)
                    {
                        (cell = new TableCellInfo(enabled, !isEditable){ Tag = tag}) 
                    };
                    ParameterRelationshipDataObject relationship = context.Project.TryBind<ParameterRelationshipDataObject>(relationshipRef);
                    if (relationship != null)
                    {
                        _hasMonitoringColumn = true;
                        cell = new TableCellInfo(string.Empty, true);
                        cell.Tag = tag;
                        cell.Image = GetSparklineImage(context, relationship, 'C');
                        node.Cells.Add(cell);
                        TableCellInfo messageCell = BuildParameterRelaionshipErrorMessageCell(relationship.ErrorMessage);
                        if (messageCell != null)
                            node.Cells.Add(messageCell);
                    }
                    yield return node;
                }
            }
        }

        /// <summary>
        /// Reads the parameter's error attribute while holding the add-in's shared lock. A null
        /// parameter or an empty message yields no cell. A non-empty message sets
        /// _hasParameterMessage, so ColumnLabels adds Message, and returns a red read-only cell.
        /// </summary>
        TableCellInfo BuildParameterErrorMessageCell(ParameterManager.IParameterItf parameterItf)
        {
            if (parameterItf == null)
                return null;
            string errorMessage = string.Empty;
            lock (Melmedex.DesignXplorer.Commands.Addin.Locker)
                errorMessage = Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.GetStringAttributeByName(
                    parameterItf, "ParameterErrorMessage", "ParameterErrorMessage");
            if (string.IsNullOrEmpty(errorMessage))
                return null;
            _hasParameterMessage = true;
            return new TableCellInfo(errorMessage, true) { BackColor = Utilities.Palette.Red };
        }

        /// <summary>
        /// Same rule for a message already held as a string: empty gives null, otherwise a red cell
        /// plus the Message column.
        /// </summary>
        TableCellInfo BuildParameterRelaionshipErrorMessageCell(string errorMessage)
        {
            if (string.IsNullOrEmpty(errorMessage))
                return null;
            _hasParameterMessage = true;
            return new TableCellInfo(errorMessage, true) { BackColor = Utilities.Palette.Red };
        }

        /// <summary>
        /// Splits the message on blank lines ("\n\n") and wraps each part in a paragraph. With two
        /// or more parts each paragraph becomes a list item. Example: 'A\n\nB' gives two &lt;li&gt;
        /// paragraphs, while 'A' gives one plain paragraph. The parts are inserted without HTML
        /// encoding.
        /// </summary>
        static string BuildFancyMessage(string message)
        {
            string[] messageParts = message.Split(new string[] { "\n\n" }, StringSplitOptions.None);
            bool isList = messageParts.Length > 1;
            string result = string.Empty;
            foreach (string part in messageParts)
            {
                if (isList)
                {
                    result += string.Format("<font face='tahoma'><li><p>{0}</p></li></font>", part);
                }
                else
                {
                    result += string.Format("<font face='tahoma'><p>{0}</p></font>", part);
                }
            }
            return result;
        }

        /// <summary>
        /// Finds a parametric table by name in the model's evaluation container. If that fails, it
        /// tries the main evaluation's table, named after the evaluation plus the _ParametricTable
        /// keyword. It returns null when there is no container or neither lookup succeeds.
        /// </summary>
        internal static DataReference GetTable(IQueryContext context, DataReference model, string tableName)
        {
            EvaluationContainer container = Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerObject(context, model);
            if (container == null)
                return null;
            DataReference table = Melmedex.DesignXplorer.Commands.Addin.GetParametricTable(context, model, tableName, container);
            if (table == null)
            {
                DXEvaluationDataObject evaluation = Melmedex.DesignXplorer.Commands.Addin.GetEvaluationObject(context, model, DXFrameworkExtensions.EvaluationKeyWord.MainEvaluation.ToString());
                if (evaluation != null)
                    table = Melmedex.DesignXplorer.Commands.Addin.GetParametricTable(context, model, evaluation.Name + DXFrameworkExtensions.EvaluationKeyWord._ParametricTable.ToString(), container);
            }
            if (table == null)
            {
                return null;
            }
            return table;
        }

        /// <summary>
        /// Returns the raw data table when any model is being monitored, when the table has at
        /// least one row (DimRow &gt; 0), or when the model's status is not NotSolved. A zero-row
        /// table on an unsolved model gives null.
        /// </summary>
        internal DataReference GetRawDataTable(IQueryContext context, DataReference model)
        {
            EvaluationContainer container = Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerObject(context, model);
            if (container == null)
                return null;
            DataReference table = Melmedex.DesignXplorer.Commands.Addin.GetParametricTable(context, model, DXFrameworkExtensions.TableType.RawDataTable.ToString(), container);
            if (table == null)
                return null;
            // make sure we display the raw data table only if the solve is done or if some table is available.
            if (_monitoredModel != null)
            {
                return table;
            }
            int dimRow;
            using (context.ContainerReadLock(table.Container))
            {
                dimRow = (int)context.Project.GetProperty(table, "DimRow");
            }
            if (dimRow > 0)
            {
                return table;
            }
            enumMMSolveStatus status;
            using (context.ContainerReadLock(model.Container))
            {
                status = (enumMMSolveStatus)context.Project.GetProperty(model, "SolveStatus");
            }
            if (status != enumMMSolveStatus.NotSolved)
            {
                return table;
            }
            return null;
        }

        /// <summary>
        /// Returns the model's convergence chart only if it exists and is alive. Every exception is
        /// swallowed and gives null, so callers just omit the node.
        /// </summary>
        internal static DataReference GetConvergenceChart(IQueryContext context, DataReference model)
        {
            try
            {
                EvaluationContainer container = Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerObject(context, model);
                if (container != null)
                {
                    DataReference chart = GetConvergenceChartInvoker.InvokeAndWait(context, model);
                    if (chart != null && chart.IsAlive)
                    {
                        return chart;
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Takes the first chart of type ConvergenceCurvesChart from the evaluation container, with
        /// the same null-on-failure rule as GetConvergenceChart.
        /// </summary>
        internal static DataReference GetConvergenceCurvesChart(IQueryContext context, DataReference model)
        {
            try
            {
                EvaluationContainer container = Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerObject(context, model);
                if (container != null)
                {
                    DataReference chart = container.ChartFeatures.FirstOrDefault(
                        chartRef => chartRef.Type == DXFrameworkExtensions.ObjectType.ConvergenceCurvesChart.ToString());
                    if (chart != null && chart.IsAlive)
                    {
                        return chart;
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        #region Sparklines

        /// <summary>
        /// True only between the first OnDataPushed and OnStopMonitoring, and only while the
        /// monitored model is the one shown.
        /// </summary>
        bool IsSelectedModelCurrentlyMonitored
        {
            get
            {
                return _monitoringInProgress && _monitoredModel == _selectedModel;
            }
        }

        /// <summary>
        /// For a monitored optimization model, asks the tree to select the raw data table on its
        /// next build and remembers the table. If the table is not available yet, OnDataPushed
        /// retries on the next push.
        /// </summary>
        void SelectRawDataTableForMonitoring()
        {
            IQueryContext context = CurrentContext.AsQueryContext;
            if (_monitoredModel == null || _monitoredModel.Type != DXFrameworkExtensions.ModelType.OptimizationModel.ToString())
                return;
            DataReference table = GetRawDataTable(context, _monitoredModel);
            if (table != null)
            {
                //Show output Parameters 
                SetSelection(UIManager.Instance.GetActiveWorkspace(), new Tag(table));
                _monitoredRawDataTable = table;
            }
        }

        /// <summary>
        /// Monitoring runs as OnStartMonitoring, then OnDataPushed for each batch, then
        /// OnStopMonitoring. Start records the model but leaves _monitoringInProgress false until
        /// data arrives.
        /// </summary>
        internal void OnStartMonitoring(DataReference model)
        {
            _monitoredModel = model;
            _monitoringInProgress = false;
            SelectRawDataTableForMonitoring();
        }

        internal void OnDataPushed()
        {
            // Retries the raw-table selection when OnStartMonitoring could not find the table,
            // then marks monitoring as in progress.
            if (_monitoredRawDataTable == null)
            {
                SelectRawDataTableForMonitoring();
            }
            _monitoringInProgress = true;
        }

        internal void OnStopMonitoring()
        {
            // At the end of monitoring of the shown optimization model, the model itself is
            // selected again. All monitoring fields are then reset for the next run.
            if (IsSelectedModelCurrentlyMonitored && _monitoredModel.Type == DXFrameworkExtensions.ModelType.OptimizationModel.ToString())
            {
                //Show Parameter relationship
                SetSelection(UIManager.Instance.GetActiveWorkspace(), new Tag(_monitoredModel));
            }
            _monitoredRawDataTable = null;
            _monitoredModel = null;
            _monitoringInProgress = false;
            
        }
        
        /// <summary>
        /// Returns null at once while the sparkline feature is off. Otherwise it returns a cached
        /// or newly built image while the shown model is monitored, or when the model state is
        /// UpToDate, Interrupted, UpstreamChangesPending, RefreshRequired or Updatable. In any
        /// other state it returns null, and an edited model also drops the whole cache so fresh
        /// sparklines are built later.
        /// </summary>
        Image GetSparklineImage(IQueryContext context, ISupportSparkline supportSparkline, char prefix)
        {
            if (!_sparklineFeatureState.Value.IsEnabled)
                return null;

            if (IsSelectedModelCurrentlyMonitored ||
                (_modelState == State.UpToDate ||
                 _modelState == State.Interrupted ||
                 _modelState == State.UpstreamChangesPending ||
                 _modelState == State.RefreshRequired ||
                 _modelState == State.Updatable))
            {
                Sparkline sparkline;
                // Key example: prefix 'C' and identifier 'P1' give the key 'CP1', and the same
                // object under prefix 'I' gets its own entry 'IP1'.
                if (!_sparklines.TryGetValue(prefix + supportSparkline.Identifier, out sparkline))
                {
                    // Criteria get the criterion adapter. Any other ISupportSparkline is wrapped
                    // as a parameter relationship together with the query context.
                    if (supportSparkline is OptimizationCriterionDataObject)
                    {
                        sparkline = new Sparkline(new OptimizationCriterionSparklineAdapter(supportSparkline), new SparklineImageDrawer());
                    }
                    else
                    {
                        sparkline = new Sparkline(new ParameterRelationshipSparklineAdapter(context, supportSparkline), new SparklineImageDrawer());
                    }
                    _sparklines.Add(prefix + supportSparkline.Identifier, sparkline);
                }
                return sparkline.Draw() as Image;
            }
            else if (_sparklines.Any() && _selectedModel != null)
            {
                //Response surface was edited - sparklines need to be updated
                ModelDataObject model = context.Project.TryBind<ModelDataObject>(_selectedModel);
                if (model != null && model.Edited)
                {
                    ClearSparklinesCache();
                }
            }

            return null;
        }

        #endregion

        #endregion

        #region Tree selection
        /// <summary>
        /// Nodes matched during the current build. AdjustUIState focuses them and then clears the
        /// list.
        /// </summary>
        private readonly List<TreeNodeInfo> _selectedNodes = new List<TreeNodeInfo>();
        /// <summary>
        /// Tags waiting to be selected, compared with DXTreeNodeTagEqualityComparer instead of by
        /// reference, because the tags passed in are new objects and not the ones placed on the
        /// nodes.
        /// </summary>
        private readonly HashSet<IDXTreeNodeTag> _selectedEntities = new HashSet<IDXTreeNodeTag>(new DXTreeNodeTagEqualityComparer());

        /// <summary>
        /// Sets the selection to be the node corresponding to a specific Tag
        /// SetUIStatus will be called later with the proper selection
        /// </summary>
        /// <param name="selectedTag">The Tag to be selected</param>
        internal void SetSelection(IDXTreeNodeTag selectedTag)
        {
            // Only one pending selection is kept, so a later call replaces an earlier one.
            _selectedEntities.Clear();
            _selectedEntities.Add(selectedTag);
        }

        internal void ClearSelection()
        {
            _selectedEntities.Clear();
        }

        /// <summary>
        /// Static entry point for operations. It wraps the outline tag in a new DXTreeNodeTag and
        /// hands it to the Data view's tree model. It does nothing when the workspace has no
        /// DataView or the view has no DXTreeModel.
        /// </summary>
        internal static void SetSelection(Workspace workspace, Tag selectedOutlineTag)
        {
            DataView view = workspace.GetView("Data") as DataView;
            if (view == null)
                return;
            DXTreeModel treeModel = view.GetDXTreeModel();
            if (treeModel != null)
            {
                DXTreeNodeTag selectedTag = new DXTreeNodeTag(selectedOutlineTag);
                treeModel.SetSelection(selectedTag);
            }
        }

        internal static void ClearSelection(DataView view)
        {
            DXTreeModel treeModel = view.GetDXTreeModel();
            if (treeModel != null)
            {
                treeModel.ClearSelection();
            }
        }

        /// <summary>
        /// Runs for every node the model yields. Matching nodes are collected for AdjustUIState.
        /// _selectedEntities is not cleared here, so several nodes for the same entity can all
        /// match.
        /// </summary>
        private void CheckNodeForSelection(TreeNodeInfo tni)
        {
            IDXTreeNodeTag tag = tni.Tag as IDXTreeNodeTag; 
            if (tag == null || !_selectedEntities.Contains(tag)) return;
            _selectedNodes.Add(tni);
        }

        /// <summary>
        /// Groups to force collapsed, filled by GetModelNodes for response-surface models.
        /// </summary>
        private List<TreeNodeInfo> _nodesToCollapse = new List<TreeNodeInfo>();

        /// <summary>
        /// After the base restores the UI state, focuses the nodes found by CheckNodeForSelection,
        /// each with path -1, and collapses queued groups that are expanded. Both lists are then
        /// emptied so they apply to one build only. _selectedEntities is left in place.
        /// </summary>
        protected override void AdjustUIState(View view, bool forModelHook)
        {
            base.AdjustUIState(view, forModelHook);

            //Keep any node selected
            if (_selectedNodes.Count > 0)
            {
                List<int> path = _selectedNodes.Select(t => -1).ToList();
                UIState.RestoreUIStatus(view, null);
                UIState.SetFocusedNode(_selectedNodes, path);
            }

            foreach (TreeNodeInfo ni in _nodesToCollapse)
            {
                if (UIState.GetNodeCollapsedState(ni) == TreeViewUIState.NodeCollapsedState.Expanded)
                    UIState.SetNodeCollapsedState(ni, TreeViewUIState.NodeCollapsedState.Collapsed, false);
            }

            _nodesToCollapse.Clear();
            _selectedNodes.Clear();
        }

        #endregion

        #region State information

        /// <summary>
        /// Set when the model root is expanded. It hides disabled inputs and selects the
        /// enabled-only input filter.
        /// </summary>
        private bool _hasParent;
        /// <summary>
        /// Set by GetRootsInternal, where null means the tree has no content.
        /// </summary>
        private DataReference _selectedModel;
        /// <summary>
        /// Last component state read for the root by UpdateMetaModelTreeNodeState.
        /// </summary>
        private State _modelState;
        /// <summary>
        /// Keyed by system id string or, for ungrouped parameters, by the parameter's
        /// DataReference.
        /// </summary>
        private Dictionary<object, List<DataReference>> _inputSystems;
        private Dictionary<object, List<DataReference>> _outputSystems;
        private DataReferenceSet _optimizationCriteria;
        private DataReferenceSet _parameterRelationships;
        /// <summary>
        /// These two flags add the Monitoring and Message columns in ColumnLabels and are set while
        /// nodes are built.
        /// </summary>
        private bool _hasMonitoringColumn;
        private bool _hasParameterMessage;
        private bool _hasActiveUpdates;
        /// <summary>
        /// Driven by OnStartMonitoring, OnDataPushed and OnStopMonitoring.
        /// </summary>
        private DataReference _monitoredModel;
        private bool _monitoringInProgress;
        private DataReference _monitoredRawDataTable;
        #endregion
        #endregion

        #region DXTreeNodeTag
        private const string TreenodeIconFormat = "_32x16"; // Size of treenode icon
        /// <summary>
        /// These names serve both as outline tag strings and as the Name of the parent tags
        /// GetChildrenInternal switches on, so changing a value changes which branch a node
        /// reaches.
        /// </summary>
        internal const string DXParamInputNodeTag = "dxinputparameters";
        internal const string DXParamOutputNodeTag = "dxresponseparameters";
        private const string ResponsePointsTag = "responsepoints";
        private const string ResponsePointTag = "responsepoint";
        private const string NewResponsePointTag = "NewResponsePointCommand";
        internal const string QualityTag = "_quality";
        internal const string RefinementTag = "_refinement";
        internal const string ChartsTag = "_chartsgroup";
        internal const string TolerancesTag = "_tolerances";
        internal const string ObjectivesAndConstraintsTag = "ObjectivesAndConstraints";
        internal const string ParameterRelationshipsTag = "ParameterRelationships";

        /// <summary>
        /// Relationship tags use the relationship as outline and table, plus its chart when it
        /// binds.
        /// </summary>
        public static DXTreeNodeTag CreateParameterRelationshipTreeNodeTag(IQueryContext context, DataReference relation)
        {
            ParameterRelationshipDataObject relationship = context.Project.TryBind<ParameterRelationshipDataObject>(relation);
            Tag tag = new Tag(relation);
            Tag chart = null;
            if (relationship != null)
            {
                chart = new Tag(relationship.Chart);
            }
            return new DXTreeNodeTag(tag, tag, chart, new List<DataReference>(){ relation });
        }

        /// <summary>
        /// The bind result is used directly, so the reference must bind to GoodnessOfFitDataObject.
        /// Its scatter chart becomes the tag's chart and referenced entity.
        /// </summary>
        public static DXTreeNodeTag CreateGoodnessOfFitTreeNodeTag(IQueryContext context, DataReference gof)
        {
            GoodnessOfFitDataObject goodnessOfFit = context.Project.TryBind<GoodnessOfFitDataObject>(gof);
            return new DXTreeNodeTag(new Tag(gof), new Tag(gof), new Tag(goodnessOfFit.ScatterChart), new List<DataReference>(){ goodnessOfFit.ScatterChart });
        }

        /// <summary>
        /// Objective tags carry the criterion's history chart when it binds.
        /// </summary>
        public static DXTreeNodeTag CreateObjectiveTreeNodeTag(IQueryContext context, DataReference objective)
        {
            OptimizationCriterionDataObject optObjective = context.Project.TryBind<OptimizationCriterionDataObject>(objective);
            Tag histChart = optObjective != null ? new Tag(optObjective.HistoryChart) : null;
                        
            return new DXTreeNodeTag(new Tag(objective), new Tag(objective), histChart, new List<DataReference>(){ objective });
        }

        /// <summary>
        /// Response-point-dependent charts get the model's response points table and list the chart
        /// as referenced. Other charts, or a null model, get a tag holding only the outline.
        /// </summary>
        public static DXTreeNodeTag CreateChartTreeNodeTag(IQueryContext context, DataReference chart, DataReference model)
        {
            Tag chartTag = new Tag(chart);
            BaseChartDataObject defaultObj = context.Project.TryBind<BaseChartDataObject>(chart);
            if (defaultObj != null && defaultObj.IsResponsePointDependent && model != null)
            {
                DataReference table = GetTable(context, model, DXFrameworkExtensions.TableType.ResponsePoints.ToString());
                return new DXTreeNodeTag(chartTag, new Tag(table), chartTag, new List<DataReference>(){ chart });
            }
            return new DXTreeNodeTag(chartTag);
        }

        /// <summary>
        /// Same shape as CreateChartTreeNodeTag, but the caller supplies the table, so GetTable is
        /// not called. GetResponsePointChartsNodes calls it while holding a container read lock.
        /// </summary>
        public static DXTreeNodeTag CreateChartTreeNodeTagNoLock(IQueryContext context, DataReference chart, DataReference table)
        {
            Tag chartTag = new Tag(chart);
            BaseChartDataObject defaultObj = context.Project.TryBind<BaseChartDataObject>(chart);
            if (defaultObj != null && defaultObj.IsResponsePointDependent)
            {
                return new DXTreeNodeTag(chartTag, new Tag(table), chartTag, new List<DataReference>() { chart });
            }
            return new DXTreeNodeTag(chartTag);
        }

        /// <summary>
        /// Response point tags are parent tags named ResponsePointTag, so GetChildrenInternal lists
        /// their charts when they are expanded.
        /// </summary>
        public static DXTreeNodeTag CreateResponsePointTreeNodeTag(IQueryContext context, DataReference rp, DataReference model)
        {
            Tag table = new Tag(GetTable(context, model, DXFrameworkExtensions.TableType.ResponsePoints.ToString()));
            Tag rpTag = new Tag(rp);
            return new DXTreeParentNodeTag(ResponsePointTag, rpTag, table, rpTag, new List<DataReference>() { rp });
        }

        /// <summary>
        /// Picks the root's table or chart by model type: response-surface roots point to the
        /// tolerances table or else the response points table, optimization roots to the
        /// convergence chart, and DOE roots to the design points table. The solving method and the
        /// container's first design point report setting are added to Property when present.
        /// </summary>
        public static DXTreeNodeTag CreateMetaModelTreeNodeTag(IQueryContext context, DataReference model)
        {
            Tag modelTag = new Tag(model);
            DXTreeNodeTag tag = new DXMetaModelNodeTag(modelTag);
            if (model.Type == DXFrameworkExtensions.ModelType.ResponseSurfaceModel.ToString())
            {
                ResponseSurfaceModelDataObject rsmodel = context.Project.TryBind<ResponseSurfaceModelDataObject>(model);
                Tag table = rsmodel.HasToleranceTable() ? new Tag(TolerancesTag) : new Tag(GetTable(context, model, DXFrameworkExtensions.TableType.ResponsePoints.ToString()));
                tag.Table = table;
            }
            else if (model.Type == DXFrameworkExtensions.ModelType.OptimizationModel.ToString())
            {
                DataReference chart = GetConvergenceChart(context, model);
                if (chart != null)
                {
                    tag.Chart = new Tag(chart);
                }
            }
            else if (model.Type == DXFrameworkExtensions.ModelType.DOEModel.ToString())
            {
                DataReference dps = GetTable(context, model, DXFrameworkExtensions.TableType.DesignPoints.ToString());
                tag.Table = new Tag(dps);
            }
            // all models but roms - which do not use a g.d.method
            IMethodWrapper methodContainer = context.Project.TryBind<IMethodWrapper>(model);
            if (methodContainer != null)
            {
                DataReference method = methodContainer.GetMethod();
                if (method != null)
                    tag.Property.Add(method);
            }
            using (context.ContainerReadLock(model.Container))
            {
                ModelContainer mc = context.Project.GetContainerObject(model.Container, "DesignXplorer_MagicKey") as ModelContainer;
                if (mc != null)
                {
                    Melmedex.ParameterManager.Data.DesignPointReportSettingEntity reportingDO = 
                        Utilities.ListOperations.TryFirst(mc.GetDataObjectsByType(DXFrameworkExtensions.ObjectType.DesignPointReportSetting.ToString())) 
                        as Melmedex.ParameterManager.Data.DesignPointReportSettingEntity;
                    if (reportingDO != null)
                        tag.Property.Add(reportingDO.GetDataReference());
                }
            }
            return tag;
        }

        #endregion

        #region IDropTarget callbacks
        /// <summary>
        /// Handles two kinds of drop. A palette item carrying a chart Type creates a chart of the
        /// attribute's chart type, on the response point under the mouse or else on the model, then
        /// selects and updates it. Any other drop duplicates the current selection according to the
        /// target parent: response points onto Response Points, goodness-of-fit objects onto
        /// Quality, and charts onto Charts or a response point.
        /// </summary>
        public override void OnDragDrop(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse)
        {
            IProtectedContext context = CurrentContext.AsCommandContext;
            // Case 1 - Chart has been dropped
            var paletteItem = args.Data.GetData(typeof(PaletteItem)) as PaletteItem;
            if (paletteItem != null && paletteItem.Tag != null)
            {                
                // A palette tag that is not a Type, or a Type without DXChartAttribute, throws
                // InvalidOperationException.
                Type chartType = paletteItem.Tag as Type;
                if (chartType == null)
                    throw new InvalidOperationException(SystemMessage.Format("Type Expected"));
                object[] attributes = chartType.GetCustomAttributes(typeof(DXChartAttribute), false);
                if (attributes.Length == 0)
                    throw new InvalidOperationException(SystemMessage.Format("DXChartAttribute Expected"));
                DXChartAttribute chartAttribute = (DXChartAttribute)attributes[0];
                MetaModelManager.enumChartType chartType2 = chartAttribute.ChartType;
                IDXTreeNodeTag tag = nodeAtMouse.Tag as IDXTreeNodeTag;
                DataReference responsePoint = tag != null && tag.OutlineEntityType == DXFrameworkExtensions.ObjectType.ResponsePoint.ToString() ? tag.GetOutlineEntity() : null;
                view.InvokeOperation("CreateChart", delegate()
                {
                    DataReference newChart;
                    if (responsePoint != null)
                    {
                        newChart = CreateResponsePointChartCommand.InvokeAndWait(context, responsePoint, null, chartType2);
                    }
                    else
                    {
                        newChart = CreateChartCommand.InvokeAndWait(context, _selectedModel, null, chartType2);
                    }
                    if (newChart != null)
                    {
                        SetSelection(CreateChartTreeNodeTag(context, newChart, _selectedModel));
                        UpdateChartCommand.InvokeAndWait(context, newChart);
                    }
                });
                return;
            }

            // Case 2 - Chart or RP has been dropped to be duplicated
            TreeNodeInfo dropTarget = nodeAtMouse;
            DXTreeNodeTag sourceTag = args.Data.GetData(typeof(DXTreeNodeTag)) as DXTreeNodeTag;
            // The dragged data may hold either tag type, and it is only checked for an outline
            // entity. The items actually duplicated come from the view's current selection.
            IDXTreeNodeTag tag2 = sourceTag ?? args.Data.GetData(typeof(DXTreeParentNodeTag)) as DXTreeParentNodeTag;
            if (tag2 == null || !tag2.HasOutlineEntity())
                return;
            IDXTreeNodeTag targetTag = dropTarget.Tag as IDXTreeNodeTag;
            DXTreeParentNodeTag targetParentTag = targetTag as DXTreeParentNodeTag;
            if (targetParentTag == null)
                return;
            // isSet records whether a copy was made. The first success stores the new object and a
            // second success clears it, so a new selection is requested only when exactly one copy
            // was recorded.
            bool isSet = false;
            if (targetParentTag.Name == DXTreeModel.ResponsePointsTag)
            {
                DataReference selectedResponsePoint = null;
                foreach (IDXTreeNodeTag rpTag in view.GetSelection<IDXTreeNodeTag>().Items)
                {
                    DataReference sourceRP = rpTag.GetOutlineEntity();
                    if (sourceRP == null || sourceRP.Type != DXFrameworkExtensions.ObjectType.ResponsePoint.ToString())
                        continue;
                    view.InvokeOperation("DuplicateResponsePoint", delegate()
                    {
                        DataReference newRp = DuplicateResponsePointCommand.InvokeAndWait(context, _selectedModel, sourceRP, null, true);
                        if (newRp != null)
                        {
                            if (!isSet)
                            {
                                selectedResponsePoint = newRp;
                                isSet = true;
                            }
                            else
                            {
                                selectedResponsePoint = null;
                            }
                            UpdateResponsePointInvoker.InvokeAndWait(context, newRp, true);
                        }
                    });
                }
                if (selectedResponsePoint != null)
                {
                    SetSelection(CreateResponsePointTreeNodeTag(context, selectedResponsePoint, _selectedModel));
                }
                return;
            }

            DataReference selectedEntity = null;
            if (targetParentTag.Name == DXTreeModel.QualityTag)
            {
                foreach (IDXTreeNodeTag goodnessOfFitTag in view.GetSelection<IDXTreeNodeTag>().Items)
                {
                    DataReference sourceGoodnessOfFit = goodnessOfFitTag.GetOutlineEntity();
                    if (sourceGoodnessOfFit == null || sourceGoodnessOfFit.Type != DXFrameworkExtensions.ObjectType.GoodnessOfFit.ToString())
                        continue;
                    view.InvokeOperation("DuplicateGoodnessOfFit", delegate()
                    {
                        DataReference newGoodnessOfFit = DuplicateGoodnessOfFitCommand.InvokeAndWait(context, _selectedModel, sourceGoodnessOfFit, null);
                        if (newGoodnessOfFit != null)
                        {
                            if (!isSet)
                            {
                                selectedEntity = newGoodnessOfFit;
                                isSet = true;
                            }
                            else
                            {
                                selectedEntity = null;
                            }
                            UpdateGoodnessOfFitInvoker.InvokeAndWait(context, newGoodnessOfFit, true);
                        }
                    });
                }
                if (selectedEntity != null)
                {
                    SetSelection(CreateGoodnessOfFitTreeNodeTag(context, selectedEntity));
                }
                return;
            }

            if (targetParentTag.Name != ChartsTag && targetParentTag.OutlineEntityType != DXFrameworkExtensions.ObjectType.ResponsePoint.ToString())
                return;
            DataReference selectedChart = null;
            foreach (IDXTreeNodeTag tag4 in view.GetSelection<IDXTreeNodeTag>().Items)
            {
                DataReference targetResponsePoint;
                DataReference sourceChart = tag4.GetOutlineEntity();
                // Convergence curves charts, and entities that are not charts, are skipped.
                if (sourceChart == null || sourceChart.Type == DXFrameworkExtensions.ChartTypes.ConvergenceCurvesChart.ToString())
                    continue;
                using (context.ContainerReadLock(sourceChart.Container))
                {
                    if (!context.Project.Implements<BaseChartDataObject>(sourceChart))
                        continue;
                }
                // The target's outline entity is the response point when dropping onto one, and
                // null for the Charts group. That decides between response-point and model
                // duplication.
                targetResponsePoint = targetTag.GetOutlineEntity();
                view.InvokeOperation("DuplicateChart", delegate()
                {
                    DataReference newChart;
                    if (targetResponsePoint != null)
                    {
                        DataReference sourceRP = Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, sourceChart, "ResponsePoint") as DataReference;
                        // When the chart already belongs to the target response point, null is
                        // passed as the target.
                        if (sourceRP == targetResponsePoint)
                            targetResponsePoint = null;
                        newChart = DuplicateResponsePointChartInvoker.InvokeAndWait(context, sourceRP, sourceChart, targetResponsePoint);
                    }
                    else
                    {
                        newChart = DuplicateChartCommand.InvokeAndWait(context, _selectedModel, sourceChart, null);
                    }
                    if (newChart != null)
                    {
                        if (!isSet)
                        {
                            selectedChart = newChart;
                            isSet = true;
                        }
                        else
                        {
                            selectedChart = null;
                        }
                        UpdateChartCommand.InvokeAndWait(context, newChart, null, true);
                    }
                });
            }
            if (selectedChart != null)
            {
                SetSelection(CreateChartTreeNodeTag(context, selectedChart, _selectedModel));
            }
        }
        /// <summary>
        /// Accepts palette items whose Type's immediate BaseType is one of the four chart base
        /// classes, and tree nodes whose outline is a response point, a goodness-of-fit object or a
        /// chart. A null node is rejected unless the drag is such a palette chart.
        /// </summary>
        public override bool OnDragEnter(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse)
        {
            PaletteItem paletteItem = args.Data.GetData(typeof(PaletteItem)) as PaletteItem;
            if (paletteItem != null && paletteItem.Tag != null && paletteItem.Tag is Type)
            {
                Type tagType = ((Type)paletteItem.Tag).BaseType;
                return tagType == typeof(BaseChartDataObject) || tagType == typeof(BaseSensitivityChartDataObject) || tagType == typeof(BaseMatrixChartDataObject) || tagType == typeof(BaseSamplesChartDataObject);
            }

            if (nodeAtMouse == null)
                return false;

            IDXTreeNodeTag tag = nodeAtMouse.Tag as IDXTreeNodeTag;
            if (tag != null)
            {
                DataReference refOut = tag.GetOutlineEntity();

                if (refOut != null)
                {
                    using (CurrentContext.AsQueryContext.ContainerReadLock(refOut.Container))
                        return (refOut.Type == DXFrameworkExtensions.ObjectType.ResponsePoint.ToString() ||
                        refOut.Type == DXFrameworkExtensions.ObjectType.GoodnessOfFit.ToString() ||
                        CurrentContext.AsQueryContext.Project.Implements<BaseChartDataObject>(refOut));
                }
            }

            return false;
        }
        /// <summary>
        /// Sets Move only for a valid pairing: palette charts over a response point or the Charts
        /// group, response points over Response Points, goodness-of-fit objects over Quality, and
        /// other entities over Charts or a response point. Convergence criteria charts and every
        /// other case get None.
        /// </summary>
        public override void OnDragMove(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse)
        {
            if (nodeAtMouse == null)
            {
                args.Effect = DragDropEffects.None;
                return;
            }
            PaletteItem paletteItem = args.Data.GetData(typeof(PaletteItem)) as PaletteItem;
            if (paletteItem != null && paletteItem.Tag != null && paletteItem.Tag is Type)
            {
                Type chartType = ((Type)paletteItem.Tag).BaseType;

                if (chartType == typeof(BaseChartDataObject) || chartType == typeof(BaseSensitivityChartDataObject) || chartType == typeof(BaseMatrixChartDataObject) || chartType == typeof(BaseSamplesChartDataObject))
                {
                    IDXTreeNodeTag targetTag1 = nodeAtMouse.Tag as IDXTreeNodeTag;
                    if (targetTag1 != null && targetTag1.OutlineEntityType == DXFrameworkExtensions.ObjectType.ResponsePoint.ToString())
                    {
                        args.Effect = DragDropEffects.Move;
                        return;
                    }
                    DXTreeParentNodeTag targetTag = nodeAtMouse.Tag as DXTreeParentNodeTag;
                    if (targetTag != null && targetTag.Name == DXTreeModel.ChartsTag)
                    {
                        args.Effect = DragDropEffects.Move;
                        return;
                    }
                }
            }

            DXTreeNodeTag sourceTag = args.Data.GetData(typeof(DXTreeNodeTag)) as DXTreeNodeTag;
            IDXTreeNodeTag sourceTag2 = sourceTag ?? args.Data.GetData(typeof(DXTreeParentNodeTag)) as DXTreeParentNodeTag;
            if (sourceTag2 != null && sourceTag2.HasOutlineEntity())
            {
                DataReference sourceEntity = sourceTag2.GetOutlineEntity();
                if (sourceEntity.Type == DXFrameworkExtensions.ChartTypes.ConvergenceCriteriaChart.ToString())
                {
                    args.Effect = DragDropEffects.None;
                    return;
                }
                else if (sourceEntity.Type == DXFrameworkExtensions.ObjectType.ResponsePoint.ToString())
                {
                    DXTreeParentNodeTag targetTag = nodeAtMouse.Tag as DXTreeParentNodeTag;
                    if (targetTag != null && targetTag.Name == DXTreeModel.ResponsePointsTag)
                    {
                        args.Effect = DragDropEffects.Move;
                        return;
                    }
                }
                else if (sourceEntity.Type == DXFrameworkExtensions.ObjectType.GoodnessOfFit.ToString())
                {
                    DXTreeParentNodeTag targetTag = nodeAtMouse.Tag as DXTreeParentNodeTag;
                    if (targetTag != null && targetTag.Name == DXTreeModel.QualityTag)
                    {
                        args.Effect = DragDropEffects.Move;
                        return;
                    }
                }
                else
                {
                    DXTreeParentNodeTag targetTag = nodeAtMouse.Tag as DXTreeParentNodeTag;
                    if (targetTag != null && targetTag.Name == DXTreeModel.ChartsTag)
                    {
                        args.Effect = DragDropEffects.Move;
                        return;
                    }
                    IDXTreeNodeTag targetTag2 = nodeAtMouse.Tag as IDXTreeNodeTag;
                    if (targetTag2 != null && targetTag2.OutlineEntityType == DXFrameworkExtensions.ObjectType.ResponsePoint.ToString())
                    {
                        args.Effect = DragDropEffects.Move;
                        return;
                    }
                }
            }
            args.Effect = DragDropEffects.None;
        }
        #endregion 

        #region Cell Management

        /// <summary>
        /// Headers follow the cell order built for nodes: 'P' for ROM models or 'Enabled', then
        /// 'Monitoring' and 'Message' when their flags are set. Example: an optimization model with
        /// a loaded criterion and no error messages shows Enabled and Monitoring. With no selected
        /// model there are no columns.
        /// </summary>
        public override List<string> ColumnLabels
        {
            get
            {
                List<string> labels = new List<string>(3);
                if (_selectedModel != null)
                {
                    if (_selectedModel.Type == DXFrameworkExtensions.ModelType.ROModel.ToString())
                    {
                        labels.Add(Message.Format("P"));
                    }
                    else {
                        labels.Add(Message.Format("Enabled")); 
                    }
                    if (_hasMonitoringColumn)
                    {
                        labels.Add(Message.Format("Monitoring"));
                    }
                    if (_hasParameterMessage)
                    {
                        labels.Add(Message.Format("Message"));
                    }
                }
                return labels;
            }
        }

        /// <summary>
        /// cellindex -1 is the node label. On the placeholder row a non-empty value creates a
        /// response point and returns true. On an entity row the value renames it through
        /// DisplayText, where an empty name is accepted only for optimization criteria and
        /// relationships, and DXTreeModelChangedEvent is published. Index 0 is the first cell.
        /// </summary>
        public override bool SetCellValue(TreeNodeInfo node, int cellindex, string value)
        {
            // In-Place parameter creation handling
            if (cellindex == -1 && node.Tag != null)
            {
                DXTreeParentNodeTag tag1 = node.Tag as DXTreeParentNodeTag;
                if (tag1 != null && tag1.Name == DXTreeModel.NewResponsePointTag)
                {
                    if (string.IsNullOrEmpty(value))
                        return false;
                    CreateResponsePointCommand.InvokeAndWait(CurrentContext.AsCommandContext, _selectedModel, value, null);
                    return true;
                }
                IDXTreeNodeTag tag = node.Tag as IDXTreeNodeTag;
                if (tag != null && tag.HasOutlineEntity())
                {
                    var entity = tag.GetOutlineEntity();
                    if (entity.Type != DXFrameworkExtensions.ParameterType.OptimizationCriterion.ToString() &&
                        entity.Type != DXFrameworkExtensions.ParameterType.ParameterRelationship.ToString() &&
                        string.IsNullOrEmpty(value))
                        return false;
                    Melmedex.Core.Commands.Standard.SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, entity, "DisplayText", value);
                    UIManager.Instance.EventManager.PublishAndWait(new DXTreeModelChangedEvent("DisplayText"));
                }
            }

            // A rename also reaches this point, and for any index other than 0 the method returns
            // false.
            if (string.IsNullOrEmpty(value))
                return false;

            if (cellindex == 0)
            {
                // Input param sorting / renaming handling
                IDXTreeNodeTag tag = node.Tag as IDXTreeNodeTag;
                if (tag == null || !tag.HasOutlineEntity())
                    return false;
                var entity = tag.GetOutlineEntity();
                if (entity.Type == DXFrameworkExtensions.ParameterType.InputParameter.ToString())
                {
                    ReadOnlyCollection<string> notifModifiedProperty = new ReadOnlyCollection<string>(new string[] { "Enabled" });
                    // Input changes first pass ParameterChangeIsConfirmed for the Enabled
                    // property. Declining leaves the value unchanged and returns false.
                    if (Addin.ParameterChangeIsConfirmed(CurrentContext.AsQueryContext, entity, notifModifiedProperty))
                    {
                        Melmedex.Core.Commands.Standard.SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, entity, "Enabled", value);
                        return true;
                    }
                    return false;
                }
                else if (entity.Type == DXFrameworkExtensions.ObjectType.MinMaxSearch.ToString())
                {
                    Melmedex.Core.Commands.Standard.SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, entity, "Enabled", value);
                    View view = UIManager.Instance.GetActiveWorkspace().GetView("Data", true);
                    // Toggling Min-Max Search also publishes a DXOutlineSelectionChangedEvent with
                    // 'Selected' for the Data view.
                    UIManager.Instance.EventManager.PublishAndWait(new DXOutlineSelectionChangedEvent(view, tag, _selectedModel, null, "Selected"));
                    return true;
                }
                else if (entity.Type == DXFrameworkExtensions.ObjectType.ParameterRelationship.ToString())
                {
                    Melmedex.Core.Commands.Standard.SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, entity, "Enabled", value);
                    return true;
                }
                else if (entity.Type == DXFrameworkExtensions.ParameterType.ROMVariable.ToString())
                {
                    // bool.Parse accepts only true or false in any letter case and throws on other
                    // text.
                    if (bool.Parse(value))
                    {
                        PublishParameterInvoker.InvokeAndWait(CurrentContext.AsCommandContext, _selectedModel, entity);
                    }
                    else
                    {
                        UnpublishParameterCommand.InvokeAndWait(CurrentContext.AsCommandContext, _selectedModel, entity);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// On the model root, a column index of 0 or more shows the warning popup if that cell's
        /// button is the warning image, and -1 shows the quick-help popup, both at the cursor in
        /// the active DataView. On a results node tagged DXMissingCandidatePointsChartTag, it
        /// creates and updates a CandidatePoints chart. The base result is returned in every case.
        /// </summary>
        public override string OnEditButtonClick(TreeNodeInfo node, int column, string value)
        {
            DXMetaModelNodeTag metaModelTag = node.Tag as DXMetaModelNodeTag;

            // Case 1 - information, update, or warning button associated to the model
            if (metaModelTag != null)
            {
                DataView dataView = UIManager.Instance.GetActiveWorkspace().ActiveView as DataView;

                if (dataView != null)
                {
                    WhatsThis whatsThis = new WhatsThis();
                    Melmedex.UI.Toolkit.Drawing.Point position = dataView.GridView.PointToClient(Cursor.Position);

                    if (column >= 0)
                    {
                        // ElementAt throws if the node has no cell at that column.
                        TableCellInfo cell = node.Cells.ElementAt(column);
                        if (cell.ButtonImage == _warningImage)
                        {
                            whatsThis.Show(metaModelTag.QuickWarningId, dataView.Control, position);
                        }
                    }
                    else
                    {
                        whatsThis.Show(metaModelTag.QuickHelpId, dataView.Control, position);
                    }
                }
            }
            else
            {
                // Case 2 - Update button associated to candidate points chart
                DXMissingCandidatePointsChartTag chartTag = node.Tag as DXMissingCandidatePointsChartTag;
                if (chartTag != null)
                {
                    UIManager.Instance.InvokeOperation("CreateCandidatesChart", delegate()
                    {
                        DataReference newChart = CreateChartCommand.InvokeAndWait(
                            CurrentContext.AsCommandContext,
                            _selectedModel,
                            null,
                            MetaModelManager.enumChartType.CandidatePoints
                            );
                        UpdateChartCommand.InvokeAndWait(CurrentContext.AsCommandContext, newChart);
                    },
                    false);
                }
            }

            return base.OnEditButtonClick(node, column, value);
        }
        #endregion
    }
}
