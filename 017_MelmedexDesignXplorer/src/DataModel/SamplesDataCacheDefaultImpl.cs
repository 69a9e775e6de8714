/*
 * Caches what a samples chart draws: the evaluated sample matrix with its Pareto-front and
 * infeasibility information, the candidate points and starting point, and, per input parameter,
 * the plotted values, colors, labels and axis ranges. The constructor and Clean reset everything
 * to defaults, and SetupParamSetHelper must then supply the evaluation container and parameter-set
 * helper. EvaluateSamples runs the evaluation and reads the candidate points, doing each part only
 * when it is not cached yet. Update then builds labels and colors, then data, then axis ranges, in
 * that order. ScanChanges decides whether a chart change needs a full reset, and the NeedUpdate
 * flags report which parts were rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Runtime.InteropServices;
using Melmedex.Utilities;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Units;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.OptimizationEngine;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Queries;
using Melmedex.DesignXplorer.Utils;
using Melmedex.DesignXplorer.MetaModelManager;

namespace Melmedex.DesignXplorer.DataModel
{    
    /// <summary>
    /// Sample numbers read from the matrix and the Pareto vectors are 1-based, so arrays indexed by
    /// sample use the number minus one. Labels, colors and each Data list share one entry order:
    /// Pareto samples from the highest requested front down to front 1, then the starting point,
    /// then the remaining candidates.
    /// </summary>
    public class SamplesDataCacheDefaultImpl : ISamplesDataCache
    {
        #region Data Member

        /// <summary>
        /// The same filter value goes to both ParamSetHelper.First and get_FilteredCount, so the
        /// parameter count matches the parameters that GetParameters enumerates.
        /// </summary>
        private const int ParamFilter = 256;

        /// <summary>
        /// Assigned by SetupParamSetHelper and left alone by Clean. It must be set before
        /// EvaluateSamples, which reads Container.Model, and before GenerateData, which resolves
        /// parameter references through it.
        /// </summary>
        protected DataModel.EvaluationContainer Container;

        #endregion

        #region Data Property

        /// <summary>
        /// Candidate points
        /// </summary>
        protected DataReferenceSet CandidatePoints
        {
            // Holds the candidate points minus the starting point, once EvaluateSamples has found
            // and removed it.
            get;
            private set;
        }

        /// <summary>
        /// Number of candidate rows returned by the query, starting point included.
        /// NumberOfCandidates is this count minus one when a starting point is found, and the
        /// Candidates coloring relies on that difference.
        /// </summary>
        protected uint CandidatesTableRowsCount
        {
            get;
            private set;
        }

        /// <summary>
        /// Default Value is 0
        /// </summary>
        public uint NumberOfCandidates
        {
            get;
            private set;
        }

        // Initialized at EvaluateSamples()...
        public bool HasStartingPoint
        {
            get
            {
                // StartingPoint is set only by EvaluateSamples, when a candidate has its
                // IsStartingPoint property set.
                return (StartingPoint != null);
            }
        }
        /// <summary>
        /// Current starting point (Default Value is null)
        /// </summary>
        protected DataReference StartingPoint
        {
            get;
            private set;
        }
        /// <summary>
        /// SampleSet.Matrix
        /// </summary>
        public IDXMatrix2D SamplesMatrix
        {
            get;
            private set;
        }
        /// <summary>
        /// Current ParetoFront (Default Value is null)
        /// </summary>
        public IDXParetoFrontMethod ParetoFrontMethod
        {
            get;
            private set;
        }
        /// <summary>
        /// SamplesMatrix.get_UBound(2) (Default Value is 0)
        /// </summary>
        protected uint NumSamples
        {
            // Taken from the upper bound of the matrix's second dimension, and used as the length
            // of IsInfeasible.
            get;
            private set;
        }

        // Initialized and (drastically) modified at GenerateColorsAndLabel().
        /// <summary>
        /// Default Value is 0
        /// </summary>
        public uint NumberOfDisplayableSamples
        {
            // Set first to the number of Pareto-sample labels, then overwritten with the number of
            // Pareto-sample colors. In both cases this counts only Pareto samples, never the
            // starting point or the candidates.
            get;
            protected set;
        }
        /// <summary>
        /// Default Value is null
        /// </summary>
        bool[] IsInfeasible
        {
            // Indexed by sample number minus one. It stays all false unless the Pareto-front
            // generation status was OK.
            get;
            set;
        }
        /// <summary>
        /// Default Value is 0
        /// </summary>
        public uint NumInfeasible
        {
            get;
            protected set;
        }
        /// <summary>
        /// Default Value is 0
        /// </summary>
        public uint NumFeasible
        {
            get;
            protected set;
        }
        // (Begin)
        public List<Melmedex.Utilities.Color> SamplesColors
        {
            get;
            protected set;
        }
        public List<string> SamplesLabels
        {
            get;
            protected set;
        }
        /// <summary>
        /// Default Value is null
        /// </summary>
        public DataReference[] ParamRef
        {
            // One data reference per filtered parameter, in GetParameters order. Each index
            // matches the same index in Data, Levels, ParamMin and ParamMax.
            get;
            protected set;
        }
        // (End)

        // Initialized First and use to modified even more at GenerateData().
        /// <summary>
        /// (Default Value is null)
        /// </summary>
        protected List<double>[] Levels
        {
            // Only discrete parameters get a list of levels; the entries for other parameters stay
            // null.
            get;
            set;
        }

        // Initialized Second and modified at GenerateData().
        /// <summary>
        /// Default Value is null
        /// </summary>
        public double[] ParamMin
        {
            // Filled by SetupParametersAxes on every Update, from the values in Data other than
            // double.MaxValue.
            get;
            private set;
        }
        /// <summary>
        /// Default Value is null
        /// </summary>
        public double[] ParamMax
        {
            get;
            private set;
        }

        // Lazy singleton
        /// <summary>
        /// Default Value is null
        /// </summary>
        private IDXParameterSetHelper ParamSetHelper
        {
            // Created once by SetupParamSetHelper, under Addin.Locker, and nulled by Clean.
            // GetParameters and ParametersCount dereference it, so SetupParamSetHelper must have
            // bound it first.
            get;
            set;
        }

        /// <summary>
        /// Default Value is false
        /// </summary>
        public bool IsResponseSurfaceBasedOptimization
        {
            get;
            set;
        }

        // Initialized Fourth (Last) and modified at GenerateData().
        /// <summary>
        /// (Default Value is null)
        /// </summary>
        public List<double>[] Data
        {
            // An entry of double.MaxValue marks a point whose parameter value could not be read;
            // SetupParametersAxes skips such entries.
            get;
            protected set;
        }

        // Indicate that this component as to be (re)generated.
        /// <summary>
        /// Indicate that this component as to be (re)generated. Default Value is true
        /// </summary>
        public bool DivisionLabelsNeedUpdate
        {
            // Set when labels are rebuilt and by Clean. ScanChanges clears it.
            get;
            set;
        }
        /// <summary>
        /// Default value is true
        /// </summary>
        public bool VarsNeedUpdate
        {
            // ScanChanges does not clear this flag, unlike the other three; only Clean and
            // GenerateData set it.
            get;
            set;
        }
        /// <summary>
        /// Default value is true
        /// </summary>
        public bool VarColorsNeedUpdate
        {
            get;
            set;
        }
        /// <summary>
        /// Default value is true
        /// </summary>
        public bool VarLabelNeedUpdate
        {
            get;
            set;
        }
        /// <summary>
        /// Read from Preferences
        /// </summary>
        public Melmedex.Utilities.Color ResponseSurfaceOutputColor
        {
            get;
            private set;
        }
        /// <summary>
        /// Default Value is Black
        /// </summary>
        public Melmedex.Utilities.Color SimulationOutputColor
        {
            get;
            private set;
        }
        /// <summary>
        /// Default value is true
        /// </summary>
        public bool ResetFilterBounds
        {
            get;
            set;
        }
        #endregion

        #region Constructors

        protected SamplesDataCacheDefaultImpl()
        {
            // Starts from the same default state that Clean restores later.
            Clean();
        }

        #endregion

        #region SetupParamSetHelper Test Accessor
        /// <summary>
        /// Assigns Container on every call, but builds the helper only when none exists and the
        /// model binds to an IDXMetaModel. A meta model with a parent marks the optimization as
        /// response-surface based, which later selects the Metamodel output source and the
        /// preference color.
        /// </summary>
        public void SetupParamSetHelper(IQueryContext context, DataReference model, EvaluationContainer evaluateContainer)
        {
            Container = evaluateContainer;

            if (this.ParamSetHelper == null && model != null)
            {
                IDXMetaModel parent = context.Project.Bind<IDXMetaModel>(model);
                if (parent != null)
                {
                    lock (Addin.Locker)
                    {
                        ParamSetHelper = new DXParameterSetHelper();
                        ParamSetHelper.ParameterSet = parent.ParameterSet;
                    }
                    IsResponseSurfaceBasedOptimization = (parent.Parent != null);
                }
            }
        }

        #endregion

        #region Update Methods

        /// <summary>
        /// Clears three of the flags, then sets them again only for what actually changed. A false
        /// return means no further update is needed; a true return means the caller should go on
        /// with the remaining update.
        /// </summary>
        public virtual bool ScanChanges(BaseSamplesChartDataObject chart, List<string> modifiedProperties)
        {
            DivisionLabelsNeedUpdate = false;
            VarColorsNeedUpdate = false;
            VarLabelNeedUpdate = false;

            // The preference is read on every scan, so changing the response-surface color marks
            // colors for update even when no chart property changed.
            Melmedex.Utilities.Color tmpColor = (Melmedex.Utilities.Color)Singleton<Melmedex.DesignXplorer.Commands.PreferencesHelper>.Instance.GetDXPreference("DX_ColorResponseSurfaceOutputValues");
            if (tmpColor != ResponseSurfaceOutputColor)
            {
                VarColorsNeedUpdate = true;
                ResponseSurfaceOutputColor = tmpColor;

            }

            // An empty or null list, or a list holding only IsUpToDate, counts as no property
            // change. For example, ["IsUpToDate"] takes this branch, while ["IsUpToDate",
            // "DisplayParameterFullName"] does not.
            if (modifiedProperties == null || modifiedProperties.Count == 0 ||
                (modifiedProperties.Count == 1 && modifiedProperties.Contains("IsUpToDate")))
            {
                // Clean sets every NeedUpdate flag back to true and drops all cached data, so the
                // next EvaluateSamples and Update rebuild everything.
                if (!chart.IsUpToDate)
                    Clean();
                return false;
            }

            if (modifiedProperties.Contains("DisplayParameterFullName"))
                VarLabelNeedUpdate = true;

            return true; // the remaining works of update
        }

        /// <summary>
        /// The label and color lists become empty rather than null, because GenerateColorsAndLabels
        /// rebuilds them only when they are empty. Container is not reset here.
        /// </summary>
        public virtual void Clean()
        {
            CandidatePoints = null;
            CandidatesTableRowsCount = 0;

            NumberOfCandidates = 0;
            StartingPoint = null;
            SamplesMatrix = null;
            ParetoFrontMethod = null;
            NumSamples = 0;
            NumberOfDisplayableSamples = 0;

            IsInfeasible = null;
            NumInfeasible = 0;
            NumFeasible = 0;
            SamplesColors = new List<Melmedex.Utilities.Color>();
            SamplesLabels = new List<string>();
            ParamRef = null;

            Levels = null;
            ParamMin = null;
            ParamMax = null;
            ParamSetHelper = null;

            Data = null;

            DivisionLabelsNeedUpdate = true;
            VarsNeedUpdate = true;
            VarColorsNeedUpdate = true;
            VarLabelNeedUpdate = true;

            IsResponseSurfaceBasedOptimization = false;
            ResponseSurfaceOutputColor = (Melmedex.Utilities.Color)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_ColorResponseSurfaceOutputValues");
            SimulationOutputColor = Palette.Black;
            ResetFilterBounds = true;
        }

        /// <summary>
        /// Works in two independent halves, the sample set and the candidate points, and skips each
        /// one whose result is already cached. Both throw DXNoDataException when their data cannot
        /// be obtained.
        /// </summary>
        public virtual void EvaluateSamples(IFullContext context, DXEvaluationDataObject evalDataObject)
        {
            if (SamplesMatrix == null)
            {
                evalDataObject.Clear();

                // The evaluation type and return type are written under the container's write lock
                // before the evaluation query and command run.
                using (context.ContainerWriteLock(evalDataObject.Container.ContainerReference))
                {
                    evalDataObject.SetProperty("EvaluationType", enumEvaluatorAddlFlag.EvalType_Fusion);
                    evalDataObject.SetProperty("ReturnType", enumEvaluatorReturnType.EvalReturn_SampleSet);
                }

                if (!CanRunEvaluationQuery.InvokeAndWait(context, evalDataObject.GetDataReference()))
                    throw new DXNoDataException("Cannot Evaluate the SampleSet object");

                RunEvaluationCommand.InvokeAndWait(context, evalDataObject.GetDataReference());

                ISampleSet sampleSet = evalDataObject.AdaptedObject.SampleSet;
                if (sampleSet == null)
                    throw new DXNoDataException("Failed to retrieve the SampleSet object");

                try
                {
                    // When reading Matrix directly throws InvalidCastException, a new DXMatrix2D
                    // is filled through GetMatrix instead. A COMException leaves the matrix null,
                    // which leads to the exception just below.
                    SamplesMatrix = sampleSet.Matrix;
                }
                catch (InvalidCastException ex)
                {
                    TraceWriter.WriteLine("SamplesChartDataObject.EvaluateSamples: {0}", ex.ToString());
                    SamplesMatrix = new DXMatrix2D();
                    sampleSet.GetMatrix(SamplesMatrix);
                }
                catch (COMException)
                {
                    SamplesMatrix = null;
                }
                if (SamplesMatrix == null)
                    throw new DXNoDataException("Failed to retrieve the SampleSet's Matrix object");

                NumSamples = (uint)SamplesMatrix.get_UBound(2);
                IsInfeasible = new bool[NumSamples];

                ParetoFrontMethod = sampleSet.ParetoFrontMethod as IDXParetoFrontMethod;
                if (ParetoFrontMethod == null)
                    throw new DXNoDataException("Failed to retrieve the SampleSet's ParetoFrontMethod object");


                // With any other status, NumInfeasible and NumFeasible stay 0 and no sample is
                // marked infeasible.
                if (ParetoFrontMethod.GenParetoFrontStatus == enumGenParetoFrontStatus.GenParetoFrontStatus_OK)
                {
                    IDXMatrix1D vector = ParetoFrontMethod.InfeasSampVec;
                    if (vector != null)
                    {
                        // The vector holds 1-based sample numbers. For example, entries 3 and 7
                        // set IsInfeasible[2] and IsInfeasible[6].
                        NumInfeasible = (uint)vector.get_UBound(1);
                        for (int i = 1; i <= NumInfeasible; i++)
                            IsInfeasible[(int)vector.get_Value(i) - 1] = true;
                    }

                    IDXMatrix1D v = new DXMatrix1D();
                    int numParaFronts = ParetoFrontMethod.NumParetoFronts;
                    NumFeasible = 0;
                    // Walks every front from the last to the first, refilling the same vector each
                    // time, and counts the samples not marked infeasible.
                    for (int i = numParaFronts; i >= 1; i--)
                    {
                        ParetoFrontMethod.GetParetoFrontByIdx(i, v);
                        for (int j = v.get_UBound(1), k = 1; k <= j; k++)
                        {
                            uint idx = (uint)v.get_Value(k);
                            if (!IsInfeasible[idx - 1])
                                NumFeasible++;
                        }
                    }
                    v.Destroy();
                    v = null;
                }
            }

            // Fill Curent CandidatePoints...
            if (CandidatePoints == null)
            {
                // This runs only while CandidatePoints is null, so after Clean the query runs
                // again.
                CandidatePoints = GetCandidatePointsQuery.InvokeAndWait(context, Container.Model);

                CandidatesTableRowsCount = (uint)CandidatePoints.Count;
                NumberOfCandidates = CandidatesTableRowsCount;

                if (CandidatesTableRowsCount > 0)
                {
                    // The read lock is taken on the container of the first candidate only.
                    using (IDisposable drLock = context.ContainerReadLock(CandidatePoints[0].Container))
                        foreach (DataReference point in CandidatePoints)
                        {
                            bool flag = (bool)context.Project.GetProperty(point, "IsStartingPoint");
                            if (flag)
                            {
                                this.StartingPoint = point;
                                // Only the first starting point found is removed. For example, 5
                                // rows with one starting point give CandidatesTableRowsCount 5 and
                                // NumberOfCandidates 4.
                                CandidatePoints = new DataReferenceSet(CandidatePoints.Where(pt => pt != point));
                                NumberOfCandidates--;
                                break;
                            }
                        }
                }
            }
        }
        
        /// <summary>
        /// Lazy iterator. The first step calls First with the filter, every later step calls Next,
        /// and it stops at the first null. Addin.Locker is held only around each call, not while
        /// the caller handles the yielded parameter.
        /// </summary>
        public IEnumerable<IParameterItf> GetParameters()
        {
            IParameterItf param = null;
            do
            {
                lock (Addin.Locker)
                {
                    param = (param == null) ? ParamSetHelper.First(ParamFilter) : ParamSetHelper.Next();
                }
                if (param != null)
                {
                    yield return param;
                }
            }           
            while(param != null);         
        }

        /// <summary>
        /// GenerateData sizes its per-parameter arrays with this count, then fills them from
        /// GetParameters.
        /// </summary>
        public int ParametersCount
        {
            get
            {
                lock(Addin.Locker)
                {
                    return ParamSetHelper.get_FilteredCount(ParamFilter);
                }
            }
        }

        /// <summary>
        /// The order matters. GenerateData sizes its lists with the NumberOfDisplayableSamples that
        /// GenerateColorsAndLabels sets, and SetupParametersAxes reads the ParamRef and Data that
        /// GenerateData produces.
        /// </summary>
        public void Update(IQueryContext context, uint? numberOfParetoFront, enumSamplesChartModes mode, bool showInfeasiblePoints, enumChartColoringMethods coloringMethod, enumCandidatesColoringMethods candidatesColoringMethod)
        {
            GenerateColorsAndLabels(context, numberOfParetoFront, mode, showInfeasiblePoints, coloringMethod, candidatesColoringMethod);
            GenerateData(context, numberOfParetoFront, mode);
            SetupParametersAxes();
        }

        /// <summary>
        /// Computes a range for each Data list, ignoring double.MaxValue placeholders. For example,
        /// [2, MaxValue, 5] gives min 2 and max 5. A list with no real value keeps min
        /// double.MaxValue and max double.MinValue.
        /// </summary>
        private void SetupParametersAxes()
        {
            
            if (ParamRef != null)
            {
                int numParams = ParamRef.Length;
                ParamMin = new double[numParams];
                ParamMax = new double[numParams];

                int currPrm = 0;
                foreach (List<double> data in Data)
                {
                    double min = double.MaxValue,
                        max = double.MinValue;

                    foreach (double sample in data)
                    {
                        double v = (double)sample;
                        if ( v != double.MaxValue)
                        {
                            if (v < min)
                                min = v;
                            if (v > max)
                                max = v;
                        }
                    }

                    ParamMin[currPrm] = min;
                    ParamMax[currPrm] = max;

                    currPrm++;
                }
            }
        }

        /// <summary>
        /// Does nothing without a front count. Labels and colors are each rebuilt only when their
        /// list is empty, so after the first build they persist until Clean.
        /// </summary>
        protected virtual void GenerateColorsAndLabels(IQueryContext context, uint? numberOfParetoFront, enumSamplesChartModes mode, bool showInfeasiblePoints, enumChartColoringMethods coloringMethod, enumCandidatesColoringMethods candidatesColoringMethods)
        {
            if (numberOfParetoFront == null)
                return;

            if (SamplesLabels.Count == 0)
            {
                SamplesLabels = new List<string>((int)(NumSamples + CandidatesTableRowsCount));

                IDXMatrix1D vector = new DXMatrix1D();
                // Fronts are walked from the requested count down to 1, the same order used for
                // colors and data, so entries at the same index describe the same point.
                for (int k = (int)numberOfParetoFront; k >= 1; k--)
                {
                    ParetoFrontMethod.GetParetoFrontByIdx(k, vector);

                    int upper = vector.get_UBound(1);
                    for (int i = 1; i <= upper; i++)
                    {
                        int sampleNumber = (int)vector.get_Value(i);
                        SamplesLabels.Add(Message.Format("Sample {0}", sampleNumber.ToString()));
                    }
                }

                // At this point the count covers only the Pareto-sample labels; the starting-point
                // and candidate labels are added afterwards.
                NumberOfDisplayableSamples = (uint)SamplesLabels.Count;

                vector.Destroy();
                vector = null;

                OutputSource src = IsResponseSurfaceBasedOptimization ? OutputSource.Metamodel : OutputSource.Simulation;

                // The starting-point label goes before the candidate labels, matching the order of
                // the colors and the data.
                if (HasStartingPoint)
                {
                    using (context.ContainerReadLock(StartingPoint.Container))
                    {
                        var point = context.Project.Bind<PointDataObject>(StartingPoint);
                        lock (Addin.Locker)
                            SamplesLabels.Add(point.GetDisplayText(src));
                    }
                }

                if (NumberOfCandidates > 0)
                {
                    using (context.ContainerReadLock(CandidatePoints[0].Container))
                    {
                        lock (Addin.Locker)
                            foreach (DataReference point in CandidatePoints)
                            {
                                var pointDataObject = context.Project.Bind<PointDataObject>(point);
                                SamplesLabels.Add(pointDataObject.GetDisplayText(src));
                            }
                    }
                }

                SamplesLabels.TrimExcess();
                DivisionLabelsNeedUpdate = true;
            }

            if (SamplesColors == null || SamplesColors.Count == 0)
            {
                // Needs two passes. The first pass counts how many gradient colors are needed:
                // each feasible sample when coloring per sample, or each front whose first sample
                // is feasible when coloring per front. The second pass assigns the colors.
                if (mode == enumSamplesChartModes.ParetoFront)
                {
                    Melmedex.Utilities.Color infeasibleSampleColor = ChartColors.UnfeasibleSamplesColor;

                    // Infeasible points become transparent instead of being removed, so indices
                    // stay aligned with the labels and the data.
                    if (!showInfeasiblePoints)
                        infeasibleSampleColor.Alpha = 0;

                    uint numberSample = 0;
                    IDXMatrix1D vector = new DXMatrix1D();
                    for (int k = (int)numberOfParetoFront; k >= 1; k--)
                    {
                        ParetoFrontMethod.GetParetoFrontByIdx(k, vector);

                        if (coloringMethod == enumChartColoringMethods.ColoringPerSample)
                        {
                            int upper = vector.get_UBound(1);
                            for (int i = 1; i <= upper; i++)
                            {
                                int sampleNumber = (int)vector.get_Value(i);
                                if (!IsInfeasible[sampleNumber - 1])
                                    numberSample++;
                            }
                        }
                        else
                        {
                            int sampleNumber = (int)vector.get_Value(1);
                            if (!IsInfeasible[sampleNumber - 1])
                                numberSample++;
                        }
                    }
                    SamplesColors = new List<Melmedex.Utilities.Color>((int)numberSample);
                    IEnumerator<Melmedex.Utilities.Color> colorEnumerator = ChartColors.GradientRedBlue.Generate(numberSample).GetEnumerator();


                    for (int k = (int)numberOfParetoFront; k >= 1; k--)
                    {
                        ParetoFrontMethod.GetParetoFrontByIdx(k, vector);

                        int upper = vector.get_UBound(1);
                        for (int i = 1; i <= upper; i++)
                        {
                            int sampleNumber = (int)vector.get_Value(i);
                            if (IsInfeasible[sampleNumber - 1])
                                SamplesColors.Add(infeasibleSampleColor);
                            else
                            {
                                // Per front, the enumerator advances only at a front's first
                                // entry, so the whole front shares one color. For example, two
                                // fully feasible fronts of 3 samples generate 2 colors.
                                if ((coloringMethod == enumChartColoringMethods.ColoringPerSample) ||
                                    (i == 1 && coloringMethod == enumChartColoringMethods.ColoringPerFront))
                                    colorEnumerator.MoveNext();
                                SamplesColors.Add(colorEnumerator.Current);
                            }
                        }
                    }

                    // In this mode no starting-point or candidate colors are appended.
                    NumberOfDisplayableSamples = (uint)SamplesColors.Count;

                    vector.Destroy();
                    vector = null;
                }
                else if (mode == enumSamplesChartModes.Candidates)
                {
                    SamplesColors = new List<Melmedex.Utilities.Color>((int)(CandidatesTableRowsCount + NumSamples));
                    Melmedex.Utilities.Color feasibleSamplesColor = ChartColors.FeasibleSamplesColor;
                    Melmedex.Utilities.Color infeasibleSamplesColor = ChartColors.UnfeasibleSamplesColor;

                    if (!showInfeasiblePoints)
                        infeasibleSamplesColor.Alpha = 0;

                    IDXMatrix1D vector = new DXMatrix1D();
                    for (int k = (int)numberOfParetoFront; k >= 1; k--)
                    {
                        ParetoFrontMethod.GetParetoFrontByIdx(k, vector);
                        for (int j = vector.get_UBound(1), i = 1; i <= j; i++)
                        {
                            int sampleNumber = (int)vector.get_Value(i);
                            if (IsInfeasible[sampleNumber - 1])
                                SamplesColors.Add(infeasibleSamplesColor);
                            else
                                SamplesColors.Add(feasibleSamplesColor);
                        }
                    }
                    // Counts the Pareto samples only, before the starting-point and candidate
                    // colors are appended.
                    NumberOfDisplayableSamples = (uint)SamplesColors.Count;

                    vector.Destroy();
                    vector = null;

                    Melmedex.Utilities.Color candidatesColor;
                    if (candidatesColoringMethods == enumCandidatesColoringMethods.ColoringPerOutputNature)
                    {
                        // Per output nature, candidates take the preference color for
                        // response-surface optimization and black for simulation.
                        candidatesColor = IsResponseSurfaceBasedOptimization ? ResponseSurfaceOutputColor : SimulationOutputColor;
                    }
                    else
                    {
                        candidatesColor = ChartColors.CandidatePointsTypeColor;
                    }
                    int added = 0;
                    if (HasStartingPoint)
                    {
                        SamplesColors.Add(ChartColors.StartingPointTypeColor);
                        added = 1;
                    }
                    // Appends entries until the total reaches CandidatesTableRowsCount, which
                    // counts the starting point. For example, 5 rows with a starting point give 1
                    // starting color plus 4 candidate colors.
                    for (; added < CandidatesTableRowsCount; added++)
                        SamplesColors.Add(candidatesColor);
                    SamplesColors.TrimExcess();
                }

                VarColorsNeedUpdate = true;
            }
        }

        protected virtual void GenerateData(IQueryContext context, uint? numberOfParetoFront, enumSamplesChartModes mode)
        {
            // Data is built once and kept until Clean nulls it. Without a front count nothing is
            // generated.
            if (Data != null || numberOfParetoFront == null)
                return;

            int parameterCount = ParametersCount;
            Data = new List<double>[parameterCount];
            ParamRef = new DataReference[parameterCount];
            Levels = new List<double>[parameterCount];

            int currentParameter = 0;
            foreach (IParameterItf param in GetParameters())
            {
                // Each data reference is stored at the same index as its Data list, and
                // SetupParametersAxes depends on that.
                DataReference parameterDataReference = Container.GetParameterDataReference(context, param.ID);
                ParamRef[currentParameter] = parameterDataReference;


                bool sampleRequested;

                using (context.ContainerReadLock(parameterDataReference.Container))
                {
                    if (param.Nature == ParameterNature.DISCRETE)
                    {
                        var parameter = context.Project.TryBind<InputParameterDataObject>(parameterDataReference);
                        // For a discrete parameter, the matrix value is an index into these levels
                        // rather than the value itself.
                        Levels[currentParameter] = new List<double>(parameter.GetIntegerDiscreteLevelsAsDouble());
                        sampleRequested = true;
                    }
                    else
                        sampleRequested = false;
                }

                // The matrix column is the parameter's 1-based position in GetParameters order.
                int numSample = currentParameter + 1;
                var sampleSetData = new List<double>((int)NumberOfDisplayableSamples);

                var numParaFront = (uint)numberOfParetoFront;
                var vector = new DXMatrix1D();
                for (int k = (int)numParaFront; k >= 1; k--)
                {
                    ParetoFrontMethod.GetParetoFrontByIdx(k, vector);
                    for (int j = vector.get_UBound(1), i = 1; i <= j; i++)
                    {
                        int sampleNumber = (int)vector.get_Value(i);
                        // For example, with levels [10, 20, 40] a matrix value of 2 plots 40. A
                        // continuous parameter plots the matrix value as it is.
                        sampleSetData.Add(sampleRequested ? Levels[currentParameter][Convert.ToInt32(SamplesMatrix.get_Value(sampleNumber, numSample))] : SamplesMatrix.get_Value(sampleNumber, numSample));
                    }            
                }
                vector.Destroy();
                vector = null;

                // Starting point and candidate values are appended only in Candidates mode,
                // matching the labels and colors that this mode appends.
                if (mode == enumSamplesChartModes.Candidates)
                {
                    OutputSource outSrc = IsResponseSurfaceBasedOptimization ? OutputSource.Metamodel : OutputSource.Simulation;
                    if (HasStartingPoint)
                    {
                        using (context.ContainerReadLock(StartingPoint.Container))
                        {
                            var point = context.Project.Bind<PointDataObject>(StartingPoint);
                            var getValue = point.GetParameterValue(parameterDataReference, outSrc);

                            if (getValue != null)
                            {
                                object tmp = getValue.GetValue();
                                var q = tmp as Quantity;
                                // A Quantity contributes its Value; any other value is converted
                                // with the invariant culture. A missing value adds
                                // double.MaxValue, which the axis range skips.
                                sampleSetData.Add((q != null) ? q.Value : Convert.ToDouble(tmp, CultureInfo.InvariantCulture));
                            }
                            else
                                sampleSetData.Add(double.MaxValue);
                        }
                    }

                    if (NumberOfCandidates > 0)
                    {
                        using (context.ContainerReadLock(CandidatePoints[0].Container))
                        {
                            // CandidatePoints no longer contains the starting point, so it is not
                            // added twice.
                            foreach (DataReference point in CandidatePoints)
                            {
                                var p = context.Project.Bind<PointDataObject>(point);
                                var paramValue = p.GetParameterValue(parameterDataReference, outSrc);

                                if (paramValue != null)
                                {
                                    var value = paramValue.GetValue();
                                    var q = value as Quantity;
                                    sampleSetData.Add((q != null) ? q.Value : Convert.ToDouble(value, CultureInfo.InvariantCulture));
                                }
                                else
                                    sampleSetData.Add(double.MaxValue);
                            }
                        }
                    }
                }

                Data[currentParameter] = sampleSetData;
                currentParameter++;
            }
            // Set after every parameter's list is stored.
            VarsNeedUpdate = true;
        }
    }

    #endregion
}
