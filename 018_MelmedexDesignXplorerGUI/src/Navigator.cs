/*
 * Builds the rows and columns of a two-level property table for whichever of a chart or a response
 * point is currently selected, and turns edits in that table back into project commands.
 * GetChildren produces every row lazily from the selected entity's properties, parameter list,
 * axis settings and the chart's current picked point. As a side effect it rebuilds the column
 * labels and the index of the enabled column that GetCellData and SetCellValue later read.
 * SetCellValue dispatches on the type of each cell's Tag to pick the command to run. Receive and
 * the selection setters keep event subscriptions and the picked-point state in step with what is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Table = Melmedex.Utilities.Table;

using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;

using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.Queries;

using Melmedex.UI.Views;
using Melmedex.Graphics.Controller;
using Melmedex.UI.Toolkit;
using Melmedex.UI;

using Melviren.ParameterManager.Unmanaged;

namespace Melmedex.DesignXplorer.GUI
{
    public class Navigator : TreeTableModel, IDXTableModel, IEventObserver
    {
        /// <summary>
        /// Initializes static fields of the Navigator class.
        /// </summary>
        static Navigator()
        {
            // Localized group names are computed once per process; the same strings are used as
            // the Group of parameter specs and of the two shared empty cells, so rows built in
            // different places fall under the same group heading.
            _strInputParameters = Message.Format("Input Parameters");
            _strOutputParameters = Message.Format("Output Parameters");

            // One shared, read-only, empty cell per group fills the value column of enable-toggle
            // rows, letting the checkbox sit in the next column while the row still carries the
            // right group.
            _emptyReadOnlyCellInInputParametersGroup = new TableCellInfo(string.Empty, true) ;
            _emptyReadOnlyCellInInputParametersGroup.Spec.Group = _strInputParameters;

            _emptyReadOnlyCellInOutputParametersGroup = new TableCellInfo(string.Empty, true); 
            _emptyReadOnlyCellInOutputParametersGroup.Spec.Group = _strOutputParameters;

            // The response-surface colour preference is cached statically here; RefreshData is
            // what re-reads it after the preference changes.
            _colorOfResponseSurfaceOutputValues = (Color)Singleton<PreferencesHelper>.Instance.GetDXPreference(
                "DX_ColorResponseSurfaceOutputValues");
        }

        public Navigator()
        {
            // Starts with no meta model; GetChildren takes read locks on MetaModel.Container, so
            // callers assign it before a chart is shown.
            MetaModel = null;
        }

        /// <summary>
        /// A chart directly to be selected in the navigator when (*****in cases other than when
        /// the chart was selected in the tree before)
        /// </summary>
        public DataReference Chart
        {
            get
            {
                return _chart;
            }
            set
            {
                // Every subscription is dropped first, so after this setter the navigator observes
                // at most the newly accepted chart and never a stale one.
                UIEventManager uiEventManager = UIManager.Instance.EventManager;
                if (uiEventManager != null)
                    uiEventManager.Unsubscribe(this);

                // A null or no-longer-alive reference clears the chart and returns without
                // subscribing; _rp is left untouched on this path.
                if (value == null || !value.IsAlive)
                {
                    _chart = null;
                    return;
                }

                // The picked-point qualifier belongs to one chart, so switching to a different
                // chart discards it, while reassigning the same chart keeps the current point.
                if (value != _chart)
                    _rpQual = null;

                // The reference is accepted only if the project says it implements
                // BaseChartDataObject; anything else leaves _chart null. The check runs under a
                // read lock on the chart's container.
                using (CurrentContext.AsQueryContext.ContainerReadLock(value.Container))
                    _chart = CurrentContext.AsQueryContext.Project.Implements<BaseChartDataObject>(value) ? value : null;
                if (_chart != null)
                {
                    // Chart and response point are exclusive: once a chart is held, the response
                    // point is cleared so GetChildren and Label take the chart branch.
                    _rp = null;

                    if (uiEventManager != null)
                    {
                        // Subscribe to data changes
                        uiEventManager.SubscribeData(this, _chart.Type, _chart.DataIdentifier.Container, _chart.Name);
                        // Subscribe to controller events
                        uiEventManager.Subscribe(this, new DXChartControllerEventFilter());
                    }
                }
            }
        }

        /// <summary>
        /// A meta model when the user has selected multiple charts
        /// </summary>
        public DataReference MetaModel
        {
            // Only read, never written, inside this class apart from the constructor; it supplies
            // the parameter query and the container that is read-locked around parameter lookups.
            get;
            set;
        }

        /// <summary>
        /// A response point directly to be selected in the navigator (normally when the user
        /// has selected multiple points)
        /// </summary>
        public DataReference ResponsePoint
        {
            get { return _rp; }
            set
            {
                // Like the Chart setter, this first drops every subscription so only the newly
                // selected entity is observed.
                UIEventManager uiEventManager = UIManager.Instance.EventManager;
                if (uiEventManager != null)
                    uiEventManager.Unsubscribe(this);

                if (value == null)
                {
                    _rp = null;
                    return ;
                }

                // Only references whose Type is exactly "ResponsePoint" are kept; any other type
                // silently results in no selection, and the chart stays as it was.
                _rp = (value.Type == "ResponsePoint") ? value : null;
                if (_rp != null)
                {
                    // Accepting a response point clears both the chart and the picked point, so
                    // GetChildren uses the response-point branch.
                    _chart = null;
                    _rpQual = null;

                    if (uiEventManager != null)
                        uiEventManager.SubscribeData(this, _rp.Type, _rp.DataIdentifier.Container, _rp.Name);
                }
            }
        }

        /// <summary>
        /// Sets the coordinate label to be displayed in the navigator (normally the name of the
        /// selected point in a chart).
        /// </summary>
        /// <param name="coordinateLabel">The coordinate label to be displayed in the navigator.
        /// </param>
        public void SetCoordinateLabel(string coordinateLabel)
        {
            // Stored for the Label getter only; it does not trigger a refresh by itself.
            _coordinatelabel = coordinateLabel;
        }

        #region TreeTableModel Members
        public override void GetCopyOption(ClipboardOperationArgs args)
        {
            // Cells of this table can only be copied to the clipboard, never cut or pasted.
            args.AllowedOperation = ClipboardOption.Copy;
        }

        public override IEnumerable<TreeNodeInfo> GetChildren(TreeNodeInfo parent)
        {
            // Only the root has children; any non-null parent falls through to yield break, so the
            // table is a flat list of rows under one root. Because this is an iterator, nothing
            // below runs until the caller starts enumerating.
            if (parent == null)
            {
                // Build the column labels
                _columnlabels.Clear();
                // Column labels are rebuilt on each enumeration: "Value" always, then "Predicted
                // Value" and "Enabled" are appended only after all rows were yielded, so
                // ColumnLabels is complete only once enumeration has finished.
                _columnlabels.Add(Message.Format("Value"));

                // The properties associated with the command selected in the tree
                BaseChartDataObject chart;
                if (_chart != null)
                {
                    // In the chart branch rows come in a fixed order: the relationships toggle,
                    // the chart's own properties, axis selectors, goodness-of-fit values,
                    // variables or curves, and finally one of response-point values, picked-point
                    // values or enable toggles.
                    chart = CurrentContext.AsQueryContext.Project.TryBind<BaseChartDataObject>(_chart);
                    if (chart.ChartType == enumChartType.kPostProcessing)
                    {
                        // Post-processing charts get a boolean row whose cell Tag
                        // "ShowParameterRelationships" is recognised by SetCellValue, which
                        // publishes a visibility event rather than setting a chart property.
                        TreeNodeInfo showParamRelInfo = new TreeNodeInfo("ShowParameterRelationships");
                        showParamRelInfo.ReadOnly = true;
                        showParamRelInfo.BackColor = Theme.DataCellEditableBackColor;
                        string display = Message.Format("Show Parameter Relationships");
                        showParamRelInfo.DisplayText = display;
                        showParamRelInfo.Cells = new List<TableCellInfo>(1);
                        BooleanSpec showParamRelSpec = new BooleanSpec();
                        showParamRelSpec.Group = Message.Format("Table");
                        // The boolean is written with the invariant culture, giving "True" or
                        // "False", which is exactly the text SetCellValue compares against.
                        TableCellInfo showParamRelCell = new TableCellInfo(showParamRelSpec,
                            _showParameterRelationships.ToString(CultureInfo.InvariantCulture));
                        showParamRelCell.Tag = "ShowParameterRelationships";
                        showParamRelInfo .Cells.Add(showParamRelCell);

                        yield return showParamRelInfo;
                    }

                    // The get this chart's property names
                    ReadOnlyDictionary<string, object> properties = chart.GetProperties();
                    // Only members the type spec reports as applicable to this chart and its
                    // current property values become rows; each cell is tagged with the member
                    // name so SetCellValue can pass it to SetEntityPropertyCommand.
                    string[] names = chart.TypeSpec.GetObjectApplicableMembers(_chart, properties, CurrentContext.AsQueryContext);
                    foreach (string name in names)
                    {
                        TreeNodeInfo node = new TreeNodeInfo(name);
                        node.ReadOnly = true;
                        node.BackColor = Theme.DataCellEditableBackColor;
                        DataSpec spec = chart.GetTranslatedDataSpec(name);
                        node.DisplayText = spec.Label;
                        node.Cells = new List<TableCellInfo>(1);
                        TableCellInfo cell = new TableCellInfo(spec, Convert.ToString(properties[name], CultureInfo.InvariantCulture));
                        cell.Tag = name;
                        node.Cells.Add(cell);
                        yield return node;
                    }

                    bool hasSomeValueColumn = false;
                    // Reset to -1 so that, if no enabled column is added on this pass, row 0 of no
                    // column matches the enabled-column checks in GetCellData and SetCellValue.
                    _iEnabledColumnIndex = -1;

                    // These property keys are read with casts and no presence check, so every
                    // chart reaching this point is expected to supply ParameterIsEnabled,
                    // SupportAxes, SupportEnablingInput, SupportEnablingOutput and ResponsePoint.
                    Dictionary<DataReference, bool> parameterIsEnabled = 
                        (Dictionary<DataReference, bool>)properties["ParameterIsEnabled"];
                    bool hasPredictedValueColumn = false;
                    bool supportAxes = (bool)properties["SupportAxes"];
                    bool supportEnablingInput = (bool)properties["SupportEnablingInput"];
                    bool supportEnablingOutput = (bool)properties["SupportEnablingOutput"];
                    DataReference rp = (DataReference)properties["ResponsePoint"];
                    // All input and output parameters
                    
                    Dictionary<DataReference, Pair<string, bool>> inputsAndOutputs = null;
                    // The parameter list is only needed for axis options, enable toggles, response
                    // point rows or picked point rows. Skipping the query otherwise avoids the
                    // lookup and the lock.
                    if (supportAxes || supportEnablingInput || supportEnablingOutput || rp != null || _rpQual != null)
                    {
                        // Maps each parameter to its display label and an is-input flag. Disabled
                        // input parameters are left out, while every non-input parameter is
                        // included, so later rows silently skip disabled inputs.
                        inputsAndOutputs = new Dictionary<DataReference, Pair<string, bool>>();
                        DataReferenceSet drs = GetDXParametersQuery.InvokeAndWait(CurrentContext.AsQueryContext, MetaModel);
                        using (CurrentContext.AsQueryContext.ContainerReadLock(MetaModel.Container))
                        {
                            foreach (DataReference drPm in drs)
                            {
                                if (drPm.Type == "InputParameter")
                                {
                                    bool enabled = (bool)CurrentContext.AsQueryContext.Project.GetProperty(drPm, "Enabled");
                                    if (enabled)
                                    {
                                        string label = (string)CurrentContext.AsQueryContext.Project.GetProperty(drPm, "DisplayText");
                                        inputsAndOutputs.Add(drPm, Pair.Make(label, true));
                                    }
                                }
                                else
                                {
                                    string label = (string)CurrentContext.AsQueryContext.Project.GetProperty(drPm, "DisplayText");
                                    inputsAndOutputs.Add(drPm, Pair.Make(label, false));
                                }
                            }
                        }
                    }

                    // inputsAndOutputs is guaranteed non-null here and in the response-point,
                    // picked-point and enable-toggle branches below, because the guard above tests
                    // the same conditions that lead into them.
                    if (supportAxes)
                    {
                        // Ids and labels are kept in parallel lists in the same order, so
                        // BuildAxisNode can append them as matching option values and option
                        // labels.
                        List<string> inputIds = new List<string>();
                        List<string> outputIds = new List<string>();
                        List<string> inputLabels = new List<string>();
                        List<string> outputLabels = new List<string>();
                        foreach (KeyValuePair<DataReference, Pair<string, bool>> io in inputsAndOutputs)
                        {
                            DataReference inOrOutParam = io.Key;
                            // Options use persistent ids as strings; SetCellValue turns the chosen
                            // string back into a reference with GetPersistedDataReference.
                            string inOrOutId = CurrentContext.AsQueryContext.Project.GetPersistentId(inOrOutParam).ToString();
                            string inOrOutLabel = io.Value.First;
                            if (io.Value.Second)
                            {
                                inputIds.Add(inOrOutId);
                                inputLabels.Add(inOrOutLabel);
                            }
                            else
                            {
                                outputIds.Add(inOrOutId);
                                outputLabels.Add(inOrOutLabel);
                            }
                        }

                        // Only axes listed in the restrictions dictionary get a row, but for each
                        // listed axis the assignment dictionary is indexed directly, so it must
                        // also hold that axis, possibly with a null value.
                        Dictionary<ChartAxes, DataReference> axesAssignments = (Dictionary<ChartAxes, DataReference>)properties["Axes"];

                        Dictionary<ChartAxes, enumAxisRestrictions> axesRestrictions = (Dictionary<ChartAxes, enumAxisRestrictions>)
                            properties["AxesRestrictions"];
                        if (axesRestrictions != null)
                        {
                            string XAxisDisplayName;
                            // When a secondary X or Y axis exists, the primary axis label names
                            // its side, for example "X-Axis (Bottom)" next to "X-Axis (Top)";
                            // otherwise the plain "X Axis" label is used.
                            if (axesRestrictions.ContainsKey(ChartAxes.ExtraX))
                                XAxisDisplayName = Message.Format("X-Axis (Bottom)");
                            else
                                XAxisDisplayName = Message.Format("X Axis");

                            string YAxisDisplayName;
                            if (axesRestrictions.ContainsKey(ChartAxes.ExtraY))
                                YAxisDisplayName = Message.Format("Y-Axis (Left)");
                            else
                                YAxisDisplayName = Message.Format("Y Axis");

                            enumAxisRestrictions axRestriction;

                            // Axis rows are yielded in the order X, top X, slice, Y, right Y, Z;
                            // the tag strings given here are the same ones SetCellValue maps back
                            // to ChartAxes values.
                            if (axesRestrictions.TryGetValue(ChartAxes.X, out axRestriction))
                                yield return BuildAxisNode(CurrentContext.AsCommandContext, "xaxis", XAxisDisplayName, axRestriction, axesAssignments[ChartAxes.X], 
                                    inputIds, inputLabels, outputIds, outputLabels);

                            if (axesRestrictions.TryGetValue(ChartAxes.ExtraX, out axRestriction))
                                yield return BuildAxisNode(CurrentContext.AsCommandContext, "xtopaxis", (string)Message.Format("X-Axis (Top)"), axRestriction,
                                    axesAssignments[ChartAxes.ExtraX], inputIds, inputLabels, outputIds, outputLabels);

                            if (axesRestrictions.TryGetValue(ChartAxes.Sweep, out axRestriction))
                                yield return BuildAxisNode(CurrentContext.AsCommandContext, "sweepaxis", (string)Message.Format("Slice Axis"), axRestriction,
                                    axesAssignments[ChartAxes.Sweep], inputIds, inputLabels, outputIds, outputLabels);

                            if (axesRestrictions.TryGetValue(ChartAxes.Y, out axRestriction))
                                yield return BuildAxisNode(CurrentContext.AsCommandContext, "yaxis", YAxisDisplayName, axRestriction, axesAssignments[ChartAxes.Y], 
                                    inputIds, inputLabels, outputIds, outputLabels);

                            if (axesRestrictions.TryGetValue(ChartAxes.ExtraY, out axRestriction))
                                yield return BuildAxisNode(CurrentContext.AsCommandContext, "yrightaxis", (string)Message.Format("Y-Axis (Right)"), axRestriction,
                                    axesAssignments[ChartAxes.ExtraY], inputIds, inputLabels, outputIds, outputLabels);

                            if (axesRestrictions.TryGetValue(ChartAxes.Z, out axRestriction))
                                yield return BuildAxisNode(CurrentContext.AsCommandContext, "zaxis", (string)Message.Format("Z Axis"), axRestriction,
                                    axesAssignments[ChartAxes.Z], inputIds, inputLabels, outputIds, outputLabels);
                        }
                    }

                    // A goodness-of-fit object attached to a predicted-versus-observed chart
                    // contributes one editable row per discrete expression, tagged with the
                    // (goodness-of-fit, parameter) pair that SetCellValue routes to
                    // SetParameterInGoodnessOfFitInvoker.
                    PredictedvsObservedScatterChartDataObject predvsObs = CurrentContext.AsQueryContext.Project.TryBind<PredictedvsObservedScatterChartDataObject>(_chart);
                    if (predvsObs != null && predvsObs.GOF != null)
                    {
                        DataReference gof = predvsObs.GOF;
                        Dictionary<DataReference, object> discreteExpressions = (Dictionary<DataReference, object>)
                            GetEntityPropertyQuery.InvokeAndWait(
                                CurrentContext.AsQueryContext, gof, "DiscreteExpressions");
                        if (discreteExpressions != null)
                        {
                            using (CurrentContext.AsQueryContext.ContainerReadLock(MetaModel.Container))
                            {
                                foreach (KeyValuePair<DataReference, object> dePair in discreteExpressions)
                                {
                                    DataReference paramDr = dePair.Key;
                                    TreeNodeInfo node = new TreeNodeInfo(paramDr);
                                    node.ReadOnly = true;
                                    node.BackColor = Theme.DataCellEditableBackColor;
                                    node.DisplayText = (string)CurrentContext.AsQueryContext.Project.GetProperty(paramDr, "DisplayText");
                                    node.Cells = new List<TableCellInfo>(1);
                                    string userValue;
                                    // Passing false asks for an editable spec, so continuous
                                    // inputs get a slider and level-based inputs get a drop-down;
                                    // outputs stay read-only in BuildParameterValueSpec
                                    // regardless.
                                    DataSpec spec = BuildParameterValueSpec(paramDr, dePair.Value, false /* read-only */, out userValue);
                                    TableCellInfo cell = new TableCellInfo(spec, userValue);
                                    cell.Tag = Pair.Make(gof, paramDr);
                                    node.Cells.Add(cell);

                                    yield return node;
                                }
                            }
                        }
                    }

                    using (CurrentContext.AsQueryContext.ContainerReadLock(MetaModel.Container))
                    {
                        // Get the entity's variables/curves
                        Dictionary<DataReference, bool> variableIsEnabled =
                            (Dictionary<DataReference, bool>)properties["VariableIsEnabled"];
                        // Each variable or curve of the chart becomes a read-only text row. A
                        // second checkbox cell is added only when the variable appears in
                        // VariableIsEnabled, and its Tag is the bare reference that SetCellValue
                        // looks up in that dictionary.
                        foreach (VariableQualifier vq in chart.GetVariableQualifiers())
                        {
                            TreeNodeInfo node = new TreeNodeInfo(vq.DataReference);
                            node.ReadOnly = true;
                            node.BackColor = Theme.DataCellEditableBackColor;
                            node.DisplayText = vq.DisplayText;
                            node.Cells = new List<TableCellInfo>();
                            string userValue;
                            DataSpec spec = BuildPropertyValueSpec(vq, out userValue);
                            TableCellInfo cell = new TableCellInfo(spec, userValue);
                            node.Cells.Add(cell);
                            bool enabled;
                            if (vq.DataReference != null && variableIsEnabled.TryGetValue(vq.DataReference, out enabled))
                            {
                                TableCellInfo checkBoxCell = new TableCellInfo(enabled);
                                checkBoxCell.Tag = vq.DataReference;
                                node.Cells.Add(checkBoxCell);
                                hasSomeValueColumn = true;
                            }

                            yield return node;
                        }
                    }

                    // Exactly one of the three following branches runs: a response point stored on
                    // the chart wins, then a point picked in the chart, and only when neither
                    // exists are plain enable toggles listed.
                    if (rp != null)
                    {
                        Dictionary<DataReference, object> rpParams;
                        // The response point's expressions are read under a lock on the chart's
                        // container, while the per-parameter reads below lock the meta model's
                        // container instead.
                        using (CurrentContext.AsQueryContext.ContainerReadLock(_chart.Container))
                            rpParams = (Dictionary<DataReference, object>)CurrentContext.AsQueryContext.Project.GetProperty(rp, "Expressions");
                        if (rpParams != null)
                        {
                            using (CurrentContext.AsQueryContext.ContainerReadLock(MetaModel.Container))
                            {
                                foreach (KeyValuePair<DataReference, object> rpParamPair in rpParams)
                                {
                                    DataReference paramDr = rpParamPair.Key;
                                    TreeNodeInfo node = new TreeNodeInfo(paramDr);
                                    node.ReadOnly = true;
                                    node.BackColor = Theme.DataCellEditableBackColor;
                                    Pair<string, bool> inputOrOutput;
                                    // Parameters missing from inputsAndOutputs, which means
                                    // disabled inputs, are skipped so the row built above is
                                    // discarded without being yielded.
                                    if (!inputsAndOutputs.TryGetValue(paramDr, out inputOrOutput))
                                        continue;
                                    node.DisplayText = inputOrOutput.First;
                                    node.Cells = new List<TableCellInfo>();
                                    string userValue;
                                    DataSpec spec = BuildParameterValueSpec(paramDr, rpParamPair.Value, false /* read-only */, out userValue);
                                    TableCellInfo cell = new TableCellInfo(spec, userValue);
                                    cell.Tag = Pair.Make(rp, paramDr);
                                    // Output values are coloured with the response-surface colour
                                    // when they are derived from other outputs or not derived at
                                    // all.
                                    if (paramDr.Type == "OutputParameter")
                                    {
                                        OutputParameterDataObject op = CurrentContext.AsQueryContext.Project.Bind<OutputParameterDataObject>(paramDr);
                                        if (op.IsDerivedDependentFromOutput || !op.IsDerived)
                                            cell.ForeColor = _colorOfResponseSurfaceOutputValues;
                                    }
                                    node.Cells.Add(cell);

                                    // The checkbox is added only when the chart supports enabling
                                    // that kind of parameter and the parameter has an entry in
                                    // ParameterIsEnabled; its Tag is the plain reference, which
                                    // SetCellValue treats as an enable toggle.
                                    if ((paramDr.Type == "InputParameter" && supportEnablingInput) ||
                                        (paramDr.Type == "OutputParameter" && supportEnablingOutput))
                                    {
                                        bool enabled;
                                        if (parameterIsEnabled.TryGetValue(paramDr, out enabled))
                                        {
                                            cell = new TableCellInfo(enabled);
                                            cell.Tag = paramDr;
                                            node.Cells.Add(cell);
                                            hasSomeValueColumn = true;
                                        }
                                    }

                                    yield return node;
                                }
                            }
                            
                        }
                    }
                    else if (_rpQual != null)
                    {
                        // Picked-point rows are always read-only. ParameterValues drives the rows;
                        // SecondaryParameterValues, when not empty, adds a Predicted Value column.
                        Dictionary<DataReference, string> parameterValues = _rpQual.ParameterValues;
                        Dictionary<DataReference, string> secondaryParameterValues = _rpQual.SecondaryParameterValues;
                        if (parameterValues.Count > 0)
                        {
                            using (CurrentContext.AsQueryContext.ContainerReadLock(MetaModel.Container))
                            {
                                foreach (KeyValuePair<DataReference, string> pair in parameterValues)
                                {
                                    DataReference paramDr = pair.Key;
                                    TreeNodeInfo node = new TreeNodeInfo(paramDr);
                                    node.ReadOnly = true;
                                    node.BackColor = Theme.DataCellEditableBackColor;
                                    Pair<string, bool> inputOrOutput;
                                    if (!inputsAndOutputs.TryGetValue(paramDr, out inputOrOutput))
                                        continue;
                                    node.DisplayText = inputOrOutput.First;
                                    node.Cells = new List<TableCellInfo>();
                                    OutputParameterDataObject outputParameter = null;
                                    if (paramDr.Type == "OutputParameter")
                                        outputParameter = CurrentContext.AsQueryContext.Project.Bind<OutputParameterDataObject>(paramDr);
                                    string userValue;
                                    DataSpec spec = BuildParameterValueSpec(paramDr, pair.Value, true /* read-only */, out userValue);
                                    // After a clean-up event the rows stay but their values are
                                    // shown as empty strings until a new point is picked.
                                    if (_rpQualCleared)
                                        userValue = string.Empty;
                                    TableCellInfo cell = new TableCellInfo(spec, userValue);
                                    // The tag pairs the qualifier, not a data reference, with the
                                    // parameter, so SetCellValue's cast to a pair of data
                                    // references does not match it; these cells are read-only in
                                    // any case.
                                    cell.Tag = Pair.Make(_rpQual, paramDr);

                                    // For picked points the colour is applied only when the values
                                    // come from the response surface (ROP source), using the same
                                    // derived-output rule as response points.
                                    if (outputParameter != null && _rpQual.ValuesOutputSource == OutputSource.ROP)
                                    {
                                        if (outputParameter.IsDerivedDependentFromOutput || !outputParameter.IsDerived)
                                            cell.ForeColor = _colorOfResponseSurfaceOutputValues;
                                    }
                                    TableCellInfo secondaryCell = null;
                                    // Input rows have no predicted value, so their single cell
                                    // spans both value columns and is right-aligned; an output row
                                    // gets a second cell only if it has a secondary value.
                                    if (secondaryParameterValues.Count > 0)
                                    {
                                        hasPredictedValueColumn = true;
                                        if (paramDr.Type == "InputParameter")
                                        {
                                            cell.ColSpan = 2;
                                            cell.TextAlignment = Alignment.RightCenter;
                                        }
                                        else if (paramDr.Type == "OutputParameter" && 
                                            secondaryParameterValues.ContainsKey(paramDr))
                                        {
                                            string secondaryValue = secondaryParameterValues[paramDr];
                                            spec = BuildParameterValueSpec(paramDr, secondaryValue, true /* read-only */, out userValue);
                                            if (_rpQualCleared)
                                                userValue = string.Empty;
                                            secondaryCell = new TableCellInfo(spec, userValue);
                                            secondaryCell.Tag = Pair.Make(_rpQual, paramDr);
                                            // outputParameter is non-null here because this branch
                                            // is only reached when the parameter type is
                                            // "OutputParameter".
                                            if (outputParameter.IsDerivedDependentFromOutput || !outputParameter.IsDerived)
                                                secondaryCell.ForeColor = _colorOfResponseSurfaceOutputValues;
                                        }
                                    }
                                    node.Cells.Add(cell);
                                    if (secondaryCell != null)
                                    {
                                        node.Cells.Add(secondaryCell);
                                    }

                                    if ((paramDr.Type == "InputParameter" && supportEnablingInput) ||
                                        (paramDr.Type == "OutputParameter" && supportEnablingOutput))
                                    {
                                        bool enabled;
                                        if (parameterIsEnabled.TryGetValue(paramDr, out enabled))
                                        {
                                            cell = new TableCellInfo(enabled);
                                            cell.Tag = paramDr;
                                            node.Cells.Add(cell);
                                            hasSomeValueColumn = true;
                                        }
                                    }

                                    yield return node;
                                }
                            }
                        }
                    }
                    else if (supportEnablingInput || supportEnablingOutput)
                    {
                        // This reads the same ParameterIsEnabled dictionary as parameterIsEnabled
                        // above. Only parameters of a kind the chart can enable and that have an
                        // entry in it become rows.
                        Dictionary<DataReference, bool> vqIsEnabled =
                            (Dictionary<DataReference, bool>)properties["ParameterIsEnabled"];
                        foreach (KeyValuePair<DataReference, Pair<string, bool>> pair in inputsAndOutputs)
                        {
                            bool isInput = pair.Value.Second;
                            if ((isInput && !supportEnablingInput) || (!isInput && !supportEnablingOutput))
                                continue;

                            bool enabled;
                            if (!vqIsEnabled.TryGetValue(pair.Key, out enabled))
                                continue;

                            TreeNodeInfo node = new TreeNodeInfo(pair.Key);
                            node.ReadOnly = true;
                            node.BackColor = Theme.DataCellEditableBackColor;
                            node.DisplayText = pair.Value.First;
                            node.Cells = new List<TableCellInfo>(2);
                            // The shared empty cell fills the value column so the checkbox lands
                            // in the column after it; both cells carry the input or output group.
                            node.Cells.Add(isInput ? _emptyReadOnlyCellInInputParametersGroup : _emptyReadOnlyCellInOutputParametersGroup);
                            BooleanSpec tableSpec = new BooleanSpec();
                            tableSpec.Group = isInput ? _strInputParameters : _strOutputParameters;
                            // Uses the current culture's bool formatting, which for Boolean is
                            // always "True" or "False", matching bool.Parse in SetCellValue.
                            TableCellInfo enabledCell = new TableCellInfo(tableSpec, enabled.ToString());
                            enabledCell.Tag = pair.Key;
                            node.Cells.Add(enabledCell);

                            hasSomeValueColumn = true;

                            yield return node;
                        }
                    }

                    // Label order matches cell order: Value, then Predicted Value if any row had a
                    // secondary cell, then Enabled.
                    if (hasPredictedValueColumn)
                        _columnlabels.Add(Message.Format("Predicted Value"));

                    if (hasSomeValueColumn)
                    {
                        _columnlabels.Add(Message.Format("Enabled"));
                        // Stores the label count after appending "Enabled": 2 for Value and
                        // Enabled, 3 when Predicted Value is also present. GetCellData and
                        // SetCellValue compare column indexes against this value.
                        _iEnabledColumnIndex = _columnlabels.Count;
                    }
                }
                else if (_rp != null)
                {
                    // The properties associated with the command selected in the tree
                    ReadOnlyDictionary<string, object> properties = GetEntityPropertiesQuery.InvokeAndWait(CurrentContext.AsCommandContext, _rp);
                    // When a response point alone is selected, its applicable members become rows,
                    // followed by its parameter values.
                    TypeSpec spec = _rp.GetTypeSpec(CurrentContext.AsQueryContext);
                    string[] names = spec.GetObjectApplicableMembers(_rp, properties, CurrentContext.AsQueryContext);
                    foreach (string name in names)
                    {
                        TreeNodeInfo node = new TreeNodeInfo(name);
                        node.ReadOnly = true;
                        node.BackColor = Theme.DataCellEditableBackColor;
                        // Falls back to the raw member name when the spec member has no label;
                        // null property values display as an empty string.
                        node.DisplayText = spec.GetMember(name).Label ?? name;
                        node.Cells = new List<TableCellInfo>(1);
                        TableCellInfo cell = new TableCellInfo(spec.GetMember(name),
                            properties[name] != null ? Convert.ToString(properties[name], CultureInfo.InvariantCulture) : string.Empty);
                        cell.Tag = name;

                        node.Cells.Add(cell);
                        yield return node;
                    }

                    bool isUpToDate = (bool)properties["IsUpToDate"];
                    Dictionary<DataReference, object> parameterValues = (Dictionary<DataReference, object>)properties["Expressions"];
                    if (parameterValues != null)
                    {
                        using (CurrentContext.AsQueryContext.ContainerReadLock(MetaModel.Container))
                        {
                            foreach (KeyValuePair<DataReference, object> pair in parameterValues)
                            {
                                DataReference paramDr = pair.Key;

                                // When the response point is not up to date its output values are
                                // hidden entirely, while input values are still listed.
                                if (!isUpToDate && (paramDr.Type == "OutputParameter"))
                                    continue;

                                TreeNodeInfo node = new TreeNodeInfo(paramDr);
                                node.ReadOnly = true;
                                node.BackColor = Theme.DataCellEditableBackColor;
                                node.DisplayText = (string)CurrentContext.AsQueryContext.Project.GetProperty(
                                    paramDr, "DisplayText");
                                node.Cells = new List<TableCellInfo>(1);
                                string userValue;
                                // Unlike the chart branch, this does not consult inputsAndOutputs,
                                // so disabled input parameters are still listed here through
                                // BuildParameterValueSpec's disabled path.
                                DataSpec spec2 = BuildParameterValueSpec(paramDr, pair.Value, false /* read-only */, out userValue);
                                TableCellInfo cell2 = new TableCellInfo(spec2, userValue);
                                cell2.Tag = Pair.Make(_rp, paramDr);
                                if (paramDr.Type == "OutputParameter")
                                {
                                    OutputParameterDataObject op = CurrentContext.AsQueryContext.Project.Bind < OutputParameterDataObject>(paramDr);
                                    if (op.IsDerivedDependentFromOutput || !op.IsDerived)
                                        cell2.ForeColor = _colorOfResponseSurfaceOutputValues;
                                }
                                node.Cells.Add(cell2);

                                yield return node;
                            }
                        }
                    }
                }
                yield break;
            }            
        }

        public override void OnActivated(View view, bool explicitelyActivated)
        {
            UIEventManager uiEventManager = UIManager.Instance.EventManager;
            // OnDeactivated drops every subscription, so reactivation restores them for whichever
            // entity is current; the check avoids subscribing twice.
            if (uiEventManager != null && !uiEventManager.IsObserverSubscribed(this))
            {
                if (_chart != null)
                {
                    uiEventManager.SubscribeData(this, _chart.Type, _chart.DataIdentifier.Container, _chart.Name);
                    uiEventManager.Subscribe(this, new DXChartControllerEventFilter());
                }
                else if (_rp != null)
                    uiEventManager.SubscribeData(this, _rp.Type, _rp.DataIdentifier.Container, _rp.Name);
            }

            // Subscriptions are restored before the base activation runs, so any refresh it
            // triggers already has events wired up.
            base.OnActivated(view, explicitelyActivated);
        }

        public override void OnDeactivated(View view, bool explicitelyDeactivated)
        {
            // The base deactivation runs first; then all subscriptions are removed, so events for
            // the selected entity are ignored while the view is inactive.
            base.OnDeactivated(view, explicitelyDeactivated);

            UIEventManager uiEventManager = UIManager.Instance.EventManager;
            if (uiEventManager != null)
                uiEventManager.Unsubscribe(this);
        }

        protected override int GroupByColumn
        {
            // Grouping uses column 1, the first value column, whose cell specs carry the Group
            // strings such as "Table", "Axes" and the input and output parameter groups.
            get { return 1; }
        }

        /// <summary>
        /// The title of the tree column.
        /// </summary>
        public override TableCellInfo TreeColumnTitle
        {
            get { return new TableCellInfo(Message.Format("Property"), true); }
        }

        /// <summary>
        /// The labels of the value columns.
        /// </summary>
        public override List<string> ColumnLabels
        {
            get { return _columnlabels; }
        }

        /// <summary>
        /// This is the label attached to this tree's root.
        /// </summary>
        public override string Label
        {
            get
            {
                // The label to be displayed in the navigator pane header:
                string label = string.Empty;

                if (_chart != null)
                {
                    // The display text of the chart, or else of the response point, is read under
                    // a read lock on its container; with neither selected the base label is empty.
                    using (CurrentContext.AsQueryContext.ContainerReadLock(_chart.Container))
                        label = (string)CurrentContext.AsQueryContext.Project.GetProperty(_chart, "DisplayText");
                }
                else if (_rp != null)
                {
                    using (CurrentContext.AsQueryContext.ContainerReadLock(_rp.Container))
                        label = (string)CurrentContext.AsQueryContext.Project.GetProperty(_rp, "DisplayText");
                }

                // Use the provided coordinate label to modify it:
                return Addin.BuildLabelForOutlineSelection(_coordinatelabel, label);
            }
        }

        /// <summary>
        /// This method sets the value of the property associated with the cell node at the
        /// specified row and column.
        /// </summary>
        /// <param name="row">Row of the cell to get value for.</param>
        /// <param name="column">Column of the cell to set value for.</param>
        /// <param name="value">String representation of input value.</param>
        /// <returns>True, if the cell value has been successfully set, false, otherwise.</returns>
        public override bool SetCellValue(Table.Row row, Table.Column column, string value)
        {
            // The Tag of the cell decides the action: a string is a chart or response-point
            // property, a pair of data references is a parameter value, a bare data reference is
            // an enable toggle, and a missing tag at row 0 of the enabled column toggles all.
            TableCellInfo cell = GetCellData(row, column);

            if (cell.Tag != null)
            {
                // Editing chart properties
                string propString = cell.Tag as string;
                if (propString != null)
                {
                    if (propString == "ShowParameterRelationships")
                    {
                        // Any text other than exactly "True" is treated as false; the event is
                        // published and awaited before the local flag changes, so the next rebuild
                        // shows the new state.
                        bool bValue = (value == "True");

                        CurrentContext.AsCommandContext.EventManager.PublishAndWait(
                            new DXRelationshipsVisibilityEvent(typeof(Navigator).Name, bValue));

                        _showParameterRelationships = bValue;

                        return true;
                    }
                    else if (propString == "xaxis" || propString == "yaxis" || propString == "zaxis" ||
                        propString == "xtopaxis" || propString == "yrightaxis" || propString == "sweepaxis")
                    {
                        DataReference newAxisParam = null;
                        // "AxisNotAssigned" maps to a null parameter, which unassigns the axis;
                        // any other value is a persistent id from the option list, which for the
                        // ordinate option is the chart's own id.
                        if (value != "AxisNotAssigned")
                        {
                            newAxisParam = CurrentContext.AsQueryContext.Project.GetPersistedDataReference(new PersistentDataId(value));
                        }

                        // X is the default, so the "xaxis" tag needs no branch of its own; each
                        // other tag string maps to its matching ChartAxes value.
                        ChartAxes axis = ChartAxes.X;
                        if (propString == "yaxis")
                        {
                            axis = ChartAxes.Y;
                        }
                        else if (propString == "zaxis")
                        {
                            axis = ChartAxes.Z;
                        }
                        else if (propString == "xtopaxis")
                        {
                            axis = ChartAxes.ExtraX;
                        }
                        else if (propString == "yrightaxis")
                        {
                            axis = ChartAxes.ExtraY;
                        }
                        else if (propString == "sweepaxis")
                        {
                            axis = ChartAxes.Sweep;
                        }

                        AssociateParameterToAxisCommand.InvokeAndWait(CurrentContext.AsCommandContext, _chart, 
                            newAxisParam, axis);

                        return true;
                    }

                    // Issue the command to update the chart/rp property:
                    SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, _chart != null ? _chart : _rp, propString, value);
                    return true;
                }

                Pair<DataReference, DataReference> pair = cell.Tag as Pair<DataReference, DataReference>;
                // Only tags pairing a data reference with a parameter reach this block, built for
                // response points and goodness-of-fit objects.
                if (pair != null && pair.First != null)
                {
                    DXParameterDataObject param = 
                        CurrentContext.AsQueryContext.Project.Bind<DXParameterDataObject>(pair.Second);
                    InputParameterDataObject inputParameter = param as InputParameterDataObject;
                    // For level-based inputs the edited value is the option index, not a number.
                    // Example: levels 1.0, 2.5 and 4.0 with choice "2" give
                    // ManufacturableValues[2] = 4.0, sent as a quantity in the parameter's data
                    // units.
                    if (inputParameter != null && inputParameter.UseManufacturableValues)
                    {
                        // When using discrete levels defined in the __user view units__, we must convert
                        // the index of the original value back to a user value, then back to the parameter'
                        // value in data units.
                        int userValueAsInt = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                        double userValuedLevel = inputParameter.ManufacturableValues[userValueAsInt];
                        value = new Quantity(userValuedLevel, param.DataUnits).ToString();
                    }
                    else
                    {
                        // Otherwise the value is given in the parameter's user units.
                        double userValue = double.Parse(value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
                            NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | 
                            NumberStyles.AllowThousands | NumberStyles.AllowExponent, CultureInfo.InvariantCulture);
                        value = new Quantity(userValue, param.Units).ToString();
                    }
                    // The first element's type chooses the command; a pair whose first element is
                    // neither a response point nor a goodness-of-fit object falls through to the
                    // remaining checks.
                    if (pair.First.Type == "ResponsePoint")
                    {
                        SetParameterInResponsePointCommand.InvokeAndWait(CurrentContext.AsCommandContext, pair.First, 
                            pair.Second, value);
                        return true;
                    }
                    else if (pair.First.Type == "GoodnessOfFit")
                    {
                        SetParameterInGoodnessOfFitInvoker.InvokeAndWait(CurrentContext.AsCommandContext, pair.First, 
                            pair.Second, value);
                        return true;
                    }
                }

                // IsEnabled variable
                DataReference paramOrVariable = cell.Tag as DataReference;
                if (paramOrVariable != null)
                {
                    // Enable toggles only exist in the chart branch, so _chart is assumed to be a
                    // bound chart here; the tag reference is looked up among parameters first,
                    // then among variables.
                    BaseChartDataObject ensureChart = CurrentContext.AsQueryContext.Project.TryBind<BaseChartDataObject>(_chart);
                    ReadOnlyDictionary<string, object> properties = ensureChart.GetProperties();
                    object tmp = properties["ParameterIsEnabled"];
                    if (tmp != null && ((Dictionary<DataReference, bool>)tmp).ContainsKey(paramOrVariable))
                    {
                        List<DataReference> oneInAList = new List<DataReference>(1);
                        oneInAList.Add(paramOrVariable);
                        SetChartParametersEnabledCommand.InvokeAndWait(CurrentContext.AsCommandContext, _chart, oneInAList, 
                            bool.Parse(value));
                        // A single toggle also changes the all-enabled state shown in row 0, so
                        // observers are told to rebuild the table.
                        NotifyUpdateToObservers("OneParameterEnabledStateChanged");
                        return true;
                    }

                    tmp = properties["VariableIsEnabled"];
                    if (tmp != null && ((Dictionary<DataReference, bool>)tmp).ContainsKey(paramOrVariable))
                    {
                        SetChartVariableEnabledInvoker.InvokeAndWait(CurrentContext.AsCommandContext, _chart, paramOrVariable, 
                            bool.Parse(value));
                        NotifyUpdateToObservers("OneParameterEnabledStateChanged");
                        return true;
                    }
                }
            }
            else
            {
                // With no tag, only row 0 of the enabled column is handled: the header checkbox
                // built by GetCellData, which enables or disables every item at once.
                if (row.Index == 0 && column.Index == _iEnabledColumnIndex)
                {
                    if (_chart != null)
                    {
                        // Convergence-criteria charts toggle their curves; other charts toggle
                        // their parameters. A null target in both commands stands for all items.
                        if (_chart.Type == "ConvergenceCriteriaChart")
                        {
                            SetChartVariableEnabledInvoker.InvokeAndWait(CurrentContext.AsCommandContext, 
                                _chart, (DataReference)null, bool.Parse(value));
                        }
                        else
                        {
                            SetChartParametersEnabledCommand.InvokeAndWait(CurrentContext.AsCommandContext, 
                                _chart, (List<DataReference>)null, bool.Parse(value));
                        }
                        NotifyUpdateToObservers("AllParametersEnabledStateChanged");
                        return true;
                    }
                }
            }

            // Edits not handled above, including those whose command path did not match, are
            // delegated to the base model.
            return base.SetCellValue(row, column, value);
        }

        protected override void AdjustSavedUIState(View view, bool forModelHook)
        {
            if (UIState == null)
                UIState = new TableViewUIState();

            TableViewUIState savedTableViewUIState = UIState as TableViewUIState;
            savedTableViewUIState.ColumnAutoSizeMode.Clear();
            // One auto-size mode per displayed column, the tree column included, so the list
            // always has one more entry than _columnlabels; with four labels or more no modes are
            // set and the list stays empty.
            if (_columnlabels.Count == 1)
            {
                savedTableViewUIState.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.None);
                savedTableViewUIState.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.Fill);
            }
            else if (_columnlabels.Count == 2)
            {
                savedTableViewUIState.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.None);
                savedTableViewUIState.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.Fill);
                savedTableViewUIState.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.ColumnsRows);
            }
            else if (_columnlabels.Count == 3)
            {
                // With three value columns, the tree and Value columns share the free width and
                // the last two size to their content.
                savedTableViewUIState.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.Fill);
                savedTableViewUIState.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.Fill);
                savedTableViewUIState.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.ColumnsRows);
                savedTableViewUIState.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.ColumnsRows);
            }

            base.AdjustSavedUIState(view, forModelHook);
        }

        /// <summary>
        /// Returns the table cell info object for the specified location.
        /// </summary>
        /// <param name="row">The row object.</param>
        /// <param name="column">The column object.</param>
        /// <returns>The table cell info containing the data needed to render the table cell.</returns>
        public override TableCellInfo GetCellData(Table.Row row, Table.Column column)
        {
            // Row 0 of the enabled column shows a summary checkbox reflecting whether every
            // parameter, or for convergence charts every curve, is enabled; its tooltip names the
            // action a click performs.
            if (row.Index == 0 && column.Index == _iEnabledColumnIndex && _chart != null)
            {
                BaseChartDataObject bc = CurrentContext.AsQueryContext.Project.TryBind<BaseChartDataObject>(_chart);
                if (bc.SupportEnablingInput || bc.SupportEnablingOutput)
                {
                    bool enabled = bc.AllParametersAreEnabled;

                    CheckBoxTableCellInfo table = new CheckBoxTableCellInfo(enabled, false, Message.Format( "Enabled"))
                    {
                        ToolTipText = enabled ?
                            Message.Format("Disable all parameters") :
                            Message.Format("Enable all parameters")
                    };
                    return table;
                }
                else if (_chart.Type == "ConvergenceCriteriaChart")
                {
                    bool enabled = bc.AllVariablesAreEnabled;

                    CheckBoxTableCellInfo table = new CheckBoxTableCellInfo(enabled, false, Message.Format( "Enabled"))
                    {
                        ToolTipText = enabled ?
                            Message.Format("Disable all curves") :
                            Message.Format("Enable all curves")
                    };
                    return table;
                }
            }

            return base.GetCellData(row, column);
        }

        public void Receive(IEvent eventInformation)
        {
            // Two kinds of events are handled: data events for the subscribed entity, and chart
            // controller events passed through by the filter installed in the Chart setter.
            StandardDataEvent dataEvent = eventInformation as StandardDataEvent;
            DXChartControllerEvent chartEvent = eventInformation as DXChartControllerEvent;
            if (dataEvent != null)
            {
                // Once the selected entity is deleted, everything is unsubscribed and both
                // selections are cleared without notifying observers; the next rebuild then yields
                // no rows.
                if (dataEvent.Name == "EntitiesDeleted")
                {
                    UIEventManager uiEventManager = UIManager.Instance.EventManager;
                    if (uiEventManager != null)
                        uiEventManager.Unsubscribe(this);

                    _chart = null;
                    _rp = null;
                    return;
                }

                if (dataEvent.Name == "EntityModified")
                    NotifyUpdateToObservers("EntityModified");
            }
            else if (chartEvent != null)
            {
                // Controller events for any chart other than the selected one are ignored.
                if (chartEvent.Chart != _chart)
                    return;

                bool refreshFromChartSelectionChange = false;
                if (chartEvent.Source == "OnContextChange.SetCurrentPoint")
                {
                    IChartDataModelAccess chartModel = CurrentContext.AsQueryContext.Project.TryBind<IChartDataModelAccess>(chartEvent.Chart);
                    // Picking a point replaces the qualifier and clears the cleared flag, so the
                    // next rebuild lists the new point's values.
                    _rpQual = chartModel.GetCurrentChartPointQualifier(CurrentContext.AsCommandContext, chartEvent.Entity, chartEvent.Qualifier);
                    _rpQualCleared = false;
                    refreshFromChartSelectionChange = true;
                }
                else if (chartEvent.Source == "OnContextChange.CleanUp")
                {
                    // A clean-up triggers a refresh only the first time; repeated clean-ups while
                    // already cleared are ignored to avoid redundant rebuilds.
                    refreshFromChartSelectionChange = !_rpQualCleared;
                    _rpQualCleared = true;
                }
                else if (chartEvent.Source == "DisableChartParameterOperation")
                {
                    refreshFromChartSelectionChange = true;
                }

                if (refreshFromChartSelectionChange)
                    NotifyUpdateToObservers("RefreshOnChartSelectionChange");
            }
        }

        /// <summary>
        /// Builds one axis row whose single drop-down offers the choices permitted by the
        /// restriction flags, in a fixed order, with the current assignment selected and the row
        /// tag kept for SetCellValue.
        /// </summary>
        TreeNodeInfo BuildAxisNode(IProtectedContext context, string tag, string displayText, enumAxisRestrictions restriction, 
            DataReference axis,
            IEnumerable<string> inputIds, IEnumerable<string> inputLabels, IEnumerable<string> outputIds, IEnumerable<string> outputLabels)
        {
            TreeNodeInfo readOnlyAxisNode = new TreeNodeInfo(tag);
            readOnlyAxisNode.ReadOnly = true;
            readOnlyAxisNode.BackColor = Theme.DataCellEditableBackColor;
            readOnlyAxisNode.DisplayText = displayText;
            readOnlyAxisNode.Cells = new List<TableCellInfo>(1);

            List<string> ids = new List<string>();
            List<string> labels = new List<string>();

            // Options are appended per flag in this order. Example: OptionalAssignment plus Input
            // with two inputs gives options "AxisNotAssigned", id1, id2 and labels "", label1,
            // label2.
            if ((restriction & enumAxisRestrictions.OptionalAssignment) == enumAxisRestrictions.OptionalAssignment)
            {
                ids.Add("AxisNotAssigned");
                labels.Add(string.Empty);
            }
            if ((restriction & enumAxisRestrictions.Ordinate) == enumAxisRestrictions.Ordinate)
            {
                // The ordinate choice uses the chart's own persistent id as its value and is
                // labelled "Design Points".
                string ordinatePersistedId = context.Project.GetPersistentId(_chart).ToString();
                ids.Add(ordinatePersistedId);
                labels.Add(Message.Format("Design Points"));
            }
            if ((restriction & enumAxisRestrictions.ParameterNotAssigned) == enumAxisRestrictions.ParameterNotAssigned)
            {
                ids.Add("AxisNotAssigned");
                labels.Add(Message.Format("Input Parameters"));
            }
            if ((restriction & enumAxisRestrictions.Input) == enumAxisRestrictions.Input)
            {
                ids.AddRange(inputIds);
                labels.AddRange(inputLabels);
            }
            if ((restriction & enumAxisRestrictions.Output) == enumAxisRestrictions.Output)
            {
                ids.AddRange(outputIds);
                labels.AddRange(outputLabels);
            }

            OptionSpec axisSpec = new OptionSpec();
            axisSpec.Options = ids.ToArray();
            axisSpec.OptionLabels = labels.ToArray();
            axisSpec.Label = displayText;
            axisSpec.Group = Message.Format("Axes");
            axisSpec.IsMultiSelect = false; // Do not currently support multi-selection
            // An unassigned axis selects "AxisNotAssigned", so the cell value matches the
            // not-assigned option whenever one of the flags that add it is set.
            TableCellInfo axisCell = new TableCellInfo(axisSpec, axis == null ? "AxisNotAssigned" :
                CurrentContext.AsQueryContext.Project.GetPersistentId(axis).ToString());
            axisCell.Tag = tag;
            readOnlyAxisNode.Cells.Add(axisCell);
            return readOnlyAxisNode;
        }

        /// <summary>
        /// Chooses how a parameter value is shown and edited and returns its display text in
        /// userValue. Outputs are always read-only; enabled continuous inputs without levels get a
        /// bounded real spec; other inputs get an index or level drop-down; disabled inputs get a
        /// read-only real.
        /// </summary>
        DataSpec BuildParameterValueSpec(DataReference param, object dataValue, bool paramValIsReadOnly, out string userValue)
        {
            if (param.Type == "OutputParameter")
            {
                RealSpec<double> outputSpec = new RealSpec<double>();
                outputSpec.Access = SpecAccess.ReadOnly;
                outputSpec.Group = _strOutputParameters;
                // double.MaxValue is treated as a marker value and shown as "NaN" instead of being
                // converted to user units.
                if (dataValue is double && (double)dataValue == double.MaxValue)
                {
                    userValue = double.NaN.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    // The "R" round-trip format keeps every significant digit of the converted
                    // value.
                    string temp = Commands.Addin.ConvertDataValueToUserValue(CurrentContext.AsQueryContext, param, dataValue)
                        .ToString("R", CultureInfo.InvariantCulture);
                    userValue = temp;
                }

                return outputSpec;
            }

            // The parameter manager is read only while holding the add-in's shared lock, and the
            // three flags are copied out so the decisions below run without holding it.
            IParameterItf parameterCore = CurrentContext.AsQueryContext.Project.Bind<IParameterItf>(param);
            bool enabled;
            bool levelsUsed;
            ParameterNature nature;
            // Lock the parameter manager while accessing it to fetch info
            lock (Commands.Addin.Locker)
            {
                enabled = !parameterCore.Disabled;
                levelsUsed = parameterCore.UseLevels;
                nature = parameterCore.Nature;
            }

            if (enabled)
            {
                if ((nature == ParameterNature.Continuous) && !levelsUsed)
                {
                    RealSpec<double> contInputSpec = new RealSpec<double>();
                    contInputSpec.Access = paramValIsReadOnly ? SpecAccess.ReadOnly : SpecAccess.ReadWrite;
                    contInputSpec.Group = _strInputParameters;

                    double min;
                    double max;
                    // Lock the parameter manager while accessing it to fetch info
                    lock (Commands.Addin.Locker)
                        UnmanagedParameterHelper.GetParameterBounds(parameterCore, out min, out max);
                    // Convert in data units to user bounds
                    contInputSpec.Min = Commands.Addin.ConvertDataValueToUserValue(CurrentContext.AsQueryContext, param, min);
                    contInputSpec.Max = Commands.Addin.ConvertDataValueToUserValue(CurrentContext.AsQueryContext, param, max);

                    // Only editable cells become sliders; read-only cells show a plain number.
                    if (!paramValIsReadOnly)
                        contInputSpec.Presentation = "Slider";

                    userValue = Commands.Addin.ConvertDataValueToUserValue(CurrentContext.AsQueryContext, param, dataValue)
                        .ToString("R", CultureInfo.InvariantCulture);

                    return contInputSpec;
                }
                else
                {
                    if (paramValIsReadOnly)
                    {
                        // A read-only continuous parameter with levels shows its converted value
                        // as a number instead of a drop-down index; the editable case falls
                        // through to the index drop-down below.
                        if (levelsUsed && nature == ParameterNature.Continuous)
                        {
                            // We display the user defined discrete values (aka, the manufacturable values)
                            RealSpec<double> parameter1Spec = new RealSpec<double>();
                            parameter1Spec.Access = SpecAccess.ReadOnly;
                            parameter1Spec.Group = _strInputParameters;
                            userValue = Commands.Addin.ConvertDataValueToUserValue(CurrentContext.AsQueryContext, param, dataValue)
                                .ToString("R", CultureInfo.InvariantCulture);
                            return parameter1Spec;
                        }
                    }

                    InputParameterDataObject pClient = CurrentContext.AsQueryContext.Project.Bind<InputParameterDataObject>(param);

                    OptionSpec inputSpec = new OptionSpec();
                    inputSpec.Access = paramValIsReadOnly ? SpecAccess.ReadOnly : SpecAccess.ReadWrite;
                    inputSpec.Group = _strInputParameters;
                    inputSpec.IsMultiSelect = false;
                    userValue = Convert.ToString(dataValue, CultureInfo.InvariantCulture);

                    // Both arrays are sized from NumberOfLevels and filled by position in
                    // whichever branch below matches.
                    inputSpec.Options = new string[pClient.NumberOfLevels];
                    inputSpec.OptionLabels = new string[pClient.NumberOfLevels];

                    if (levelsUsed && nature == ParameterNature.Continuous)
                    {
                        // When discrete and user defined levels, we have access to the
                        // "manufacturable values".
                        int i = 0;
                        foreach (double dVal in pClient.ManufacturableValues)
                        {
                            double stored = dVal;

                            // Convert the "manufacturable values" units from data to user units.
                            double converted;
                            // Without both user and data units, the stored level is shown
                            // unconverted.
                            if (string.IsNullOrEmpty(pClient.Units) || string.IsNullOrEmpty(pClient.DataUnits))
                            {
                                converted = stored;
                            }
                            else
                            {
                                converted =
                                    UnitsManager.ConvertUnit(stored, pClient.DataUnits, pClient.Units, pClient.QuantityName);
                            }

                            // Convert to the display string that'll appear in the combobox
                            // e.g., NaN units appear as '', int/long as int
                            inputSpec.Options[i] = i.ToString(CultureInfo.InvariantCulture);
                            inputSpec.OptionLabels[i] = OptionsHelper.GetDisplayString(converted);
                            ++i;
                        }

                        Quantity q = new Quantity(Convert.ToDouble(dataValue, CultureInfo.InvariantCulture), pClient.DataUnits);
                        // The current data value is located among the levels and its index becomes
                        // the selected option; for levels 1.0, 2.5 and 4.0 and a value of 2.5 the
                        // cell shows option "1".
                        int indexToTheLevel = pClient.GetIndexOfLevel(q);

                        userValue = indexToTheLevel.ToString(CultureInfo.InvariantCulture);
                    }
                    else if (nature == ParameterNature.Discrete)
                    {
                        // When using externally defined discrete levels
                        int i = 0;
                        foreach (object oVal in pClient.DiscreteLevelValues)
                        {
                            // Externally defined discrete levels use the same invariant text as
                            // both value and label, so the cell value is the level itself, not an
                            // index.
                            inputSpec.Options[i] = Convert.ToString(oVal, CultureInfo.InvariantCulture);
                            inputSpec.OptionLabels[i] = inputSpec.Options[i];

                            ++i;
                        }

                        userValue = Convert.ToString(dataValue, CultureInfo.InvariantCulture);
                    }

                    return inputSpec;
                }
            }
            else
            {
                // When the parameter is disabled, we display the user defined discrete values
                // (aka, the manufacturable values)
                RealSpec<double> parameter1Spec = new RealSpec<double>();
                parameter1Spec.Access = SpecAccess.ReadOnly; // Disabled parameters are read-only.
                parameter1Spec.Group = _strInputParameters;
                // Disabled inputs are never editable, whatever the caller asked for.
                userValue = Commands.Addin.ConvertDataValueToUserValue(CurrentContext.AsQueryContext, param, dataValue)
                    .ToString("R", CultureInfo.InvariantCulture);
                return parameter1Spec;
            }
        }

        DataSpec BuildPropertyValueSpec(VariableQualifier variableQualifier, out string userValue)
        {
            StringSpec variableSpec = new StringSpec();
            variableSpec.Access = SpecAccess.ReadOnly;
            variableSpec.Group = variableQualifier.PropertyGroup;
            // A non-empty string value is shown as is; otherwise the numeric value is formatted
            // through the shared display helper, which requires Value to be convertible to double.
            if (string.IsNullOrEmpty(variableQualifier.StringValue))
                userValue = OptionsHelper.GetDisplayString(Convert.ToDouble(variableQualifier.Value, CultureInfo.InvariantCulture));
            else
                userValue = variableQualifier.StringValue;
            return variableSpec;
        }

        /// <summary>
        /// Call to update other observers in the framework that data has changed
        /// </summary>
        void NotifyUpdateToObservers(string pseudoName)
        {
            // The update is routed through the UI manager as a named operation instead of calling
            // NotifyObservers directly.
            UIManager.Instance.InvokeOperation(pseudoName, delegate()
            {
                NotifyObservers(ViewModelEvent.UPDATE);
            }, false);
        }

        #endregion

        public void RefreshData()
        {
            // Re-reads the colour preference before the rebuild so output cells pick up a changed
            // colour.
            _colorOfResponseSurfaceOutputValues = (Color)Singleton<PreferencesHelper>.Instance.GetDXPreference(
                "DX_ColorResponseSurfaceOutputValues");
            NotifyObservers(ViewModelEvent.UPDATE);
        }

        public override void Dispose()
        {
            // Unsubscribes before the base disposal so no events arrive at a disposed model.
            if (UIManager.Instance.EventManager != null)
                UIManager.Instance.EventManager.Unsubscribe(this);

            base.Dispose();
        }


        /// <summary>
        /// The contained entity.
        /// </summary>
        DataReference _chart;

        /// <summary>
        /// The contained response point.
        /// </summary>
        DataReference _rp;
        /// <summary>
        /// The point currently picked in the selected chart; set by controller events, and cleared
        /// when the chart changes or a response point is selected.
        /// </summary>
        ChartPointQualifier _rpQual;
        /// <summary>
        /// True after a clean-up event: the picked-point rows stay but show empty values, and
        /// further clean-ups cause no refresh.
        /// </summary>
        private bool _rpQualCleared;

        /// <summary>
        /// Show / hide the parameter relationships in the table chart view
        /// </summary>
        bool _showParameterRelationships;

        static readonly TableCellInfo _emptyReadOnlyCellInInputParametersGroup;
        static readonly TableCellInfo _emptyReadOnlyCellInOutputParametersGroup;
        static readonly string _strInputParameters;
        static readonly string _strOutputParameters;

        /// <summary>
        /// Empty until SetCoordinateLabel is called; combined with the entity name by the Label
        /// getter.
        /// </summary>
        private string _coordinatelabel = string.Empty;

        /// <summary>
        /// Filled only during enumeration of GetChildren and read by ColumnLabels and
        /// AdjustSavedUIState.
        /// </summary>
        private readonly List<string> _columnlabels = new List<string>(3);

        /// <summary>
        /// Value -1 means no enabled column exists for the current rows.
        /// </summary>
        private int _iEnabledColumnIndex = -1;

        /// <summary>
        /// Static, so a refresh from any navigator instance changes the colour used by all of them.
        /// </summary>
        static Color _colorOfResponseSurfaceOutputValues;
    }
}
