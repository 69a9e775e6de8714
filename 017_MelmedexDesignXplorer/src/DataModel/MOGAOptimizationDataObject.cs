/*
 * Holds the settings and run results of the MOGA optimization method and moves them between the
 * stored data model, the adapted metamodel object that runs the optimization, and the property
 * display. Input members such as sample counts, probabilities and sampling type are pushed to the
 * adapted object by PushNewProperties. Output members such as iteration count, evaluations and the
 * current Pareto and stability percentages are read back by RetrievePropertiesValues or
 * RetrieveReadOnlyPropertiesValues and announced by FinalizeRun. GetApplicableMembers picks the
 * members that are shown and pushed, from the sampling type and the kinds of parameters in the
 * model's parameter cache. Changing the sample counts, inserting the object and changing the
 * parameter cache all re-run the cannot-run checks, which CheckCannotRunReasons answers from the
 * current member values.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.DesignXplorer.API.Optimization;

namespace Melmedex.DesignXplorer.DataModel
{
    //-------------------------------------------------------------
    // MOGAOptimizationDataObject
    [DataEntity(EntityType,
        ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:Optimization",
        MemberApplicabilityHandler = typeof(BaseOptimizationMethodDataObjectMemberApplicabilityHandler),
        IsParameterizable = false,
        Exposure = ExposureLevel.Beginner)]
    public class MOGAOptimizationDataObject : BaseOptimizationMethodDataObject
    {
        public const string EntityType = "MOGAOptimization";

        /// <summary>
        /// Created once per data object; GetOptimizerDefinition returns this same instance on every
        /// call, so callers share it.
        /// </summary>
        private readonly MOGAOptimizerDefinition _optimDefinition = new MOGAOptimizerDefinition();

        /// <summary>
        /// Remembers the sampling type that Refresh replaced when it forced constrained sampling,
        /// so Refresh can restore it later; until first saved it holds the enum type's default
        /// value.
        /// </summary>
        private OptimizationModelDataObject.enumTypeOfInitialSampling _eTypeOfInitialSampling;

        /// <summary>
        /// Spec defaults are 100 here, but RefreshDefaultValues and RefreshTypeSpecDefaultValues
        /// set 100 and 50 for the two sample counts when the model has no parent.
        /// </summary>
        [Spec(Label = "Number of Initial Samples",
            Default = 100,
            Min = 2,
            Max = 10000,
            Group = "Optimization",
            Exposure = ExposureLevel.Beginner)]
        public int NumberOfInitialSamples;

        /// <summary>
        /// Must not exceed NumberOfInitialSamples; otherwise CheckCannotRunReasons reports
        /// OPT_MOGATooManySamplesPerIteration.
        /// </summary>
        [Spec(Label = "Number of Samples Per Iteration",
            Default = 100,
            Min = 2,
            Max = 10000,
            Group = "Optimization",
            Exposure = ExposureLevel.Beginner)]
        public int NumSamplesPerIter;

        [Spec(Label = "Maximum Allowable Pareto Percentage",
            Default = 70,
            Min = 1,
            Max = 99,
            Group = "Optimization",
            Exposure = ExposureLevel.Beginner,
            ExpressionAllowed = false)]
        public double ParetoPercentage;

        /// <summary>
        /// Not read by RetrievePropertiesValuesFromDictionary; that method resets it to zero
        /// instead, and data of persisted version 1 keeps it at zero.
        /// </summary>
        [Spec(Label = "Convergence Stability Percentage",
            Default = 2,
            Min = 0,
            Max = 100,
            Group = "Optimization",
            Exposure = ExposureLevel.Beginner,
            ExpressionAllowed = false)]
        public double StabilityCriterion;

        [Spec(Label = "Mutation Probability",
            Default = 0.01,
            Min = 0.0,
            Max = 1.0,
            Group = "Optimization",
            Exposure = ExposureLevel.Intermediate,
            ExpressionAllowed = false)]
        public double MutationProbability;

        [Spec(Label = "Crossover Probability",
            Default = 0.98,
            Min = 0.0,
            Max = 1.0,
            Group = "Optimization",
            Exposure = ExposureLevel.Intermediate,
            ExpressionAllowed = false)]
        public double CrossoverProbability;

        [Spec(Label = "Maximum Number of Iterations",
            Default = 20,
            Min = 2,
            Group = "Optimization",
            Exposure = ExposureLevel.Beginner)]
        public int MaxNumIterations;

        /// <summary>
        /// The deprecated alias lets values stored under the older member name still map onto this
        /// member.
        /// </summary>
        [Spec(Label = "Random Generator Seed",
            DeprecatedAlias = "RandomSeedGenerator",
            Default = 0,
            Min = 0,
            Group = "Optimization",
            Exposure = ExposureLevel.Intermediate)]
        public int RandomGeneratorSeed;

        [Spec(Label = "Maximum Number Of Cycles",
            Group = "Optimization",
            Default = 10,
            Min = 1,
            Exposure = ExposureLevel.Intermediate)]
        public int MaxNumCycles;

        /// <summary>
        /// Shown and pushed only when the parameter cache holds discrete parameters or continuous
        /// parameters with manufacturable values.
        /// </summary>
        [Spec(Label = "Type of Discrete Crossover",
            Default = OptimizationModelDataObject.enumTypeOfDiscCrossover.E_ONE_POINT_CROSS,
            Group = "Optimization",
            Exposure = ExposureLevel.NonExpert)]
        public OptimizationModelDataObject.enumTypeOfDiscCrossover TypeOfDiscCrossover;

        /// <summary>
        /// Refresh forces this to constrained sampling while parameter relationships are enabled;
        /// selecting E_OSF also makes RandomGeneratorSeed and MaxNumCycles applicable.
        /// </summary>
        [Spec(Label = "Type of Initial Sampling",
            Default = OptimizationModelDataObject.enumTypeOfInitialSampling.E_Screening,
            Group = "Optimization",
            Exposure = ExposureLevel.Intermediate)]
        public OptimizationModelDataObject.enumTypeOfInitialSampling TypeOfInitialSampling;
    
        [Spec(Label = "Maximum Number of Candidates",
            Default = 3,
            Min= 1,
            Group = "Optimization",
            Exposure = ExposureLevel.Beginner)]
        public int MaxNumCandidates;

        /// <summary>
        /// The members from here on are read-only outputs, filled from the metamodel after a run
        /// rather than set by the user.
        /// </summary>
        [Spec(Label = "Size of Generated Sample Set",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Output,
            Group = "Optimization Status",
            Exposure = ExposureLevel.Beginner)]
        public int SampleSetSize;

        [Spec(Label = "Number of Failures",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Output,
            Group = "Optimization Status",
            Exposure = ExposureLevel.Beginner)]
        public int NumberOfFailures;

        [Spec(Label = "Number of Candidates",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Output,
            Group = "Optimization Status",
            Exposure = ExposureLevel.Beginner)]
        public int NumCandidates;
    
        [Spec(Label = "Number of Iterations",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Output,
            Group = "Optimization Status",
            Exposure = ExposureLevel.Beginner)]
        public int NumIterations;

        [Spec(Label = "Number of Evaluations",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Output,
            Group = "Optimization Status",
            Exposure = ExposureLevel.Beginner)]
        public int NumberOfEvaluations;

        [Spec(Label = "Pareto Percentage",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Output,
            Group = "Optimization Status",
            Exposure = ExposureLevel.Beginner,
            ExpressionAllowed = false)]
        public double CurrentParetoPercentage;

        [Spec(Label = "Stability Percentage",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Output,
            Group = "Optimization Status",
            Exposure = ExposureLevel.Beginner,
            ExpressionAllowed = false)]
        public double CurrentStabilityPercentage;

      /// <summary>
      /// Filled like the other outputs but placed in the Internal group at diagnosis exposure, and
      /// it does not appear in GetApplicableMembers.
      /// </summary>
      [Spec(Label = "Number of Duplicates",
          Access = SpecAccess.ReadOnly,
          Usage = SpecUsage.Output,
          Group = "Internal",
          Exposure = ExposureLevel.Diagnosis)]
        public int NumberOfDuplicates;

        /// <summary>
        /// Computed on each read and marked non-persistent; a null value makes Status return an
        /// empty string.
        /// </summary>
        [Spec(Label = "Converged",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Output,
            Group = "Optimization Status",
            Exposure = ExposureLevel.Beginner,
            IsPersistent = false)]
        public bool? Converged
        { get { return GetIsConverged(); } }

        #region Construction

        /// <summary>
        /// Both constructors only pass their arguments to the base class; the second one also
        /// supplies the owning optimization model object.
        /// </summary>
        public MOGAOptimizationDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }

        public MOGAOptimizationDataObject(OptimizationModelDataObject modelObj, string name, DataObjectContainer owningContainer)
            : base(modelObj, name, owningContainer)
        {
        }

        #endregion

        #region PersistedVersion

        /// <summary>
        /// Returns current version for persistence.
        /// </summary>
        override public int Version { get { return (int)2; } }
        #endregion

        /// <summary>
        /// Re-runs the two sample-count checks when either sample count is among the changed
        /// properties, then always passes the changes on to the base class.
        /// </summary>
        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            if (propertyChanges.Count > 0)
            {
                // Only these two members take part in the NotEnoughSamples and
                // TooManySamplesPerIteration checks, so other property changes skip the re-check.
                bool initSampNumberHasChanged = propertyChanges.ContainsKey("NumberOfInitialSamples");
                bool smpPerIterationHasChanged = propertyChanges.ContainsKey("NumSamplesPerIter");
                if (initSampNumberHasChanged || smpPerIterationHasChanged)
                {
                    // Without a model object or parametric context there is no parameter cache to
                    // check against, so the checks are skipped.
                    if (ModelObj != null && ModelObj.ParametricContext != null)
                    {
                        ModelObj.State.CheckCannotRunReasons(CannotRunReasons.OPT_NotEnoughSamples, ModelObj.ParametricContext.ParameterDataCache);
                        ModelObj.State.CheckCannotRunReasons(CannotRunReasons.OPT_MOGATooManySamplesPerIteration, ModelObj.ParametricContext.ParameterDataCache);
                    }
                }
            }

            // Runs even when the dictionary is empty, so base handling never depends on the count
            // check above.
            base.HandlePropertyChanges(propertyChanges);
        }

        #region Stable identification

        /// <summary>
        /// The same identifier is written to the adapted object as ID_MethodID at the end of
        /// PushNewProperties.
        /// </summary>
        public override string MethodType
        {
            get { return "MELMEDEX_MOGA"; }
        }
        #endregion

        #region API

        /// <summary>
        /// Copies known keys from a model property dictionary into the matching members; unknown
        /// keys fall through to the default case and are ignored.
        /// </summary>
        public override void RetrievePropertiesValuesFromDictionary(ReadOnlyDictionary<string, object> allModelProperties)
        {
            foreach (KeyValuePair<string, object> kvp in allModelProperties)
            {
                switch (kvp.Key)
                {
                    case "SampleSetSize":
                        // Each cast unboxes, so a value boxed as a different type (a long instead
                        // of an int, say) throws InvalidCastException.
                        SampleSetSize = (int)kvp.Value;
                        break;

                    case "NumberOfEvaluations":
                        NumberOfEvaluations = (int)kvp.Value;
                        break;

                    case "NumberOfDuplicates":
                        NumberOfDuplicates = (int)kvp.Value;
                      break;
          case "NumberOfFailures":
                        NumberOfFailures = (int)kvp.Value;
                        break;

                    case "MaxNumCandidates":
                        MaxNumCandidates = (int)kvp.Value;
                        break;

                    case "NumCandidates":
                        NumCandidates = (int)kvp.Value;
                        break;

                    case "NumberOfInitialSamples":
                        NumberOfInitialSamples = (int)kvp.Value;
                        break;
                    case "NumSamplesPerIter":
                        NumSamplesPerIter = (int)kvp.Value;
                        break;
                    case "ParetoPercentage":
                        ParetoPercentage = (double)kvp.Value;
                        break;

                    case "MutationProbability":
                        MutationProbability = (double)kvp.Value;
                        break;

                    case "CrossoverProbability":
                        CrossoverProbability = (double)kvp.Value;
                        break;

                    case "MaxNumIterations":
                        MaxNumIterations = (int)kvp.Value;
                        break;

                    case "RandomGeneratorSeed":
                        RandomGeneratorSeed = (int)kvp.Value;
                        break;

                    case "MaxNumCycles":
                        MaxNumCycles = (int)kvp.Value;
                        break;

                    case "TypeOfDiscCrossover":
                        TypeOfDiscCrossover = (OptimizationModelDataObject.enumTypeOfDiscCrossover)kvp.Value;
                        break;

                    case "TypeOfInitialSampling":
                        TypeOfInitialSampling = (OptimizationModelDataObject.enumTypeOfInitialSampling)kvp.Value;
                        break;

                    case "NumIterations":
                        NumIterations = (int)kvp.Value;
                        break;

                    case "CurrentParetoPercentage":
                        CurrentParetoPercentage = (double)kvp.Value;
                        break;

                    case "CurrentStabilityPercentage":
                        CurrentStabilityPercentage = (double)kvp.Value;
                        break;

                    default:
                        break;

                }
            }

            // StabilityCriterion has no case above and is set to zero here before the base class
            // processes the same dictionary.
            StabilityCriterion = 0;     // reset old values for proper work in ProcessAugmentedPersistedData
            base.RetrievePropertiesValuesFromDictionary(allModelProperties);
        }

        #endregion

        #region PersistenceCallbacks
        /// <summary>
        /// Processes additional data (_data_0_0 pairs) after LoadDataMap() call to 
        /// provide better data/version backward compatibility
        /// </summary>
        /// <param name="dataPairs"></param>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);   // THIS MUST CALL FIRST!!!

            // Nothing more is adjusted unless the model object reports that it has finished
            // loading.
            if (!ModelObj.IsLoaded)
                return;

            // Data written with persisted version 1 gets the stability criterion forced to zero;
            // the current Version is 2.
            if (this.PersistedVersion == 1) // 14.5: Convergence Stability Percentage does not exist
                StabilityCriterion = 0;
        }
        #endregion

        /// <summary>
        /// Refresh default value from parent, only for exposed properties
        /// </summary>
        public override sealed void RefreshDefaultValues()
        {
            // Base defaults are applied first, so the two sample counts set below win over them.
            base.RefreshDefaultValues();

            // A model without a parent gets 100 initial samples and 50 per iteration, which
            // differs from the spec default of 100 for samples per iteration.
            if (!ModelObj.HasParent)
            {
                NumberOfInitialSamples = 100;
                NumSamplesPerIter = 50;
            }
        }

        /// <summary>
        /// Keeps the type spec defaults in step with the instance values that RefreshDefaultValues
        /// sets for a model without a parent.
        /// </summary>
        public override sealed void RefreshTypeSpecDefaultValues()
        {
            base.RefreshTypeSpecDefaultValues();

            if (!ModelObj.HasParent)
            {
                ((DataSpec)TypeSpec).GetMember("NumberOfInitialSamples").Default = 100;
                ((DataSpec)TypeSpec).GetMember("NumSamplesPerIter").Default = 50;
            }
        }

        #region Messages

       [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
       public override string Caption()
        {          
            return Message.Format("MOGA");
        }



        /// <summary>
        /// Gets description message  
        /// </summary>
        /// <returns>Message</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string Description()
        {
            return Message.Format("The MOGA method (Multi-Objective Genetic Algorithm) is " +
                "a variant of the popular NSGA-II (Non-dominated Sorted Genetic Algorithm-II) based on " +
                "controlled elitism concepts. It supports multiple objectives and constraints and aims at " +
                "finding the global optimum.");
        }

        /// <summary>
        /// With 100 initial samples, 50 per iteration, 3 candidates and 20 iterations this formats
        /// as "Generate 100 samples initially, 50 samples per iteration and find 3 candidates in a
        /// maximum of 20 iterations."
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string Configuration()
        {
            // Translators: search string: re-wrap
            return Message.Format("Generate {0} samples initially, {1} samples per iteration " +
                "and find {2} candidates in a maximum of {3} iterations.",
                NumberOfInitialSamples, NumSamplesPerIter, MaxNumCandidates, MaxNumIterations);
        }

        /// <summary>
        /// Chooses the status text from Converged, NumIterations, SampleSetSize and the model's
        /// solve status; an unknown convergence state gives an empty string.
        /// </summary>
        public override string Status()
        {
            if (Converged.HasValue)
            {
                if (Converged.Value)
                {
                    // A converged run with fewer than two iterations is reported as having
                    // evaluated all permutations, for example NumIterations 1 with 40 evaluations.
                    if (NumIterations < 2)
                        return Message.Format("Converged after {0} evaluations, because all permutations have been evaluated.", NumberOfEvaluations);
                    else
                        return Message.Format("Converged after {0} evaluations.", NumberOfEvaluations);
                }
                else
                {
                    // Not converged with an empty sample set and a not-valid solve status is
                    // reported as having no feasible point; any other non-converged case is plain
                    // "Not Converged."
                    if ((SampleSetSize == 0) && (ModelObj.SolveStatus == enumMMSolveStatus.enumMM_SS_NOT_VALID))
                        return Message.Format("No feasible point.");
                    else
                        return Message.Format("Not Converged.");
                }
            }

            return string.Empty;
        }
        #endregion

        #region Internal methods / management
        /// <summary>
        /// One-time settings to perform after acquiring some settings by using ApplyCreationContext(CustomCreationContext ctx).
        /// </summary>
        public override void RefreshState_OnInsert()
        {
            // Runs the same two sample-count checks as HandlePropertyChanges, with the same guard
            // against a missing model or context.
            if (ModelObj != null && ModelObj.ParametricContext != null)
            {
                ModelObj.State.CheckCannotRunReasons(CannotRunReasons.OPT_NotEnoughSamples, ModelObj.ParametricContext.ParameterDataCache);
                ModelObj.State.CheckCannotRunReasons(CannotRunReasons.OPT_MOGATooManySamplesPerIteration, ModelObj.ParametricContext.ParameterDataCache);
            }
        }

        /// <summary>
        /// Called when the ParameterDataCache of the Model Run Session has changed
        /// </summary>
        /// <param name="sender">the sender, which is supposed to be the ParameterDataCache</param>
        /// <param name="e">the change args, providing information on the modified properties</param>
        public override void RefreshState_OnParameterDataCacheChanged(object sender, PropertiesChangedEventArgs e)
        {
            // The base class handles the change first; this override only adds the sample-count
            // re-check.
            base.RefreshState_OnParameterDataCacheChanged(sender, e);

            ParameterDataCache cache = sender as ParameterDataCache;
            if (cache != null)
            {
                // Only OPT_NotEnoughSamples depends on the enabled parameter count, so a change of
                // that count re-runs only that check; the other sample check compares the two
                // member values alone.
                if (e.ChangedProperties.ContainsKey(PropertiesChangedEventArgs.GetPropertyName(() => cache.EnabledParameterCount)) && ModelObj != null)
                {
                    ModelObj.State.CheckCannotRunReasons(CannotRunReasons.OPT_NotEnoughSamples, ModelObj.ParametricContext.ParameterDataCache);
                }
            }
        }

        #endregion

        #region runtime dialog properties

        /// <summary>
        /// Reads every input and output member back from the metamodel settings after the base
        /// class has read its own.
        /// </summary>
        public override void RetrievePropertiesValues(IDXMetaModel metamodel)
        {
            base.RetrievePropertiesValues(metamodel);
            // Each setting is unboxed straight to the member type, so the metamodel must store it
            // with exactly that type and not null.
            SampleSetSize = (int)metamodel.get_Setting(MMConsts.ID_SAMPLE_SET_SIZE);
            NumberOfEvaluations = (int)metamodel.get_Setting(MMConsts.ID_NB_EVALS);
            NumberOfDuplicates = (int)metamodel.get_Setting(MMConsts.ID_NB_DUPLICATES);
            NumberOfFailures = (int)metamodel.get_Setting(MMConsts.ID_NB_FAILURES);
            MaxNumCandidates = (int)metamodel.get_Setting(MMConsts.ID_MAX_NB_CANDIDATES);
            NumCandidates = (int)metamodel.get_Setting(MMConsts.ID_NB_CANDIDATES);
            NumberOfInitialSamples = (int)metamodel.get_Setting(MMConsts.ID_NB_INITIAL_SAMPLES);
            NumSamplesPerIter = (int)metamodel.get_Setting(MMConsts.ID_NB_SAMPLES_PER_ITER);
            ParetoPercentage = (double)metamodel.get_Setting(MMConsts.ID_PARETO_PERCENTAGE);
            StabilityCriterion = (double)metamodel.get_Setting(MMConsts.ID_STABILITY_CRITERION);
            MutationProbability = (double)metamodel.get_Setting(MMConsts.ID_MUTATION_PROBABILITY);
            CrossoverProbability = (double)metamodel.get_Setting(MMConsts.ID_CROSSOVER_PROBABILITY);
            MaxNumIterations = (int)metamodel.get_Setting(MMConsts.ID_MAX_NB_ITERATIONS);
            RandomGeneratorSeed = (int)metamodel.get_Setting(MMConsts.ID_RANDOM_GENERATOR_SEED);
            MaxNumCycles = (int)metamodel.get_Setting(MMConsts.ID_MAX_NB_CYCLES);
            TypeOfDiscCrossover = (OptimizationModelDataObject.enumTypeOfDiscCrossover)metamodel.get_Setting(MMConsts.ID_TYPE_OF_DISC_CROSSOVER);
            TypeOfInitialSampling = (OptimizationModelDataObject.enumTypeOfInitialSampling)metamodel.get_Setting(MMConsts.ID_TYPE_OF_INITIAL_SAMPLING);
            // The current-iteration setting fills NumIterations, which Status and
            // GetApplicableMembers read.
            NumIterations = (int)metamodel.get_Setting(MMConsts.ID_CURRENT_ITERATION);
            CurrentParetoPercentage = (double)metamodel.get_Setting(MMConsts.ID_CURRENT_PARETO_PERCENTAGE);
            CurrentStabilityPercentage = (double)metamodel.get_Setting(MMConsts.ID_CURRENT_STABILITY_PERCENTAGE);

        }

        /// <summary>
        /// Refreshes only the output members, leaving user inputs such as sample counts and
        /// probabilities as they are.
        /// </summary>
        public override void RetrieveReadOnlyPropertiesValues(IDXMetaModel metamodel)
        {
            base.RetrieveReadOnlyPropertiesValues(metamodel);
            SampleSetSize = (int)metamodel.get_Setting(MMConsts.ID_SAMPLE_SET_SIZE);
            NumberOfEvaluations = (int)metamodel.get_Setting(MMConsts.ID_NB_EVALS);
            NumberOfDuplicates = (int)metamodel.get_Setting(MMConsts.ID_NB_DUPLICATES);
            NumberOfFailures = (int)metamodel.get_Setting(MMConsts.ID_NB_FAILURES);
            NumCandidates = (int)metamodel.get_Setting(MMConsts.ID_NB_CANDIDATES);

            // The current iteration may be absent, so NumIterations keeps its previous value when
            // the setting is null instead of failing the unboxing cast.
            if (metamodel.get_Setting(MMConsts.ID_CURRENT_ITERATION) != null)
                NumIterations = (int)metamodel.get_Setting(MMConsts.ID_CURRENT_ITERATION);
            CurrentParetoPercentage = (double)metamodel.get_Setting(MMConsts.ID_CURRENT_PARETO_PERCENTAGE);
            CurrentStabilityPercentage = (double)metamodel.get_Setting(MMConsts.ID_CURRENT_STABILITY_PERCENTAGE);

        }

        /// <summary>
        /// Sets writable properties only (no active mode handling)
        /// </summary>
        public override void SetWritableProperties(IFullContext context, ReadOnlyDictionary<string, object> properties)
        {
            // Sets all twelve writable inputs and none of the outputs; each value is unboxed to
            // the member type, so the dictionary must hold every key with that type.
            NumberOfInitialSamples = (int)properties["NumberOfInitialSamples"];
            NumSamplesPerIter = (int)properties["NumSamplesPerIter"];
            ParetoPercentage = (double)properties["ParetoPercentage"];
            StabilityCriterion = (double)properties["StabilityCriterion"];
            MutationProbability = (double)properties["MutationProbability"];
            CrossoverProbability = (double)properties["CrossoverProbability"];
            MaxNumIterations = (int)properties["MaxNumIterations"];
            RandomGeneratorSeed = (int)properties["RandomGeneratorSeed"];
            MaxNumCycles = (int)properties["MaxNumCycles"];
            TypeOfDiscCrossover = (OptimizationModelDataObject.enumTypeOfDiscCrossover)properties["TypeOfDiscCrossover"];
            TypeOfInitialSampling = (OptimizationModelDataObject.enumTypeOfInitialSampling)properties["TypeOfInitialSampling"];
            MaxNumCandidates = (int)properties["MaxNumCandidates"];
        }

        /// <summary>
        /// Raises change notifications for seven output members under a write lock, so views
        /// showing them refresh after a run.
        /// </summary>
        public override void FinalizeRun(IFullContext context)
        {
            using (Container.LockForWrites(context))
            {
                // The names come from member expressions, so renaming a member keeps these
                // notification names in step.
                SignalPropertyChanges(new string[]
                {
                    PropertiesChangedEventArgs.GetPropertyName(()=>CurrentParetoPercentage),
                    PropertiesChangedEventArgs.GetPropertyName(()=>CurrentStabilityPercentage),
                    PropertiesChangedEventArgs.GetPropertyName(()=>NumIterations),
                    PropertiesChangedEventArgs.GetPropertyName(()=>NumberOfEvaluations),
                    PropertiesChangedEventArgs.GetPropertyName(()=>NumberOfDuplicates),
                    PropertiesChangedEventArgs.GetPropertyName(()=>NumberOfFailures),
                    PropertiesChangedEventArgs.GetPropertyName(()=>NumCandidates)
                });
            }
        }
       
        #endregion
        /// <summary>
        /// After the base refresh, switches the sampling type to constrained sampling while the
        /// container has enabled parameter relationships, and switches it back when they are gone.
        /// </summary>
        public override sealed void Refresh(bool updateFromSpec)
        {
            base.Refresh(updateFromSpec);

            // Only refreshes from the spec with a parametric context change the sampling type;
            // other refreshes leave it as it is.
            if (updateFromSpec && ModelObj.ParametricContext != null)
            {
                // Example: the type is E_OSF when relationships appear, so E_OSF is saved and
                // constrained sampling is set; when the relationships are removed, E_OSF is
                // restored.
                if (ModelObj.ParametricContext.ParameterRelationshipDataCache.HasEnabledParameterRelationship(Container))
                {
                    // '_eTypeOfInitialSampling' was used to save TypeOfInitialSampling value before it is changed at refresh time
                    // so the change of TypeOfInitialSampling can be reverted when the new set does not have ParameterRelationships anymore
                    if (TypeOfInitialSampling != OptimizationModelDataObject.enumTypeOfInitialSampling.E_ConstrainedSampling)
                        _eTypeOfInitialSampling = TypeOfInitialSampling;
                    TypeOfInitialSampling = OptimizationModelDataObject.enumTypeOfInitialSampling.E_ConstrainedSampling;
                }
                else
                {
                    // The saved value is restored only while the type is still constrained
                    // sampling, so a type the user chose meanwhile is kept.
                    if (TypeOfInitialSampling == OptimizationModelDataObject.enumTypeOfInitialSampling.E_ConstrainedSampling)
                        TypeOfInitialSampling = _eTypeOfInitialSampling;
                }
            }
        }
        #region Overrides of BaseOptimizationMethodDataObject

        /// <summary>
        /// An iterator, so the lookups in data, including the NumberOfEvaluations cast, run only
        /// when the sequence is enumerated, not when the method is called.
        /// </summary>
        public override IEnumerable<string> GetApplicableMembers(IDictionary<string, object> data)
        {
            int nbPoints = (int)data["NumberOfEvaluations"];

            yield return "TypeOfInitialSampling";
            // The seed and cycle count are listed only for E_OSF sampling, so PushNewProperties
            // sends them to the metamodel only in that case.
            if ((OptimizationModelDataObject.enumTypeOfInitialSampling)data["TypeOfInitialSampling"] == OptimizationModelDataObject.enumTypeOfInitialSampling.E_OSF)
            {
                yield return "RandomGeneratorSeed";
                yield return "MaxNumCycles";
            }
            yield return "NumberOfInitialSamples";
            yield return "NumSamplesPerIter";
            yield return "ParetoPercentage";
            yield return "StabilityCriterion";
            yield return "MaxNumIterations";
            yield return "MutationProbability";
            yield return "CrossoverProbability";
            yield return "MaxNumCandidates";

            // These flags come from the model's parameter cache, not from data, so the result also
            // depends on the parameters in the model.
            bool hasDiscrete = this.ModelObj.ParametricContext.ParameterDataCache.HasDiscrete;
            bool hasContWithManufVal = this.ModelObj.ParametricContext.ParameterDataCache.HasContinuousWithManufacturableValues;
            bool hasContinuous = this.ModelObj.ParametricContext.ParameterDataCache.HasContinuous;

            // Example: only discrete parameters give TypeOfDiscCrossover and
            // MaximumNumberOfPermutations; discrete plus continuous parameters give
            // TypeOfDiscCrossover only.
            if (hasDiscrete || hasContWithManufVal)
            {
                yield return "TypeOfDiscCrossover";

                if (!hasContinuous)
                    yield return "MaximumNumberOfPermutations";
            }

            // Converged is always listed; the outputs below are listed only when their values pass
            // these thresholds.
            yield return "Converged";
            // The current percentages are listed only when positive, so a value of 0 hides them.
            if ((double)data["CurrentParetoPercentage"] > 0)
                yield return "CurrentParetoPercentage";
            if ((double)data["CurrentStabilityPercentage"] > 0)
                yield return "CurrentStabilityPercentage";
            // Iterations, evaluations and failures are listed at zero or more, so a negative
            // stored value hides them.
            if ((int)data["NumIterations"] >= 0)
                yield return "NumIterations";
            if (nbPoints >= 0)
                yield return "NumberOfEvaluations";
            if ((int)data["NumberOfFailures"] >= 0)
                yield return "NumberOfFailures";

            // The sample set size and candidate count are listed on every call, whatever their
            // values.
            yield return "SampleSetSize";
            yield return "NumCandidates";
        }

        /// <summary>
        /// The active properties are the same list as the applicable members, in the same order.
        /// </summary>
        public override IEnumerable<string> GetActiveProperties(IDictionary<string, object> data)
        {
            return GetApplicableMembers(data);
        }

        public override BaseOptimizerDefinition GetOptimizerDefinition()
        {
            return _optimDefinition;
        }

        /// <summary>
        /// Snapshots the properties under a read lock, records every applicable member as a name
        /// and string pair, and writes the writable inputs to the adapted object's settings.
        /// </summary>
        public override void PushNewProperties(Melmedex.Core.Commands.IFullContext context, List<Pair<string, string>> modelProperties)
        {
            ReadOnlyDictionary<string, object> properties;
            // The lock is held only while the snapshot is taken; the loop below works on that
            // snapshot.
            using (Container.LockForReads(context))
            {
                properties = GetProperties();
            }

            // The applicable list acts as a filter: an input it omits, such as RandomGeneratorSeed
            // without E_OSF sampling, is neither recorded nor pushed.
            foreach (string member in GetApplicableMembers(properties))
            {
                object value = properties[member];
                // A null value is recorded as an empty string; every other value is recorded
                // through ToString.
                modelProperties.Add(new Pair<string, string>(member, (value != null ? value.ToString() : string.Empty)));

                // Only the writable inputs reach the adapted object, each under its member name
                // with an "ID_" prefix; outputs and Converged reach only modelProperties.
                switch (member)
                {
                    case "NumberOfInitialSamples":
                        ModelObj.AdaptedObject.put_Setting("ID_NumberOfInitialSamples", value);
                        break;
                    case "NumSamplesPerIter":
                        ModelObj.AdaptedObject.put_Setting("ID_NumSamplesPerIter", value);
                        break;
                    case "ParetoPercentage":
                        ModelObj.AdaptedObject.put_Setting("ID_ParetoPercentage", value);
                        break;
                    case "StabilityCriterion":
                        ModelObj.AdaptedObject.put_Setting("ID_StabilityCriterion", value);
                        break;
                    case "MutationProbability":
                        ModelObj.AdaptedObject.put_Setting("ID_MutationProbability", value);
                        break;
                    case "CrossoverProbability":
                        ModelObj.AdaptedObject.put_Setting("ID_CrossoverProbability", value);
                        break;
                    case "MaxNumIterations":
                        ModelObj.AdaptedObject.put_Setting("ID_MaxNumIterations", value);
                        break;
                    case "RandomGeneratorSeed":
                        ModelObj.AdaptedObject.put_Setting("ID_RandomGeneratorSeed", value);
                        break;
                    case "MaxNumCycles":
                        ModelObj.AdaptedObject.put_Setting("ID_MaxNumCycles", value);
                        break;
                    case "TypeOfDiscCrossover":
                        ModelObj.AdaptedObject.put_Setting("ID_TypeOfDiscCrossover", value);
                        break;
                    case "TypeOfInitialSampling":
                        ModelObj.AdaptedObject.put_Setting("ID_TypeOfInitialSampling", value);
                        break;
                    case "MaxNumCandidates":
                        ModelObj.AdaptedObject.put_Setting("ID_MaxNumCandidates", value);
                        break;
                    default: // Do nothing
                        break;
                }
            }

            // Overriding this so that the content of the options is empty, as in PushNewProperties we pass the name/value directly through the metamodel.
            ModelObj.InitLogFile(context, false);

            // The method identifier is set last, after the inputs and the log file; it is the same
            // string MethodType returns.
            ModelObj.AdaptedObject.put_Setting("ID_MethodID", "MELMEDEX_MOGA");
        }
        #endregion
        #region API Related

        #region Charts
        /// <summary>
        /// Curves 0 and 2 are the fixed limits, labelled with the configured Pareto and stability
        /// values; curves 1 and 3 are the measured percentages; other indices give null.
        /// </summary>
        public override string GetLabel(int idxCurve)
        {
            switch (idxCurve)
            {
                case 0: return Message.Format("Maximum Allowable Pareto Percentage = {0}", ParetoPercentage);
                case 1: return Message.Format("Pareto Percentage");
                case 2: return Message.Format("Convergence Stability Percentage = {0}", StabilityCriterion);
                case 3: return Message.Format("Stability Percentage");
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Curve 0 is drawn as an upper limit and curve 2 as a lower limit; every other index,
        /// including out-of-range ones, is a normal curve.
        /// </summary>
        public override enumCurveType GetCurveType(int idxCurve)
        {
            switch (idxCurve)
            {
                case 0: return enumCurveType.UpperLimit;
                case 2: return enumCurveType.LowerLimit;
                default:
                    return enumCurveType.Normal;
            }
        }

        /// <summary>
        /// Group 0 is the Pareto criterion and group 1 the stability criterion; any other index
        /// gives an empty label.
        /// </summary>
        public override string GetGroupLabel(int idxGroup)
        {
            switch (idxGroup)
            {
                case 0:
                    return Message.Format("Pareto criterion");
                case 1:
                    return Message.Format("Stability criterion");
            }
            return string.Empty;
        }
        /// <summary>
        /// Both axes plot iterations against percentage; an axis other than X or Y gets null.
        /// </summary>
        public override string GetAxisLabel(ChartAxes chartAxes)
        {
            switch (chartAxes)
            {
                case ChartAxes.XAxis:
                    return Message.Format("Number of iterations");

                case ChartAxes.YAxis:
                    return Message.Format("Percentage");

                default:
                    return null;
            }                        
        }

        /// <summary>
        /// Four curves, matching the indices 0 to 3 that GetLabel handles.
        /// </summary>
        public override int GetNbCurves()
        {
            return 4;
        }
        #endregion

        #region Groups
        /// <summary>
        /// Two groups, each with two curves, which gives the four curves that GetNbCurves reports.
        /// </summary>
        public override int GetNbGroup()
        {
            return 2;
        }

        public override int GetNbCurvesInCurrentGroup(int idxGroup)
        {
            switch (idxGroup)
            {
                case 0: return 2;
                case 1: return 2;
                default: return 0;
            }
        }
        #endregion
        #endregion
        #region *V151 : DataFabric*

        #region Analysis changes

        /// <summary>
        /// Returns CannotRunReasons to check at solve time
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<CannotRunReasons> CannotRunReasonsToCheck()
        {
            // These three reasons are exactly the ones that CheckCannotRunReasons and
            // UpdateQuickHelpId handle in this class.
            yield return CannotRunReasons.OPT_NoGoal;
            yield return CannotRunReasons.OPT_NotEnoughSamples;
            yield return CannotRunReasons.OPT_MOGATooManySamplesPerIteration;
        }

        /// <summary>
        /// Returns true when this class handled the reason and sets cannotRun accordingly; other
        /// reasons go to the base class.
        /// </summary>
        public override bool CheckCannotRunReasons(CannotRunReasons reason, object[] data, out bool cannotRun)
        {
            cannotRun = false;
            switch (reason)
            {
                case CannotRunReasons.OPT_NoGoal:

                    {
                        // The goal checker is expected at index 1 of data; a run with no
                        // objectives cannot start.
                        GoalSetChecker checker = (GoalSetChecker)data[1];
                        cannotRun = checker.NumObjectives == 0;
                    }
                    return true;
                case CannotRunReasons.OPT_NotEnoughSamples:

                    {
                        // The parameter cache is expected at index 0 of data.
                        ParameterDataCache cache = (ParameterDataCache)data[0];

                        // Both sample counts must reach the enabled parameter count; with 5
                        // enabled parameters, 100 initial and 3 per iteration, the run is blocked.
                        cannotRun = NumberOfInitialSamples < cache.EnabledParameterCount ||
                            NumSamplesPerIter < cache.EnabledParameterCount;
                    }
                    return true;
                case CannotRunReasons.OPT_MOGATooManySamplesPerIteration:
                    {
                        // Example: 50 initial samples with 100 per iteration blocks the run; 100
                        // and 50 passes.
                        cannotRun = NumberOfInitialSamples < NumSamplesPerIter;
                    }
                    return true;
                default:
                    // The base class sets cannotRun and the return value for any other reason.
                    return base.CheckCannotRunReasons(reason, data, out cannotRun);
            }
        }

        #endregion

        #region InfoBar quickhelp
        /// <summary>
        /// Returns quickhelp id for the given CannotRun reasons
        /// </summary>
        /// <param name="reasons"></param>
        /// <returns></returns>
        public override string UpdateQuickHelpId(IEnumerable<CannotRunReasons> reasons)
        {
                   // The first reason in the sequence that matches one of the three cases decides
                   // the id, so the order of the reasons matters.
                   foreach (CannotRunReasons reason in reasons)
                   {
                       switch (reason)
                       {
                           case CannotRunReasons.OPT_NotEnoughSamples:
                            {
                                return "wb2qh_DXOPTmoga";
                            }
                           case CannotRunReasons.OPT_MOGATooManySamplesPerIteration:                            
                            {
                                return "wb2qh_DXOPTmogasm";
                            }
                           case CannotRunReasons.OPT_NoGoal:                            
                            {
                                return "wb2qh_DXOPTmoganogoal";
                            }
                           default:
                               break;
                       }
                   }
            // An empty string means no reason in the sequence has a help id here, including an
            // empty sequence.
            return string.Empty;
        }
    }
    #endregion

    #endregion
}
