/*
 * Extends the samples chart cache so that the starting point, candidate points, custom candidates
 * and verified candidates appear after the samples. They are added both to the label and colour
 * lists and to the per-parameter data columns. EvaluateSamples must run first, because it fills
 * the custom and verified point lists that the two Generate methods read. Rows are always appended
 * in the same order: samples, starting point, candidates, custom candidates, verified candidates.
 * Row-count checks keep the custom and verified rows from being appended twice. ScanChanges raises
 * update flags or empties the label list so that later generation calls rebuild the affected
 * parts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.OptimizationEngine;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Queries;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// A data cache of chart data objects that accept candidates (i.e. candidate points).
    /// </summary>
    public class CandidatesDataCache : SamplesDataCacheDefaultImpl
    {
        /// <summary>
        /// Returns true when base.ScanChanges reports a change, after raising the update flags
        /// for this cache.
        /// </summary>
        public override bool ScanChanges(BaseSamplesChartDataObject chart, List<string> modifiedProperties)
        {
            // Property checks run only when the base cache reports a change, and the result
            // mirrors the base result.
            if (base.ScanChanges(chart, modifiedProperties))
            {
                // Showing or hiding any kind of point changes the set of plotted rows. For that
                // reason colours, division labels and variables are all marked for update.
                if (modifiedProperties.Contains("ShowSamples")
                    || modifiedProperties.Contains("ShowCandidates")
                    || modifiedProperties.Contains("ShowStartingPoint")
                    || modifiedProperties.Contains("ShowVerifiedCandidates")
                    || modifiedProperties.Contains("ShowCustomCandidates"))
                {
                    VarColorsNeedUpdate = true;
                    DivisionLabelsNeedUpdate = true;
                    VarsNeedUpdate = true;
                }

                if (modifiedProperties.Contains("CandidatesColoringMethod"))
                {
                    // An empty label list makes GenerateColorsAndLabels rebuild labels and colours;
                    // candidate colours depend on the colouring method.
                    SamplesLabels = new List<string>();
                    SamplesColors = new List<Color>();
                }

                return true;
            }

            return false;
        }

        // property: HasVerifiedCandidates
        private bool HasVerifiedCandidates { get { return NumberOfVerifiedCandidates > 0; } }
        /// <summary>
        /// The list is null until EvaluateSamples runs and again after Clean.
        /// NumberOfVerifiedCandidates reads a null list as zero.
        /// </summary>
        private List<DataReference> _verifiedPoints;
        // property: NumberOfVerifiedCandidates
        public int NumberOfVerifiedCandidates { get { return _verifiedPoints == null ? 0 : _verifiedPoints.Count; } }

        // property: HasCustomCandidates
        private bool HasCustomCandidates { get { return NumberOfCustomCandidates > 0; } }
        /// <summary>
        /// The set holds only the custom candidates kept by the filter in EvaluateSamples. It is
        /// null before evaluation and after Clean, and a null set counts as zero.
        /// </summary>
        private DataReferenceSet _customPoints;
        // property: NumberOfCustomCandidates
        public int NumberOfCustomCandidates { get { return _customPoints == null ? 0 : _customPoints.Count; } }

        /// <summary>
        /// Cleans the data cache.
        /// </summary>
        /// <remarks>
        ///	<para>Note: All contents in this method should be kept in sync with the CTOR code.</para>
        /// </remarks>
        public override void Clean()
        {
            // The base state is reset first; the two point collections are then dropped so the
            // Has* properties report false until the next evaluation.
            base.Clean();

            _verifiedPoints = null;
            _customPoints = null;
        }

        public override void EvaluateSamples(IFullContext context, DXEvaluationDataObject evalDataObject)
        {
            // The base evaluation runs first so that NumSamples, the starting point and the
            // candidate points are available to the steps below.
            base.EvaluateSamples(context, evalDataObject);

            // When a Pareto front is not required, every sample counts as feasible; for example,
            // 10 samples give NumFeasible 10 and NumInfeasible 0.
            if (ParetoFrontMethod.GenParetoFrontStatus != enumGenParetoFrontStatus.Must)
            {
                NumInfeasible = 0u;
                NumFeasible = NumSamples;
            }

            // get custom candidates
            _customPoints = GetCustomCandidatePointsQuery.InvokeAndWait(context, Container.Model);

            // filter custom candidates
            List<DataReference> useableCustomCandidates = new List<DataReference>(_customPoints.Count);
            // A custom candidate is kept only if it has at least one up-to-date output source;
            // candidates with no outputs are dropped.
            foreach (var customCandidate in _customPoints)
            {
                PointDataObject customCandidateDO = context.Project.Bind<PointDataObject>(customCandidate);
                if (customCandidateDO.GetUpToDateOutputValuesSource().Count > 0)
                    useableCustomCandidates.Add(customCandidate);
            }
            // The filtered list replaces the queried set, so NumberOfCustomCandidates counts only
            // usable candidates.
            _customPoints = new DataReferenceSet(useableCustomCandidates);

            // The list is non-null after every evaluation. Outside response-surface optimization
            // it stays empty, so HasVerifiedCandidates is false.
            _verifiedPoints = new List<DataReference>();
            // get verified candidates in response surface optimization only
            if (IsResponseSurfaceBasedOptimization)
            {
                // The value is the number of points to check and is used only as list capacity.
                // For example, 3 candidates, 2 custom candidates and a starting point give 6.
                long numCandidates = NumberOfCandidates + NumberOfCustomCandidates + (HasStartingPoint ? 1 : 0);
                if (numCandidates > 0)
                {
                    var candidates = new List<DataReference>((int)numCandidates);
                    // The starting point is checked first, then the candidates, then the custom
                    // candidates, and verified points keep that order.
                    if (HasStartingPoint)
                        candidates.Add(StartingPoint);
                    candidates.AddRange(CandidatePoints);
                    candidates.AddRange(_customPoints);

                    using (((IReadLockContainer)context).ContainerReadLock(Container.ContainerReference))
                    {
                        foreach (var candidate in candidates)
                        {
                            PointDataObject pointDO = context.Project.Bind<PointDataObject>(candidate);
                            // A point counts as verified when its up-to-date output sources
                            // include a simulation result.
                            if (pointDO.GetUpToDateOutputValuesSource().Contains(OutputSource.Simulation))
                                _verifiedPoints.Add(candidate);
                        }
                    }
                }
            }
        }

        // method: GenerateColorsAndLabels
        protected override void GenerateColorsAndLabels(IQueryContext context,
                                                        uint? numberOfParetoFront,
                                                        enumSamplesChartModes mode,
                                                        bool showInfeasiblePoints,
                                                        enumChartColoringMethods coloringMethod,
                                                        enumCandidatesColoringMethods candidatesColoringMethod)
        {
            // The base fills the sample rows, and this method then decides the colours of the
            // non-sample rows.
            base.GenerateColorsAndLabels(context, numberOfParetoFront, mode, showInfeasiblePoints, coloringMethod, candidatesColoringMethod);

            Color candidatePointColor;
            Color verifiedCandidatePointColor;
            Color customCandidatePointColor;
            // In per-output-nature mode all three point kinds share one colour. That colour is the
            // response-surface colour in response-surface optimization and the simulation colour
            // otherwise.
            if (candidatesColoringMethod == enumCandidatesColoringMethods.ColoringPerOutputNature)
            {
                // in case of response surface optimization coloring should be consistent
                candidatePointColor = verifiedCandidatePointColor = customCandidatePointColor = IsResponseSurfaceBasedOptimization
                    ? ResponseSurfaceOutputColor
                    : SimulationOutputColor;
            }
            else // enumCandidatesColoringMethods.ColoringPerPointType
            {
                customCandidatePointColor = ChartColors.CustomCandidatePointsTypeColor;
                candidatePointColor = ChartColors.CandidatePointsTypeColor;
                // In per-point-type mode, the starting point and verified candidates share the
                // starting-point colour.
                verifiedCandidatePointColor = ChartColors.StartingPointTypeColor;
            }

            // Labels and colours are rebuilt only when the label list is empty. ScanChanges
            // empties it when the colouring method changes.
            if (SamplesLabels.Count == 0)
            {
                // The value is used only as list capacity: the samples plus the candidates table
                // rows.
                int numberOfLines = (int)(NumSamples + CandidatesTableRowsCount);
                SamplesLabels = new List<string>(numberOfLines);
                SamplesColors = new List<Color>(numberOfLines);

                // add sample labels and colors
                Color sampleColor = ChartColors.FeasibleSamplesColor;
                for (int index = 0; index < NumSamples; index++)
                {
                    // Sample labels are zero-based; for example, NumSamples 3 gives Sample 0,
                    // Sample 1 and Sample 2.
                    SamplesLabels.Add(Message.Format("Sample {0}", index.ToString(CultureInfo.InvariantCulture)));
                    SamplesColors.Add(sampleColor);
                }
                // Every sample is counted as displayable. Later index and row-count checks use
                // this number as the offset of the first non-sample row.
                NumberOfDisplayableSamples = NumSamples;

                // we need to bind point data objects to access their UI labels
                OutputSource outputSource = IsResponseSurfaceBasedOptimization ? OutputSource.RomPrediction : OutputSource.Simulation;

                // add starting point label
                if (HasStartingPoint)
                {
                    using (((IReadLockContainer)context).ContainerReadLock(StartingPoint.Container))
                    {
                        var startingPointDo = context.Project.Bind<PointDataObject>(StartingPoint);

                        // AddIn members use Locker while accessing project objects
                        lock (Commands.Addin.Locker)
                        {
                            SamplesLabels.Add(startingPointDo.GetDisplayText(outputSource));
                            // The starting point row is placed directly after the samples, using
                            // the verified colour.
                            SamplesColors.Add(verifiedCandidatePointColor);
                        }
                    }
                }

                // add candidate points labels
                if (NumberOfCandidates > 0)
                {
                    // One read lock, taken on the first candidate's container, covers the whole
                    // candidate loop.
                    using (((IReadLockContainer)context).ContainerReadLock(CandidatePoints[0].Container))
                    {
                        // AddIn members use Locker while accessing project objects
                        lock (Commands.Addin.Locker)
                        {
                            foreach (var candidate in CandidatePoints)
                            {
                                PointDataObject candidateDo = context.Project.Bind<PointDataObject>(candidate);

                                SamplesLabels.Add(candidateDo.GetDisplayText(outputSource));
                                SamplesColors.Add(candidatePointColor);
                            }
                        }
                    }
                }
                // New labels invalidate the division labels and variable colours.
                DivisionLabelsNeedUpdate = true;
                VarColorsNeedUpdate = true;
            }

            if (HasStartingPoint)
            {
                // The starting point colour is reset on every call, even when labels are not
                // rebuilt, so a colouring-method change reaches this row. With 10 displayable
                // samples the row is at index 10.
                SamplesColors[(int)NumberOfDisplayableSamples] = verifiedCandidatePointColor;
            }

            // add custom candidate points labels
            if (HasCustomCandidates && (SamplesColors.Count - NumberOfDisplayableSamples - CandidatesTableRowsCount) == 0)
            {
                OutputSource outputSource = IsResponseSurfaceBasedOptimization ? OutputSource.RomPrediction : OutputSource.Simulation;

                using (((IReadLockContainer)context).ContainerReadLock(_customPoints[0].Container))
                {
                    // AddIn members use Locker while accessing project objects
                    lock (Commands.Addin.Locker)
                    {
                        foreach (var customPoint in _customPoints)
                        {
                            var customPointDO = context.Project.Bind<PointDataObject>(customPoint);
                            // Only custom points with up-to-date values from the chosen source get
                            // a row. GenerateData applies the same filter, so labels and data stay
                            // aligned.
                            if (customPointDO.GetUpToDateOutputValuesSource().Contains(outputSource))
                            {
                                SamplesLabels.Add(customPointDO.GetDisplayText(outputSource));
                                SamplesColors.Add(customCandidatePointColor);
                            }
                        }
                    }
                }
            }

            // add verified candidate points labels
            if (HasVerifiedCandidates && (SamplesColors.Count - NumberOfDisplayableSamples - CandidatesTableRowsCount - NumberOfCustomCandidates) == 0)
            {
                using (((IReadLockContainer)context).ContainerReadLock(_verifiedPoints[0].Container))
                {
                    // AddIn members use Locker while accessing project objects
                    lock (Commands.Addin.Locker)
                    {
                        foreach (var candidate in _verifiedPoints)
                        {
                            PointDataObject candidateDo = context.Project.Bind<PointDataObject>(candidate);

                            // Verified rows are always labelled with simulation values, whatever
                            // the optimization kind.
                            SamplesLabels.Add(candidateDo.GetDisplayText(OutputSource.Simulation));
                            if (candidatesColoringMethod == enumCandidatesColoringMethods.ColoringPerOutputNature)
                            {
                                // In per-output-nature mode verified rows always use the
                                // simulation colour, even in response-surface optimization.
                                SamplesColors.Add(SimulationOutputColor);
                            }
                            else
                            {
                                // In per-point-type mode a candidate-point object gets the
                                // verified colour if it is the starting point and the candidate
                                // colour otherwise; any other point type gets the custom colour.
                                var candidatePointDO = candidateDo as CandidatePointDataObject;
                                Color color;
                                if (candidatePointDO != null)
                                    color = candidatePointDO.IsStartingPoint ? verifiedCandidatePointColor : candidatePointColor;
                                else
                                    color = customCandidatePointColor;
                                SamplesColors.Add(color);
                            }
                        }
                    }
                }
            }
        }

        // method: GenerateData
        protected override void GenerateData(IQueryContext context, uint? numberOfParetoFront, enumSamplesChartModes mode)
        {
            // The base runs first; the columns are rebuilt below only when Data is null.
            base.GenerateData(context, numberOfParetoFront, mode);

            if (Data == null)
            {
                // Data, ParamRef and Levels are parallel arrays with one entry per parameter,
                // indexed by the same column number.
                int numberOfColumns = ParametersCount;
                Data = new List<double>[numberOfColumns];
                ParamRef = new DataReference[numberOfColumns];
                Levels = new List<double>[numberOfColumns];

                OutputSource outputSource = IsResponseSurfaceBasedOptimization ? OutputSource.RomPrediction : OutputSource.Simulation;
                int columnIndex = 0;
                foreach (IParameterItf param in GetParameters())
                {
                    // Keep track of the param reference
                    DataReference paramRef = Container.GetParameterDataReference(context, param.ID);
                    ParamRef[columnIndex] = paramRef;

                    // get candidates parameter values and append to data
                    bool isDiscrete;
                    using (((IReadLockContainer)context).ContainerReadLock(paramRef.Container))
                    {
                        // Levels are recorded only for integer discrete parameters, because for
                        // those the samples matrix holds level indices rather than values.
                        if (param.Nature == ParameterNature.IntegerDiscrete)
                        {
                            InputParameterDataObject parameter = context.Project.TryBind<InputParameterDataObject>(paramRef);

                            // Record the levels of the param
                            Levels[columnIndex] = new List<double>(parameter.GetIntegerDiscreteLevelsAsDouble());
                            isDiscrete = true;
                        }
                        else
                            isDiscrete = false;
                    }

                    // add other members values
                    int variableId = columnIndex + 1; // starts at 1

                    var column = new List<double>((int)NumberOfDisplayableSamples);
                    for (int sampleId = 1; sampleId <= NumSamples; ++sampleId)
                    {
                        // For a discrete parameter the stored index is converted to its level. For
                        // example, a matrix value of 2.0 selects Levels[column][2].
                        column.Add(isDiscrete
                            ? Levels[columnIndex][Convert.ToInt32(SamplesMatrix[sampleId, variableId])]
                            : SamplesMatrix[sampleId, variableId]
                        );
                    }

                    // The starting point value follows the samples. If the point has no value for
                    // this parameter, double.MaxValue is stored so the column keeps one entry per
                    // row.
                    if (HasStartingPoint)
                    {
                        using (((IReadLockContainer)context).ContainerReadLock(StartingPoint.Container))
                        {
                            var startingPointDo = context.Project.Bind<PointDataObject>(StartingPoint);
                            var parameterValue = startingPointDo.GetParameterValue(paramRef, outputSource);

                            if (parameterValue != null)
                            {
                                var value = parameterValue.GetValue();
                                // Quantities are reduced to their numeric value, and any other
                                // value is converted using the invariant culture.
                                var quantity = value as Melmedex.Core.Units.Quantity;
                                column.Add(quantity != null
                                    ? quantity.Value
                                    : Convert.ToDouble(value, CultureInfo.InvariantCulture)
                                    );
                            }
                            else
                                column.Add(double.MaxValue);
                        }
                    }

                    // candidates
                    if (NumberOfCandidates > 0)
                    {
                        // Candidate values are read with the same output source that is used for
                        // the labels.
                        using (((IReadLockContainer)context).ContainerReadLock(CandidatePoints[0].Container))
                        {
                            foreach (var candidate in CandidatePoints)
                            {
                                var candidateDo = context.Project.Bind<PointDataObject>(candidate);
                                var value = candidateDo.GetParameterValue(paramRef, outputSource).GetValue();
                                var quantity = value as Melmedex.Core.Units.Quantity;
                                column.Add(quantity != null
                                    ? quantity.Value
                                    : Convert.ToDouble(value, CultureInfo.InvariantCulture)
                                    );
                            } 
                        }
                    }

                    Data[columnIndex] = column;

                    ++columnIndex;
                }
                // New columns mark the variables for update.
                VarsNeedUpdate = true;
            }

            // add custom candidates
            if (HasCustomCandidates && (Data[0].Count - NumberOfDisplayableSamples - CandidatesTableRowsCount) == 0)
            {
                OutputSource outputSource = IsResponseSurfaceBasedOptimization ? OutputSource.RomPrediction : OutputSource.Simulation;
                int columnIndex = 0;

                // ParamRef is walked in column order, so each custom value lands in the column of
                // its parameter.
                foreach (var paramRef in ParamRef)
                {
                    // add other members values
                    using (((IReadLockContainer)context).ContainerReadLock(_customPoints[0].Container))
                    {
                        foreach (var customPoint in _customPoints)
                        {
                            var customPointDo = context.Project.Bind<PointDataObject>(customPoint);
                            // The filter matches the one used for labels, so each data row lines
                            // up with its label row.
                            if (customPointDo.GetUpToDateOutputValuesSource().Contains(outputSource))
                            {
                                var value = customPointDo.GetParameterValue(paramRef, outputSource).GetValue();
                                var quantity = value as Melmedex.Core.Units.Quantity;
                                Data[columnIndex].Add(quantity != null
                                    ? quantity.Value
                                    : Convert.ToDouble(value, CultureInfo.InvariantCulture)
                                    );
                            }
                        }
                    }
                    ++columnIndex;
                }
            }

            // add verified candidates
            if (HasVerifiedCandidates && (Data[0].Count - NumberOfDisplayableSamples - CandidatesTableRowsCount - NumberOfCustomCandidates) == 0)
            {
                int columnIndex = 0;
                foreach (var paramRef in ParamRef)
                {
                    // add other members values
                    using (((IReadLockContainer)context).ContainerReadLock(_verifiedPoints[0].Container))
                    {
                        foreach (var candidate in _verifiedPoints)
                        {
                            var candidateDo = context.Project.Bind<PointDataObject>(candidate);
                            // Verified candidates always contribute simulated parameter values.
                            var value = candidateDo.GetParameterValue(paramRef, OutputSource.Simulation).GetValue();
                            var quantity = value as Melmedex.Core.Units.Quantity;
                            Data[columnIndex].Add(quantity != null
                                ? quantity.Value
                                : Convert.ToDouble(value, CultureInfo.InvariantCulture)
                                );
                        }
                    }
                    ++columnIndex;
                }
            }
        }
    }
}
