namespace Melmedex.DesignXplorer.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.DesignXplorer.MetaModelManager;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Model object of Optimization to support the genetic algorithm based optimization method
    /// </summary>
    [DataEntity(EntityType, ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:Optimization",
        MemberApplicabilityHandler = typeof(BaseOptimizationMethodDataObjectMemberApplicabilityHandler),
        IsParameterizable = false, Exposure = ExposureLevel.Low)]
    public class AmoOptimizationDataObject : BaseOptimizationMethodDataObject
    {
        /// <summary>
        /// Data entity type name.
        /// This constant must be consistent with the DataEntity attribute above.
        /// <note type="caution">This value cannot change once the extension is released.</note>
        /// Made public to facilitate migration and upgrade to the future versions, if GA method is removed or renamed.
        /// (if we want to remove or rename it, we need to edit associated dataImportHints.xml )
        /// </summary>
        public const string EntityType = "AmoOptimization";

        /// <summary>
        /// The type of initial sampling selected before constrained sampling was forced.
        /// </summary>
        private OptimizationModelDataObject.enumTypeOfInitialSampling _eTypeOfInitialSampling;

        /// <summary>
        /// Convenience internal reference to the optimisation definition object used by this method.
        /// </summary>
        private readonly AMOOptimizerDefinition _optimDefinition = new AMOOptimizerDefinition();

        #region Fields and Properties
        /// <summary>
        /// The number of initial samples to be generated. This option controlls the number of samples which are generated prior to 
        /// starting the Multi-objective Genetic Algorithm. The bounds on this value are 2 and 10000, but it must be an order of magnitude 
        /// higher than the number of parameters. 
        /// </summary>
        [Spec(Label = "Number of Initial Samples", Default = 100, Min = 2, Max = 10000, Group = "Optimization", Exposure = ExposureLevel.Low)]
        public int NumberOfInitialSamples;

        /// <summary>
        /// The number of additional samples generated per iteration. The bounds on this value are 2 and 10000.
        /// </summary>
        [Spec(Label = "Number of Samples Per Iteration", Default = 50, Min = 2, Max = 10000, Group = "Optimization", Exposure = ExposureLevel.Low)]
        public int NumSamplesPerIter;

        /// <summary>
        /// The maximum fraction of pareto front accepted to be significantly different from the previous iteration. The bounds on this value are 1%
        /// and 99%. This criterion determines the convergence of the optimization process.
        /// </summary>
        [Spec(Label = "Maximum Allowable Pareto Percentage", Default = 70, Min = 1, Max = 99, Group = "Optimization", Exposure = ExposureLevel.Low, ExpressionAllowed = false)]
        public Double ParetoPercentage;

        /// <summary>
        /// A measure of how much the candidate designs delta in terms of objective function values are accepted between iterations, expressed as a percent. 
        /// If this criterion is satisfied and the pareto front stability criterion is also satisfied, the optimization will stop.
        /// </summary>
        [Spec(Label = "Convergence Stability Percentage", Default = 0, Min = 0, Max = 100, Group = "Optimization", Exposure = ExposureLevel.Low, ExpressionAllowed = false)]
        public Double StabilityCriterion;

        /// <summary>
        /// The mutation probability during the multi-objective genetic algorithm.
        /// </summary>
		[Spec(Label = "Mutation Probability", Default = 0.01, Min = 0, Max = 1, Group = "Optimization", Exposure = ExposureLevel.Intermediate, ExpressionAllowed = false)]
        public Double MutationProbability;

        /// <summary>
        /// The crossover probability during the multi-objective genetic algorithm.
        /// </summary>
        [Spec(Label = "Crossover Probability", Default = 0.98, Min = 0, Max = 1, Group = "Optimization", Exposure = ExposureLevel.Intermediate, ExpressionAllowed = false)]
        public Double CrossoverProbability;

        /// <summary>
        /// The maximum number of iterations of the NSGAII algorithm.
        /// </summary>
        [Spec(Label = "Maximum Number of Iterations", Default = 20, Min = 2, Group = "Optimization", Exposure = ExposureLevel.Low)]
        public int MaxNumIterations;

        /// <summary>
        /// The seed for the random generator used in optimization. Used only if a sampling method is chosen which requires a random number generator.
        /// </summary>
        [Spec(Label = "Random Generator Seed", DeprecatedAlias = "RandomSeedGenerator", Default = 0, Min = 0, Group = "Optimization", Exposure = ExposureLevel.Intermediate)]
        public int RandomGeneratorSeed;

        /// <summary>
        /// The maximum number of cycles or generations in the NSGAII algorithm.
        /// </summary>
		[Spec(Label = "Maximum Number Of Cycles", Group = "Optimization", Default = 10, Min = 1, Exposure = ExposureLevel.Intermediate)]
        public int MaxNumCycles;

        /// <summary>
        /// The type of sampling selected by the user
        /// </summary>
        [Spec(Label = "Type of Initial Sampling", Default = OptimizationModelDataObject.enumTypeOfInitialSampling.E_Screening, Group = "Optimization", Exposure = ExposureLevel.Intermediate)]
        public OptimizationModelDataObject.enumTypeOfInitialSampling TypeOfInitialSampling;

        /// <summary>
        /// The type of discrete crossover method selected by the user
        /// </summary>
        [Spec(Label = "Type of Discrete Crossover", Default = OptimizationModelDataObject.enumTypeOfDiscCrossover.E_ONE_POINT_CROSS, Group = "Optimization", Exposure = ExposureLevel.Advanced)]
        public OptimizationModelDataObject.enumTypeOfDiscCrossover TypeOfDiscCrossover;

        /// <summary>
        /// The maximum number of candidates that the Optimization method returns upon completion.
        /// </summary>
		[Spec(Label = "Maximum Number of Candidates", Default = 3, Min = 1, Group = "Optimization", Exposure = ExposureLevel.Low)]
        public int MaxNumCandidates;

        /// <summary>
        /// Gets the percentage average Pareto distance of the samples in the iteration versus the samples in the previous one. This value is read only.
        /// </summary>
        [Spec(
            Label = "Pareto Percentage",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Metamodel,    // See update function below
            Group = "Optimization Status",
            Exposure = ExposureLevel.Low,
            ExpressionAllowed = false)]
        public Double CurrentParetoPercentage;

        /// <summary>
        /// Gets the current measure of delta in input-output parameter values in the generated candidates, expressed in percent. This value is read only.
        /// </summary>
        [Spec(
            Label = "Stability Percentage",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Metamodel,    // See update function below
            Group = "Optimization Status",
            Exposure = ExposureLevel.Low,
            ExpressionAllowed = false)]
        public Double CurrentStabilityPercentage;

        /// <summary>
        /// Gets the current iteration of the optimization. This value is read only.
        /// </summary>
        [Spec(
            Label = "Number of Iterations",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Metamodel,    // See update function below
            Group = "Optimization Status",
            Exposure = ExposureLevel.Low)]
        public int NumIterations;

        /// <summary>
        /// Gets the number of function evaluatins so far. This value is read only.
        /// </summary>
        [Spec(
            Label = "Number of Evaluations",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Metamodel,    // See update function below
            Group = "Optimization Status",
            Exposure = ExposureLevel.Low)]
        public int NumberOfEvaluations;

        /// <summary>
        /// Gets the size of the samples set created at the beginning.
        /// </summary>
        [Spec(
            Label = "Size of Generated Sample Set",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Metamodel,    // See update function below
            Group = "Optimization Status",
            Exposure = ExposureLevel.Low)]
        public int SampleSetSize;

        /// <summary>
        /// Gets the number of failed tests during the optimization. This value is read only. The samples that failed are not considered in the 
        /// Pareto-front convergence decision rule.
        /// </summary>
        [Spec(
            Label = "Number of Failures",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Metamodel,    // See update function below
            Group = "Optimization Status",
            Exposure = ExposureLevel.Low)]
        public int NumberOfFailures;

        /// <summary>
        /// Gets the number of candidates in the final set. This value is read only.
        /// </summary>
        [Spec(
            Label = "Number of Candidates",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Metamodel,    // See update function below
            Group = "Optimization Status",
            Exposure = ExposureLevel.Low)]
        public int NumCandidates;

        /// <summary>
        /// Gets the number of duplicates found during the co-opting step of the algorithm. This value is read only.
        /// Same function evaluations are not considered.
        /// </summary>
        [Spec(
            Label = "Number of Duplicates",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Metamodel, // See update function below
            Group = "Internal",
            Exposure = ExposureLevel.Always)]
        public int NumberOfDuplicates;

        /// <summary>
        /// Is true if the optimization converged.
        /// </summary>
        [Spec(
            Label = "Converged", 
            Access = SpecAccess.ReadOnly, 
            Usage = SpecUsage.Metamodel, 
            Group = "Optimization Status",
            Exposure = ExposureLevel.Low,
            IsPersistent = false)]
        public bool? Converged
        {
            get
            {
                // This value is computed on each read and not persisted, so it reflects the
                // current solve state, not a stored flag.
                return GetIsConverged();
            }
        }
        #endregion

        #region Construction
        /// <summary>
        /// Constructs a new instance of the optimization object.
        /// </summary>
        /// <param name="name">Data entity name.</param>
        /// <param name="owningContainer">The container of the entity.</param>
        public AmoOptimizationDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }

        public AmoOptimizationDataObject(OptimizationModelDataObject modelObj, string name, DataObjectContainer owningContainer)
            : base(modelObj, name, owningContainer)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Current schema version.
        /// V2: Change StabilityCriterion default value from 2% to 0%.
        /// </summary>
        public override int Version
        {
            get
            {
                // Version 2 marks the data where the stability criterion default changed, and the
                // persisted-data upgrade checks for version 1 against it.
                return 2;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Method invoked just after data values have been set owned properties.
        /// </summary>
        /// <param name="propertyChanges">Dictionary of changed properties. The newly updated values are in the DataObject itself, but 
        ///     since this dictionary is immutable it may be used to compare old and new values if overriding classes need this information.
        /// </param>
        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            if (propertyChanges.Count > 0)
            {
                bool NumberOfInitialSamplesChange = propertyChanges.ContainsKey("NumberOfInitialSamples");
                bool NumSamplesPerIterChange = propertyChanges.ContainsKey("NumSamplesPerIter");

                // Only the two sample counts affect these run checks, so other property edits skip
                // the re-check.
                if (NumberOfInitialSamplesChange || NumSamplesPerIterChange)
                {
                    if (ModelObj != null && ModelObj.ParametricContext != null)
                    {
                        // Both sample checks run here, since either count can break either rule.
                        // The base class handler is still called afterwards, on every path.
                        ModelObj.State.CheckCannotRunReasons(CannotRunReasons.OPT_NotEnoughSamples, ModelObj.ParametricContext.ParameterDataCache);
                        ModelObj.State.CheckCannotRunReasons(CannotRunReasons.OPT_AMOTooManySamplesPerIteration, ModelObj.ParametricContext.ParameterDataCache);
                    }
                }
            }

            base.HandlePropertyChanges(propertyChanges);
        }

        /// <summary>
        /// Called by the framework when this entity and all its children have been read from persistence media, and allow to upgrade persisted data
        /// using dataPairs key value pairs.
        /// </summary>
        /// 
        /// <param name="dataPairs">PersistedKey Value pairs loaded from the process: these pairs may have been upgraded at this point.</param>
        /// <param name="context">Service context provider.</param>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);

            // Nothing more to do if not loaded
            if (!this.ModelObj.IsLoaded)
            {
                return;
            }

            // Default stability criterion has been modified from 2% to 0% in version 2 
            if (this.PersistedVersion == 1)
            {
                // Only version 1 data is reset: a stored value of 2 there may simply be the old
                // default, while later versions keep whatever was saved. The reset is skipped when
                // the model is not loaded, because the early return above comes first.
                this.StabilityCriterion = 0;
            }
        }
        #endregion

        #region Default Values
        /// <summary>
        /// Refreshes optimization setting values using the latest values specified in TypeSpec.
        /// </summary>
        public sealed override void RefreshDefaultValues() 
        {
            base.RefreshDefaultValues();

            // These must match the Spec defaults and the TypeSpec override below, so that a
            // refresh and a fresh object agree.
            NumberOfInitialSamples = 100;
            NumSamplesPerIter = 50;
        }

        /// <summary>
        /// Refreshes the default values in the TypeSpec. Calls into base to allow cascading retrieval of updated TypeSpecs
        /// from base classes that may have the relevant values.
        /// </summary>
        public sealed override void RefreshTypeSpecDefaultValues()
        {
            base.RefreshTypeSpecDefaultValues();

            ((DataSpec)this.TypeSpec).GetMember("NumberOfInitialSamples").Default = 100;
            ((DataSpec)this.TypeSpec).GetMember("NumSamplesPerIter").Default = 50;
        }

        #endregion

        #region Description

        /// <summary>
        /// Returns the large caption for the AMO method.
        /// </summary>
        /// <returns>The large caption for the AMO method.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string Caption()
        {
            return Message.Format("Adaptive Multiple-Objective");
        }

        /// <summary>
        /// Returns the larger description for the AMO method.
        /// </summary>
        /// <returns>The larger description for the AMO method.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string Description()
        {
            return Message.Format("The Adaptive Multiple-Objective method is a variant of the popular NSGA-II (Non-dominated Sorted Genetic Algorithm-II) based on controlled elitism concepts. It supports multiple objectives and constraints and aims at finding the global optimum. It is limited to continuous and manufacturable input parameters.");
        }

        /// <summary>
        /// Returns the string representation of the configuration for the AMO method.
        /// </summary>
        /// <returns>The string representation of the configuration of the AMO method.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string Configuration()
        {
            return Message.Format("Generate {0} samples initially, {1} samples per iteration and find {2} candidates in a maximum of {3} iterations.", NumberOfInitialSamples, NumSamplesPerIter, MaxNumCandidates, MaxNumIterations);
        }

        /// <summary>
        /// Returns the status of the optimization.
        /// </summary>
        /// <returns>The status of the last solve of the optimization.</returns>
        public override string Status()
        {
            if (this.Converged != null)
            {
                if (this.Converged.Value)
                {
                    // if converged after the first inital iteration
                    if (this.NumIterations < 2)
                    {
                        // Converged because everything has been evaluated
                        return Message.Format("Converged after {0} evaluations, because all permutations have been evaluated.", this.NumberOfEvaluations);
                    }

                    // Converged 
                    return Message.Format("Converged after {0} evaluations.", this.NumberOfEvaluations);
                }
                else
                {
                    // This message needs both an empty sample set and a no-feasible-point solve
                    // status. Any other non-converged outcome reports "Not Converged".
                    if (this.SampleSetSize == 0 && this.ModelObj.SolveStatus == enumMMSolveStatus.MM_COMPLETED_NO_FEASIBLE_POINT)
                    {
                        return Message.Format("No feasible point.");
                    }
                    else
                    {
                        return Message.Format("Not Converged.");
                    }
                }
            }
            // A null Converged value means there is no status to report, so an empty string is
            // shown instead of a message.
            return string.Empty;
        }

        #endregion

        #region Refresh State

        /// <summary>
        /// Refresh state just after insertion.
        /// </summary>
        public override void RefreshState_OnInsert()
        {
            if (ModelObj != null && ModelObj.ParametricContext != null)
            {
                // Both sample checks run when the object is inserted, so a new method starts with
                // its can-run state already computed.
                ModelObj.State.CheckCannotRunReasons(CannotRunReasons.OPT_NotEnoughSamples, ModelObj.ParametricContext.ParameterDataCache);
                ModelObj.State.CheckCannotRunReasons(CannotRunReasons.OPT_AMOTooManySamplesPerIteration, ModelObj.ParametricContext.ParameterDataCache);
            }
        }

        /// <summary>
        /// Refresh dirty state from ParameterDataCache changes.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments, containing information about which properties changed.</param>
        /// <remarks>
        /// We don't use this function in the base class because only the optimization methods affected
        /// by EnabledParameterCount need to recompute this reason to run.
        /// </remarks>
        public override void RefreshState_OnParameterDataCacheChanged(object sender, PropertiesChangedEventArgs e)
        {
            base.RefreshState_OnParameterDataCacheChanged(sender, e);
            ParameterDataCache cache = sender as ParameterDataCache;

            if (cache != null)
            {
                var changedProperties = e.ChangedProperties;
                string EnabledParameterCountKey = PropertiesChangedEventArgs.GetPropertyName(() => cache.EnabledParameterCount);

                // Only the NotEnoughSamples check depends on the parameter count. The
                // too-many-samples check compares the two sample counts only and does not need
                // re-running here.
                if (changedProperties.ContainsKey(EnabledParameterCountKey))
                {
                    if (ModelObj != null)
                    {
                        // ParametricContext is not null-checked on this path, unlike the sibling
                        // handlers.
                        ModelObj.State.CheckCannotRunReasons(CannotRunReasons.OPT_NotEnoughSamples, (ModelObj.ParametricContext.ParameterDataCache));
                    }
                }
            }
        }
        #endregion

        #region Model notification methods

        /// <summary>
        /// Retrieve properties values from MetaModel into this method object.
        /// </summary>
        /// <param name="metamodel">The MetaModel which properties are the source.</param>
        public override void RetrievePropertiesValues(IDXMetaModel metamodel)
        {
            base.RetrievePropertiesValues(metamodel);

            // Each setting is unboxed with a cast, so the solver must return exactly int or double
            // for each key. A mismatch throws an InvalidCastException.
            this.SampleSetSize = (int)metamodel.get_Setting("ID_SampleSetSize");
            this.NumberOfEvaluations = (int)metamodel.get_Setting("ID_NumEvaluations");
            this.NumberOfDuplicates = (int)metamodel.get_Setting("ID_NumDuplicates");
            this.NumberOfFailures = (int)metamodel.get_Setting("ID_NumFailures");
            this.MaxNumCandidates = (int)metamodel.get_Setting("ID_MaxNumCandidates");
            this.NumCandidates = (int)metamodel.get_Setting("ID_NumCandidates");

            this.NumberOfInitialSamples = (int)metamodel.get_Setting("ID_NumberOfInitialSamples");
            this.NumSamplesPerIter = (int)metamodel.get_Setting("ID_NumSamplesPerIter");
            this.ParetoPercentage = (double)metamodel.get_Setting("ID_ParetoPercentage");
            this.StabilityCriterion = (double)metamodel.get_Setting("ID_StabilityCriterion");
            this.MutationProbability = (double)metamodel.get_Setting("ID_MutationProbability");
            this.CrossoverProbability = (double)metamodel.get_Setting("ID_CrossoverProbability");
            this.MaxNumIterations = (int)metamodel.get_Setting("ID_MaxNumIterations");
            this.RandomGeneratorSeed = (int)metamodel.get_Setting("ID_RandomGeneratorSeed");
            this.MaxNumCycles = (int)metamodel.get_Setting("ID_MaxNumCycles");
            this.TypeOfDiscCrossover = (OptimizationModelDataObject.enumTypeOfDiscCrossover)metamodel.get_Setting("ID_TypeOfDiscCrossover");
            this.TypeOfInitialSampling = (OptimizationModelDataObject.enumTypeOfInitialSampling)metamodel.get_Setting("ID_TypeOfInitialSampling");
            // The solver reports its current iteration under a key whose name differs from the
            // property name.
            this.NumIterations = (int)metamodel.get_Setting("ID_CurrentIteration");
            this.CurrentParetoPercentage = (double)metamodel.get_Setting("ID_CurrentParetoPercentage");
            this.CurrentStabilityPercentage = (double)metamodel.get_Setting("ID_CurrentStabilityPercentage");
        }

        /// <summary>
        /// Retrieve variable settings from MetaModel into this method object.
        /// </summary>
        /// <remarks>Properties that have the SpecUsage.Metamodel attribute set usually have their values populated
        /// through a call to this method.</remarks>
        /// <param name="metamodel">The IDXMetamodel object to retrieve variable settings from.</param>
        public override void RetrieveReadOnlyPropertiesValues(IDXMetaModel metamodel)
        {
            base.RetrieveReadOnlyPropertiesValues(metamodel);
            // Unlike the full retrieval above, this leaves the user-editable settings untouched
            // and reads only the status values from the solver.
            this.SampleSetSize = (int)metamodel.get_Setting("ID_SampleSetSize");
            this.NumberOfEvaluations = (int)metamodel.get_Setting("ID_NumEvaluations");
            this.NumberOfDuplicates = (int)metamodel.get_Setting("ID_NumDuplicates");
            this.NumberOfFailures = (int)metamodel.get_Setting("ID_NumFailures");
            this.NumCandidates = (int)metamodel.get_Setting("ID_NumCandidates");
            this.NumIterations = (int)metamodel.get_Setting("ID_CurrentIteration");
            this.CurrentParetoPercentage = (double)metamodel.get_Setting("ID_CurrentParetoPercentage");
            this.CurrentStabilityPercentage = (double)metamodel.get_Setting("ID_CurrentStabilityPercentage");
        }

        /// <summary>
        /// Gets the list of the properties to show or hide from/to the user.
        /// </summary>
        /// <param name="data">Properties that are going to be updated.</param>
        /// <returns>
        /// The list of the properties to show or hide from/to the user. These concern the properties that the user
        /// can edit in the property table during solve.
        /// </returns>
        public override IEnumerable<string> GetApplicableMembers(IDictionary<string, object> data)
        {
            yield return "TypeOfInitialSampling";
            // The seed and cycle count apply only to E_OSF sampling, so they are hidden for every
            // other sampling type. The cast throws if the data has no TypeOfInitialSampling entry.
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
            // This dereferences ModelObj and ParametricContext without null checks, so it needs a
            // loaded model with a parametric context.
            bool HasDisc = this.ModelObj.ParametricContext.ParameterDataCache.HasDiscrete;
            bool HasConMan = this.ModelObj.ParametricContext.ParameterDataCache.HasContinuousWithManufacturableValues;
            if ((HasDisc || HasConMan))
            {
                yield return "TypeOfDiscCrossover";

                // The permutation count is shown only when every parameter is discrete or
                // manufacturable. With any plain continuous parameter, the number of permutations
                // is unbounded.
                if (!this.ModelObj.ParametricContext.ParameterDataCache.HasContinuous)
                {
                    // Max number of permut is useful to explain the number of samples that should be generated to evaluate all permutations
                    // of an optimization having discrete AND manufacturable continuous parameters.                    
                    yield return "MaximumNumberOfPermutations";
                }
            }

            yield return "Converged";
            // The Pareto percentage is shown only when it is strictly positive. The other status
            // values are also shown at 0, so they appear before the first iteration reports.
            if ((double)data["CurrentParetoPercentage"] > 0.00)
            {
                yield return "CurrentParetoPercentage";
            }
            if ((double)data["CurrentStabilityPercentage"] >= 0.00)
            {
                yield return "CurrentStabilityPercentage";
            }
            if ((int)data["NumIterations"] >= 0)
            {
                yield return "NumIterations";
            }
            if ((int)data["NumberOfEvaluations"] >= 0)
            {
                yield return "NumberOfEvaluations";
            }
            if ((int)data["NumberOfFailures"] >= 0)
            {
                yield return "NumberOfFailures";
            }
            yield return "SampleSetSize";
            yield return "NumCandidates";
        }

        /// <summary>
        /// Gets the list of the properties to show or hide from/to the user.
        /// </summary>
        /// <param name="data">Properties that are going to be updated.</param>
        /// <returns>
        /// The list of the properties to show or hide from/to the user. These concern the properties that the user
        /// can edit in the property table during solve.
        /// </returns>
        public override IEnumerable<string> GetActiveProperties(IDictionary<string, object> data)
        {
            return GetApplicableMembers(data);
        }
        #endregion

        #region Optimizer definition members

        /// <summary>
        /// Get the optimizer definition for this method.
        /// </summary>
        /// <returns>The optimizer definition object of BaseOptimizerDefinition type.</returns>
        public override BaseOptimizerDefinition GetOptimizerDefinition()
        {
            // The same definition instance is returned on every call, created once with this
            // object, so callers share and see each other's changes to it.
            return _optimDefinition;
        }
        #endregion

        /// <summary>
        /// Fills a dictionary with properties that are going to be updated in metamodel.
        /// </summary>
        /// <param name="context">Service context provider.</param>
        /// <param name="modelProperties">This dictionary is with properties that are going to be updated in metamodel.
        /// For each properties we put the name of the properties with a string that represents the new value.</param>
        public override void PushNewProperties(IFullContext context, List<Pair<string, string>> modelProperties)
        {
            ReadOnlyDictionary<string, object> data;
            // The property snapshot is taken under a read lock. The solver settings below are then
            // written from that snapshot after the lock is released.
            using (Container.LockForReads(context))
            {
                data = GetProperties();
            }

            // Only applicable members are pushed, so RandomGeneratorSeed and MaxNumCycles reach
            // the solver only when E_OSF sampling is selected. Otherwise the solver keeps whatever
            // values it already held for them.
            foreach (string property in GetApplicableMembers(data))
            {
                // This indexer throws if GetApplicableMembers names a member that is missing from
                // the property snapshot, such as MaximumNumberOfPermutations.
                object value = data[property];

                // Every applicable member is added to the list as text, including read-only status
                // fields. A null value becomes an empty string.
                modelProperties.Add(new Pair<string, string>(property, value == null ? string.Empty : value.ToString()));

                switch (property)
                {
                    case "NumberOfInitialSamples":
                        this.ModelObj.AdaptedObject.put_Setting("ID_NumberOfInitialSamples", value);
                        break;
                    case "NumSamplesPerIter":
                        this.ModelObj.AdaptedObject.put_Setting("ID_NumSamplesPerIter", value);
                        break;
                    case "ParetoPercentage":
                        this.ModelObj.AdaptedObject.put_Setting("ID_ParetoPercentage", value);
                        break;
                    case "StabilityCriterion":
                        this.ModelObj.AdaptedObject.put_Setting("ID_StabilityCriterion", value);
                        break;
                    case "MutationProbability":
                        this.ModelObj.AdaptedObject.put_Setting("ID_MutationProbability", value);
                        break;
                    case "CrossoverProbability":
                        this.ModelObj.AdaptedObject.put_Setting("ID_CrossoverProbability", value);
                        break;
                    case "MaxNumIterations":
                        this.ModelObj.AdaptedObject.put_Setting("ID_MaxNumIterations", value);
                        break;
                    case "RandomGeneratorSeed":
                        this.ModelObj.AdaptedObject.put_Setting("ID_RandomGeneratorSeed", value);
                        break;
                    case "MaxNumCycles":
                        this.ModelObj.AdaptedObject.put_Setting("ID_MaxNumCycles", value);
                        break;
                    case "TypeOfDiscCrossover":
                        this.ModelObj.AdaptedObject.put_Setting("ID_TypeOfDiscCrossover", value);
                        break;
                    case "TypeOfInitialSampling":
                        this.ModelObj.AdaptedObject.put_Setting("ID_TypeOfInitialSampling", value);
                        break;
                    case "MaxNumCandidates":
                        this.ModelObj.AdaptedObject.put_Setting("ID_MaxNumCandidates", value);
                        break;
                    default:
                        break;
                }
            }
            // The log file is set up and the method identifier is set after all per-property
            // settings have been written. The identifier matches MethodType.
            this.ModelObj.InitLogFile(context, false);
            this.ModelObj.AdaptedObject.put_Setting("ID_MethodID", "MELMEDEX_AMO");
        }
        #region Chart

        /// <summary>
        /// Returns a string that represents the label of the curve visualized by the reports in REPORT PANEL.
        /// Each label needs to be localized.
        /// </summary>
        /// <param name="idxCurve">The index of the curve. This index is in the order shown in REPORT PANEL.</param>
        /// <returns>A string that represents the label of the chart's curve.</returns>
        public override string GetLabel(int idxCurve)
        {
            // The curve order must follow GetNbCurves and the group sizes: curves 0 and 1 form the
            // Pareto group and curves 2 and 3 the Stability group. In each group the limit comes
            // before the current value.
            switch (idxCurve)
            {
                case 0:
                    return Message.Format("Maximum Allowable Pareto Percentage");
                case 1:
                    return Message.Format("Pareto Percentage");
                case 2:
                    return Message.Format("Convergence Stability Percentage");
                case 3:
                    return Message.Format("Stability Percentage");
                default:
                    // An index outside 0 to 3 returns null here, while GetGroupLabel returns an
                    // empty string for an unknown group.
                    return null;
            }
        }

        /// <summary>
        /// Gets the chart group label that appears in the trend report for this method.
        /// </summary>
        /// <param name="idxGroup">The index of the group in REPORT PANEL.</param>
        /// <returns>A string that represents the label of the chart's group.</returns>
        public override string GetGroupLabel(int idxGroup)
        {
            switch (idxGroup)
            {
                case 0:
                    return Message.Format("Pareto Criterion");
                case 1:
                    return Message.Format("Stability Criterion");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets the label of the X-Axis and Y-Axis of the chart defined by the trend report of this method.
        /// </summary>
        /// <param name="chartAxes">The axes type name: XAxis or YAxis.</param>
        /// <returns>A string that represents the label of the different axis.</returns>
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
        /// Gets the total number of curves in trend reports of this method.
        /// </summary>
        /// <returns>The total number of curves.</returns>
        public override int GetNbCurves()
        {
            return 4;
        }

        /// <summary>
        /// Gets the total number of curve groups in trend reports of this method.
        /// </summary>
        /// <returns>The total number of groups of curves.</returns>
        public override int GetNbGroup()
        {
            return 2;
        }

        /// <summary>
        /// Gets the number of curve in the current group in the trend reports of this method.
        /// </summary>
        /// <param name="idxGroup">The current group index in the trend report.</param>
        /// <returns>The total number of curves in the requested group.</returns>
        public override int GetNbCurvesInCurrentGroup(int idxGroup)
        {
            // The counts here must add up to GetNbCurves: 2 + 2 = 4.
            switch (idxGroup)
            {
                case 0:
                    return 2;
                case 1:
                    return 2;
                default:
                    return 0;
            }
        }
        #endregion

        #region MetaModelEngine interface implementation for Optimization

        /// <summary>
        /// Gets the type optimization method (MetaModelEngine interface).
        /// </summary>
        /// <value>The type optimization method.</value>
        public override string MethodType
        {
            get { return "MELMEDEX_AMO"; }
        }

        /// <summary>
        /// Gets the variable settings of the model.
        /// </summary>
        /// <param name="allModelProperties">All the model properties to retrieve.</param>
        public override void RetrievePropertiesValuesFromDictionary(ReadOnlyDictionary<string, object> allModelProperties)
        {
            foreach (KeyValuePair<string, object> pair in allModelProperties)
            {
                switch (pair.Key)
                {
                    case "SampleSetSize":
                        this.SampleSetSize = (int)pair.Value;
                        break;
                    case "NumberOfEvaluations":
                        this.NumberOfEvaluations = (int)pair.Value;
                        break;
                    case "NumberOfDuplicates":
                        this.NumberOfDuplicates = (int)pair.Value;
                        break;
                    case "NumberOfFailures":
                        this.NumberOfFailures = (int)pair.Value;
                        break;
                    case "MaxNumCandidates":
                        this.MaxNumCandidates = (int)pair.Value;
                        break;
                    case "NumCandidates":
                        this.NumCandidates = (int)pair.Value;
                        break;
                    case "NumberOfInitialSamples":
                        this.NumberOfInitialSamples = (int)pair.Value;
                        break;
                    case "NumSamplesPerIter":
                        this.NumSamplesPerIter = (int)pair.Value;
                        break;
                    case "ParetoPercentage":
                        this.ParetoPercentage = (double)pair.Value;
                        break;
                    case "StabilityCriterion":
                        this.StabilityCriterion = (double)pair.Value;
                        break;
                    case "MutationProbability":
                        this.MutationProbability = (double)pair.Value;
                        break;
                    case "CrossoverProbability":
                        this.CrossoverProbability = (double)pair.Value;
                        break;
                    case "MaxNumIterations":
                        this.MaxNumIterations = (int)pair.Value;
                        break;
                    case "RandomGeneratorSeed":
                        this.RandomGeneratorSeed = (int)pair.Value;
                        break;
                    case "MaxNumCycles":
                        this.MaxNumCycles = (int)pair.Value;
                        break;
                    case "TypeOfDiscCrossover":
                        this.TypeOfDiscCrossover = (OptimizationModelDataObject.enumTypeOfDiscCrossover)pair.Value;
                        break;
                    case "TypeOfInitialSampling":
                        this.TypeOfInitialSampling = (OptimizationModelDataObject.enumTypeOfInitialSampling)pair.Value;
                        break;
                    case "NumIterations":
                        this.NumIterations = (int)pair.Value;
                        break;
                    case "CurrentParetoPercentage":
                        this.CurrentParetoPercentage = (double)pair.Value;
                        break;
                    case "CurrentStabilityPercentage":
                        this.CurrentStabilityPercentage = (double)pair.Value;
                        break;
                }
            }
            base.RetrievePropertiesValuesFromDictionary(allModelProperties);
        }

        /// <summary>
        /// Finalize the analysis after a solve.
        /// </summary>
        /// <param name="context">Service context provider.</param>
        public override void FinalizeRun(IFullContext context)
        {
            using (Container.LockForWrites(context))
            {
                // This raises change notifications for status values already read back from the
                // solver, under a write lock. SampleSetSize is not in the list.
                SignalPropertyChanges("CurrentParetoPercentage",
                    "CurrentStabilityPercentage",
                    "NumIterations",
                    "NumberOfEvaluations",
                    "NumberOfDuplicates",
                    "NumberOfFailures",
                    "NumCandidates");
            }
        }

        /// <summary>
        /// Sets the variable settings of the model.
        /// </summary>
        /// <param name="context">Service context provider.</param>
        /// <param name="properties">Properties to set.</param>
        public override void SetWritableProperties(IFullContext context, ReadOnlyDictionary<string, object> properties)
        {
            // Every writable key must be present in the dictionary, or the indexer throws.
            // Read-only status fields are not set here.
            this.NumberOfInitialSamples = (int)properties["NumberOfInitialSamples"];
            this.NumSamplesPerIter = (int)properties["NumSamplesPerIter"];
            this.ParetoPercentage = (double)properties["ParetoPercentage"];
            this.StabilityCriterion = (double)properties["StabilityCriterion"];
            this.MutationProbability = (double)properties["MutationProbability"];
            this.CrossoverProbability = (double)properties["CrossoverProbability"];
            this.MaxNumIterations = (int)properties["MaxNumIterations"];
            this.RandomGeneratorSeed = (int)properties["RandomGeneratorSeed"];
            this.MaxNumCycles = (int)properties["MaxNumCycles"];
            this.TypeOfDiscCrossover = (OptimizationModelDataObject.enumTypeOfDiscCrossover)properties["TypeOfDiscCrossover"];
            this.TypeOfInitialSampling = (OptimizationModelDataObject.enumTypeOfInitialSampling)properties["TypeOfInitialSampling"];
            this.MaxNumCandidates = (int)properties["MaxNumCandidates"];
        }
        #endregion

        #region Constrained Design Space
        /// <summary>
        /// Refreshes the TypeOfInitialSampling according to existence of parameter relationships. If
        /// existence, the TypeOfInitialSampling property is set to ConstrainedSampling. If not, the
        /// previous/default selection is put back.
        /// </summary>
        /// <param name="updateFromSpec">see <see cref="DataObject.Refresh()"/></param>
        public sealed override void Refresh(bool updateFromSpec)
        {
            base.Refresh(updateFromSpec);
            // In order to save the previous selection, _eTypeOfInitialSampling is assigned, right after which TypeOfInitialSampling is set to ConstrainedSampling.

            if (updateFromSpec && ModelObj.ParametricContext != null)
            {
                if (ModelObj.ParametricContext.ParameterRelationshipDataCache.HasEnabledParameterRelationship(Container))
                {
                    if (TypeOfInitialSampling != OptimizationModelDataObject.enumTypeOfInitialSampling.E_ConstrainedSampling)
                    {
                        // The previous choice is saved only when it is not already
                        // E_ConstrainedSampling. Without this check, a second refresh would
                        // overwrite the saved choice with E_ConstrainedSampling, and the choice
                        // could never be put back once the relationships are removed.
                        _eTypeOfInitialSampling = TypeOfInitialSampling;
                    }

                    TypeOfInitialSampling = OptimizationModelDataObject.enumTypeOfInitialSampling.E_ConstrainedSampling;
                }
                else
                {
                    if (TypeOfInitialSampling == OptimizationModelDataObject.enumTypeOfInitialSampling.E_ConstrainedSampling)
                    {
                        // This puts back the choice saved above. If no choice was ever saved in
                        // this instance, the field still holds the enum's zero value, which need
                        // not be the E_Screening default.
                        TypeOfInitialSampling = _eTypeOfInitialSampling;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// See <see cref="CannotRunReasons"/> description.
        /// </summary>
        /// <returns>The default list of CannotRunReasons that may exist for this method.</returns>
        public override IEnumerable<CannotRunReasons> CannotRunReasonsToCheck()
        {
            yield return CannotRunReasons.OPT_DoesNotSupportDiscreteValues;
            yield return CannotRunReasons.OPT_NoGoal;
            yield return CannotRunReasons.OPT_NotEnoughSamples;
            yield return CannotRunReasons.OPT_AMOTooManySamplesPerIteration;
        }

        /// <summary>
        /// Check a specified cannot run reason for this method and determines if the reason is true and true for this method.
        /// </summary>
        /// <param name="reason">The reason to check.</param>
        /// <param name="data">The data to use to determine whether or not the reason is true. For instance, if checking
        ///                     CannotRunReasons.OPT_DoesNotSupportDiscreteValues, the data parameter would need to contain a
        ///                     ParameterDataCache object in [0].
        ///                     If this is checking CannotRunReasons.OPT_NoGoal, the data parameter would need to contain a GoalSetChecker
        ///                     object in [1].
        ///                     If this is checking CannotRunReasons.OPT_NotEnoughSamples, the data parameter would need to contain a ParameterDataCache object in [0].
        ///                     </param>
        /// <param name="cannotRun">True if the method cannot run because of this reason; otherwise, false.</param>
        /// <returns>True if the reason was checked; otherwise false.</returns>
        public override bool CheckCannotRunReasons(CannotRunReasons reason, object[] data, out bool cannotRun)
        {
            switch (reason)
            {
                case CannotRunReasons.OPT_NoGoal:
                    {
                        // Index 1 of the data array must hold a GoalSetChecker and index 0 a
                        // ParameterDataCache. A wrong type throws an InvalidCastException instead
                        // of returning false.
                        GoalSetChecker gsc = (GoalSetChecker)data[1];
                        // The method needs at least one objective. Constraints alone leave
                        // NumObjectives at 0 and block the run.
                        cannotRun = gsc.NumObjectives == 0;
                        return true;
                    }
                case CannotRunReasons.OPT_DoesNotSupportDiscreteValues:
                    {
                        ParameterDataCache pdc = (ParameterDataCache)data[0];
                        // Any discrete parameter blocks this method. Continuous parameters with
                        // manufacturable values do not count as discrete here.
                        cannotRun = pdc.HasDiscrete;
                        return true;
                    }
                case CannotRunReasons.OPT_NotEnoughSamples:
                    {
                        ParameterDataCache pdc = (ParameterDataCache)data[0];
                        // Both sample counts must be at least the enabled parameter count. For
                        // example, with 12 enabled parameters, 100 initial samples and 10 per
                        // iteration, the method cannot run because 10 < 12. Equal counts pass.
                        cannotRun = (this.NumberOfInitialSamples < pdc.EnabledParameterCount || this.NumSamplesPerIter < pdc.EnabledParameterCount);
                        return true;
                    }
                case CannotRunReasons.OPT_AMOTooManySamplesPerIteration:
                    {
                        // The initial sample set may not be smaller than one iteration's batch.
                        // For example, 50 initial and 50 per iteration passes, while 40 initial
                        // and 50 per iteration blocks the run.
                        cannotRun = this.NumberOfInitialSamples < this.NumSamplesPerIter;
                        return true;
                    }
                default:
                    // The other reasons are left to the base class, which also sets cannotRun for
                    // them.
                    return base.CheckCannotRunReasons(reason, data, out cannotRun);
            }
        }

        /// <summary>
        /// Gets the quick help item matching the first known reason.
        /// </summary>
        /// <param name="reasons">The current reasons to analyse.</param>
        /// <returns>The quick help item to show.</returns>
        public override string UpdateQuickHelpId(IEnumerable<CannotRunReasons> reasons)
        {
            // The first reason in the sequence that this method knows decides the help topic.
            // Unknown reasons are skipped, and an empty string means no match.
            foreach (var reason in reasons)
            {
                switch (reason)
                {
                    case CannotRunReasons.OPT_DoesNotSupportDiscreteValues:
                        return "wb2qh_DXOPTnlpqlrt";
                    case CannotRunReasons.OPT_NoGoal:
                        return "wb2qh_DXOPTAMOnogoal";
                    case CannotRunReasons.OPT_NotEnoughSamples:
                        return "wb2qh_DXOPTAMO";
                    case CannotRunReasons.OPT_AMOTooManySamplesPerIteration:
                        return "wb2qh_DXOPTAMOsm";
                    default:
                        break;
                }
            }
            return string.Empty;
        }
    }
}
