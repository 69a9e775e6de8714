/*
 * Handles point selection on the predicted-versus-observed scatter chart, plus the helpers that
 * build its series, colors and data. Each output has a learning-point series and a
 * verification-point series. Both plot observed values (X) against predicted ones (Y), read from
 * an evaluated matrix in which output k owns columns 2k-1 and 2k. A selection stores a point index
 * and its output. Qualifier queries lazily evaluate and cache that set's design-set list and
 * matrix, then build the qualifier under read locks on the evaluation and model containers.
 * EvaluateData, NormalizeValues and UpdateData form the refresh path, and EnableParameters and
 * Migrate react to outputs being toggled or added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;
using Melmedex.Utilities.FormatWriter;
using Melviren.ComponentSystem;
using Melmedex.Graphics.Data;
using Melmedex.Graphics.Controller;
using Melmedex.Graphics.Commands;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.Commands;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.DataObjects;


namespace Melmedex.DesignXplorer.DataModel
{
    public partial class PredictedvsObservedScatterChartDataObject : BaseChartDataObject
    {
        /// <summary>
        /// Row index of the selected learning point, or -1 when none is selected; _indexCurrentVP
        /// does the same for verification points. Both are set by SetSingleSelectedPoint and reset
        /// by ClearSingleSelectedPoint.
        /// </summary>
        private int _indexCurrentDP = -1;
        private int _indexCurrentVP = -1;
        /// <summary>
        /// Output parameter (a key of Output_Variables or OutputVerif_Variables) whose series holds
        /// the selected point; null when nothing is selected.
        /// </summary>
        private DataReference _correspondingParameter = null;
        /// <summary>
        /// Design-set lists from EvaluateData with the LISTCPP return type, filled on first use by
        /// the qualifier queries. Update sets them back to null, so the next query re-evaluates.
        /// </summary>
        private IListCpp _controllerDPList;
        private IListCpp _controllerVPList;
        /// <summary>
        /// Matrices from EvaluateData for the same two sets, cached and reset together with the
        /// lists; BuildQualifierNoLock reads each point's observed value from them.
        /// </summary>
        private Utils.IDXMatrix2D _controllerDPMatrix = null;
        private Utils.IDXMatrix2D _controllerVPMatrix = null;

        public bool CanCopyValuesToResponsePoint { get { return false; } }

        /// <summary>
        /// Reports whether a point type can be supplied and, through the out value, whether a
        /// selection exists right now. Any-point and response-point requests accept either kind of
        /// selected point, and refinement-point requests accept only a selected verification point.
        /// Any other type returns false with no data available.
        /// </summary>
        public bool CanProvideSelectedData(enumPointTypes type, out bool dataCurrentlyAvailable)
        {
            if (type == enumPointTypes.eAnyPoint || type == enumPointTypes.ResponsePoint)
            {
                dataCurrentlyAvailable = this._indexCurrentVP != -1 || this._indexCurrentDP != -1;
                return true;
            }
            else if (type == enumPointTypes.RefinementPoint)
            {
                dataCurrentlyAvailable = this._indexCurrentVP != -1;
                return true;
            }

            dataCurrentlyAvailable = false;
            return false;
        }

        /// <summary>
        /// Every chart entity gives mouse-over feedback except the identity line.
        /// </summary>
        public bool ProvidesMouseOverFeedback(DataReference entity)
        {
            return entity != this.DiagonalLine_Variable;
        }

        /// <summary>
        /// Builds a qualifier for the point under the mouse. The entity decides the set: a learning
        /// series uses the design-point list and matrix, and a verification series uses the
        /// verification ones, each evaluated once and then cached in the fields. The result is null
        /// for a qualifier that is not a DataPointQualifier, for an entity that is not a series of
        /// this chart, or when the list evaluation fails. Discrete inputs are left out of this
        /// qualifier.
        /// </summary>
        public ChartPointQualifier GetCurrentChartPointQualifier(IQueryContext context, DataReference entity, IQualifier qualifier)
        {
            var obj = qualifier as DataPointQualifier;
            if (obj == null)
                return null;

            var iInternalDPIndex = obj.Index;
            Utils.IDesignSet currentDesignPoint = null;
            Utils.IDXMatrix2D resultsMatrix = null;

            foreach (var value in this.Output_Variables.Values)
            {
                if (entity == value)
                {
                    // Evaluated lazily: the first hover after Update cleared the caches pays for
                    // the evaluation, and later hovers reuse it.
                    if (this._controllerDPList == null)
                        this._controllerDPList = EvaluateData(context, enumEvaluatorAddlFlag.OPTIMIZER_SET, enumEvaluatorReturnType.LISTCPP) as IListCpp;

                    if (this._controllerDPMatrix == null)
                        this._controllerDPMatrix = EvaluateData(context, enumEvaluatorAddlFlag.OPTIMIZER_SET, enumEvaluatorReturnType.MATRIX) as Utils.IDXMatrix2D;

                    if (this._controllerDPList == null)
                        return null;

                    // The qualifier index is the zero-based position in the design-set list;
                    // BuildQualifierNoLock turns it into the one-based matrix row.
                    currentDesignPoint = this._controllerDPList[(int)iInternalDPIndex] as Utils.IDesignSet;
                    resultsMatrix = this._controllerDPMatrix;

                    break;
                }
            }

            // Searched only when no learning design set was found, so the verification set is
            // evaluated only for verification hovers.
            if (currentDesignPoint == null)
            {
                foreach (var value in this.OutputVerif_Variables.Values)
                {
                    if (entity == value)
                    {
                        if (this._controllerVPList == null)
                            this._controllerVPList = EvaluateData(context, enumEvaluatorAddlFlag.VERIFICATION_SET, enumEvaluatorReturnType.LISTCPP) as IListCpp;

                        if (this._controllerVPMatrix == null)
                            this._controllerVPMatrix = EvaluateData(context, enumEvaluatorAddlFlag.VERIFICATION_SET, enumEvaluatorReturnType.MATRIX) as Utils.IDXMatrix2D;

                        if (this._controllerVPList == null)
                            return null;

                        currentDesignPoint = this._controllerVPList[(int)iInternalDPIndex] as Utils.IDesignSet;
                        resultsMatrix = this._controllerVPMatrix;

                        break;
                    }
                }

            }

            // BuildQualifierNoLock takes no locks itself and reads parameters from the model
            // container, so the caller holds read locks on both containers around it.
            if (currentDesignPoint != null)
            {
                EvaluationContainer evalContainer = this.Container as EvaluationContainer;
                using (context.ContainerReadLock(evalContainer.ContainerReference))
                using (context.ContainerReadLock(this.Model.Container))
                {
                    return BuildQualifierNoLock(context, currentDesignPoint, resultsMatrix, iInternalDPIndex, false);
                }
            }

            return null;
        }

        /// <summary>
        /// Records the clicked point. Learning series are checked before verification series. A
        /// match stores the index in that set's field and the output key, and leaves the other
        /// set's index as it was. Returns false for a non-DataPointQualifier or for an entity that
        /// is not one of this chart's series, changing nothing.
        /// </summary>
        public bool SetSingleSelectedPoint(IProtectedContext context, DataReference entity, IQualifier qualifier)
        {
            var obj = qualifier as DataPointQualifier;
            if (obj == null)
                return false;

            foreach (var pair in this.Output_Variables)
            {
                if (entity == pair.Value)
                {
                    this._indexCurrentDP = (int)obj.Index;
                    this._correspondingParameter = pair.Key;
                    return true;
                }
            }

            foreach (var pair in this.OutputVerif_Variables)
            {
                if (entity == pair.Value)
                {
                    this._indexCurrentVP = (int)obj.Index;
                    this._correspondingParameter = pair.Key;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Yields the selected output, or nothing when no point is selected.
        /// </summary>
        public IEnumerable<DataReference> GetSelectedParameters(IQueryContext context)
        {
            if (this._correspondingParameter != null)
                yield return this._correspondingParameter;
        }

        /// <summary>
        /// Resets the selection to its empty state: both indexes -1 and no output.
        /// </summary>
        public void ClearSingleSelectedPoint()
        {
            this._indexCurrentDP = -1;
            this._indexCurrentVP = -1;
            this._correspondingParameter = null;

        }

        /// <summary>
        /// Yields at most one qualifier, for the selected point, with discrete inputs included. A
        /// selected learning point wins over a selected verification point when both indexes are
        /// set. Because this is an iterator, evaluation and locking happen only when the caller
        /// enumerates. The two read locks stay held while the caller handles the yielded qualifier,
        /// until it resumes or disposes the enumeration.
        /// </summary>
        public IEnumerable<ChartPointQualifier> GetSelectedChartPointQualifiers(IQueryContext context)
        {
            Utils.IDesignSet currentDesignPoint = null;
            Utils.IDXMatrix2D resultsMatrix = null;

            int indexCurrentPoint = -1;

            if (this._indexCurrentDP != -1)
            {
                if (this._controllerDPList == null)
                    this._controllerDPList = EvaluateData(context, enumEvaluatorAddlFlag.OPTIMIZER_SET, enumEvaluatorReturnType.LISTCPP) as IListCpp;
                if (this._controllerDPMatrix == null)
                    this._controllerDPMatrix = EvaluateData(context, enumEvaluatorAddlFlag.OPTIMIZER_SET, enumEvaluatorReturnType.MATRIX) as Utils.IDXMatrix2D;

                // A failed list evaluation ends the sequence empty.
                if (this._controllerDPList == null)
                    yield break;

                currentDesignPoint = this._controllerDPList[this._indexCurrentDP] as Utils.IDesignSet;
                resultsMatrix = this._controllerDPMatrix;

                indexCurrentPoint = this._indexCurrentDP;
            }
            else if (this._indexCurrentVP != -1)
            {
                if (this._controllerVPList == null)
                    this._controllerVPList = EvaluateData(context, enumEvaluatorAddlFlag.VERIFICATION_SET, enumEvaluatorReturnType.LISTCPP) as IListCpp;
                if (this._controllerVPMatrix == null)
                    this._controllerVPMatrix = EvaluateData(context, enumEvaluatorAddlFlag.VERIFICATION_SET, enumEvaluatorReturnType.MATRIX) as Utils.IDXMatrix2D;

                if (this._controllerVPList == null)
                    yield break;

                currentDesignPoint = this._controllerVPList[this._indexCurrentVP] as Utils.IDesignSet;
                resultsMatrix = this._controllerVPMatrix;

                indexCurrentPoint = this._indexCurrentVP;
            }

            if (currentDesignPoint != null && indexCurrentPoint != -1)
            {
                EvaluationContainer evalContainer = this.Container as EvaluationContainer;

                using (context.ContainerReadLock(evalContainer.ContainerReference))
                using (context.ContainerReadLock(this.Model.Container))
                {
                    ChartPointQualifier qualifier = this.BuildQualifierNoLock(context, currentDesignPoint, resultsMatrix, (uint)indexCurrentPoint, true);
                    yield return qualifier;
                }
            }

        }

        #region Helpers
        /// <summary>
        /// Counts the outputs switched on in ParameterIsEnabled, picked by entity type, and returns
        /// through the out value the first such output met while enumerating the dictionary.
        /// Without an enablement map the count is 0 and the output null. UpdateChartData uses the
        /// count to choose between single-output units and normalized values.
        /// </summary>
        private int GetEnabledOutputCount(out DataReference firstEnabledOutput)
        {
            int count = 0;
            firstEnabledOutput = null;
            if (this.ParameterIsEnabled != null)
            {
                foreach (KeyValuePair<DataReference, bool> pair in this.ParameterIsEnabled)
                    if (pair.Value && pair.Key.Type == "OutputParameter")
                    {
                        count++;
                        if (firstEnabledOutput == null)
                            firstEnabledOutput = pair.Key;
                    }
            }

            return count;
        }

        /// <summary>
        /// Makes sure every learning series has a matching verification series, creating only what
        /// is missing, so it can run on every refresh. For each output it adds predicted and
        /// observed verification data variables in the chart's container, plus a cross-marker XY
        /// series of observed against predicted. It recolors the verification series if any series
        /// was added. Output_Variables must already be filled, because it drives the loop and sizes
        /// the order numbers.
        /// </summary>
        private void CreateVerificationPointsVariables(Melmedex.Core.Commands.IFullContext context)
        {
            if (this.OutputVerif_Variables == null)
                this.OutputVerif_Variables = new Dictionary<DataReference, DataReference>(this.Output_Variables.Count);
            if (this.PredictedVerifPoints_DataVariables == null)
                this.PredictedVerifPoints_DataVariables = new Dictionary<DataReference, DataReference>();
            if (this.ObservedVerifPoints_DataVariables == null)
                this.ObservedVerifPoints_DataVariables = new Dictionary<DataReference, DataReference>();

            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                bool colorChanged = false;
                Dictionary<string, object> renderStyleProperties = new Dictionary<string, object>(5);
                renderStyleProperties.Add("LineStyle", RenderStyle.LineStyles.LineStyle_Off);
                renderStyleProperties.Add("SymbolSize", 10);
                renderStyleProperties.Add("DotStyle", RenderStyle.DotStyles.DotStyle_Cross);

                // Verification series are ordered after all learning series: with three outputs
                // the loop assigns 4, 5 and 6. The counter also advances for existing entries, so
                // a new series takes the slot that matches its output's position.
                int outputPrmRelOrder = this.Output_Variables.Count;
                foreach (DataReference outputPrm in this.Output_Variables.Keys)
                {
                    outputPrmRelOrder++;

                    if (!this.PredictedVerifPoints_DataVariables.ContainsKey(outputPrm))
                    {
                        VariableDataObjectDouble predVar = new VariableDataObjectDouble("PredictedVerif", this.Container);
                        this.PredictedVerifPoints_DataVariables.Add(outputPrm, predVar.GetDataReference());
                    }

                    if (!this.ObservedVerifPoints_DataVariables.ContainsKey(outputPrm))
                    {
                        VariableDataObjectDouble obsVar = new VariableDataObjectDouble("ObservedVerif", this.Container);
                        this.ObservedVerifPoints_DataVariables.Add(outputPrm, obsVar.GetDataReference());
                    }

                    if (!this.OutputVerif_Variables.ContainsKey(outputPrm))
                    {
                        DXParameterDataObject outputPrmObj = context.Project.TryBind<DXParameterDataObject>(outputPrm);

                        // X is the observed variable and Y the predicted one, matching the
                        // learning series.
                        DataReference currentVariable = AddVariableXYToChart.InvokeAndWait(context, this.Chart,
                            this.ObservedVerifPoints_DataVariables[outputPrm],
                            this.PredictedVerifPoints_DataVariables[outputPrm],
                            displayName: Message.Format("Verification Points for {0}", outputPrmObj.GetDisplayName(DisplayParameterFullName)),
                            styleType: VariableXY.VariableStyle.Markers);
                        this.OutputVerif_Variables.Add(outputPrm, currentVariable);

                        VariableXY variableXY = context.Project.Bind<VariableXY>(currentVariable);
                        using (context.ContainerWriteLock(currentVariable.Container))
                        {
                            var renderStyle = context.Project.Bind<RenderStyle>(variableXY.Style);
                            renderStyle.SetProperties(renderStyleProperties);
                            context.Project.SetProperty(currentVariable, "RelativeOrder", outputPrmRelOrder);
                        }

                        // Colors are reassigned only when a series was added, so repeated calls
                        // leave existing colors alone.
                        colorChanged = true;
                    }
                }
                // Add color changes
                if (colorChanged) this.SetVerifVariableColors(context);
            }
        }

        /// <summary>
        /// Shows or hides the learning series of enabled outputs only. Series of disabled outputs
        /// keep their current Enabled value, so this switch cannot reveal them.
        /// SetShowVerificationPoints does the same for the verification series.
        /// </summary>
        private void SetShowLearningPoints(IFullContext context, bool bShowLearningPoints)
        {
            using (context.ContainerWriteLock(this.Chart.Container))
            {
                foreach (KeyValuePair<DataReference, DataReference> pair in this.Output_Variables)
                {
                    if (this.ParameterEnabled(pair.Key))
                        context.Project.SetProperty(pair.Value, "Enabled", bShowLearningPoints);
                }
            }
        }

        private void SetShowVerificationPoints(Melmedex.Core.Commands.IFullContext context, bool bShowVerificationPoints)
        {
            using (context.ContainerWriteLock(this.Chart.Container))
            {
                foreach (KeyValuePair<DataReference, DataReference> pair in this.OutputVerif_Variables)
                {
                    if (this.ParameterEnabled(pair.Key))
                        context.Project.SetProperty(pair.Value, "Enabled", bShowVerificationPoints);
                }
            }
        }

        /// <summary>
        /// Styles the identity line as a thin gray line with no fill and keeps it out of the
        /// legend; UpdateChartData reapplies this after every data refresh.
        /// </summary>
        private static void SetIdentityLineStyle(Melmedex.Core.Commands.IFullContext context, DataReference identityLine)
        {
            Dictionary<string, object> renderStyleProperties = new Dictionary<string, object>(3);
            renderStyleProperties.Add("FillStyle", RenderStyle.FillStyles.Fill_Off);
            renderStyleProperties.Add("LineColors", new Color[] { Palette.Gray });
            renderStyleProperties.Add("LineWidth", 1);

            VariableXY variableXY = context.Project.Bind<VariableXY>(identityLine);
            variableXY.IsIncludedInLegend = false;
            using (context.ContainerWriteLock(identityLine.Container))
            {
                var renderStyle = context.Project.Bind<RenderStyle>(variableXY.Style);
                renderStyle.SetProperties(renderStyleProperties);
            }
        }

        /// <summary>
        /// Reads the chart's legend, then the legend's viewport, and anchors that viewport at the
        /// bottom center.
        /// </summary>
        private static void SetLegendStyle(Melmedex.Core.Commands.IProtectedContext context, DataReference chart)
        {
            // The chart has been created. Access the viewport
            DataReference legend = Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, chart, "Legend") as DataReference;
            DataReference viewport = Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, legend, "Viewport") as DataReference;

            // Anchor the legend at the bottom center
            Melmedex.Core.Commands.Standard.SetEntityPropertyCommand.InvokeAndWait(context, viewport, "Alignment", Viewport.Alignments.HorzCenter | Viewport.Alignments.VertBottom);
        }

        /// <summary>
        /// Gives each learning series the next hue of a fresh color wheel, with an outline 30%
        /// darker than the fill. OutputsColorWheel builds a new wheel on each read, so the colors
        /// restart from the wheel's first hue and depend only on each series' enumeration position.
        /// </summary>
        private void SetVariableColors(Melmedex.Core.Commands.IFullContext context)
        {
            ColorWheel colorWheel = this.OutputsColorWheel;

            using (context.ContainerWriteLock(this.Chart.Container))
            {
                foreach (DataReference variable in this.Output_Variables.Values)
                {
                    VariableXY variableXY = context.Project.Bind<VariableXY>(variable);
                    RenderStyle renderStyle = context.Project.Bind<RenderStyle>(variableXY.Style);
                    Color color = colorWheel.Next();
                    renderStyle.SetProperty("FillColors", new Color[] { color });
                    renderStyle.SetProperty("LineColors", new Color[] { Color.darker(color, 0.3f) });
                }
            }
        }

        /// <summary>
        /// Colors the verification series the same way as SetVariableColors, starting from the same
        /// first hue, so the n-th verification series in enumeration order shares the hue of the
        /// n-th learning series. Does nothing before the verification series exist.
        /// </summary>
        private void SetVerifVariableColors(Melmedex.Core.Commands.IFullContext context)
        {
            if (this.OutputVerif_Variables == null) return;

            ColorWheel colorWheel = this.OutputsColorWheel;

            using (context.ContainerWriteLock(this.Chart.Container))
            {
                foreach (DataReference variable in this.OutputVerif_Variables.Values)
                {
                    VariableXY variableXY = context.Project.Bind<VariableXY>(variable);
                    RenderStyle renderStyle = context.Project.Bind<RenderStyle>(variableXY.Style);
                    Color color = colorWheel.Next();
                    renderStyle.SetProperty("FillColors", new Color[] { color });
                    renderStyle.SetProperty("LineColors", new Color[] { Color.darker(color, 0.3f) });
                }
            }
        }

        /// <summary>
        /// Recolors only the verification series, and only when the number of enabled outputs
        /// enters or leaves one. Entering single-output mode lowers the saturation of each enabled
        /// verification series to 0.2, dimming it against the learning points that share its hue.
        /// Leaving it (old count 1, new count not 1) restores saturation 1.0 on all of them. Other
        /// transitions leave colors untouched.
        /// </summary>
        private void UpdateColors(Melmedex.Core.Commands.IFullContext context, int oldEnabledCount, int newEnabledCount)
        {
            // In Single mode: dim other values
            using (context.ContainerWriteLock(this.Chart.Container))
            {
                if (this.OutputVerif_Variables != null)
                {
                    foreach (DataReference variable in this.OutputVerif_Variables.Values)
                    {
                        VariableXY variableXY = context.Project.Bind<VariableXY>(variable);
                        RenderStyle renderStyle = context.Project.Bind<RenderStyle>(variableXY.Style);
                        if (newEnabledCount == 1)
                        {
                            if (variableXY.Enabled)
                            {
                                HSVColor color = ListOperations.First(renderStyle.FillColors).ToHSVA();
                                color.Sat = 0.2f;
                                renderStyle.SetProperty("FillColors", new Color[] { color.ToRGBA() });
                            }
                        }
                        else if (oldEnabledCount == 1)
                        {
                            // Restores the full saturation that OutputsColorWheel uses, keeping
                            // hue and value.
                            HSVColor color = ListOperations.First(renderStyle.FillColors).ToHSVA();
                            color.Sat = 1.0f;
                            renderStyle.SetProperty("FillColors", new Color[] { color.ToRGBA() });
                        }
                    }
                }
            }
        }

        // Normalize values
        private void NormalizeValues(ref Utils.IDXMatrix2D designPointsMatrix, ref Utils.IDXMatrix2D verificationPointsMatrix)
        {
            // Rescales each enabled output's observed and predicted columns in place to 0..1,
            // using one range per output taken over both columns of every shown set. Output k uses
            // columns 2k-1 and 2k, with rows 1 to get_UBound(2). Example: for values spanning 2 to
            // 6, the value 4 maps to (4-2)/4 = 0.5. A hidden set neither widens the range nor is
            // rescaled. The matrices change in place, so callers pass copies of the cached
            // matrices.
            for (int paramIndex = 1; paramIndex <= this.Outputs.Count; paramIndex++)
            {
                DataReference parameter = this.Outputs[paramIndex - 1];
                if (this.ParameterIsEnabled[parameter])
                {
                    double minVal = double.MaxValue;
                    double maxVal = double.MinValue;

                    // get data from design points samples
                    int designPointsCount = 0;
                    if (this.ShowLearningPoints && designPointsMatrix != null)
                    {
                        designPointsCount = designPointsMatrix.get_UBound(2);
                        for (int dpIndex = 1; dpIndex <= designPointsCount; dpIndex++)
                        {
                            for (int type = 0; type < 2; type++)
                            {
                                // type 0 reads the predicted column 2k and type 1 the observed
                                // column 2k-1, so both axes share one range and the identity line
                                // stays the diagonal.
                                double val = designPointsMatrix.get_Value(dpIndex, (paramIndex * 2) - type);
                                if (val < minVal)
                                    minVal = val;
                                if (val > maxVal)
                                    maxVal = val;
                            }
                        }
                    }

                    // get data from verification points samples
                    int verificationPointsCount = 0;
                    if (this.ShowVerificationPoints && verificationPointsMatrix != null)
                    {
                        verificationPointsCount = verificationPointsMatrix.get_UBound(2);
                        for (int dpIndex = 1; dpIndex <= verificationPointsCount; dpIndex++)
                        {
                            for (int type = 0; type < 2; type++)
                            {
                                double val = verificationPointsMatrix.get_Value(dpIndex, (paramIndex * 2) - type);
                                if (val < minVal)
                                    minVal = val;
                                if (val > maxVal)
                                    maxVal = val;
                            }
                        }
                    }

                    // normalize data
                    double prmDeltaVal = maxVal - minVal;
                    double prmMinVal = minVal;

                    double maxAbsVal = Math.Max(Math.Abs(maxVal), Math.Abs(minVal));
                    // A range that is zero or below 1e-8 of the largest magnitude cannot serve as
                    // a divisor, so the output is centered instead. Example: values all equal to 5
                    // give a minimum of 5 and a scale of 1, which maps every point to 0. All-zero
                    // data takes the same branch through the first test.
                    if (maxAbsVal < double.Epsilon || prmDeltaVal / maxAbsVal < 1e-8)
                    {
                        prmDeltaVal = 1.0;
                        prmMinVal = (minVal + maxVal) * 0.5;
                    }

                    // normalize data from design points samples
                    if (this.ShowLearningPoints && designPointsMatrix != null)
                    {
                        for (int dpIndex = 1; dpIndex <= designPointsCount; dpIndex++)
                        {
                            for (int type = 0; type < 2; type++)
                            {
                                double val = designPointsMatrix.get_Value(dpIndex, (paramIndex * 2) - type);
                                val -= prmMinVal;
                                val /= prmDeltaVal;
                                designPointsMatrix.put_Value(dpIndex, (paramIndex * 2) - type, val);
                            }
                        }
                    }

                    // normalize data from verification points samples
                    if (this.ShowVerificationPoints && verificationPointsMatrix != null)
                    {
                        for (int dpIndex = 1; dpIndex <= verificationPointsCount; dpIndex++)
                        {
                            for (int type = 0; type < 2; type++)
                            {
                                double val = verificationPointsMatrix.get_Value(dpIndex, (paramIndex * 2) - type);
                                val -= prmMinVal;
                                val /= prmDeltaVal;
                                verificationPointsMatrix.put_Value(dpIndex, (paramIndex * 2) - type, val);
                            }
                        }
                    }
                }
            }
        }

        // Data Evaluation
        private object EvaluateData(IQueryContext context, enumEvaluatorAddlFlag evalFlag, enumEvaluatorReturnType returnType)
        {
            // Runs the model's "ChartEvaluation" evaluator for one point set. It returns the
            // evaluator's matrix for MATRIX or MATRIXOBJECT, or its design-set list for LISTCPP.
            // The evaluator is cleared first, then given the set and return type, plus the
            // goodness-of-fit object's discrete settings and matrix when that object binds.
            // Returns null when there is no evaluator, for any other return type, or when
            // evaluation throws. The exception is only written to the trace, so callers must treat
            // null as failure.
            object returnValue = null;

            // Retrieve evaluator, clear it, and points its discrete parameters to the discrete parameters tied with the GOF-MSE Obj.
            DXEvaluationDataObject evaluator = Addin.GetEvaluationObject(context, Model, "ChartEvaluation");

            if (evaluator == null)
                return null;

            evaluator.Clear();
            IEvaluationObject adapterEM = evaluator.AdaptedObject;

            adapterEM.EvaluationType = evalFlag;
            adapterEM.ReturnType = returnType;

            if (this.GOF != null)
            {
                GoodnessOfFitDataObject gof = context.Project.TryBind<GoodnessOfFitDataObject>(this.GOF);
                if (gof != null)
                {
                    adapterEM.ParameterValues = gof.GetDiscreteExpressionsAsDXSettings(context);
                    adapterEM.MatrixObject = context.Project.TryBind<Utils.IDXMatrix2D>(this.GOF);
                }
            }

            try
            {
                ModelDataObject model = context.Project.TryBind<ModelDataObject>(this.Model);
                model.Evaluate(adapterEM);

                if (adapterEM.ReturnType == enumEvaluatorReturnType.MATRIXOBJECT || adapterEM.ReturnType == enumEvaluatorReturnType.MATRIX)
                    returnValue = adapterEM.MatrixObject;
                else if (adapterEM.ReturnType == enumEvaluatorReturnType.LISTCPP)
                    returnValue = adapterEM.DesignSetList;
            }
            catch (Exception e) {
                System.Diagnostics.Trace.WriteLine("Failed to evaluate: " + e.ToString());
            }

            return returnValue;
        }

        // Update Graph Variables
        private void UpdateData(IFullContext context, IDictionary<DataReference, DataReference> predVars, IDictionary<DataReference, DataReference> obsVars,
            Utils.IDXMatrix2D samplesMtx, string quantity, string unit,
            out double minVal, out double maxVal)
        {
            // Writes matrix columns into the chart's data variables, one observed/predicted pair
            // per output, and reports the smallest and largest value written. The column pair
            // follows the output's position in Outputs and counts disabled outputs too: the third
            // output reads columns 5 and 6 whatever the first two are. Disabled outputs lose only
            // their quantity and units, and their old data stays. With no matrix, every output's
            // data is emptied and the out values stay double.MaxValue and double.MinValue, an
            // inverted pair that UpdateChartData reads as no data.
            minVal = double.MaxValue;
            maxVal = double.MinValue;

            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                if (samplesMtx != null)
                {
                    int countDP = samplesMtx.get_UBound(2);
                    int sampleindex = 1;

                    var dataDict = new Dictionary<string, object>(3);

                    foreach (DataReference outputPrm in this.Outputs)
                    {
                        DataReference predVariableRef = predVars[outputPrm];
                        DataReference obsVariableRef = obsVars[outputPrm];

                        if (this.ParameterIsEnabled[outputPrm])
                        {
                            List<double> obsDataPoints = new List<double>(countDP);
                            List<double> predDataPoints = new List<double>(countDP);
                            for (int idxSmpl = 1; idxSmpl <= countDP; idxSmpl++)
                            {
                                var obsX = samplesMtx.get_Value(idxSmpl, (sampleindex * 2) - 1);
                                var predY = samplesMtx.get_Value(idxSmpl, sampleindex * 2);
                                // The range covers both coordinates of every enabled output, so an
                                // identity line drawn from it spans all those points.
                                minVal = Math.Min(minVal, Math.Min(obsX, predY));
                                maxVal = Math.Max(maxVal, Math.Max(obsX, predY));

                                obsDataPoints.Add(obsX);
                                predDataPoints.Add(predY);
                            }

                            dataDict.Clear();
                            dataDict.Add("VariableData", obsDataPoints);
                            dataDict.Add("Quantity", quantity);
                            dataDict.Add("Units", unit);
                            context.Project.SetProperties(obsVariableRef, dataDict);

                            dataDict.Clear();
                            dataDict.Add("VariableData", predDataPoints);
                            dataDict.Add("Quantity", quantity);
                            dataDict.Add("Units", unit);
                            context.Project.SetProperties(predVariableRef, dataDict);
                        }
                        else
                        {
                            dataDict.Clear();
                            dataDict.Add("Quantity", "");
                            dataDict.Add("Units", "");
                            context.Project.SetProperties(predVariableRef, dataDict);
                            context.Project.SetProperties(obsVariableRef, dataDict);
                        }

                        sampleindex++;
                    }
                }
                else
                {
                    foreach (DataReference outputPrm in this.Outputs)
                    {
                        if (predVars != null)
                        {
                            DataReference predVariableRef = predVars[outputPrm];
                            context.Project.SetProperty(predVariableRef, "VariableData", new List<double>());
                        }

                        if (obsVars != null)
                        {
                            DataReference obsVariableRef = obsVars[outputPrm];
                            context.Project.SetProperty(obsVariableRef, "VariableData", new List<double>());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns an output's stored data variables back into export rows of observed value then
        /// predicted value, so exported numbers match what the chart shows, normalized values
        /// included. Returns no rows when either list is missing or empty, or when the two lists
        /// differ in length.
        /// </summary>
        private static List<LineFields> BuildExportDataFromMatrix(IQueryContext context, IDictionary<DataReference, DataReference> predVars, IDictionary<DataReference, DataReference> obsVars, DataReference parameter)
        {
            var exportData = new List<LineFields>();

            DataReference predVariableRef = predVars[parameter];
            DataReference obsVariableRef = obsVars[parameter];

            var obsDataPoints = context.Project.GetProperty(obsVariableRef, "VariableData") as List<double>;
            var predDataPoints = context.Project.GetProperty(predVariableRef, "VariableData") as List<double>;

            if (obsDataPoints != null && predDataPoints != null && obsDataPoints.Count > 0 && predDataPoints.Count > 0 && obsDataPoints.Count == predDataPoints.Count)
                exportData.AddRange(obsDataPoints.Select((t, i) => new LineFields { t, predDataPoints[i] }));

            return exportData;
        }

        // Generic
        private bool EnableParameters(IFullContext context, IEnumerable<DataReference> parameters, bool isEnabled)
        {
            // Applies an enable or disable to the given outputs, or to every parameter in
            // ParameterIsEnabled when the list is null or empty. For each parameter the base class
            // reports as set, its learning and verification series are switched too, but only for
            // sets currently shown. Colors and data are redrawn when a series changed, or when the
            // enabled count was or becomes 1. A failed redraw marks the chart out of date. Returns
            // whether a redraw happened.
            bool changeChart = false;
            DataReference firstEnabledOutput;
            int enabledOutputCount = this.GetEnabledOutputCount(out firstEnabledOutput);

            List<DataReference> parametersToEnable = new List<DataReference>();
            if (parameters != null)
                parametersToEnable.AddRange(parameters);

            if (parametersToEnable.Count == 0)
                parametersToEnable.AddRange(this.ParameterIsEnabled.Keys);

            foreach (DataReference parameter in parametersToEnable)
            {
                if (base.SetParameterEnabled(context, parameter, isEnabled))
                {
                    using (context.ContainerWriteLock(this.Chart.Container))
                    {
                        DataReference dataVariable;
                        if (this.ShowLearningPoints && this.Output_Variables != null &&
                            this.Output_Variables.TryGetValue(parameter, out dataVariable))
                        {
                            context.Project.SetProperty(dataVariable, "Enabled", isEnabled);
                            changeChart = true;
                        }

                        if (this.ShowVerificationPoints && this.OutputVerif_Variables != null &&
                            this.OutputVerif_Variables.TryGetValue(parameter, out dataVariable))
                        {
                            context.Project.SetProperty(dataVariable, "Enabled", isEnabled);
                            changeChart = true;
                        }
                    }
                }
            }

            int newEnabledOutputCount = this.GetEnabledOutputCount(out firstEnabledOutput);

            using (context.ContainerWriteLock(this.Chart.Container))
            {
                // The identity line is visible while at least one output is enabled: disabling the
                // last one hides it, and enabling any output shows it again.
                context.Project.SetProperty(this.DiagonalLine_Variable, "Enabled", newEnabledOutputCount > 0);
            }

            // Example: going from two enabled outputs to one changes no series when both sets are
            // hidden, yet still redraws, because the chart leaves normalized mode and picks up
            // that output's units.
            if (changeChart || enabledOutputCount == 1 || newEnabledOutputCount == 1)
            {
                this.UpdateColors(context, enabledOutputCount, newEnabledOutputCount);
                bool success = this.UpdateChartData(context);
                if (!success)
                {
                    using (context.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        // Leaves a flag for Update to redo the work, for instance when Migrate
                        // added outputs or no matrix is cached yet.
                        this.SetProperty("IsUpToDate", false);
                    }

                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Refreshes the legend labels of one series dictionary from the outputs' current display
        /// names. The dictionary is recognized by reference: learning series get the bare name,
        /// verification series get a "Verification Points for" label, and any other dictionary gets
        /// an empty label.
        /// </summary>
        private void UpdateParamDisplayName(Melmedex.Core.Commands.IFullContext context, Dictionary<DataReference, DataReference> vars)
        {
            using (context.ContainerWriteLock(this.Chart.Container))
            {
                foreach (KeyValuePair<DataReference, DataReference> pair in vars)
                {
                    DXParameterDataObject outputPrmObj = context.Project.TryBind<DXParameterDataObject>(pair.Key);
                    string variableLabel = string.Empty;
                    if (vars == this.Output_Variables)
                        variableLabel = outputPrmObj.GetDisplayName(DisplayParameterFullName);
                    else if (vars == this.OutputVerif_Variables)
                        variableLabel = Message.Format("Verification Points for {0}", outputPrmObj.GetDisplayName(DisplayParameterFullName));

                    context.Project.SetProperty(pair.Value, "Label", variableLabel);
                }
            }
        }

        /// <summary>
        /// Builds a point qualifier from a design set and the matching matrix row without taking
        /// locks; callers hold read locks on the evaluation and model containers. Enabled inputs
        /// take their value from the design set: discrete ones as int with no units, others as
        /// double with units. Disabled inputs take their initial value. Discrete-nature inputs are
        /// skipped unless includeDiscrete is set. Each output adds its predicted value from the
        /// design set and its observed value from the matrix.
        /// </summary>
        private ChartPointQualifier BuildQualifierNoLock(IQueryContext context, Utils.IDesignSet dset, Utils.IDXMatrix2D matrix, uint indexDP, bool includeDiscrete)
        {
            var qualifier = new ChartPointQualifier();

            // Add input parameters
            foreach (DataReference input in Addin.GetInputsFromContainerNoLock(context, this.Model.Container))
            {
                var inputPrm = context.Project.Bind<InputParameterDataObject>(input);
                if (inputPrm == null)
                    continue;

                if (!includeDiscrete)
                {
                    if (inputPrm.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                        continue;
                }

                if (inputPrm.Enabled)
                {
                    object objValue = dset.GetParameterValue(inputPrm.AdaptedObject.ID);

                    if (inputPrm.IsDiscrete)
                        qualifier.AddValue(input, (int)objValue, string.Empty);
                    else
                        qualifier.AddValue(input, (double)objValue, inputPrm.DataUnits);
                }
                else
                {
                    object objValue;

                    // The unmanaged initial-value call is serialized through Addin.Locker.
                    lock (Addin.Locker)
                    {
                        objValue = Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.GetParameterInitialValue(inputPrm.AdaptedObject);
                    }

                    qualifier.AddValue(input, objValue, inputPrm.DataUnits);
                }
            }

            // add output parameters
            {
                int i = 1;
                foreach (DataReference output in Addin.GetOutputsFromContainerNoLock(context, this.Model.Container))
                {
                    var outputPrm = context.Project.Bind<OutputParameterDataObject>(output);
                    if (outputPrm == null) continue;
                    var predY = (double)dset.GetParameterValue(outputPrm.AdaptedObject.ID);
                    // The list index is zero-based and the matrix one-based, and i counts only
                    // outputs that bind. For point 0 and the second output, the observed value is
                    // at row 1, column 3.
                    var obsX = matrix.get_Value((int)indexDP + 1, (i * 2) - 1);
                    qualifier.AddValue(output, predY, obsX, outputPrm.DataUnits);
                    i++;
                }

                qualifier.SetDisabledInputParameterValuesNoLock(context, this.Model.Container);
                // Primary values are labeled as response-surface predictions and secondary values
                // as simulation results.
                qualifier.ValuesOutputSource = OutputSource.ResponseSurface;
                qualifier.SecondaryValuesOutputSource = OutputSource.Simulation;
                return qualifier;
            }
        }

        // Returns whether chart needs to be updated
        private bool Migrate(IFullContext context)
        {
            // Adds derived outputs that appeared in the model after the chart was built, and
            // returns true when it did. It acts only when the parametric context reports derived
            // outputs and more enabled outputs than this chart tracks. Each derived output not yet
            // in Outputs gets its data variables and learning series, then colors are reassigned
            // and verification series created. Outputs are only ever added here. A true result
            // makes UpdateChartData return false without drawing.
            bool shouldTriggerUpdate = false;

            // Handles outputs being added or removed
            DataReference referenceSOParam = Addin.GetSourceEntity(context, this.Model.Container, "ParametricContext");
            if (referenceSOParam != null)
            {
                ParametricContextDataObject cache = context.Project.Bind<ParametricContextDataObject>(referenceSOParam);
                // Example: a chart built with three outputs, whose model now has a derived fourth
                // enabled output, gets that output added; with no derived outputs nothing happens.
                if (cache.ParameterDataCache.HasDerivedOutput && this.Outputs.Count < cache.ParameterDataCache.EnabledOutputCount)
                {
                    EvaluationContainer evalContainer = this.Container as EvaluationContainer;
                    foreach (DataReference outputParameter in Addin.GetOutputsFromContainerNoLock(context, this.Model.Container))
                    {
                        OutputParameterDataObject outputParameterObj = context.Project.Bind<OutputParameterDataObject>(outputParameter);
                        if (outputParameterObj.IsDerived && !this.Outputs.Contains(outputParameter))
                        {
                            this.AddNewParameter(context, outputParameter, evalContainer);
                        }
                    }

                    this.SetVariableColors(context);
                    this.CreateVerificationPointsVariables(context);
                    shouldTriggerUpdate = true;
                }
            }



            return shouldTriggerUpdate;
        }

        /// <summary>
        /// Appends an output to Outputs, enables it, and creates its predicted and observed data
        /// variables in the given container along with a solid-plus marker series. Its
        /// RelativeOrder is the new number of learning series, so it follows the existing ones.
        /// Colors are left to the caller.
        /// </summary>
        private void AddNewParameter(Melmedex.Core.Commands.IFullContext context, DataReference outputparam, EvaluationContainer container)
        {
            this.Outputs.Add(outputparam);
            DXParameterDataObject parameter = context.Project.TryBind<DXParameterDataObject>(outputparam);
            base.SetParameterEnabled(context, outputparam, true);

            using (context.ContainerWriteLock(container.ContainerReference))
            {
                VariableDataObjectDouble predVar = new VariableDataObjectDouble("Predicted", container);
                this.PredictedSamples_DataVariables.Add(outputparam, predVar.GetDataReference());

                VariableDataObjectDouble obsVar = new VariableDataObjectDouble("Observed", container);
                this.ObservedSamples_DataVariables.Add(outputparam, obsVar.GetDataReference());
            }

            // Absolute values mode

            Dictionary<string, object> renderStyleProperties = new Dictionary<string, object>(5);
            renderStyleProperties.Add("LineStyle", RenderStyle.LineStyles.LineStyle_Off);
            renderStyleProperties.Add("SymbolSize", 10);
            renderStyleProperties.Add("DotStyle", RenderStyle.DotStyles.DotStyle_SolidPlus);

            DataReference currentVariable = AddVariableXYToChart.InvokeAndWait(context, this.Chart,
                this.ObservedSamples_DataVariables[outputparam],
                this.PredictedSamples_DataVariables[outputparam],
                displayName: parameter.GetDisplayName(DisplayParameterFullName),
                styleType: VariableXY.VariableStyle.Markers);
            this.Output_Variables.Add(outputparam, currentVariable);

            VariableXY variableXY = context.Project.Bind<VariableXY>(currentVariable);
            using (context.ContainerWriteLock(currentVariable.Container))
            {
                var renderStyle = context.Project.Bind<RenderStyle>(variableXY.Style);
                renderStyle.SetProperties(renderStyleProperties);
                context.Project.SetProperty(currentVariable, "RelativeOrder", this.Output_Variables.Count);
            }
        }
        #endregion
    }
}
