// Stand-in of the native engine's meta-model manager (see Engine.cs): a context's models (DOE, response surface, ...)
// by ID with their nature, parameter set, settings by name and parent and children.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;
using Melviren.ComponentSystem;
using static Melmedex.Stubs.DesignXplorerEngine.Engine;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    [Serializable]
    public class MetaModelMgr : IDXMetaModelMgr
    {
        private readonly MetaModelCollection _models = new MetaModelCollection();
        private int _next;
        /// <summary>The session of the context (its models are numbered across the session's contexts).</summary>
        [NonSerialized] internal SessionMgr Session;

        public IDXMetaModelCollection MetaModels => _models;
        public object SampleSetCollection => throw Unused();
        public IDXSettings Catalogue => throw Unused();
        public bool UnitTestMode { get; set; }
        public IDXMetaModel get_MetaModel(object Index0BasedOrID) => _models[Index0BasedOrID];
        public void Clear() => _models.Clear();
        /// <summary>A new model of the nature; the context's active model (the one its cell's sources give) is its parent.</summary>
        public IDXMetaModel Add(enumMetaModelNature enature, object pDXContext)
        {
            // Its ID (its nature and number in the session) is one of no other model of the session's contexts (the object
            // manager finds it by ID).
            MetaModel model = new MetaModel(enature + "_" + (Session != null ? ++Session.NextMetaModel : ++_next), enature, (IDXContext)pDXContext);
            _models.Add(model);
            IDXMetaModel parent = ((IDXContext)pDXContext).ActiveMetaModel;
            if (parent != null) parent.Child = model;
            return model;
        }
        public bool CanRun(IDXMetaModel pMetaModel) => pMetaModel.CanRun();
        public bool CanInsert(enumMetaModelNature eNatureOfChild, IDXMetaModel pParent) => throw Unused();
        public int get_Count(enumMetaModelNature enature) => _models.Items.FindAll(m => m.Nature == enature).Count;
        public void Remove(string bsMetaModelId) => _models.Remove(bsMetaModelId);
        public object get_Children(IDXMetaModel pMetaModel) => pMetaModel.Children;
        public void OnParameterSetChange(IDXMetaModel pMetaModel) => pMetaModel.OnParameterSetChange(null);
    }

    [Serializable]
    public class MetaModelCollection : IDXMetaModelCollection
    {
        internal readonly List<IDXMetaModel> Items = new List<IDXMetaModel>();

        public int Count => Items.Count;
        public IDXMetaModel this[object Index0BasedOrID] => Item(Items, Index0BasedOrID, m => m.ID);
        public void Add(IDXMetaModel pIMetaModel) => Items.Add(pIMetaModel);
        public void Remove(object Index0BasedOrID) => Items.Remove(this[Index0BasedOrID]);
        public void Clear() => Items.Clear();

        // A model the add-in made itself (017's ROM Builder model) is not the engine's to write: 017 makes it again as it
        // opens the project. It is set aside while the collection is written.
        [NonSerialized]
        private List<KeyValuePair<int, IDXMetaModel>> _aside;
        [System.Runtime.Serialization.OnSerializing]
        private void SetAsideForeignModels(System.Runtime.Serialization.StreamingContext context)
        {
            _aside = Items.Select((m, i) => new KeyValuePair<int, IDXMetaModel>(i, m)).Where(p => !(p.Value is MetaModel)).ToList();
            Items.RemoveAll(m => !(m is MetaModel));
        }
        [System.Runtime.Serialization.OnSerialized]
        private void PutBackForeignModels(System.Runtime.Serialization.StreamingContext context)
        {
            foreach (var p in _aside) Items.Insert(p.Key, p.Value);
        }
    }

    [Serializable]
    public partial class MetaModel : IDXMetaModel
    {
        private readonly Dictionary<string, object> _settings = new Dictionary<string, object>();
        private readonly MetaModelCollection _children = new MetaModelCollection();
        private readonly IDXContext _context;
        [NonSerialized]
        private ICalculateDesignSetHelper _calculateDesignSetHelper;

        internal MetaModel(string id, enumMetaModelNature nature, IDXContext context)
        {
            ID = id;
            Nature = nature;
            _context = context;
            ParameterSet = context.ParameterSet;
            if (nature == enumMetaModelNature.enumDOE)
                foreach (var d in DOEDefaults) _settings[d.Key] = d.Value;
            if (nature == enumMetaModelNature.eNatureCorrelationMatrix)
                foreach (var d in CorrelationDefaults) _settings[d.Key] = d.Value;
            if (nature == enumMetaModelNature.eNatureOptimization)
                foreach (var d in OptimizationDefaults) _settings[d.Key] = d.Value;
            // An optimization's goals, none yet.
            if (nature == enumMetaModelNature.eNatureOptimization) _settings["ID_GoalSet"] = new DXSettings();
            if (nature == enumMetaModelNature.eNatureFitting)
                foreach (var d in FittingDefaults) _settings[d.Key] = d.Value;
            // A new Six Sigma analysis: Latin hypercube sampling of 10000 samples (017's default).
            if (nature == enumMetaModelNature.eNatureSampleGenSixSigma)
            {
                _settings["ID_SampleGenType"] = 0;
                _settings["ID_NumberSamples"] = 10000;
            }
        }

        /// <summary>A new response surface's settings (017's own defaults where its properties have them): genetic
        /// aggregation (variable kernel, 3 cells, seed 0, 12 generations, final display, no screening), manual refinement
        /// (5 points for kriging, 200 for genetic aggregation, -1 an iteration, 5% predicted error, crowding distance 2%),
        /// sparse grid at 5% to depth 4 with 1000 points, no verification points (1 if asked), no min-max search; nothing
        /// refined or converged yet, no point of a DOE with a fixed input, the log file not edited.</summary>
        private static readonly Dictionary<string, object> FittingDefaults = new Dictionary<string, object>
        {
            { "ID_MetaModelType", 5 }, { "ID_KernelVariationType", 0 }, { "ID_NumberOfCells", 3 }, { "ID_GRS_ScreeningMode", false },
            { "ID_GRS_Seed", 0 }, { "ID_GRS_MaxNumGenerations", 12 }, { "ID_GRS_LevelOfDisplay", 1 }, { "ID_RefinementType", 3 },
            { "ID_MaxNumRefinementPointsKriging", 5 }, { "ID_GAMaxNumRefinementPoints", 200 }, { "ID_MaxPredRelativeError", 5.0 },
            { "ID_CurrentPredictedRelativeError", 0.0 }, { "ID_NumRefinementPoints", 0 }, { "ID_MaximumRelativeError", 5.0 },
            { "ID_MaximumDepth", 4 }, { "ID_MaxNumRefinementPointsSparseGrid", 1000 }, { "ID_CurrentRelativeError", 0.0 },
            { "ID_ErrorMinimizationCriteria", 0 }, { "ID_OutputVarCombinations", 0 }, { "ID_CrowdingDistSeparationPercentage", 2.0 },
            { "ID_GACrowdingDistSeparationPercentage", 2.0 }, { "ID_RunVerificationDPs", 0 }, { "ID_NumberVerificationDPs", 1 },
            { "ID_GARefinementStatusType", 0 }, { "ID_GARefinementOutType", 0 }, { "ID_GRS_MaxNumberRefinementPointsPerIteration", -1 },
            { "ID_Converged", 0 }, { "ID_MinMaxSearchEnabled", false }, { "ID_MinMaxSearchUpToDate", false },
            { "ID_HAS_DOE_WITH_FIXED_INPUT_PARAMETER", false }, { "ID_MinVPsPerSurface", 0 }, { "ID_LogFileEdited", false },
        };

        /// <summary>A new DOE's settings: an automatic central composite design (standard template), no design point yet,
        /// no inconsistent distribution attributes (the inputs' distributions are not in the stand-in);
        /// space filling by maximum entropy, 10 samples of 10 cycles at most; seed 0.</summary>
        private static readonly Dictionary<string, object> DOEDefaults = new Dictionary<string, object>
        {
            { "ID_MethodName", "MELMEDEX_CCD" }, { "ID_DPsCount", 0 }, { "ID_InconsistentDistributionAttributes", false },
            { "ID_CCD_TYPE", 6 }, { "ID_CCD_TEMPLATE_TYPE", 0 }, { "ID_OSFD_TYPE", 3 }, { "ID_OSFD_MAX_NUM_CYCLES", 10 },
            { "ID_OSFD_SAMPLES_TYPE", 0 }, { "ID_OSFD_NUM_SAMPLES", 10 }, { "ID_CUSTOM_MAX_NUM_SAMPLES", 10 }, { "ID_DOE_SEED_VALUE", 0 },
        };

        /// <summary>A new correlation's settings: Spearman on 100 samples, reusing those generated, stopping once the mean
        /// and standard deviation are accurate to 1% and 2% (checked every 10 samples), none generated yet; inputs filtered
        /// by correlation and R2 contribution over a relevance of 0.5, 10 major inputs at most; not converged.</summary>
        private static readonly Dictionary<string, object> CorrelationDefaults = new Dictionary<string, object>
        {
            { "ID_LINEAR_CORRELATION_TYPE", 1 }, { "ID_NUMBERSAMPLES", 100 }, { "ID_EXECUTE_ALL_SIMULATIONS", 1 },
            { "ID_MEAN_VALUE_ACCURACY", 0.01 }, { "ID_STANDARD_DEV_ACCURACY", 0.02 }, { "ID_CONVERGENCE_CHECK_FREQUENCY", 10 },
            { "ID_SAMPLESETSIZE", 0 }, { "ID_RESTARTMODE", 1 }, { "ID_RELEVANCE_THRESHOLD", 0.5 }, { "ID_CORRELATIONFILTERING", 1 },
            { "ID_R2CONTRIBUTIONTIONFILTERING", 1 }, { "ID_MAXNUMMAJORINPUTS", 10 }, { "ID_CONVERGED", 0 },
        };

        /// <summary>A new optimization's settings: screening (1000 samples; 100 initial, 10 by LHS, 200 screening samples,
        /// 10 starting points, 100 samples an iteration), Pareto 70%, mutation 0.01, crossover 0.98, convergence 0.0001%,
        /// 20 iterations, 60 evaluations, 10 domain reductions keeping 40% (0.1%), tolerance 1e-6, seed 1, 10 cycles,
        /// central differences, one-point crossover, Gray encoding, screening for the initial samples, 3 candidates at
        /// most; nothing run yet (its convergence status 0: not known, as 017's model reads it).</summary>
        private static readonly Dictionary<string, object> OptimizationDefaults = new Dictionary<string, object>
        {
            { "ID_MethodName", "MELMEDEX_SCREENING" }, { "ID_NumberOfSamplesScreening", 1000 }, { "ID_NumberOfInitialSamples", 100 },
            { "ID_NumberOfLHSInitialSamples", 10 }, { "ID_NumberOfScreeningSamples", 200 }, { "ID_NumberOfStartingPoints", 10 },
            { "ID_NumSamplesPerIter", 100 }, { "ID_ParetoPercentage", 70.0 }, { "ID_MutationProbability", 0.01 },
            { "ID_CrossoverProbability", 0.98 }, { "ID_StabilityCriterion", 2.0 }, { "ID_MaxConvPercentage", 0.0001 }, { "ID_MaxNumIterations", 20 },
            { "ID_MaxNumEvaluations", 60 }, { "ID_MaxNumDomainReductions", 10 }, { "ID_MaxNumberReductionPerIteration", 40 },
            { "ID_PercentageOfDomainReductions", 0.1 }, { "ID_ConvergenceTolerance", 0.000001 }, { "ID_RandomGeneratorSeed", 1 },
            { "ID_MaxNumCycles", 10 }, { "ID_DerivativeApproximation", 0 }, { "ID_TypeOfDiscCrossover", 0 },
            { "ID_TypeOfDiscEncoding", 1 }, { "ID_InitialSamples", 0 }, { "ID_TypeOfInitialSampling", 0 }, { "ID_SampleSetSize", 0 },
            { "ID_CurrentIteration", 0 }, { "ID_NumEvaluations", 0 }, { "ID_NumberOfDomainReductions", 0 }, { "ID_NumDuplicates", 0 },
            { "ID_NumFailures", 0 }, { "ID_CurrentParetoPercentage", 0.0 }, { "ID_CurrentStabilityPercentage", 0.0 },
            { "ID_MaxNumCandidates", 3 }, { "ID_NumCandidates", 0 }, { "ID_ConvergenceStatus", 0 },
        };

        public string ID { get; }
        public string Caption { get; set; }
        public DXMetaModelSettings Setting => new DXMetaModelSettings(this);
        public IDXMetaModel Parent { get; set; }
        public enumMMSolveStatus SolveStatus { get; set; }
        public enumMetaModelNature Nature { get; set; }
        public IParameterSetItf ParameterSet { get; set; }
        public IDXMetaModel Child { set { _children.Add(value); value.Parent = this; } }
        /// <summary>The child models, as a list (017 reads it as one).</summary>
        public object Children
        {
            get
            {
                VariantColl list = new VariantColl();
                foreach (IDXMetaModel child in _children.Items) list.Add(child);
                return list;
            }
        }
        public object Context => _context;
        public long TimeStamp { get; set; }
        public ICalculateDesignSetHelper CalculateDesignSetHelper { set => _calculateDesignSetHelper = value; }
        public object get_Setting(string bsSetting)
        {
            // The state of the model's design points is read from them: edited ones, and unsolved ones whose outputs are
            // to be typed in (a custom DOE's).
            if (bsSetting == "ID_DPS_EDITED" || bsSetting == "ID_HAS_UNSOLVED_EDITABLE_DPS")
            {
                var sets = ((DesignSetMgr)_context.DesignSetManager).Of(this, DesignSetMgr.DesignPointGroups);
                return bsSetting == "ID_DPS_EDITED" ? sets.Any(s => s.Edited) : sets.Any(s => !s.IsSolved && s.OutputValuesEditable);
            }
            // The number of the model's design points whose update failed (a report's summary of its points).
            if (bsSetting == "ID_FailedDPsCount") return ((DesignSetMgr)_context.DesignSetManager).Of(this, 0xFF).Count(s => s.Failed);
            // The model's design points, as a list.
            if (bsSetting == "ID_DesignPoints") return _context.DesignSetManager.get_DesignSets(this, null, 0xFF);
            // The design points a surface has (017 compares them with what its fitting needs): a response surface's, its
            // parent's and its own refinement points; another model's, its own. No discrete input splits them here.
            if (bsSetting == "ID_MinDPsPerSurface")
            {
                var manager = (DesignSetMgr)_context.DesignSetManager;
                return (Nature == enumMetaModelNature.eNatureFitting && Parent != null
                    ? manager.Of(Parent, 0xFF).Concat(manager.Of(this, (uint)enumDesignGroupType.eDGTCustom)) : manager.Of(this, 0xFF)).Count();
            }
            // An optimization's goals, a goal per parameter (see Optimization.cs).
            if (bsSetting == "ID_GoalSet" && Nature == enumMetaModelNature.eNatureOptimization) return Goals();
            _settings.TryGetValue(bsSetting, out object value);
            return value;
        }

        /// <summary>The enabled continuous inputs, in the parameter set's order.</summary>
        private List<IParameterItf> Inputs() => Enumerable.Range(0, ParameterSet.Count).Select(i => ParameterSet[i])
            .Where(p => p.Access == ParameterAccess.eInput && !p.Disabled && p.ValueContainer is IContinuousItf).ToList();

        /// <summary>A response surface's polynomial of each output, by the output's ID.</summary>
        private readonly Dictionary<string, Polynomial> _fits = new Dictionary<string, Polynomial>();

        /// <summary>A response surface's fit: a polynomial per output on the parent's solved design points and its own solved
        /// refinement points (manual ones, added to its design points table; their number is ID_NumRefinementPoints).</summary>
        private void Fit()
        {
            List<IParameterItf> inputs = Inputs();
            List<DesignSet> points = FitPoints(false);
            _settings["ID_NumRefinementPoints"] = points.Count(s => s.MetaModelID == ID);
            double[] lower = inputs.Select(p => ((IContinuousItf)p.ValueContainer).LowerBound).ToArray();
            double[] upper = inputs.Select(p => ((IContinuousItf)p.ValueContainer).UpperBound).ToArray();
            List<double[]> x = points.Select(s => inputs.Select(p => Convert.ToDouble(s.GetParameterValue(p.ID))).ToArray()).ToList();
            _fits.Clear();
            foreach (IParameterItf output in Enumerable.Range(0, ParameterSet.Count).Select(i => ParameterSet[i]).Where(p => p.Access == ParameterAccess.eOutput))
                _fits[output.ID] = new Polynomial(lower, upper, x, points.Select(s => Convert.ToDouble(s.GetParameterValue(output.ID))).ToList());
            SolveStatus = enumMMSolveStatus.eMMSOLVE_OK;
        }
        public void put_Setting(string bsSetting, object pvntVal) => _settings[bsSetting] = pvntVal;
        /// <summary>A convergence curve of the method: the stand-in's run screens its samples in one pass (see RunOptimization),
        /// with no iterations, so each of the method's curves has no points.</summary>
        public void get_Curve_Setting(int curveID, out IListCpp pStep, out IListCpp pVal)
        {
            pStep = new VariantColl();
            pVal = new VariantColl();
        }
        /// <summary>The number of convergence curves the method monitors: the stand-in's curves have no points (above).</summary>
        public void put_Curve_Setting(int nbConvergenceCurves, IListCpp idxFeasibility) { }
        public bool CanRun() => ParameterSet != null;
        public void Init(object pDXContext) => throw Unused();
        /// <summary>The outputs' extrema over the model's solved design points, as a matrix of two rows per output (the
        /// point of its least value, then of its greatest) and a column per parameter, the inputs then the outputs, each in
        /// the set's order: an output's own column holds its minimum and maximum. No matrix while no point is solved; a response surface whose min-max
        /// search is up to date gives the extrema it found (see SearchMinMax).
        /// A design points table (evaluation DOE, a table) takes the model's design points and its parent's, a verification
        /// points table (ResidualVectorsOnVPs) the model's own hard ones (a response surface's verification points); a response
        /// points table (evaluation Verification) takes the model's response points (its soft design points), their outputs the
        /// response surface's at their inputs (none before its fit). A response chart's grid (WriteBackMatrix) takes the fit's
        /// values of an output at its rows, its design points (DESIGN_POINTS) the model's hard design sets.</summary>
        public void Evaluate(IEvaluationObject pInVal)
        {
            // A Six Sigma analysis's sample set and probability tables (see SixSigma.cs).
            if (Nature == enumMetaModelNature.eNatureSampleGenSixSigma && EvaluateSixSigma(pInVal)) return;
            // An optimization's candidates (see Optimization.cs).
            if (pInVal.EvaluationType == enumEvaluatorAddlFlag.enumOptimizerCandidatePointEval)
            {
                EvaluateCandidates(pInVal);
                return;
            }
            // A correlation's correlation and determination matrices (see Correlation.cs).
            if (Nature == enumMetaModelNature.eNatureCorrelationMatrix && pInVal.ReturnType == enumEvaluatorReturnType.Table
                && (pInVal.EvaluationType == enumEvaluatorAddlFlag.ResponseCorrelationSensitivity || pInVal.EvaluationType == enumEvaluatorAddlFlag.GOF_ResidualVectorsOnDPs))
            {
                CorrelationTable(pInVal);
                return;
            }
            // A correlation scatter's trend lines are not computed by the stand-in: it answers as an evaluation that
            // failed (return type Unknown), which 017 reads as such and leaves the chart's trend lines as they were.
            if (pInVal.EvaluationType == enumEvaluatorAddlFlag.dpsStatisticsTrendLines)
            {
                pInVal.ReturnType = enumEvaluatorReturnType.Unknown;
                return;
            }
            // An optimization's candidate points table: its candidates of the last run, best first.
            if (Nature == enumMetaModelNature.eNatureOptimization && pInVal.EvaluationType == enumEvaluatorAddlFlag.Evaluation
                && pInVal.ReturnType == enumEvaluatorReturnType.Table)
            {
                VariantColl candidates = new VariantColl();
                foreach (IDesignSet candidate in _candidates) candidates.Add(candidate);
                pInVal.DataTable.Init(candidates, 0, ParameterSet);
                return;
            }
            bool verification = pInVal.EvaluationType == enumEvaluatorAddlFlag.ResidualVectorsOnVPs;
            if ((pInVal.EvaluationType == enumEvaluatorAddlFlag.DOE || verification) && pInVal.ReturnType == enumEvaluatorReturnType.Table)
            {
                DesignSetMgr manager = (DesignSetMgr)_context.DesignSetManager;
                VariantColl sets = new VariantColl();
                foreach (DesignSet s in (Parent == null || verification ? new DesignSet[0] : manager.Of(Parent, 0xFF)).Concat(manager.Of(this, verification ? (uint)enumDesignGroupType.eDGTHard
                    : Nature == enumMetaModelNature.eNatureFitting ? (uint)enumDesignGroupType.eDGTCustom : 0xFF))) sets.Add(s);
                pInVal.DataTable.Init(sets, 0, ParameterSet);
                ((DXDataTable)pInVal.DataTable).Owner = this;
                // A row added to a verification points table is a verification point (a hard design set of the model).
                if (verification) ((DXDataTable)pInVal.DataTable).NewRowGroup = enumDesignGroupType.eDGTHard;
                return;
            }
            if (pInVal.EvaluationType == enumEvaluatorAddlFlag.Verification && pInVal.ReturnType == enumEvaluatorReturnType.Table)
            {
                List<IParameterItf> inputs = Inputs();
                VariantColl points = new VariantColl();
                foreach (DesignSet point in ((DesignSetMgr)_context.DesignSetManager).Of(this, (uint)enumDesignGroupType.eDGTSoft))
                {
                    double[] x = inputs.Select(p => Convert.ToDouble(point.GetParameterValue(p.ID))).ToArray();
                    foreach (var fit in _fits) point.SetParameterValue(fit.Key, fit.Value.Evaluate(x));
                    points.Add(point);
                }
                pInVal.DataTable.Init(points, 0, ParameterSet);
                return;
            }
            if ((pInVal.EvaluationType == enumEvaluatorAddlFlag.BasicGOF || pInVal.EvaluationType == enumEvaluatorAddlFlag.VPGOF
                || pInVal.EvaluationType == enumEvaluatorAddlFlag.CVGOF) && pInVal.ReturnType == enumEvaluatorReturnType.Output)
            {
                GoodnessOfFitTable(pInVal);
                return;
            }
            // One point updated from the response surface (017's UpdatePoint): the fit's outputs at its inputs, it solved.
            if (pInVal.EvaluationType == enumEvaluatorAddlFlag.EVALUATOR_ADDL_FLAG_UPDATE_POINT && pInVal.DesignSet is DesignSet updated)
            {
                EvaluatePoint(updated);
                updated.DirectOutputsSolved = updated.DerivedOutputsSolved = true;
                return;
            }
            if (pInVal.EvaluationType == enumEvaluatorAddlFlag.DesignPoints && pInVal.ReturnType == enumEvaluatorReturnType.Output)
            {
                EvaluatePoint(pInVal.DesignSet);
                return;
            }
            if (pInVal.EvaluationType == enumEvaluatorAddlFlag.OPTIMIZER_SET || pInVal.EvaluationType == enumEvaluatorAddlFlag.VERIFICATION_SET)
            {
                PredictedAndObserved(pInVal);
                return;
            }
            if (pInVal.EvaluationType == enumEvaluatorAddlFlag.DESIGN_POINTS && pInVal.ReturnType == enumEvaluatorReturnType.DESIGN_SET)
            {
                // The model's design points (its hard design sets), as a response chart shows them.
                VariantColl points = new VariantColl();
                foreach (DesignSet point in ((DesignSetMgr)_context.DesignSetManager).Of(this, (uint)enumDesignGroupType.eDGTHard)) points.Add(point);
                pInVal.DesignSetList = points;
                return;
            }
            if (pInVal.EvaluationType == enumEvaluatorAddlFlag.WriteBackMatrix && pInVal.ReturnType == enumEvaluatorReturnType.RealSingle)
            {
                // A response chart's grid: a row a point, a column a parameter of the set in its order; the fit of the
                // output asked for at each row's inputs is handed back as a matrix of one column.
                IDXMatrix2D grid = pInVal.MatrixObject;
                List<IParameterItf> parameters = Enumerable.Range(0, ParameterSet.Count).Select(i => ParameterSet[i]).ToList();
                List<int> inputColumns = Inputs().Select(p => parameters.FindIndex(q => q.ID == p.ID) + 1).ToList();
                Polynomial fit = _fits[pInVal.OutputParameterID];
                int rows = grid.get_UBound(2);
                DXMatrix2D values = new DXMatrix2D();
                values.Create(rows, 1);
                for (int r = 1; r <= rows; r++) values.put_Value(r, 1, fit.Evaluate(inputColumns.Select(c => grid.get_Value(r, c)).ToArray()));
                pInVal.MatrixObject = values;
                return;
            }
            if ((pInVal.EvaluationType == enumEvaluatorAddlFlag.MinSearch || pInVal.EvaluationType == enumEvaluatorAddlFlag.MaxSearch)
                && pInVal.ReturnType == enumEvaluatorReturnType.Table)
            {
                // A response surface's min (max) design points table: a row per output, the point of its least (greatest)
                // value the min-max search found (see SearchMinMax), the inputs there and the fit's outputs; none before it.
                List<IParameterItf> inputs = Inputs();
                int side = pInVal.EvaluationType == enumEvaluatorAddlFlag.MinSearch ? 0 : 1;
                VariantColl points = new VariantColl();
                foreach (var found in _extrema)
                {
                    DesignSet point = new DesignSet((side == 0 ? "Min" : "Max") + found.Key, ID, enumDesignGroupType.eDGTSoft, ParameterSet);
                    for (int i = 0; i < inputs.Count; i++) point.SetParameterValue(inputs[i].ID, found.Value[side][i]);
                    foreach (var fit in _fits) point.SetParameterValue(fit.Key, fit.Value.Evaluate(found.Value[side]));
                    points.Add(point);
                }
                pInVal.DataTable.Init(points, 0, ParameterSet);
                return;
            }
            if (pInVal.EvaluationType != enumEvaluatorAddlFlag.Extrema || pInVal.ReturnType != enumEvaluatorReturnType.Matrix) throw Unused();
            IParameterSetItf set = pInVal.ParameterSet ?? ParameterSet;
            List<IParameterItf> all = Enumerable.Range(0, set.Count).Select(i => set[i]).ToList();
            List<IParameterItf> columns = all.Where(p => p.Access != ParameterAccess.eOutput).Concat(all.Where(p => p.Access == ParameterAccess.eOutput)).ToList();
            List<IParameterItf> outputs = columns.Where(p => p.Access == ParameterAccess.eOutput).ToList();
            if (Nature == enumMetaModelNature.eNatureFitting && true.Equals(get_Setting("ID_MinMaxSearchUpToDate")))
            {
                pInVal.MatrixObject = SearchedExtrema(columns, outputs);
                return;
            }
            List<DesignSet> solved = ((DesignSetMgr)_context.DesignSetManager).Of(this, 0xFF).Where(s => s.IsSolved && !s.Failed).ToList();
            pInVal.MatrixObject = null;
            if (solved.Count == 0) return;
            DXMatrix2D matrix = new DXMatrix2D();
            matrix.Create(2 * outputs.Count, columns.Count);
            for (int k = 0; k < outputs.Count; k++)
            {
                List<DesignSet> ordered = solved.OrderBy(s => Convert.ToDouble(s.GetParameterValue(outputs[k].ID))).ToList();
                for (int c = 0; c < columns.Count; c++)
                {
                    matrix.put_Value(2 * k + 1, c + 1, Convert.ToDouble(ordered.First().GetParameterValue(columns[c].ID) ?? double.NaN));
                    matrix.put_Value(2 * k + 2, c + 1, Convert.ToDouble(ordered.Last().GetParameterValue(columns[c].ID) ?? double.NaN));
                }
            }
            pInVal.MatrixObject = matrix;
        }
        /// <summary>A response surface's goodness of fit (see GoodnessOfFit) in the table given: a row per measure and a column
        /// per output fitted, its predicted values against those observed at the points the fit was made on (BasicGOF), at
        /// the model's verification points (VPGOF: its own solved hard points) or, for cross-validation (CVGOF), at each of
        /// the fit's points left out of a fit on the others. No rows without such points.</summary>
        private void GoodnessOfFitTable(IEvaluationObject evaluation)
        {
            List<IParameterItf> inputs = Inputs();
            double[] lower = inputs.Select(p => ((IContinuousItf)p.ValueContainer).LowerBound).ToArray();
            double[] upper = inputs.Select(p => ((IContinuousItf)p.ValueContainer).UpperBound).ToArray();
            List<DesignSet> points = FitPoints(evaluation.EvaluationType == enumEvaluatorAddlFlag.VPGOF);
            List<double[]> x = points.Select(s => inputs.Select(p => Convert.ToDouble(s.GetParameterValue(p.ID))).ToArray()).ToList();
            List<double[]> measures = new List<double[]>();
            foreach (var fit in _fits)
            {
                List<double> y = points.Select(s => Convert.ToDouble(s.GetParameterValue(fit.Key))).ToList();
                List<double> predicted = evaluation.EvaluationType == enumEvaluatorAddlFlag.CVGOF
                    ? x.Select((xi, i) => new Polynomial(lower, upper, x.Where((_, j) => j != i).ToList(), y.Where((_, j) => j != i).ToList()).Evaluate(xi)).ToList()
                    : x.Select(xi => fit.Value.Evaluate(xi)).ToList();
                if (points.Count > 0) measures.Add(GoodnessOfFit.Of(y, predicted, Polynomial.Terms(inputs.Count)));
            }
            ((DXDataTable)evaluation.DataTable).Init(points.Count > 0 ? GoodnessOfFit.Measures : new string[0], _fits.Keys,
                points.Count > 0 ? GoodnessOfFit.Measures.Select((_, m) => measures.Select(c => (object)c[m]).ToArray()) : new object[0][]);
        }
        /// <summary>A response surface's min-max search: by output, the inputs of its least and of its greatest value on the
        /// fit inside the inputs' ranges.</summary>
        private readonly Dictionary<string, double[][]> _extrema = new Dictionary<string, double[][]>();

        /// <summary>The min-max search (see Run): from its number of initial samples (a Latin hypercube, seed 0) the number of
        /// start points of least (greatest) fitted value are each taken to a local least (greatest) value inside the ranges
        /// (see CompassSearch); the best of those is the output's minimum (maximum).</summary>
        private void SearchMinMax()
        {
            List<IParameterItf> inputs = Inputs();
            double[] lower = inputs.Select(p => ((IContinuousItf)p.ValueContainer).LowerBound).ToArray();
            double[] upper = inputs.Select(p => ((IContinuousItf)p.ValueContainer).UpperBound).ToArray();
            List<double[]> initial = Sampling.Points("LHS", inputs.Count, Convert.ToInt32(get_Setting("ID_NumberInitialPoints") ?? 100), 0)
                .Select(c => c.Select((x, i) => lower[i] + (x + 1) / 2 * (upper[i] - lower[i])).ToArray()).ToList();
            int starts = Convert.ToInt32(get_Setting("ID_NumberStartPoints") ?? 3);
            _extrema.Clear();
            if (initial.Count == 0) return;
            foreach (var fit in _fits)
                _extrema[fit.Key] = new[] { 1.0, -1.0 }.Select(sign =>
                {
                    Func<double[], double> f = x => sign * fit.Value.Evaluate(x);
                    return initial.OrderBy(f).Take(starts).Select(x => CompassSearch(x, f, lower, upper)).OrderBy(f).First();
                }).ToArray();
            _settings["ID_MinMaxSearchUpToDate"] = true;
        }

        /// <summary>A local least value inside the bounds: a step along each input either way is taken while it lowers the
        /// value, the step halved when none does, from a quarter of each range down to a millionth of it.</summary>
        private static double[] CompassSearch(double[] start, Func<double[], double> f, double[] lower, double[] upper)
        {
            double[] x = (double[])start.Clone();
            double value = f(x);
            for (double step = 0.25; step > 1e-6;)
            {
                bool moved = false;
                for (int i = 0; i < x.Length; i++)
                    foreach (double side in new[] { -1.0, 1.0 })
                    {
                        double[] y = (double[])x.Clone();
                        y[i] = Math.Min(upper[i], Math.Max(lower[i], y[i] + side * step * (upper[i] - lower[i])));
                        double v = f(y);
                        if (v < value) { x = y; value = v; moved = true; }
                    }
                if (!moved) step /= 2;
            }
            return x;
        }

        /// <summary>The extrema the min-max search found, as the matrix of Evaluate's extrema: the point of each output's
        /// least value then of its greatest, the inputs' values there and the fit's outputs.</summary>
        private DXMatrix2D SearchedExtrema(List<IParameterItf> columns, List<IParameterItf> outputs)
        {
            List<IParameterItf> inputs = Inputs();
            DXMatrix2D matrix = new DXMatrix2D();
            matrix.Create(2 * outputs.Count, columns.Count);
            for (int k = 0; k < outputs.Count; k++)
                for (int side = 0; side < 2; side++)
                {
                    double[] x = _extrema.TryGetValue(outputs[k].ID, out double[][] found) ? found[side] : null;
                    for (int c = 0; c < columns.Count; c++)
                    {
                        int input = inputs.FindIndex(p => p.ID == columns[c].ID);
                        double value = x == null ? double.NaN : input >= 0 ? x[input]
                            : _fits.TryGetValue(columns[c].ID, out Polynomial fit) ? fit.Evaluate(x) : double.NaN;
                        matrix.put_Value(2 * k + 1 + side, c + 1, value);
                    }
                }
            return matrix;
        }

        /// <summary>A response surface's solved points: those it was fitted on (its parent's) or its verification points (its
        /// own hard ones).</summary>
        private List<DesignSet> FitPoints(bool verification)
        {
            DesignSetMgr manager = (DesignSetMgr)_context.DesignSetManager;
            return (verification ? manager.Of(this, (uint)enumDesignGroupType.eDGTHard)
                : manager.Of(Parent, 0xFF).Concat(manager.Of(this, (uint)enumDesignGroupType.eDGTCustom))).Where(s => s.IsSolved && !s.Failed).ToList();
        }

        /// <summary>A row added to the model's design points table: a new design point of the manual group (a response
        /// surface's refinement point, calculated at its next run).</summary>
        /// <summary>A point added by hand: the model is not solved again until its next run has calculated it.</summary>
        internal IDesignSet InsertManualPoint(IParameterSetItf parameterSet, enumDesignGroupType group = enumDesignGroupType.eDGTCustom)
        {
            SolveStatus = enumMMSolveStatus.eMMNOT_SOLVED;
            return _context.DesignSetManager.InsertDesignSet(parameterSet ?? ParameterSet, group, this);
        }

        /// <summary>A response surface's points, those it was fitted on (OPTIMIZER_SET) or its verification points
        /// (VERIFICATION_SET): as a list, or as a matrix of a row per point and two columns per output fitted, its observed
        /// value then the fit's there (none without such points).</summary>
        private void PredictedAndObserved(IEvaluationObject evaluation)
        {
            List<DesignSet> points = FitPoints(evaluation.EvaluationType == enumEvaluatorAddlFlag.VERIFICATION_SET);
            if (evaluation.ReturnType == enumEvaluatorReturnType.LISTCPP)
            {
                VariantColl list = new VariantColl();
                foreach (DesignSet point in points) list.Add(point);
                evaluation.DesignSetList = list;
                return;
            }
            if (evaluation.ReturnType != enumEvaluatorReturnType.MATRIXOBJECT) throw Unused();
            evaluation.MatrixObject = null;
            if (points.Count == 0) return;
            List<IParameterItf> inputs = Inputs();
            DXMatrix2D matrix = new DXMatrix2D();
            matrix.Create(points.Count, 2 * _fits.Count);
            for (int r = 0; r < points.Count; r++)
            {
                double[] x = inputs.Select(p => Convert.ToDouble(points[r].GetParameterValue(p.ID))).ToArray();
                int c = 0;
                foreach (var fit in _fits)
                {
                    matrix.put_Value(r + 1, ++c, Convert.ToDouble(points[r].GetParameterValue(fit.Key)));
                    matrix.put_Value(r + 1, ++c, fit.Value.Evaluate(x));
                }
            }
            evaluation.MatrixObject = matrix;
        }

        /// <summary>Cleans the model's generated data after its design points are removed (017's clean of a cell removes
        /// them itself): not solved again, and the points it had handed out to be calculated are forgotten, so a next run
        /// hands out its new ones.</summary>
        public void Clean()
        {
            SolveStatus = enumMMSolveStatus.eMMNOT_SOLVED;
            _submitted.Clear();
            if (Nature == enumMetaModelNature.eNatureFitting) _settings["ID_MinMaxSearchUpToDate"] = false;
        }
        public void RemoveChild(object Index0BasedOrId) => _children.Remove(Index0BasedOrId);
        public void DestroyData() => throw Unused();
        public void OnParameterSetChange(object pUnk) { }
        public void Save(object pUnk) => throw Unused();
        public void Resume(object pUnk) => throw Unused();
        /// <summary>The charts a model plots, as 017 tells them (a chart's type "depends on the type of Model"): a response
        /// surface its spider, local sensitivity, response and predicted vs observed (goodness of fit) charts; a correlation
        /// its correlation and determination matrices and its correlation scatter; a DOE its design points' parallel and
        /// design point vs parameter charts. No other in the stand-in.</summary>
        public bool CanPlot(enumChartType Type)
        {
            if (Nature == enumMetaModelNature.eNatureFitting)
                return Type == enumChartType.eChartSpiderResponses || Type == enumChartType.eChartLocalSensitivity || Type == enumChartType.eChartResponse
                    || Type == enumChartType.eChartPredictedvsObserved;
            if (Nature == enumMetaModelNature.eNatureCorrelationMatrix)
                return Type == enumChartType.eChartCorrelation || Type == enumChartType.eChartDetermination || Type == enumChartType.eChartCorrelationScatter;
            if (Nature == enumMetaModelNature.enumDOE)
                return Type == enumChartType.eChartDesignPointsParallel || Type == enumChartType.eChartDesignPointsCurves;
            // An optimization's method monitors its convergence (its goals' histories, see RunOptimization) and its
            // parameter relationships.
            if (Nature == enumMetaModelNature.eNatureOptimization)
                return Type == enumChartType.eChartConvergenceCriteria || Type == enumChartType.eChartParameterRelationship;
            // A Six Sigma analysis its parameters' statistics charts (see SixSigma.cs).
            if (Nature == enumMetaModelNature.eNatureSampleGenSixSigma) return Type == enumChartType.eChartStatistics;
            return false;
        }
        /// <summary>The design sets calculated by the host, through the helper 017 gave the model.</summary>
        public void CalculateDesignSets(object vntVal) => _calculateDesignSetHelper.CalculateDesignSets((IListCpp)vntVal);
        public object PreviewInit() => null;
        /// <summary>A DOE's preview places its design points inside its enabled inputs' bounds (see Sampling); a
        /// correlation's places its number of samples as a Latin hypercube (seed 0); the points it had are kept where they
        /// are the same.</summary>
        public void Preview()
        {
            // A response surface has no points of its own to place (no refinement in the stand-in).
            if (Nature == enumMetaModelNature.eNatureFitting) return;
            // Nor a Six Sigma analysis (its samples are drawn as it runs, see SixSigma.cs).
            if (Nature == enumMetaModelNature.eNatureSampleGenSixSigma) return;
            if (Nature == enumMetaModelNature.eNatureOptimization)
            {
                PreviewOptimization();
                return;
            }
            bool correlation = Nature == enumMetaModelNature.eNatureCorrelationMatrix;
            if (Nature != enumMetaModelNature.enumDOE && !correlation) throw Unused();
            List<IParameterItf> inputs = Enumerable.Range(0, ParameterSet.Count).Select(i => ParameterSet[i])
                .Where(p => p.Access == ParameterAccess.eInput && !p.Disabled && p.ValueContainer is IContinuousItf).ToList();
            List<double[]> coded = correlation ? Sampling.Points("LHS", inputs.Count, Convert.ToInt32(get_Setting("ID_NUMBERSAMPLES")), 0)
                : Sampling.Points(get_Setting("ID_MethodName") as string, inputs.Count,
                Convert.ToInt32(get_Setting("ID_OSFD_NUM_SAMPLES") ?? 10), Convert.ToInt32(get_Setting("ID_DOE_SEED_VALUE") ?? 0));
            List<double[]> values = coded.Select(point => point.Select((x, i) =>
            {
                IContinuousItf range = (IContinuousItf)inputs[i].ValueContainer;
                return range.LowerBound + (x + 1) / 2 * (range.UpperBound - range.LowerBound);
            }).ToArray()).ToList();
            DesignSetMgr sets = (DesignSetMgr)_context.DesignSetManager;
            List<DesignSet> previous = sets.Of(this, (uint)enumDesignGroupType.eDGTHard).ToList();
            bool same = previous.Count == values.Count && previous.Select((set, n) => inputs.Select((p, i) => Equals(set.GetParameterValue(p.ID), values[n][i])).All(e => e)).All(e => e);
            if (!same)
            {
                foreach (DesignSet set in previous) sets.RemoveDesignSet(null, set);
                foreach (double[] point in values)
                {
                    IDesignSet set = sets.InsertDesignSet(ParameterSet, enumDesignGroupType.eDGTHard, this);
                    for (int i = 0; i < inputs.Count; i++) set.SetParameterValue(inputs[i].ID, point[i]);
                }
                _submitted.Clear();
            }
            _settings["ID_DPsCount"] = values.Count;
            SolveStatus = enumMMSolveStatus.eMMSOLVE_PREVIEWED;
        }
        public object RunInit() => null;
        /// <summary>A response surface's run fits it (see Fit) and, its min-max search enabled (ID_MinMaxSearchEnabled), searches
        /// each output's extrema on the fit (see SearchMinMax), which its extrema then are; asked for verification points (ID_RunVerificationDPs), it
        /// places their number (ID_NumberVerificationDPs) inside its inputs' bounds as a Latin hypercube (seed 0), its own hard
        /// design points, once, and hands them back as a DOE does, with its unsolved refinement points. A DOE's or correlation's run hands back its unsolved design points for the host to calculate, once (again once one solved is to be calculated again); it
        /// is solved when none is left, failed when some are still unsolved after their calculation. A correlation then
        /// gives its sample set's size and whether it converged (see Statistics.Converged). Each run takes the context's next
        /// time stamp (as 017's own ROM Builder model does): a child older than its parent is out of date in 017.</summary>
        public IListCpp Run()
        {
            TimeStamp = _context.NextTimeStamp();
            DesignSetMgr manager = (DesignSetMgr)_context.DesignSetManager;
            if (Nature == enumMetaModelNature.eNatureOptimization) return RunOptimization();
            if (Nature == enumMetaModelNature.eNatureSampleGenSixSigma) return RunSixSigma();
            if (Nature == enumMetaModelNature.eNatureFitting)
            {
                Fit();
                LogFit();
                _settings["ID_MinMaxSearchUpToDate"] = false;
                if (true.Equals(get_Setting("ID_MinMaxSearchEnabled"))) SearchMinMax();
                List<IParameterItf> inputs = Inputs();
                if (Convert.ToInt32(get_Setting("ID_RunVerificationDPs")) == 1 && !manager.Of(this, (uint)enumDesignGroupType.eDGTHard).Any())
                    foreach (double[] point in Sampling.Points("LHS", inputs.Count, Convert.ToInt32(get_Setting("ID_NumberVerificationDPs")), 0))
                    {
                        IDesignSet set = manager.InsertDesignSet(ParameterSet, enumDesignGroupType.eDGTHard, this);
                        for (int i = 0; i < inputs.Count; i++)
                        {
                            IContinuousItf range = (IContinuousItf)inputs[i].ValueContainer;
                            set.SetParameterValue(inputs[i].ID, range.LowerBound + (point[i] + 1) / 2 * (range.UpperBound - range.LowerBound));
                        }
                    }
            }
            bool correlation = Nature == enumMetaModelNature.eNatureCorrelationMatrix;
            if (Nature != enumMetaModelNature.enumDOE && !correlation && Nature != enumMetaModelNature.eNatureFitting) throw Unused();
            VariantColl unsolved = new VariantColl();
            List<DesignSet> all = manager.Of(this, Nature == enumMetaModelNature.eNatureFitting ? (uint)(enumDesignGroupType.eDGTHard | enumDesignGroupType.eDGTCustom) : 0xFF).ToList();
            List<DesignSet> open = all.Where(s => !s.IsSolved).ToList();
            // A point solved since it was handed out is handed out again once it is to be calculated again.
            _submitted.RemoveWhere(id => all.Any(s => s.ID == id && s.IsSolved));
            foreach (DesignSet set in open.Where(s => _submitted.Add(s.ID))) unsolved.Add(set);
            SolveStatus = unsolved.Count > 0 ? enumMMSolveStatus.mmssPrecalculationRequested
                : open.Count > 0 ? enumMMSolveStatus.eMMSOLVE_ERROR : enumMMSolveStatus.eMMSOLVE_OK;
            if (correlation && unsolved.Count == 0)
            {
                List<DesignSet> solved = all.Where(s => s.IsSolved && !s.Failed).ToList();
                _settings["ID_SAMPLESETSIZE"] = solved.Count;
                List<IParameterItf> outputs = Enumerable.Range(0, ParameterSet.Count).Select(i => ParameterSet[i]).Where(p => p.Access == ParameterAccess.eOutput).ToList();
                bool converged = Statistics.Converged(outputs.Select(o => solved.Select(s => Convert.ToDouble(s.GetParameterValue(o.ID))).ToList()).ToList(),
                    Convert.ToInt32(_settings["ID_CONVERGENCE_CHECK_FREQUENCY"]), Convert.ToDouble(_settings["ID_MEAN_VALUE_ACCURACY"]),
                    Convert.ToDouble(_settings["ID_STANDARD_DEV_ACCURACY"]));
                _settings["ID_CONVERGED"] = converged ? 1 : 0;
            }
            return unsolved;
        }
        private readonly HashSet<string> _submitted = new HashSet<string>();
        public void Refresh(object vntVal) => throw Unused();
        public void OnAddDesignSet(IDesignSet pDesignSet) => throw Unused();
        public void OnRemoveDesignSet(IDesignSet pDesignSet) => throw Unused();
        public void PostMigrate() => throw Unused();
        /// <summary>A relationship's side's values at the samples the last run kept (see KeepRelationships), by the curve ID
        /// 017 gave it; no points before.</summary>
        public void get_ParameterRelationshipCurves(string bsCurveID, out IListCpp pStep, out IListCpp pVal)
        {
            pStep = new VariantColl();
            pVal = new VariantColl();
            if (bsCurveID == null || !_relationshipCurves.TryGetValue(bsCurveID, out List<double> values)) return;
            for (int n = 0; n < values.Count; n++)
            {
                pStep.Add(n + 1);
                pVal.Add(values[n]);
            }
        }
        /// <summary>Writes a fitted response surface: as DXROM, the file fName.dxrom in dir; as FMU, the files 017 packs into
        /// the archive (modelDescription.xml, the FMI 2.0 description of the inputs and outputs, License.txt and data.dxrom).
        /// The ROM data is text: the inputs (ID, caption, lower and upper bound), then each output (ID, caption) with the
        /// coefficients of its polynomial (constant, linear, then squares and cross products of the inputs scaled to -1..1).
        /// No other format in the stand-in.</summary>
        public void Export(string dir, string fName, string fFormat, double ver)
        {
            if (fFormat != "DXROM" && fFormat != "FMU") throw Unused();
            if (SolveStatus != enumMMSolveStatus.eMMSOLVE_OK || _fits.Count == 0) throw new InvalidOperationException("The response surface is not fitted.");
            List<IParameterItf> inputs = Inputs();
            List<IParameterItf> outputs = Enumerable.Range(0, ParameterSet.Count).Select(i => ParameterSet[i]).Where(p => _fits.ContainsKey(p.ID)).ToList();
            var culture = System.Globalization.CultureInfo.InvariantCulture;
            var rom = new System.Text.StringBuilder();
            rom.AppendLine("DXROM " + ver.ToString(culture));
            rom.AppendLine("inputs " + inputs.Count);
            Polynomial any = _fits.Values.First();
            for (int i = 0; i < inputs.Count; i++)
                rom.AppendLine(inputs[i].ID + "\t" + inputs[i].Caption + "\t" + any.Lower[i].ToString("R", culture) + "\t" + any.Upper[i].ToString("R", culture));
            rom.AppendLine("outputs " + outputs.Count);
            foreach (IParameterItf output in outputs)
                rom.AppendLine(output.ID + "\t" + output.Caption + "\t" + string.Join("\t", _fits[output.ID].Coefficients.Select(c => c.ToString("R", culture))));
            if (fFormat == "DXROM")
            {
                System.IO.File.WriteAllText(System.IO.Path.Combine(dir, fName + ".dxrom"), rom.ToString());
                return;
            }
            System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "data.dxrom"), rom.ToString());
            System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "License.txt"), "Response surface " + fName + " exported by the design-exploration engine's stand-in.\n");
            int reference = 0;
            var variables = new System.Xml.Linq.XElement("ModelVariables");
            foreach (IParameterItf p in inputs.Concat(outputs))
            {
                bool input = p.Access == ParameterAccess.eInput;
                var real = new System.Xml.Linq.XElement("Real");
                if (input) real.Add(new System.Xml.Linq.XAttribute("start", Convert.ToString(((IContinuousItf)p.ValueContainer).LowerBound / 2 + ((IContinuousItf)p.ValueContainer).UpperBound / 2, culture)));
                variables.Add(new System.Xml.Linq.XElement("ScalarVariable", new System.Xml.Linq.XAttribute("name", p.Caption ?? p.ID),
                    new System.Xml.Linq.XAttribute("valueReference", reference++), new System.Xml.Linq.XAttribute("causality", input ? "input" : "output"),
                    new System.Xml.Linq.XAttribute("variability", "continuous"), real));
            }
            var structure = new System.Xml.Linq.XElement("ModelStructure", new System.Xml.Linq.XElement("Outputs",
                outputs.Select((o, k) => new System.Xml.Linq.XElement("Unknown", new System.Xml.Linq.XAttribute("index", inputs.Count + k + 1)))));
            new System.Xml.Linq.XDocument(new System.Xml.Linq.XElement("fmiModelDescription",
                new System.Xml.Linq.XAttribute("fmiVersion", "2.0"), new System.Xml.Linq.XAttribute("modelName", fName),
                new System.Xml.Linq.XAttribute("guid", "{" + Guid.NewGuid() + "}"), new System.Xml.Linq.XAttribute("numberOfEventIndicators", 0),
                new System.Xml.Linq.XElement("CoSimulation", new System.Xml.Linq.XAttribute("modelIdentifier", "DXFMUVersion1")),
                variables, structure)).Save(System.IO.Path.Combine(dir, "modelDescription.xml"));
        }
        public bool BasedOnSameDataTransfer(object vntDataTransfer) => throw Unused();
    }
}
