/*
 * Defines the predicted-versus-observed scatter chart, which plots each output's observed values
 * at learning and verification points against the response surface's predictions, with an identity
 * line as reference. Create builds the chart, one data-variable pair and marker series per output,
 * the identity line and the verification series. Update evaluates both point sets into cached
 * matrices. UpdateChartData then copies them, normalizes them when several outputs are enabled and
 * writes them to the series. Show and hide toggles redraw from the cache. The class also routes
 * parameter enabling, deletion of its data variables and text export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Graphics.Commands;
using Melmedex.Utilities.FormatWriter;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.Graphics.Data;
using Melmedex.DesignXplorer.Commands;


#pragma warning disable 1591

namespace Melmedex.DesignXplorer.DataModel
{
    [DataEntity(PredictedvsObservedScatterChartDataObject.EntityType, Exposure = ExposureLevel.User, MemberApplicabilityHandler = typeof(PredictedvsObservedScatterChartDataObjectMemberApplicabilityHandler), IsParameterizable = false, Label = "Predicted vs Observed Scatter")]
    [DXChart(enumChartType.ePredictedVsObservedScatter, IconName = "PredictedObservedChart")]
    public partial class PredictedvsObservedScatterChartDataObject : BaseChartDataObject,
        IChartDataModelAccess
    {
        /// <summary>
        /// The entity type associated with the data object adapted by <see cref="PredictedvsObservedScatterChartDataObject"/>.
        /// </summary>
        public const string EntityType = "PredictedvsObservedScatterChart";

        public const string ChartTypeName = "PredictedvsObservedScatter";

        /// <summary>
        /// Saturation given to every output hue; it matches the 1.0 that UpdateColors restores
        /// after dimming verification series.
        /// </summary>
        private const float OutputsColorSaturation = 1.0f;

        /// <summary>
        /// Goodness-of-fit object whose discrete-parameter settings and matrix EvaluateData passes
        /// to the evaluator when it binds.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference GOF = null;

        /// <summary>
        /// Output parameters in chart order; an output's position k (counted from 1) fixes its
        /// column pair 2k-1 and 2k in the evaluated matrices.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public List<DataReference> Outputs = null;

        /// <summary>
        /// Copies of the last evaluated learning and verification matrices, kept so that show/hide
        /// toggles and enable changes can redraw without re-evaluating. UpdateChartData works on
        /// fresh copies of them each time.
        /// </summary>
        private Utils.IDXMatrix2D _designPointsObsPredMatrix = null;
        private Utils.IDXMatrix2D _verificationPointsObsPredMatrix = null;

        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference XAxis = null;

        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference YAxis = null;

        #region Identity line
        /// <summary>
        /// The identity line's two data variables; both receive the same two-value list, so the
        /// line runs from (min, min) to (max, max).
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public List<DataReference> DiagonalLine_DataVariables = null;

        /// <summary>
        /// The identity line's chart series, kept out of the legend and out of mouse-over feedback.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference DiagonalLine_Variable = null;
        #endregion Identity line

        #region Design points
        /// <summary>
        /// Predicted and observed data variables of the learning points, keyed by output parameter;
        /// Output_Variables maps the same keys to the chart series built on them.
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, DataReference> PredictedSamples_DataVariables = null;

        [Spec(Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, DataReference> ObservedSamples_DataVariables = null;

        [Spec(Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, DataReference> Output_Variables = null;
        #endregion Design points

        /// <summary>
        /// Sets the base-class flags: no axis support, no input enabling, and output enabling
        /// allowed.
        /// </summary>
        public PredictedvsObservedScatterChartDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            this.SupportAxes = false;
            this.SupportEnablingInput = false;
            this.SupportEnablingOutput = true;
        }

        /// <summary>
        /// Builds a new wheel on each read, spreading hues evenly over the bright range by the
        /// number of outputs: with four outputs the hue step is a quarter of the range. Returns
        /// null before Outputs exists.
        /// </summary>
        private ColorWheel OutputsColorWheel
        {
            get
            {
                if (Outputs == null)
                    return null;

                ColorWheel.ColorRange range = ColorWheel.Bright;
                range.MinS = range.MaxS = PredictedvsObservedScatterChartDataObject.OutputsColorSaturation;
                range.IncH = (range.MaxH - range.MinH) / Outputs.Count;

                return new ColorWheel(range);
            }
        }

        [Spec(Label = "Show Verification Points", Default = true, Group = "Chart", Exposure = ExposureLevel.User)]
        public bool ShowVerificationPoints;

        /// <summary>
        /// Toggles the learning series; its older name ShowDesignPoints is still accepted as an
        /// alias.
        /// </summary>
        [Spec(Label = "Show Learning Points", Default = true, Group = "Chart", Exposure = ExposureLevel.User, DeprecatedAlias = "ShowDesignPoints")]
        public bool ShowLearningPoints;

        /// <summary>
        /// Marks the chart out of date when either show toggle changes, so the next Update runs;
        /// when these are the only modified properties, Update can redraw from the cached matrices.
        /// </summary>
        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            // These properties don't require re-evaluation.
            if (propertyChanges.ContainsKey("ShowVerificationPoints") ||
                propertyChanges.ContainsKey("ShowLearningPoints"))
            {
                IsUpToDate = false;
            }

            base.HandlePropertyChanges(propertyChanges);
        }

        #region Verification Points
        [Spec(Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, DataReference> PredictedVerifPoints_DataVariables = null;

        [Spec(Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, DataReference> ObservedVerifPoints_DataVariables = null;

        [Spec(Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, DataReference> OutputVerif_Variables = null;
        #endregion Verification Points

        #region Interface
        public override int Version
        {
            get
            {
                return 2;
            }
        }

        #region Initial creation and data access

        /// <summary>
        /// Builds the chart from scratch for a model. Outputs are collected and enabled first,
        /// because the data variables and series are created per output. Learning series come
        /// before CreateVerificationPointsVariables, which iterates them and orders the
        /// verification series after them. The identity line is added after the output series, and
        /// the legend is anchored last.
        /// </summary>
        public override void Create(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataReference model)
        {
            base.Create(context, model);

            this._title = Message.Format("Predicted vs Observed");

            EvaluationContainer evalContainer = this.Container as EvaluationContainer;
            string variableName = base.GetDataIdentifier().BaseName;

            #region +++ Create graphical artifacts +++
            string chartName = variableName + "_Chart";
            // Axis titles start as placeholders; UpdateChartData sets the real labels.
            this.Chart = CreateXYChart.InvokeAndWait(context, chartName, this._title, "Not set X parameter", "Not set Y parameter");

            this.XAxis = Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, this.Chart, "XAxis") as DataReference;
            this.YAxis = Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, this.Chart, "YAxis") as DataReference;
            #endregion

            #region Output List (In Model Container)
            // Every output of the model starts tracked and enabled.
            this.Outputs = new List<DataReference>();
            foreach (DataReference outputPrm in Melmedex.DesignXplorer.Commands.Addin.GetOutputsFromContainerNoLock(context, this.Model.Container))
            {
                this.Outputs.Add(outputPrm);
                base.SetParameterEnabled(context, outputPrm, true);
            }
            #endregion Output List

            #region Rsitual Handling (In EvalContainer)
            this.PredictedSamples_DataVariables = new Dictionary<DataReference, DataReference>();
            this.ObservedSamples_DataVariables = new Dictionary<DataReference, DataReference>();

            using (context.ContainerWriteLock(evalContainer.ContainerReference))
            {
                #region Identity line
                // Two variables supply the identity line's X and Y data.
                this.DiagonalLine_DataVariables = new List<DataReference>();
                for (int idxID = 0; idxID < 2; idxID++)
                {
                    VariableDataObjectDouble diagLine = new VariableDataObjectDouble("DiagonalLine", evalContainer);
                    this.DiagonalLine_DataVariables.Add(diagLine.GetDataReference());
                }
                #endregion Identity line

                foreach (DataReference outputPrm in this.Outputs)
                {
                    VariableDataObjectDouble predVar = new VariableDataObjectDouble("Predicted", evalContainer);
                    this.PredictedSamples_DataVariables.Add(outputPrm, predVar.GetDataReference());

                    VariableDataObjectDouble obsVar = new VariableDataObjectDouble("Observed", evalContainer);
                    this.ObservedSamples_DataVariables.Add(outputPrm, obsVar.GetDataReference());

                }
            }
            #endregion Rsitual Handling
            #region Graph Handling

                #region Absolute values mode

                Dictionary<string, object> renderStyleProperties = new Dictionary<string, object>(5);
                renderStyleProperties.Add("LineStyle", RenderStyle.LineStyles.LineStyle_Off);
                renderStyleProperties.Add("SymbolSize", 10);
                renderStyleProperties.Add("DotStyle", RenderStyle.DotStyles.DotStyle_SolidPlus);

                this.Output_Variables = new Dictionary<DataReference, DataReference>();
                // Learning series are ordered 1 to n in Outputs order; verification series later
                // take n+1 to 2n.
                int outputPrmRelOrder = 1;
                foreach (DataReference outputPrm in this.Outputs)
                {
                    DXParameterDataObject outputPrmObj = context.Project.TryBind<DXParameterDataObject>(outputPrm);

                    DataReference currentVariable = AddVariableXYToChart.InvokeAndWait(context, this.Chart,
                        this.ObservedSamples_DataVariables[outputPrm],
                        this.PredictedSamples_DataVariables[outputPrm],
                        displayName: outputPrmObj.GetDisplayName(DisplayParameterFullName),
                        styleType: VariableXY.VariableStyle.Markers);
                    this.Output_Variables.Add(outputPrm, currentVariable);

                    VariableXY variableXY = context.Project.Bind<VariableXY>(currentVariable);
                    using (context.ContainerWriteLock(currentVariable.Container))
                    {
                        var renderStyle = context.Project.Bind<RenderStyle>(variableXY.Style);
                        renderStyle.SetProperties(renderStyleProperties);
                        context.Project.SetProperty(currentVariable, "RelativeOrder", outputPrmRelOrder);
                    }

                    outputPrmRelOrder++;
                }

                // Colors are assigned only after all learning series exist, because
                // SetVariableColors walks Output_Variables.
                this.SetVariableColors(context);

                this.DiagonalLine_Variable = AddVariableXYToChart.InvokeAndWait(context, this.Chart,
                    this.DiagonalLine_DataVariables[0], this.DiagonalLine_DataVariables[1],
                    displayName: Message.Format("Identity line"),
                    styleType: VariableXY.VariableStyle.Markers);

                SetIdentityLineStyle(context, this.DiagonalLine_Variable);
                SetLegendStyle(context, this.Chart);
                this.CreateVerificationPointsVariables(context);
                #endregion Absolute values mode
            #endregion Graph Handling
        }

        /// <summary>
        /// Copies the two show toggles from the source chart, read under its container's read lock,
        /// plus its X and Y axis settings.
        /// </summary>
        public override void DuplicateProperties(IFullContext context, DataReference sourceChart)
        {
            base.DuplicateProperties(context, sourceChart);

            using (context.ContainerReadLock(sourceChart.Container))
            {
                this.ShowLearningPoints = (bool)context.Project.GetProperty(sourceChart, "ShowLearningPoints");
                this.ShowVerificationPoints = (bool)context.Project.GetProperty(sourceChart, "ShowVerificationPoints");
            }

            this.DuplicateGraphicsAxesProperties(context, sourceChart, new String[] { "XAxis", "YAxis" });
        }


        #endregion

        #region Update
        /// <summary>
        /// Refreshes the chart unless it is already up to date. When only the show toggles changed
        /// and a matrix is cached, it just redraws. Otherwise it drops every cached list and matrix
        /// and adds any new derived outputs. Once the metamodel is current or interpolated, it
        /// evaluates the learning set (required) and the verification set (optional), caches copies
        /// and redraws. Leaving early keeps IsUpToDate false. Any exception puts the entity in an
        /// error state, is traced and is rethrown.
        /// </summary>
        public override void Update(Melmedex.Core.Commands.IFullContext context, List<string> modifiedProperties)
        {
            try
            {
                base.Update(context, modifiedProperties);

                if (this.IsUpToDate) return;

                #region Partial Update

                if (modifiedProperties != null && modifiedProperties.Count > 0)
                {
                    int countExpectedProperties = 0;
                    if (modifiedProperties.Contains("ShowLearningPoints")) countExpectedProperties++;
                    if (modifiedProperties.Contains("ShowVerificationPoints")) countExpectedProperties++;

                    // Example: a list holding only "ShowLearningPoints" counts 1 of 1 and takes
                    // the fast path, while any other name in the list forces full evaluation. A
                    // failed redraw also falls through to it.
                    if (countExpectedProperties == modifiedProperties.Count && this.UpdateChartData(context))
                    {
                        this.IsUpToDate = true;
                        return;
                    }
                }
                #endregion Partial Update

                // Clearing the selection caches makes later hovers and selections re-evaluate
                // against the new results.
                this._controllerDPList = null;
                this._controllerDPMatrix = null;
                this._controllerVPList = null;
                this._controllerVPMatrix = null;
                this._designPointsObsPredMatrix = null;
                this._verificationPointsObsPredMatrix = null;

                // Handles outputs being added or removed
                Migrate(context);

                IDXMetaModel metamodel = context.Project.Bind<IDXMetaModel>(this.Model);
                if (metamodel == null) return;
                // Without a current or interpolated response surface, nothing is evaluated and the
                // chart stays out of date without an error.
                if (metamodel.SolveStatus != enumMMSolveStatus.Current &&
                    metamodel.SolveStatus != enumMMSolveStatus.Interpolated) return;

                Utils.IDXMatrix2D designPointsMatrix = this.EvaluateData(context, enumEvaluatorAddlFlag.OPTIMIZER_SET,
                    enumEvaluatorReturnType.MATRIX) as Utils.IDXMatrix2D;
                if (designPointsMatrix == null) throw new InvalidOperationException("Invalid Observed vs Predicted samples matrix");

                int outputGroupsCount = this.Outputs.Count;
                int colsCount = designPointsMatrix.get_UBound(1);
                // The matrix must hold one observed and one predicted column per output: three
                // outputs need six columns.
                if (colsCount != outputGroupsCount * 2) throw new InvalidOperationException("Invalid Observed vs Predicted samples matrix");

                this._designPointsObsPredMatrix = new Utils.DXMatrix2D();
                // A copy is cached, and UpdateChartData copies it again before normalizing, so the
                // cache keeps raw values.
                designPointsMatrix.CopyTo(this._designPointsObsPredMatrix);

                // Evaluate Verif pts
                Utils.IDXMatrix2D verificationPointsMatrix = this.EvaluateData(context, enumEvaluatorAddlFlag.VERIFICATION_SET,
                    enumEvaluatorReturnType.MATRIX) as Utils.IDXMatrix2D;
                // Missing verification results are tolerated; UpdateData then empties the
                // verification series.
                if (verificationPointsMatrix != null)
                {
                    this._verificationPointsObsPredMatrix = new Utils.DXMatrix2D();
                    verificationPointsMatrix.CopyTo(this._verificationPointsObsPredMatrix);
                }

                bool success = this.UpdateChartData(context);
                if (!success)
                    return;

                this.IsUpToDate = true;
            }
            catch (Exception e)
            {
                this.SetErrorState(UpdatableEntityState.OutOfDateWithError, e);

                // Log to the Trace, this helps debugging
                TraceWriter.WriteLine(e.ToString());

                // Rethrow to notify about the error
                throw;
            }

        }

        /// <summary>
        /// Redraws every series from the cached matrices, returning false without drawing when
        /// Migrate added outputs or nothing is cached. With more than one enabled output the copies
        /// are normalized per output and the title says so. With exactly one, that output's
        /// quantity and units label the data. The identity line spans the combined range of the
        /// shown sets, and visibility is reapplied last so the show toggles take effect.
        /// </summary>
        private bool UpdateChartData(Melmedex.Core.Commands.IFullContext context)
        {

            // Handles outputs being added or removed
            if (this.Migrate(context)) return false;

            if (this._designPointsObsPredMatrix == null) return false;

            // Works on copies, so normalization never alters the cached raw matrices.
            Utils.IDXMatrix2D designPointsMatrix = new Utils.DXMatrix2D();
            this._designPointsObsPredMatrix.CopyTo(designPointsMatrix);
            Utils.IDXMatrix2D verificationPointsMatrix = null;
            this._designPointsObsPredMatrix.CopyTo(designPointsMatrix);
            if (this._verificationPointsObsPredMatrix != null)
            {
                verificationPointsMatrix = new Utils.DXMatrix2D();
                this._verificationPointsObsPredMatrix.CopyTo(verificationPointsMatrix);
            }

            #region Normalize values
            DataReference firstEnabledOutput;
            int enabledOutputCount = GetEnabledOutputCount(out firstEnabledOutput);
            this._title = Message.Format("Predicted vs Observed");
            // With several outputs, each is mapped to its own 0..1 range so they share one pair of
            // axes; with zero or one enabled output the raw values are drawn.
            if (enabledOutputCount > 1)
            {
                this._title += " - " + Message.Format("Normalized Values");
                this.NormalizeValues(ref designPointsMatrix, ref verificationPointsMatrix);
            }

            string widgetUnits = string.Empty;
            string widgetQuantity = string.Empty;

            // Units are attached only when a single output is drawn; normalized or empty charts
            // carry none.
            if(enabledOutputCount == 1 && firstEnabledOutput != null)
            {
                DXParameterDataObject parameter = context.Project.TryBind<DXParameterDataObject>(firstEnabledOutput);
                widgetQuantity = parameter.QuantityName;
                widgetUnits = parameter.DataUnits;
            }
            #endregion


            // Update variables' data for new points
            double min = double.MaxValue;
            double max = double.MinValue;

            double localMinVal;
            double localMaxVal;
            this.UpdateData(context, this.PredictedSamples_DataVariables, this.ObservedSamples_DataVariables,
                designPointsMatrix, widgetQuantity, widgetUnits, out localMinVal, out localMaxVal);

            this.UpdateParamDisplayName(context, this.Output_Variables);

            // A hidden set's range is ignored, so the identity line fits only the visible points.
            if (this.ShowLearningPoints)
            {
                min = Math.Min(min, localMinVal);
                max = Math.Max(max, localMaxVal);
            }

            // Called on every redraw, so outputs added by Migrate also get verification series
            // before their data is written.
            this.CreateVerificationPointsVariables(context);

            double localMinValVerif;
            double localMaxValVerif;
            this.UpdateData(context, this.PredictedVerifPoints_DataVariables, this.ObservedVerifPoints_DataVariables,
                verificationPointsMatrix, widgetQuantity, widgetUnits, out localMinValVerif, out localMaxValVerif);

            this.UpdateParamDisplayName(context, this.OutputVerif_Variables);

            if (this.ShowVerificationPoints)
            {
                min = Math.Min(min, localMinValVerif);
                max = Math.Max(max, localMaxValVerif);
            }

            // Update DiagonalLine_DataVariables
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>(3);
                // If neither set is shown, min stays above max and the line gets no data. Example:
                // with only normalized learning points shown, min is 0 and max is 1, giving a line
                // from (0,0) to (1,1).
                List<double> dataPoints = (min <= max) ? new List<double>(new double[] { min, max }) : new List<double>();
                parameters.Add("VariableData", dataPoints);
                parameters.Add("Quantity", widgetQuantity);
                parameters.Add("Units", widgetUnits);
                context.Project.SetProperties(this.DiagonalLine_DataVariables[0], parameters);
                context.Project.SetProperties(this.DiagonalLine_DataVariables[1], parameters);
            }

            using (context.ContainerWriteLock(this.Chart.Container))
            {
                context.Project.SetProperty(this.XAxis, "Label", Message.Format("Observed from Design Points"));
                context.Project.SetProperty(this.YAxis, "Label", Message.Format("Predicted from the Response Surface"));
                context.Project.SetProperty(this.Chart, "Title", this._title);
            }
            SetIdentityLineStyle(context, this.DiagonalLine_Variable);

            // Applied after the data writes and only to enabled outputs, so a hidden set or a
            // disabled output stays off.
            SetShowLearningPoints(context, ShowLearningPoints);
            SetShowVerificationPoints(context, ShowVerificationPoints);

            return true;
        }

        /// <summary>
        /// All three enabling overrides go through EnableParameters, which also redraws; a null
        /// list there means every parameter.
        /// </summary>
        public override bool SetParameterEnabled(IFullContext context, DataReference parameter, bool isEnabled)
        {
            return this.EnableParameters(context, new DataReference[] { parameter }, isEnabled);
        }
        public override bool SetParametersEnabled(IFullContext context, IEnumerable<DataReference> parameters, bool isEnabled)
        {
            return this.EnableParameters(context, parameters, isEnabled);
        }
        public override bool SetAllParametersEnabled(IFullContext context, bool isEnabled)
        {
            return this.EnableParameters(context, null, isEnabled);
        }

        #endregion

        #region Removal

        /// <summary>
        /// Adds the chart's data variables (learning, verification and identity line) to the
        /// children the base class deletes, skipping references that no longer bind, then clears
        /// and nulls each collection.
        /// </summary>
        public override IEnumerable<DataObject> Delete(IFullContext context)
        {
            List<DataObject> children = new List<DataObject>(base.Delete(context));

            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                if (this.PredictedSamples_DataVariables != null)
                {
                    children.AddRange(PredictedSamples_DataVariables.Select(pair => context.Project.Bind<VariableDataObjectDouble>(pair.Value)).
                        Where(datavar => datavar != null).
                        Cast<DataObject>());
                    this.PredictedSamples_DataVariables.Clear();
                    this.PredictedSamples_DataVariables = null;
                }

                if (this.ObservedSamples_DataVariables != null)
                {
                    children.AddRange(ObservedSamples_DataVariables.Select(pair => context.Project.Bind<VariableDataObjectDouble>(pair.Value)).
                        Where(datavar => datavar != null).
                        Cast<DataObject>());
                    this.ObservedSamples_DataVariables.Clear();
                    this.ObservedSamples_DataVariables = null;
                }

                if (this.PredictedVerifPoints_DataVariables != null)
                {
                    children.AddRange(PredictedVerifPoints_DataVariables.Select(pair => context.Project.Bind<VariableDataObjectDouble>(pair.Value)).
                        Where(datavar => datavar != null).
                        Cast<DataObject>());
                    this.PredictedVerifPoints_DataVariables.Clear();
                    this.PredictedVerifPoints_DataVariables = null;
                }

                if (this.ObservedVerifPoints_DataVariables != null)
                {
                    children.AddRange(ObservedVerifPoints_DataVariables.Select(pair => context.Project.Bind<VariableDataObjectDouble>(pair.Value)).
                        Where(datavar => datavar != null).
                        Cast<DataObject>());
                    this.ObservedVerifPoints_DataVariables.Clear();
                    this.ObservedVerifPoints_DataVariables = null;
                }

                if (this.DiagonalLine_DataVariables != null)
                {
                    children.AddRange(this.DiagonalLine_DataVariables.Select((dataRef) => context.Project.Bind<VariableDataObjectDouble>(dataRef)).
                        Where(datavar => datavar != null).
                        Cast<DataObject>());
                    this.DiagonalLine_DataVariables.Clear();
                    this.DiagonalLine_DataVariables = null;
                }
            }
            return children;
        }

        #endregion

        #region Export
        /// <summary>
        /// Exports a commented title line, then one block per enabled output. Each block has a
        /// commented header with the name and units, then a header row of "Observed" and
        /// "Predicted" prefixed by the output's IMID. The learning rows and verification rows of
        /// shown sets follow, and a null entry closes the block. Rows come from the series' stored
        /// data, so they are normalized whenever the chart is.
        /// </summary>
        public override IEnumerable<LineFields> ExportData(IQueryContext context)
        {
            List<LineFields> exportData = new List<LineFields>();

            using (context.ContainerReadLock(this.Container.ContainerReference))
            using (context.ContainerReadLock(this.Chart.Container))
            {
                CommentedLineFields title = new CommentedLineFields();
                title.Add((string)context.Project.GetProperty(this.Chart, "Title"));
                exportData.Add(title);
                foreach (DataReference outputPrm in this.Outputs)
                {
                    if (this.ParameterEnabled(outputPrm))
                    {
                        DXParameterDataObject prmObj = context.Project.TryBind<DXParameterDataObject>(outputPrm);
                        string currentDPHeader = prmObj.DisplayText;
                        if (!string.IsNullOrEmpty(prmObj.DataUnits))
                            currentDPHeader += " (" + prmObj.DataUnits + ")";

                        exportData.Add(new CommentedLineFields(currentDPHeader));
                        LineFields prmHeaders = new LineFields();
                        prmHeaders.Add(prmObj.IMID + " " + Message.Format("Observed"));
                        prmHeaders.Add(prmObj.IMID + " " + Message.Format("Predicted"));
                        exportData.Add(prmHeaders);

                        if (this.ShowLearningPoints && this.PredictedSamples_DataVariables != null && this.ObservedSamples_DataVariables != null)
                        {
                            exportData.AddRange(PredictedvsObservedScatterChartDataObject.BuildExportDataFromMatrix(context,
                                this.PredictedSamples_DataVariables, this.ObservedSamples_DataVariables, outputPrm));
                        }

                        if (this.ShowVerificationPoints && this.PredictedVerifPoints_DataVariables != null && this.ObservedVerifPoints_DataVariables != null)
                        {
                            List<LineFields> verifValues =  PredictedvsObservedScatterChartDataObject.BuildExportDataFromMatrix(context,
                                this.PredictedVerifPoints_DataVariables, this.ObservedVerifPoints_DataVariables, outputPrm);
                            if (verifValues.Count > 0)
                                exportData.AddRange(verifValues);
                        }

                        exportData.Add(null);
                    }
                }
            }

            return exportData;
        }
        #endregion

        #endregion
    }
}
