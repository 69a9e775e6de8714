using Locale = Melmedex.Core.Locale;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using Melviren.ComponentSystem;
using Melviren.ParameterManager.Unmanaged;
using Melviren.TabularData;
using Melmedex.ACT.Core;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Expressions;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.API.Optimization;
using Melmedex.DesignXplorer.Commands;
using static Melmedex.DesignXplorer.Commands.Addin;
using Melmedex.DesignXplorer.Commands.Apip;
using Melmedex.DesignXplorer.Interop;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.OptimizationEngine;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Queries;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using IPresentationTabularData = Melmedex.DesignXplorer.DataModel.IPresentationTabularData;
using IParameter = Melmedex.DesignXplorer.ParameterManager.IParameterItf;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Registered under EntityType as a read-only entity that is not parameterizable. Which members
    /// apply is decided by ModelDataObjectMemberApplicabilityHandler together with
    /// GetApplicableMembers further down.
    /// </summary>
    [DataEntity(EntityType, MemberApplicabilityHandler=typeof(ModelDataObjectMemberApplicabilityHandler), IsParameterizable=false, Exposure=ExposureLevel.ReadOnly)]
    public class OptimizationModelDataObject : ModelDataObject, IPresentationTabularData, IMethodWrapper, ISupportLogFile
    {
        /// <summary>
        /// Cached (method id, caption) pairs offered as optimization methods.
        /// UpdateApplicableOptimizationMethods replaces the whole list.
        /// GetApplicableOptimizationMethods rebuilds it when it is null or empty, so the first
        /// caller after construction triggers the filtering.
        /// </summary>
        private List<Pair<string, string>> _applicableMethods;

        #region Optimization Data design (note that order of following declarations is important)

		/// <summary>
		/// Entity type name used by the DataEntity attribute on this class.
		/// </summary>
		public const string EntityType = "OptimizationModel";

		#region Method Id

		/// <summary>
		/// OptionLabels are matched to the enum members by position, so the seventh label belongs
		/// to eOT_External. eOT_External stands for every method name that is not one of the six
		/// built-in name constants (see the default branch in DoPropertyChange).
		/// </summary>
		[Spec(OptionLabels = new string[] {"MOGA", "NLPQL", "Screening", "Adaptive Single-Objective", "Adaptive Multiple-Objective", "MISQP", "External" }, Exposure = ExposureLevel.ReadOnly)]
		public enum enumOptimizationType
		{
			// Members are numbered from 0 in declaration order, which is also the order the option
			// labels above rely on.
			eOT_ParetoGA = 0,
            eOT_Nlpql,
            eOT_Screening,
            eOT_AdaptiveSingleObjective,
            eOT_AdaptiveMultipleObjective,
            eOT_Misqp,
            eOT_External,
		}

        /// <summary>
        /// The six built-in method ids. IsExternalOptimizer, ResetMethodNoLock,
        /// DeleteObsoleteMethods and OptimizationMethodToMethodName compare MethodName against
        /// exactly these strings. Any other string is taken as the id of an extension-provided
        /// method.
        /// </summary>
        public const String MELMEDEX_MOGA = "MELMEDEX_MOGA";
        public const String MELMEDEX_NLPQL = "MELMEDEX_NLPQL";
        public const String MELMEDEX_SCREENING = "MELMEDEX_SCREENING";
        public const String MELMEDEX_ASO = "MELMEDEX_ASO";
        public const String MELMEDEX_AMO = "MELMEDEX_AMO";
        public const String MELMEDEX_MISQP = "MELMEDEX_MISQP";

        /// <summary>
        /// Enum mirror of MethodName. DoPropertyChange and OptimizationMethodToMethodName keep the
        /// two in step; for an extension method it holds eOT_External while MethodName holds the
        /// extension id.
        /// </summary>
        [Spec(Label = "Optimization Method", Default = enumOptimizationType.eOT_Screening, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
        public enumOptimizationType OptimizationMethod;

        /// <summary>
        /// Selects the method object that ResetMethodNoLock binds to Method. Its default is the
        /// screening constant, matching the Screening default of OptimizationMethod. It is written
        /// to and read from the "ID_MethodName" setting.
        /// </summary>
        [Spec(Label = "Method Name", Default = MELMEDEX_SCREENING, Group = "Optimization", Exposure = ExposureLevel.ReadOnly)]
        public String MethodName;

        #endregion
		
        /// <summary>
        /// Bounded to 2..10000. The metamodel constructor lowers it to 100 for a model without a
        /// parent. RetrievePropertiesValues reads it from the "ID_NumberOfSamplesScreening"
        /// setting, and data persisted before version 3 copy NumberOfInitialSamples into it.
        /// </summary>
        [Spec(Label = "Number of Samples", Default = 1000, DeprecatedAlias="InitialSamplesCount",Min = 2, Max = 10000, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
        public int NumberOfSamples;

		/// <summary>
		/// DoPropertyChange writes this only while InitialSamples is 0. When InitialSamples names a
		/// stored sample set, the count comes from that set's matrix instead, so user edits are
		/// dropped.
		/// </summary>
		[Spec(Label = "Number of Initial Samples", Default = 100, Min = 2, Max = 10000, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
        public int NumberOfInitialSamples;

		#region P(n, r)

		/// <summary>
		/// Read-only input that is persisted. It has no Default and no bounds, and DoPropertyChange
		/// still accepts writes to it by name.
		/// </summary>
		[Spec(Label = "Maximum number of permutations", Access = SpecAccess.Read, Usage = SpecUsage.Input, Group = "Optimization", Exposure = ExposureLevel.Organizer, IsPersistent = true)]
        public int MaximumNumberOfPermutations;

		#endregion

		/// <summary>
		/// Shares its label with NumberOfInitialSamples. When a built-in method object is bound,
		/// DoPropertyLookup and DoPropertyChange translate this name to "NumberOfInitialSamples" on
		/// that object.
		/// </summary>
		[Spec(Label = "Number of Initial Samples", Default = 10, Min = 3, Max = 10000, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
        public int NumberOfLHSInitialSamples;

		[Spec(Label = "Number of Screening Samples", Default = 200, Min = 3, Max = 10000, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
        public int NumberOfScreeningSamples;

		/// <summary>
		/// Bounded to 1..200, a much narrower range than the sample counts above.
		/// </summary>
		[Spec(Label = "Number of Starting Points", Default = 10, Min=1, Max=200, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
        public int NumberOfStartingPoints;

		[Spec(Label = "Number of Samples Per Iteration", Default = 100, Min = 2, Max = 10000, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
        public int NumSamplesPerIter;

		/// <summary>
		/// Given as a percentage in 1..99, whereas the two probabilities below are fractions in
		/// 0..1.
		/// </summary>
		[Spec(Label = "Maximum Allowable Pareto Percentage", Default = 70, Min=1, Max=99, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
        public double ParetoPercentage;

		[Spec(Label = "Mutation Probability", Default = 0.01, Min=0, Max=1, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
        public double MutationProbability;

		[Spec(Label = "Crossover Probability", Default = 0.98, Min = 0, Max = 1, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
        public double CrossoverProbability;

		/// <summary>
		/// Status output filled from "ID_CurrentParetoPercentage". Data persisted before version 5
		/// set it to -1 so that the first real value is seen as a change.
		/// </summary>
		[Spec(Label = "Pareto Percentage", Access = SpecAccess.Read, Usage = SpecUsage.Output, Group = "Optimization Status", Exposure = ExposureLevel.Organizer)]
        public double CurrentParetoPercentage;

		[Spec(Label = "Stability Percentage", Access = SpecAccess.Read, Usage = SpecUsage.Output, Group = "Optimization Status", Exposure = ExposureLevel.Organizer)]
        public double CurrentStabilityPercentage;

        /// <summary>
        /// Not persisted and has no backing field. Each read asks AdaptedObject for
        /// "ID_ConvergenceStatus", so the value always matches the solver state at that moment.
        /// </summary>
        [Spec(Label = "Converged", Access = SpecAccess.Read, Usage = SpecUsage.Output, Group = "Optimization Status", Exposure = ExposureLevel.Organizer, IsPersistent=false)]
        public bool? Converged
        {
            get
            {
                // The sign of the status gives the tri-state result: for example 1 gives true, -1
                // gives false, and 0 gives null for "not decided". The cast assumes the setting
                // holds an int.
                int val = (int)this.AdaptedObject.get_Setting("ID_ConvergenceStatus");
                if (val > 0) return true;
                else if (val<0) return false;
                else return null;
            }
        }

        /// <summary>
        /// Has an upper bound of 100 but no Min.
        /// </summary>
        [Spec(Label = "Allowable Convergence Percentage", Default = 0.0001, Max = 100, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
        public double MaxConvPercentage;

        [Spec(Label = "Maximum Number of Iterations", Default = 20, Min = 2, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
        public int MaxNumIterations;

        [Spec(Label = "Maximum Number of Evaluations", Default = 60, Min = 3, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
        public int MaxNumEvaluations;

        /// <summary>
        /// Min 0, so zero domain reductions is a valid setting.
        /// </summary>
        [Spec(Label = "Maximum Number of Domain Reductions", Default = 10, Min = 0, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
        public int MaxNumDomainReductions;

        /// <summary>
        /// Despite its name, the label describes the percentage of the domain retained per
        /// iteration, bounded to 10..90.
        /// </summary>
        [Spec(Label = "Retained Domain per Iteration (%)", Default = 40, Min = 10, Max = 90, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
        public int MaxNumberReductionPerIteration;

        /// <summary>
        /// The lower bound 0.000001 keeps this strictly positive.
        /// </summary>
        [Spec(Label = "Percentage of Domain Reductions", Default = 0.1, Min = 0.000001, Max = 100, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
        public double PercentageOfDomainReductions;

        /// <summary>
        /// Must lie between 1e-15 and 1.
        /// </summary>
        [Spec(Label = "Convergence Tolerance", Default = 0.000001, Min = 0.000000000000001, Max = 1, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
        public double ConvergenceTolerance;

        /// <summary>
        /// The DeprecatedAlias lets the older name still resolve to this field. Min 0, with no
        /// upper bound.
        /// </summary>
        [Spec(Label = "Random Generator Seed", Default = 1, DeprecatedAlias = "RandomSeedGenerator", Min = 0, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
        public int RandomGeneratorSeed;

        [Spec(Label = "Maximum Number Of Cycles", Group = "Optimization", Default = 10, Min = 1, Exposure = ExposureLevel.Organizer)]
        public int MaxNumCycles;

        /// <summary>
        /// The Central default applies through the Spec. The metamodel constructor sets Central
        /// again for a model with a parent and switches to Forward for a model without one.
        /// </summary>
        [Spec(Label = "Derivative Approximation", Default = enumDerivativeApproximationType.Central, OptionLabels = new[] { "Central Difference", "Forward Difference" }, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
		public enumDerivativeApproximationType DerivativeApproximationType;

		/// <summary>
		/// 0 means no stored sample set is used. A non-zero value is an index into the session's
		/// SamplesCollection, and setting it through DoPropertyChange recomputes
		/// NumberOfInitialSamples from that set.
		/// </summary>
		[Spec(Label = "Initial Samples", Default = 0, Min = 0, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
		public int InitialSamples;

		[Spec(OptionLabels = new string[] { "One Point", "Two Point", "Uniform" })]
		public enum enumTypeOfDiscCrossover
		{
			E_ONE_POINT_CROSS = 0,
			E_TWO_POINT_CROSS,
			E_UNIFORM_CROSS,
		}

		[Spec(Label = "Type of Discrete Crossover", Default = enumTypeOfDiscCrossover.E_ONE_POINT_CROSS, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
		public enumTypeOfDiscCrossover TypeOfDiscCrossover;

		/// <summary>
		/// The last three members are aliases with the same values as the E_ names, so either
		/// spelling converts to the same option.
		/// </summary>
		[Spec(OptionLabels = new string[] { "Screening", "Optimal Space-Filling", "Constrained Sampling" })]
		public enum enumTypeOfInitialSampling
		{
			E_Screening = 0,
			E_OSF,
			E_ConstrainedSampling,
			SCREENING = E_Screening, OPTIMAL_SPACEFILLING = E_OSF, CONSTRAINED_SAMPLING = E_ConstrainedSampling
		}

		[Spec(Label="Type of Initial Sampling", Default = enumTypeOfInitialSampling.E_Screening, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
		public enumTypeOfInitialSampling TypeOfInitialSampling;

		[Spec(OptionLabels = new string[] { "Gray", "Binary" })]
		public enum enumTypeOfDiscEncoding
		{
			E_BINARY = 0,
			E_GRAY,
		}

		/// <summary>
		/// Defaults to E_GRAY. It is read back from "ID_TypeOfDiscEncoding" by
		/// RetrievePropertiesValues.
		/// </summary>
		[Spec(Label = "Type of Discrete Encoding", Default = enumTypeOfDiscEncoding.E_GRAY, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
		public enumTypeOfDiscEncoding TypeOfDiscEncoding;

		/// <summary>
		/// Unlike the enums above, this one carries no Spec option labels.
		/// UpdateConstraintHandlingGoals copies its integer value into every criterion's
		/// ConstraintHandling property.
		/// </summary>
		public enum enumConstrHandlingType
		{
			E_NO_PENALTY,
            E_DEATH_PENALTY,
		};

		/// <summary>
		/// Model-wide default for constraint handling. Nothing here pushes it to criteria
		/// automatically; UpdateConstraintHandlingGoals must be called to do that.
		/// </summary>
		[Spec(Label = "Constraint Handling (GDO)", Default = enumConstrHandlingType.E_NO_PENALTY, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
		public enumConstrHandlingType ConstrHandlingType;
		
		/// <summary>
		/// Output only. DoPropertyChange accepts a write to it and discards the value; it is
		/// refreshed from "ID_SampleSetSize".
		/// </summary>
		[Spec(Label = "Size of Generated Sample Set", Access = SpecAccess.Read, Usage = SpecUsage.Output, Group = "Optimization Status", Exposure = ExposureLevel.Organizer)]
		public int SampleSetSize;

		/// <summary>
		/// Maximum number of candidates
		/// </summary>
		[Spec(Label = "Maximum Number of Candidates", Default = 3, Min = 1, Group = "Optimization", Exposure = ExposureLevel.Organizer)]
		public int MaxNumCandidates;

		/// <summary>
		/// Applicable only when the model has a parent (see GetApplicableMembers). When true,
		/// PostRunOperations sends both generated and custom candidate points to
		/// VerifyPointsCommand.
		/// </summary>
		[Spec(Label = "Verify Candidate Points", Default = false, Group = "Optimization", Exposure = ExposureLevel.ReadOnly)]
		public bool VerifyCandidatePoints;

		/// <summary>
		/// This and the counters below are solver status outputs. RetrievePropertiesValues and
		/// RetrieveReadOnlyPropertiesValues copy them from AdaptedObject settings; DoPropertyChange
		/// ignores writes to them.
		/// </summary>
		[Spec(Label = "Number of Iterations", Access = SpecAccess.Read, Usage = SpecUsage.Output, Group = "Optimization Status", Exposure = ExposureLevel.Organizer)]
		public int NumIterations;

		[Spec(Label = "Number of Evaluations", Access = SpecAccess.Read, Usage = SpecUsage.Output, Group = "Optimization Status", Exposure = ExposureLevel.Organizer)]
		public int NumberOfEvaluations;

		[Spec(Label = "Number of Domain Reductions", Access = SpecAccess.Read, Usage = SpecUsage.Output, Group = "Optimization Status", Exposure = ExposureLevel.Organizer)]
		public int NumberOfDomainReductions;

		/// <summary>
		/// Kept in the Internal group, unlike the other status counters.
		/// </summary>
		[Spec(Label = "Number of Duplicates", Access = SpecAccess.Read, Usage = SpecUsage.Output, Group = "Internal", Exposure = ExposureLevel.Organizer)]
		public int NumberOfDuplicates;

		[Spec(Label = "Number of Failures", Access = SpecAccess.Read, Usage = SpecUsage.Output, Group = "Optimization Status", Exposure = ExposureLevel.Organizer)]
		public int NumberOfFailures;

		[Spec(Label = "Number of Candidates", Access = SpecAccess.Read, Usage = SpecUsage.Output, Group = "Optimization Status", Exposure = ExposureLevel.Organizer)]
		public int NumCandidates;

        /// <summary>
        /// Reference to the active method data object. Only ResetMethodNoLock assigns it; a write
        /// by name through DoPropertyChange is accepted and ignored. Many methods below skip their
        /// method-specific steps while it is null.
        /// </summary>
        [Spec(Access = SpecAccess.Write, Usage = SpecUsage.Input, Exposure = ExposureLevel.ReadOnly)]
        public DataReference Method;
            
        /// <summary>
        /// Non-null only while RefreshPropertyValues is running. During that time DoPropertyLookup
        /// answers from this snapshot of the method object's properties before it looks at the
        /// fields of this object.
        /// </summary>
        private ReadOnlyDictionary<String, Object> _methodProperties = null;

        #endregion


        /// <see cref="ModelDataObject.SupportedChartTypes"/>
        public override System.Collections.ObjectModel.ReadOnlyCollection<Type> SupportedChartTypes
        {
            // A new read-only collection is built on every call, listing the tradeoff, samples and
            // sensitivities chart types.
            get
            {
                return new System.Collections.ObjectModel.ReadOnlyCollection<Type>(new[] { typeof(TradeoffChartDataObject), typeof(SamplesChartDataObject), typeof(SensitivitiesChartDataObject) });
            }
        }

	    /// <see cref="ModelDataObject.NeedsCalculateDesignSetHelper"/>
        public override bool NeedsCalculateDesignSetHelper { get { return true; } }

        /// <summary>
        /// Support Monitoring Chart?
        /// </summary>
        public override bool SupportsMonitoring { get { return true; } }
        
        /// <summary>
        /// This constructor only calls the base and subscribes to nothing.
        /// ProcessAugmentedPersistedData makes the extension and design-point subscriptions when a
        /// persisted object is processed.
        /// </summary>
        public OptimizationModelDataObject(String name, DataObjectContainer owningContainer)
			: base(name, owningContainer)
		{
        }

        /// <summary>
        /// Builds a new model around a metamodel, sets defaults by whether the model has a parent,
        /// then subscribes to extension and design-point events. Dispose removes the same
        /// subscriptions.
        /// </summary>
        public OptimizationModelDataObject(IDXMetaModel metamodel, DataObjectContainer owningContainer, String name, String dxcontextname)
			: base(metamodel, name, dxcontextname, owningContainer)
		{
			// A model with a parent keeps the Spec defaults. A model without one uses Forward
			// differences and smaller runs: for example NumberOfSamples drops from 1000 to 100 and
			// NumSamplesPerIter from 100 to 50.
			if (this.HasParent)
			{
				DerivativeApproximationType = enumDerivativeApproximationType.Central;
			}
			else
			{
				DerivativeApproximationType = enumDerivativeApproximationType.Forward;
				NumberOfSamples = 100;
				NumberOfInitialSamples = 100;
				NumSamplesPerIter = 50;
			}

			// Handlers refresh extension-backed method objects and the applicable-method list when
			// extensions appear or disappear. The object stays referenced by the application
			// context until Dispose unsubscribes.
			Addin.ExtensionMediator.ApplicationContext.ExtensionLoaded += OnExtensionLoaded;
            Addin.ExtensionMediator.ApplicationContext.ExtensionUnloaded += OnExtensionUnLoaded;

            // Paired with DisconnectFromDesignPointSolveSettingsChanges in Dispose.
            ConnectToDesignPointSolveSettingsChanges();
        }

        /// <see cref="DataObject.RefreshPropertyValues"/>
        protected override void RefreshPropertyValues()
        {
            // Snapshots the bound method's properties only for a built-in method. For an extension
            // method, or when Method is null, the snapshot is cleared so every lookup falls
            // through to the fields of this object.
            if (this.Method != null && !IsExternalOptimizer())
            {
                var methodDO = CurrentContext.AsQueryContext.Project.TryBind<BaseOptimizationMethodDataObject>(this.Method);
                // "DisplayText" is removed so the model keeps its own display text instead of
                // taking the method object's text.
                Dictionary<String, Object> dict = new Dictionary<String, Object>((ReadOnlyDictionary<String, Object>)methodDO.GetProperties());
                dict.Remove("DisplayText");
                _methodProperties = new ReadOnlyDictionary<string, object>(dict);
            }
            else
            {
                _methodProperties = null;
            }

            // The base refresh reads each property through DoPropertyLookup, which sees the
            // snapshot built above.
            base.RefreshPropertyValues();

            // Clearing afterwards makes lookups outside a refresh use the fields of this object
            // again.
            _methodProperties = null;
        }

        /// <see cref="DataObject.DoPropertyLookup"/>
        protected override bool DoPropertyLookup(String propertyName, out Object propertyValue)
        {
            // Lookup order: the method snapshot (only during RefreshPropertyValues), then the
            // switch over the fields of this object, then the base class.
            if (_methodProperties != null)
            {
                var mappedPropertyName = propertyName;
                // The method objects know this value as NumberOfInitialSamples, so a lookup for
                // "NumberOfLHSInitialSamples" returns the method's "NumberOfInitialSamples" value.
                if (propertyName == "NumberOfLHSInitialSamples")
                {
                    mappedPropertyName = "NumberOfInitialSamples";
                }
                
                if (_methodProperties.TryGetValue(mappedPropertyName, out propertyValue))
                {
                    return true;
                }
            }
            
            // Reached when there is no snapshot or the snapshot lacks the name. Every known name
            // returns true; unknown names are left to the base.
            switch (propertyName)
            {
                case "OptimizationMethod": propertyValue = this.OptimizationMethod; break;
				case "NumberOfSamples": propertyValue = this.NumberOfSamples; break;
				case "NumberOfInitialSamples": propertyValue = this.NumberOfInitialSamples; break;
				case "MaximumNumberOfPermutations": propertyValue = this.MaximumNumberOfPermutations; break;
				case "NumberOfLHSInitialSamples": propertyValue = this.NumberOfLHSInitialSamples; break;
				case "NumberOfScreeningSamples": propertyValue = this.NumberOfScreeningSamples; break;
				case "NumberOfStartingPoints": propertyValue = this.NumberOfStartingPoints; break;
				case "NumSamplesPerIter": propertyValue = this.NumSamplesPerIter; break;
				case "ParetoPercentage": propertyValue = this.ParetoPercentage; break;
				case "MutationProbability": propertyValue = this.MutationProbability; break;
				case "CrossoverProbability": propertyValue = this.CrossoverProbability; break;
				case "MaxConvPercentage": propertyValue = this.MaxConvPercentage; break;
				case "MaxNumIterations": propertyValue = this.MaxNumIterations; break;
				case "MaxNumEvaluations": propertyValue = this.MaxNumEvaluations; break;
				case "MaxNumDomainReductions": propertyValue = this.MaxNumDomainReductions; break;
				case "MaxNumberReductionPerIteration": propertyValue = this.MaxNumberReductionPerIteration; break;
				case "PercentageOfDomainReductions": propertyValue = this.PercentageOfDomainReductions; break;
				case "ConvergenceTolerance": propertyValue = this.ConvergenceTolerance; break;
				case "RandomGeneratorSeed": propertyValue = this.RandomGeneratorSeed; break;
				case "MaxNumCycles": propertyValue = this.MaxNumCycles; break;
				case "DerivativeApproximationType": propertyValue = this.DerivativeApproximationType; break;
				case "TypeOfDiscCrossover": propertyValue = this.TypeOfDiscCrossover; break;
				case "TypeOfInitialSampling": propertyValue = this.TypeOfInitialSampling; break;
				case "TypeOfDiscEncoding": propertyValue = this.TypeOfDiscEncoding; break;
				case "InitialSamples": propertyValue = this.InitialSamples; break;
				case "ConstrHandlingType": propertyValue = this.ConstrHandlingType; break;
				case "SampleSetSize": propertyValue = this.SampleSetSize; break;
				case "VerifyCandidatePoints": propertyValue = this.VerifyCandidatePoints; break;
				case "Converged": propertyValue = this.Converged; break;
				case "NumIterations": propertyValue = this.NumIterations; break;
				case "NumberOfEvaluations": propertyValue = this.NumberOfEvaluations; break;
				case "NumberOfDomainReductions": propertyValue = this.NumberOfDomainReductions; break;
				case "NumberOfDuplicates": propertyValue = this.NumberOfDuplicates; break;
				case "NumberOfFailures": propertyValue = this.NumberOfFailures; break;
				case "CurrentParetoPercentage": propertyValue = this.CurrentParetoPercentage; break;
				case "CurrentStabilityPercentage": propertyValue = this.CurrentStabilityPercentage; break;
				case "MaxNumCandidates": propertyValue = this.MaxNumCandidates; break;
				case "NumCandidates": propertyValue = this.NumCandidates; break;
				case "MethodName": propertyValue = this.MethodName; break;
				case "Method": propertyValue = this.Method; break;
                default:
                    return base.DoPropertyLookup(propertyName, out propertyValue);
            }
            return true;
        }

        /// <see cref="DataObject.DoPropertyChange"/>
        protected override bool DoPropertyChange(String propertyName, Object propertyValue)
        {
            // With a built-in method bound, a property that the method object also has is written
            // there and nothing else happens. The same-named field of this object keeps its old
            // value, and the switch below is skipped.
            if (this.Method != null && !IsExternalOptimizer())
            {
                var mappedPropertyName = propertyName;
                if (propertyName == "NumberOfLHSInitialSamples")
                {
                    mappedPropertyName = "NumberOfInitialSamples";
                }

                // Bind is used here rather than TryBind, so the method reference is expected to
                // resolve.
                var methodDO = CurrentContext.AsQueryContext.Project.Bind<BaseOptimizationMethodDataObject>(this.Method);
                if (methodDO.HasProperty(mappedPropertyName))
                {
				    methodDO.SetProperty(mappedPropertyName, propertyValue);
                    return true;
                }
            }
			
            // Fallback for properties the method object does not have, for extension methods, and
            // for a model with no method.
            switch (propertyName)
            {
				// Changing the enum also rewrites MethodName. InitialSamples is reset to 0 so that
				// NumberOfInitialSamples becomes editable again for the new method.
				case "OptimizationMethod":
					this.OptimizationMethod = (enumOptimizationType)propertyValue;
					OptimizationMethodToMethodName();
					this.InitialSamples = 0;
					break;
                // Maps the name back to the enum. For example the NLPQL constant gives eOT_Nlpql,
                // while any extension id falls into the default branch and gives eOT_External.
                case "MethodName":
                    this.MethodName = (String)propertyValue;
                    switch (MethodName)
                    {
                        case MELMEDEX_SCREENING: 
                            this.OptimizationMethod = enumOptimizationType.eOT_Screening;
                            break;
			            case MELMEDEX_MOGA:
				            this.OptimizationMethod = enumOptimizationType.eOT_ParetoGA;
				            break;
			            case MELMEDEX_AMO:
				            this.OptimizationMethod = enumOptimizationType.eOT_AdaptiveMultipleObjective;
				            break;
			            case MELMEDEX_NLPQL:
				            this.OptimizationMethod = enumOptimizationType.eOT_Nlpql;
				            break;
			            case MELMEDEX_MISQP:
				            this.OptimizationMethod = enumOptimizationType.eOT_Misqp;
				            break;
			            case MELMEDEX_ASO:
				            this.OptimizationMethod = enumOptimizationType.eOT_AdaptiveSingleObjective;
				            break;
                        default:
				            this.OptimizationMethod = enumOptimizationType.eOT_External;
				            break;
                    }
                    break;
                case "NumberOfSamples": this.NumberOfSamples = (int)propertyValue; break;
                // Ignored while InitialSamples is non-zero, because then the count comes from the
                // chosen sample set.
                case "NumberOfInitialSamples": if (this.InitialSamples == 0) this.NumberOfInitialSamples = (int)propertyValue; break;
                case "MaximumNumberOfPermutations": this.MaximumNumberOfPermutations = (int)propertyValue; break;
                case "NumberOfLHSInitialSamples": this.NumberOfLHSInitialSamples = (int)propertyValue; break;
                case "NumberOfScreeningSamples": this.NumberOfScreeningSamples = (int)propertyValue; break;
                case "NumberOfStartingPoints": this.NumberOfStartingPoints = (int)propertyValue; break;
                case "NumSamplesPerIter": this.NumSamplesPerIter = (int)propertyValue; break;
                case "ParetoPercentage": this.ParetoPercentage = (double)propertyValue; break;
                case "MutationProbability": this.MutationProbability = (double)propertyValue; break;
                case "CrossoverProbability": this.CrossoverProbability = (double)propertyValue; break;
                case "MaxConvPercentage": this.MaxConvPercentage = (double)propertyValue; break;
                case "MaxNumIterations": this.MaxNumIterations = (int)propertyValue; break;
                case "MaxNumEvaluations": this.MaxNumEvaluations = (int)propertyValue; break;
                case "MaxNumDomainReductions": this.MaxNumDomainReductions = (int)propertyValue; break;
                case "MaxNumberReductionPerIteration": this.MaxNumberReductionPerIteration = (int)propertyValue; break;
                case "PercentageOfDomainReductions": this.PercentageOfDomainReductions = (double)propertyValue; break;
                case "ConvergenceTolerance": this.ConvergenceTolerance = (double)propertyValue; break;
                case "RandomGeneratorSeed": this.RandomGeneratorSeed = (int)propertyValue; break;
                case "MaxNumCycles": this.MaxNumCycles = (int)propertyValue; break;
                case "DerivativeApproximationType": this.DerivativeApproximationType = (enumDerivativeApproximationType)propertyValue; break;
                case "TypeOfDiscCrossover": this.TypeOfDiscCrossover = (enumTypeOfDiscCrossover)propertyValue; break;
                case "TypeOfInitialSampling": this.TypeOfInitialSampling = (enumTypeOfInitialSampling)propertyValue; break;
                case "TypeOfDiscEncoding": this.TypeOfDiscEncoding = (enumTypeOfDiscEncoding)propertyValue; break;
                // A non-zero index loads that sample set's matrix and takes NumberOfInitialSamples
                // from its size. Setting 0 leaves NumberOfInitialSamples as it was.
                case "InitialSamples":
                    this.InitialSamples = (int)propertyValue;

					if (this.InitialSamples != 0)
					{
						IDXMatrix2D samples;

						// Tries the Matrix property first. If the stored matrix cannot be cast,
						// the exception is traced and a fresh DXMatrix2D is filled through
						// GetMatrix instead.
						try
						{
							samples = Addin.SessionManager.Item(DXContextName).SimulationDataRepository.SamplesCollection.Item(this.InitialSamples).Matrix;
						}
						catch (InvalidCastException exc)
						{
							TraceWriter.WriteLine("OptimizationModelDataObject: {0}", new Object[] { exc.ToString() });
							samples = new DXMatrix2D();
                            Addin.SessionManager.Item(DXContextName).SimulationDataRepository.SamplesCollection.Item(this.InitialSamples).GetMatrix(samples);
						}

						// The count is the upper bound of the matrix's second dimension; for
						// example an upper bound of 50 sets NumberOfInitialSamples to 50.
						this.NumberOfInitialSamples = samples.get_UBound(2);
					}
                    break;
                case "ConstrHandlingType": this.ConstrHandlingType = (enumConstrHandlingType)propertyValue; break;
                case "VerifyCandidatePoints": this.VerifyCandidatePoints = (bool)propertyValue; break;
                case "MaxNumCandidates":  this.MaxNumCandidates = (int)propertyValue; break;
                // read-only properties
                case "SampleSetSize":
                case "Converged":
                case "NumIterations":
                case "NumberOfEvaluations":
                case "NumberOfDomainReductions":
                case "NumberOfDuplicates":
                case "NumberOfFailures":
                case "CurrentParetoPercentage":
                case "CurrentStabilityPercentage":
                case "NumCandidates":
                case "Method":
                    break;
                default:
                    return base.DoPropertyChange(propertyName, propertyValue);
            }
            return true;
        }

       /// <see cref="IModelListener.ProcessMemberChanges"/>
        protected override void ProcessMemberChanges(ReadOnlyDictionary<String, Object> propertyChanges)
        {
            // Nothing is checked when the change set is empty, but the base is still called at the
            // end.
            if (propertyChanges.Count > 0)
            {
				// The name is derived from the enum first, so the MethodName test below and
				// ResetMethodNoLock see the new method.
				bool methodChanged = propertyChanges.ContainsKey("OptimizationMethod");
				if (methodChanged)
				{
					OptimizationMethodToMethodName();
				}

                IFullContext context = CurrentContext.AsWriteContext;

                // A new method object is bound. Permutation counts are refreshed, MOGA and Amo
                // objects refresh fully, and criteria starting values are reset when the method
                // uses a starting point. Relationships are updated here only if no criterion
                // reported a changed starting value.
                if (methodChanged || propertyChanges.ContainsKey("MethodName"))  
                {
                    this.ResetMethodNoLock();

                    if (this.Method != null)
                    {
                        IOptimizationMethodFeature methodObj = context.Project.TryBind<IOptimizationMethodFeature>(this.Method);
                        if (methodObj != null)
                        {
                            methodObj.RefreshNumberOfPermutations(context);

                            // Compares the entity type of the reference with the MOGA and Amo
                            // method data object types.
                            if (this.Method.Type == "MOGAOptimization" || this.Method.Type == "AmoOptimization")
                            {
                                methodObj.Refresh(true);
                            }

                            if (methodObj.HasStartingPoint())
                            {
                                bool startingValuesChanged = false;

                                foreach (OptimizationCriterionDataObject critDO in this.Container.GetDataObjectsByType<OptimizationCriterionDataObject>())
                                {
                                     startingValuesChanged |= critDO.ResetStartingValue();
                                }

                                if (startingValuesChanged == false)
                                {
                                    UpdateParameterRelationshipsNoLock(context);
                                }
                            }
                        }
                    }
                }

				// GoalSetChecker summarizes the goal set for the bound method. Its counts and
				// flags feed the can-run checks below.
				var goals = (IDXSettings)this.AdaptedObject.get_Setting("ID_GoalSet");
				var goalSetChecker = new GoalSetChecker(goals, this.Method);

                if (this.Method != null)
				{
                    var methodObj = context.Project.TryBind<IOptimizationMethodFeature>(this.Method);

					methodObj.RefreshAfterGoalEdited(goalSetChecker);
                    methodObj.RefreshAfterParameterEdited();
                    methodObj.RefreshAfterParameterRelationshipEdited(this._dxContext.ParameterRelationshipDataCache);
				}

				// The parameter set is handed to the helper while holding Locker. Only enabled
				// input parameters are counted, and the count drives the ImportantNumberOfInput
				// warning.
				var metaModel = context.Project.Bind<IDXMetaModel>(this.GetDataReference());

				var parameterSet = metaModel.ParameterSet;
				var helper = new DXParameterSetHelper();
                lock (Locker)
                {
                    helper.ParameterSet = parameterSet;
                }
				int nParameters = helper.get_FilteredCount((int) FilterSet.PARAMS_INPUT | (int) FilterSet.PARAMS_ENABLED);

				// Each check sets or clears its reason from the current goal and relationship
				// data, so the state reflects the goals as they are after this change.
				this.State.CheckWarningReasons(WarningReasons.ImportantNumberOfInput, nParameters, this);
				this.State.Set(ModelStateDetails.HasEditedGoals, goalSetChecker.EditedGoals);
				this.State.CheckCannotRunReasons(CannotRunReasons.HasInvalidInputRange, goalSetChecker.HasInputWithInvalidRange);
				this.State.CheckCannotRunReasons(CannotRunReasons.OPT_HasUndefinedGridInterval, goalSetChecker.HasUndefinedGridInterval);
				this.State.CheckCannotRunReasons(CannotRunReasons.OPT_BoundOutsideGrid, goalSetChecker.HasBoundOutsideGrid);
				this.State.CheckCannotRunReasons(CannotRunReasons.OPT_InconsistentConstraint, goalSetChecker.NumInconsistentGoals);
				this.State.CheckCannotRunReasons(CannotRunReasons.OPT_InconsistentGoalVSConstraint, goalSetChecker.NumInconsistentGoalsVsConstraints);
				this.State.CheckCannotRunReasons(CannotRunReasons.OPT_InconsistentInsideBoundsValues, goalSetChecker.NumInvalidInsideBoundsValues);
				this.State.CheckCannotRunReasons(CannotRunReasons.HasUndefinedParameterRelationship, this._dxContext.ParameterRelationshipDataCache.HasUndefinedParameterRelationship(this.Container));
				this.State.CheckCannotRunReasons(CannotRunReasons.HasParameterRelationshipWithError, this._dxContext.ParameterRelationshipDataCache.HasParameterRelationshipWithErrorMessage(this.Container));
            
                // Each bound method supplies its own list of extra can-run reasons, checked
                // against the parameter and relationship caches.
                if (this.Method != null)
				{
                    var methodState = context.Project.TryBind<IMethodStateServices>(this.Method);

                    foreach (CannotRunReasons reason in methodState.CannotRunReasonsToCheck())
                    {
                        this.State.CheckCannotRunReasons(reason, this._dxContext.ParameterDataCache, goalSetChecker, this._dxContext.ParameterRelationshipDataCache);
                    }

					// For an extension method, CannotRun is recomputed only when a changed key is
					// also a member of the method's type spec.
					if (this.IsExternalOptimizer())
					{
                        OptimizationMethodDataObject methodObj = context.Project.Bind<OptimizationMethodDataObject>(this.Method);
						
						// check if any changed property in propertyChanges is also a member of the method spec
						if ( (methodObj.TypeSpec.GetMemberNames().Intersect(propertyChanges.Keys).Any()) )
						{
						    this.State.Set(ModelStateDetails.CannotRun, !Addin.ExtensionMediator.CanRunOptimizer(methodObj.SimEntityId));
						}
					}
				}

            	// Runs after the checks so the offered methods reflect the new goals and method.
            	UpdateApplicableOptimizationMethods();
            }
            
            base.ProcessMemberChanges(propertyChanges);
        }

        public override void Dispose()
        {
        	// A second Dispose call returns at once, so the event handlers are not removed twice.
        	if (this._isdisposed) return;

            base.Dispose();

            Addin.ExtensionMediator.ApplicationContext.ExtensionLoaded -= OnExtensionLoaded;
            Addin.ExtensionMediator.ApplicationContext.ExtensionUnloaded -= OnExtensionUnLoaded;
            DisconnectFromDesignPointSolveSettingsChanges();
        }

		/// <see cref="ModelDataObject.PushNewPropertiesValues"/>
		protected override void PushNewPropertiesValues(IFullContext context)
		{
            // Sends model settings, method settings, criterion and input custom properties, and
            // the parameter relationship set to AdaptedObject, in that order.
            base.PushNewPropertiesValues(context);

            ReadOnlyDictionary<String, Object> dict;
			// Only the property read is done under the read lock. The existing comment explains
			// why RefreshPropertyValues is avoided here.
			using (context.ContainerReadLock(this.GetDataReference().Container))
			{
				// Do not use RefreshPropertyValues:
				// - can be costly in time (very problematic for external optimizer)
				// - anyway at the end RefreshPropertyValues call AdaptedObject.UpdateOnDemand with a call back to Write Ctx
				//		can ccreate a dead lock with ExecuteFinalizeRun
				dict = context.Project.GetProperties(this.GetDataReference());
			}

            IOptimizationMethodFeature methodObj = null;
            // Without a bound method the stored name is sent. With one, the method's Caption
            // replaces it.
            Object methodNameValue = dict["MethodName"].ToString();
			
			if (this.Method != null)
			{
				methodObj = context.Project.Bind<IOptimizationMethodFeature>(this.Method);
				methodNameValue = methodObj.Caption();
			}

            // Only applicable members are sent: MethodName always, and VerifyCandidatePoints when
            // the model has a parent. A null value is sent as an empty string.
            _modelProperties = new List<Pair<String, String>>();
            object value;
			foreach (string propName in this.GetApplicableMembers(dict))
            {
				value = ( propName == "MethodName" ? methodNameValue : dict[propName] );
                _modelProperties.Add( new Pair<string, string>(propName, value == null ? string.Empty : value.ToString()) );
            }

            // Stored so that RetrievePropertiesValues can read the same name back.
            this.AdaptedObject.put_Setting("ID_MethodName", this.MethodName);

            // The method receives the same name/value pairs, so the list it sees includes the
            // caption, not the raw name.
            if (methodObj != null)
			{
                methodObj.PushNewProperties(context, _modelProperties);
			}

		    // Criteria first drop custom properties left over for this model's ID, then push their
		    // current ones.
		    foreach (OptimizationCriterionDataObject critDO in this.Container.GetDataObjectsByType<OptimizationCriterionDataObject>())
		    {
                critDO.ClearObsoleteCustomProperties(this.AdaptedObject.ID);
                critDO.PushCustomProperties(context);
 		    }

            foreach (InputParameterDataObject critDO in this.Container.GetDataObjectsByType<InputParameterDataObject>())
		    {
                critDO.PushCustomProperties(context);
 		    }

            // The relationship set is rebuilt from scratch on every push. IDs are numbered from
            // the set's Count taken after each add, and the expression IDs are derived from the
            // same prefix.
            IParameterRelationshipSet prelset = new DXParameterRelationshipSet();
  
            var ids = GetParameterRelationshipsQuery.InvokeAndWait(context, this.GetDataReference(), true);
            foreach (var id in ids)
            {
                var prDO = context.Project.Bind<ParameterRelationshipDataObject>(id);

                var pr = prelset.AddParameterRelationship();
                String str = "PR" + prelset.Count.ToString();
                pr.ID = str;
                pr.ModelID = this.AdaptedObject.ID;
                pr.LeftExpressionID = str + "_LeftExpression";
                pr.RightExpressionID = str + "_RightExpression";
                pr.LeftExpression = prDO.LeftExpression;
                pr.RightExpression = prDO.RightExpression;
                pr.QuantityName = prDO.LeftExpressionQuantityName;
                // Every relationship returned by the query is sent as enabled.
                pr.Enabled = true;
                pr.Type = prDO.RelationshipType;
                pr.LeftExpressionCurveID = prDO.GetLeftExpressionCurveId();
                pr.RightExpressionCurveID = prDO.GetRightExpressionCurveId();
                pr.HasConstantLeftExpression = prDO.HasConstantLeftExpression;
                pr.HasConstantRightExpression = prDO.HasConstantRightExpression;
            }

			// Replaces the previous relationship set on the adapted object as a whole.
			this.AdaptedObject.put_Setting("ID_ParameterRelationshipSet", prelset);
        }

		/// <see cref="ModelDataObject.RetrievePropertiesValues"/>
		protected override void RetrievePropertiesValues()
		{
			// MethodName is read before the method object retrieves its own values, so it matches
			// the name sent by PushNewPropertiesValues.
			base.RetrievePropertiesValues();

            this.MethodName = (String)this.AdaptedObject.get_Setting("ID_MethodName");

            if (this.Method != null)
            {
                var methodObj = CurrentContext.AsQueryContext.Project.TryBind<IOptimizationMethodFeature>(this.Method);
                if (methodObj != null)
                {
                    methodObj.RetrievePropertiesValues(this.AdaptedObject);
                }
            }

			// Each cast requires the setting to hold exactly that type, or the read throws.
			// NumberOfSamples is read from the screening sample setting.
			this.NumberOfSamples = (int)this.AdaptedObject.get_Setting("ID_NumberOfSamplesScreening");
			this.NumberOfInitialSamples = (int)this.AdaptedObject.get_Setting("ID_NumberOfInitialSamples");
			this.NumberOfLHSInitialSamples = (int)this.AdaptedObject.get_Setting("ID_NumberOfLHSInitialSamples");
			this.NumberOfScreeningSamples = (int)this.AdaptedObject.get_Setting("ID_NumberOfScreeningSamples");
			this.NumberOfStartingPoints = (int)this.AdaptedObject.get_Setting("ID_NumberOfStartingPoints");
			this.NumSamplesPerIter = (int)this.AdaptedObject.get_Setting("ID_NumSamplesPerIter");
			this.ParetoPercentage = (double)this.AdaptedObject.get_Setting("ID_ParetoPercentage");
			this.MutationProbability = (double)this.AdaptedObject.get_Setting("ID_MutationProbability");
			this.CrossoverProbability = (double)this.AdaptedObject.get_Setting("ID_CrossoverProbability");
			this.MaxConvPercentage = (double)this.AdaptedObject.get_Setting("ID_MaxConvPercentage");
			this.MaxNumIterations = (int)this.AdaptedObject.get_Setting("ID_MaxNumIterations");
			this.MaxNumEvaluations = (int)this.AdaptedObject.get_Setting("ID_MaxNumEvaluations");
			this.MaxNumDomainReductions = (int)this.AdaptedObject.get_Setting("ID_MaxNumDomainReductions");
			this.MaxNumberReductionPerIteration = (int)this.AdaptedObject.get_Setting("ID_MaxNumberReductionPerIteration");
			this.PercentageOfDomainReductions = (double)this.AdaptedObject.get_Setting("ID_PercentageOfDomainReductions");
			this.ConvergenceTolerance = (double)this.AdaptedObject.get_Setting("ID_ConvergenceTolerance");
			this.RandomGeneratorSeed = (int)this.AdaptedObject.get_Setting("ID_RandomGeneratorSeed");
			this.MaxNumCycles = (int)this.AdaptedObject.get_Setting("ID_MaxNumCycles"); 
			this.DerivativeApproximationType = (enumDerivativeApproximationType)this.AdaptedObject.get_Setting("ID_DerivativeApproximation"); 
			this.TypeOfDiscCrossover = (enumTypeOfDiscCrossover)this.AdaptedObject.get_Setting("ID_TypeOfDiscCrossover");
			this.TypeOfDiscEncoding = (enumTypeOfDiscEncoding)this.AdaptedObject.get_Setting("ID_TypeOfDiscEncoding");
			this.InitialSamples = (int)this.AdaptedObject.get_Setting("ID_InitialSamples");
			this.TypeOfInitialSampling = (enumTypeOfInitialSampling)this.AdaptedObject.get_Setting("ID_TypeOfInitialSampling");
			this.SampleSetSize = (int)this.AdaptedObject.get_Setting("ID_SampleSetSize");
			this.NumIterations = (int)this.AdaptedObject.get_Setting("ID_CurrentIteration");
			this.NumberOfEvaluations = (int)this.AdaptedObject.get_Setting("ID_NumEvaluations");
			this.NumberOfDomainReductions = (int)this.AdaptedObject.get_Setting("ID_NumberOfDomainReductions");
			this.NumberOfDuplicates = (int)this.AdaptedObject.get_Setting("ID_NumDuplicates");
			this.NumberOfFailures = (int)this.AdaptedObject.get_Setting("ID_NumFailures");
			this.CurrentParetoPercentage = (double)this.AdaptedObject.get_Setting("ID_CurrentParetoPercentage");
			this.CurrentStabilityPercentage = (double)this.AdaptedObject.get_Setting("ID_CurrentStabilityPercentage");
			this.MaxNumCandidates = (int)this.AdaptedObject.get_Setting("ID_MaxNumCandidates");
			this.NumCandidates = (int)this.AdaptedObject.get_Setting("ID_NumCandidates");
		}

		/// <see cref="ModelDataObject.RetrieveReadOnlyPropertiesValues"/>
		protected override void RetrieveReadOnlyPropertiesValues()
		{
			// Refreshes only the status outputs, leaving user-editable settings as they are.
			base.RetrieveReadOnlyPropertiesValues();

            if (this.Method != null)
            {
                var methodObj = CurrentContext.AsQueryContext.Project.TryBind<IOptimizationMethodFeature>(this.Method);
                if (methodObj != null)
                {
                    methodObj.RetrieveReadOnlyPropertiesValues(this.AdaptedObject);
                }
            }

			this.SampleSetSize = (int)this.AdaptedObject.get_Setting("ID_SampleSetSize");
			this.NumIterations = (int)this.AdaptedObject.get_Setting("ID_CurrentIteration");
			this.NumberOfEvaluations = (int)this.AdaptedObject.get_Setting("ID_NumEvaluations");
			this.NumberOfDomainReductions = (int)this.AdaptedObject.get_Setting("ID_NumberOfDomainReductions");
			this.NumberOfDuplicates = (int)this.AdaptedObject.get_Setting("ID_NumDuplicates");
			this.NumberOfFailures = (int)this.AdaptedObject.get_Setting("ID_NumFailures");
			this.CurrentParetoPercentage = (double)this.AdaptedObject.get_Setting("ID_CurrentParetoPercentage");
			this.CurrentStabilityPercentage = (double)this.AdaptedObject.get_Setting("ID_CurrentStabilityPercentage");
			this.NumCandidates = (int)this.AdaptedObject.get_Setting("ID_NumCandidates");
		}

        /// <see cref="ModelDataObject.SetWritableProperties"/>
        public override void SetWritableProperties(IFullContext context, ReadOnlyDictionary<String, Object> properties)
        {
            // Both keys are read unconditionally. The two fields are set directly, without the
            // enum/name syncing done in DoPropertyChange.
            base.SetWritableProperties(context, properties);

            this.OptimizationMethod = (enumOptimizationType)properties["OptimizationMethod"];
            this.MethodName = (String)properties["MethodName"];
        }

		/// <see cref="ModelDataObject.ExecuteFinalizeRun"/>
		public override void ExecuteFinalizeRun(IFullContext context)
		{
			// The edited-goals flag is cleared only for a solved run, before the base finalizes,
			// so a failed run keeps reporting edited goals.
			if (this.SolveStatus == enumMMSolveStatus.Solved)
			{
				this.State.Unset(ModelStateDetails.HasEditedGoals);
			}

            // Method finalization runs after the base has finished.
            base.ExecuteFinalizeRun(context);

			if (this.Method != null)
			{
				var methodObj = context.Project.TryBind<IOptimizationMethodFeature>(this.Method);
				if (methodObj != null)
				{
					methodObj.FinalizeRun(context);
				}
			}
		}

        public override void SetupTables(IFullContext context)
        {
            // Creates the candidate-points table, and for a model without a parent also the
            // raw-data table. Each is reused when it already exists.
            var modelId = this.GetDataReference();
            var evaluationContainer = Commands.Addin.GetEvaluationContainerObject(context, modelId);


            // Looks up the table in the evaluation container and creates it only when it is
            // missing.
            var paramTableId = Commands.Addin.GetParametricTable(context, modelId, "DesignPoints", evaluationContainer);
            if (paramTableId == null)
            {
                paramTableId = CreateParametricTableCommand.InvokeAndWait(context, modelId, "DesignPoints");
            }

            ParametricTableDataObject designPointsTable = context.Project.TryBind<ParametricTableDataObject>(paramTableId);
			designPointsTable.DisplayText = Locale.Message.Format("Candidate Points");
            designPointsTable.AllowPromoteRow = true;
            this.AddSheet(designPointsTable);
            CreateParametricVariablesForParametricTable(context, paramTableId);
            // The refresh is triggered after the parametric variables exist, so the table shows
            // them.
            designPointsTable.TriggerRefreshPropertyValues();

			// The raw data table is read-only: rows can be promoted but not added or removed.
			if (!this.HasParent)
			{
				paramTableId = Commands.Addin.GetParametricTable(context, modelId, "RawDataTable", evaluationContainer);
                if (paramTableId == null)
                {
                    paramTableId = CreateParametricTableCommand.InvokeAndWait(context, modelId, "RawDataTable");
				}

				ParametricTableDataObject rawDataTable = context.Project.TryBind<ParametricTableDataObject>(paramTableId);
				rawDataTable.DisplayText = Locale.Message.Format("Raw Optimization Data");
				rawDataTable.IsReadOnly = true;
				rawDataTable.AllowAddNewRow = false;
				rawDataTable.AllowAddNewRowLabel = string.Empty;
				rawDataTable.AllowRemoveRow = false;
                rawDataTable.AllowPromoteRow = true;

                this.AddSheet(rawDataTable);
                CreateParametricVariablesForParametricTable(context, paramTableId);
				rawDataTable.TriggerRefreshPropertyValues();
			}
        }

        /// <summary>
        /// After the base handles the new derived parameter, criteria are rebuilt, state rechecked,
        /// and evaluation results of type ParametricTable updated. Then listeners get a
        /// "NewParameterSet" event.
        /// </summary>
        internal override void RefreshForAddedDerivedParameter(IFullContext context, AddedDerivedParameterDataChange deriveChange)
        {
            base.RefreshForAddedDerivedParameter(context, deriveChange);

            this.SetOptimizationCriteriaList(context);
            this.RefreshState_OnInsert();
            var modelId = this.GetDataReference();
            EvaluationContainer evalContainer = Commands.Addin.GetEvaluationContainerObject(context, modelId);
            evalContainer.Setup(context, modelId);
            evalContainer.UpdateResultsByType(context, "ParametricTable", true);
            context.EventManager.PublishAndWait(new DXModelUpdatedEvent(this.GetDataReference(), "NewParameterSet"));
        }

        /// <summary>
        /// For each deleted immutable id, removes the output parameter, its criterion and the
        /// custom property objects carrying that id, all under one write lock.
        /// </summary>
        internal override void RefreshForDeletedDerivedParameter(IFullContext context, DeletedDerivedParameterDataChange deriveChange)
        {
			using (((IWriteLockContainer)context).ContainerWriteLock(this.Container.ContainerReference))
			{
				foreach (var deltedParamIMId in deriveChange.DeletedDerived)
				{
					var outDO = this.Container.GetDataObject<OutputParameterDataObject>(deltedParamIMId);
					this.Container.DeleteAndDisposeDataObject(outDO);

					var criteriaDO = this.Container.GetDataObject<OptimizationCriterionDataObject>(deltedParamIMId);
					this.Container.DeleteAndDisposeDataObject(criteriaDO);

					var protectedContainerDOs = this.Container.GetDataObjectsByType<CustomPropertiesBaseDataObject>();
					var protectedDOs = (from customObj in protectedContainerDOs where customObj.ImmutableId == deltedParamIMId select customObj).Cast<DataObject>().ToList();
					this.Container.DeleteAndDisposeDataObjects(protectedDOs);
				}
			}

			// Cell cleaning and the parameter set push happen after the write lock is released.
			CleanCellCommand.InvokeAndWait(context, this.Container.ContainerReference);

            // Pushes the current parameter set, then rebuilds criteria and filtered systems from
            // it before rechecking state.
            this.PushNewParameterSet(context, this.AdaptedObject.ParameterSet);

            this.SetOptimizationCriteriaList(context);

            var modelDO = (ModelContainer) this.Container;
            modelDO.GetInputFilteredSystems(context);
            modelDO.GetOutputFilteredSystems(context);

            this.RefreshState_OnInsert();
        }
        /// <see cref="ModelDataObject.AfterPushNewParameterSet"/>
        protected override void AfterPushNewParameterSet(IFullContext context)
        {
            // Skipped when the object is not in a container. Otherwise the write lock is taken
            // here because the called method takes none.
            if (this.Container != null)
            {
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    UpdateParameterRelationshipsNoLock(context);
                }
            }
        }

        /// <summary>
        /// Callers must hold the container write lock. Only enabled relationships are updated, and
        /// they all share one ExpressionManager loaded with input parameter values. An empty
        /// paramImmutableId is passed on unchanged.
        /// </summary>
        private void UpdateParameterRelationshipsNoLock(IFullContext context, string paramImmutableId = "")
        {
            var relList = this.Container.GetDataObjectsByType<ParameterRelationshipDataObject>().Where(rel => rel.Enabled).ToList();
            if (relList.Count > 0)
            {
                var exprMgr = new ExpressionManager();
                var usableInputFilteredParamSet = this.SetUpExpressionManagerWithInputParametersNoLock(context, exprMgr);
                foreach (var rel in relList)
                {
                    rel.UpdatePropertiesNoLock(exprMgr, usableInputFilteredParamSet, paramImmutableId);
                }
            }
        }

        /// <summary>
        /// Adds one expression variable per non-derived editable input parameter and returns the
        /// immutable ids of those that are enabled. Callers must hold the container write lock.
        /// </summary>
        internal ISet<string> SetUpExpressionManagerWithInputParametersNoLock(IFullContext context, ExpressionManager exprMgr)
        {
            // set up a dictionary that maps ParameterID to values in which these values 
            // are to be used as parameter relationship variables
            Dictionary<string, double> dictParamIdToValue = new Dictionary<string, double>();
            // if mothod has starting values, use the starting values in the catch for parameter
            // relationship variables
            IOptimizationMethodFeature methodObj = context.Project.Bind<IOptimizationMethodFeature>(this.Method);
            // When the method uses a starting point, each criterion's initial value is collected
            // under its parameter ID to override current values below.
            if (methodObj.HasStartingPoint())
            {
                var critSet = this.Container.GetDataObjectsByType<OptimizationCriterionDataObject>();
                foreach (var critDO in critSet)
                {
                    dictParamIdToValue.Add(critDO.AdaptedObject.Parameter.ID, critDO.AdaptedObject.InitialValue);
                }
            }

            Dictionary<string, string> expressions = new Dictionary<string, string>();
            HashSet<string> usableParamImmutableIds = new HashSet<string>();

            // Locker guards the helper and its First/Next iteration over the parameter set.
            lock (Locker)
            {
                // set up the parameter set helper first, so that we can get the filter flags
                // while creating the variables
                DXParameterSetHelper parameterSetHelper = new DXParameterSetHelper();
                parameterSetHelper.ParameterSet = this.AdaptedObject.ParameterSet;
                // First and Next walk only input, editable parameters; the loop ends when Next
                // returns null.
                var parameterItf = parameterSetHelper.First((int)(FilterSet.PARAMS_INPUT | FilterSet.PARAMS_EDITABLE));
                while (parameterItf != null)
                {
                    String immutableId = Commands.Addin.GetParamImmutableIdFromIParameterItf(parameterItf);
                    String WB2Units = UnmanagedParameterHelper.GetStringAttributeByName(parameterItf, "WB2Units");
                    String WB2Quantity = UnmanagedParameterHelper.GetStringAttributeByName(parameterItf, "WB2Quantity");

                    // Derived parameters get no variable and are not returned as usable.
                    if (!UnmanagedParameterHelper.IsDerived(parameterItf))
                    {
                        double value;
                        if (UnmanagedParameterHelper.IsEnabled(parameterItf))
                        {
                            usableParamImmutableIds.Add(immutableId);
                            // An enabled parameter uses its starting value if one was collected,
                            // else its current value. For example, with a starting value of 5 and
                            // a current value of 3, the variable gets 5.
                            if (!(methodObj.HasStartingPoint() && dictParamIdToValue.TryGetValue(parameterItf.ID, out value)))
                            {
                                value = Convert.ToDouble(UnmanagedParameterHelper.GetParameterValue(parameterItf));
                            }
                        }
                        else
                        {
                            // Disabled parameters use their initial value and are not added to the
                            // returned set.
                            value = Convert.ToDouble(UnmanagedParameterHelper.GetParameterInitialValue(parameterItf));
                        }
                        // The value is formatted with its units under the invariant culture, so
                        // the expression text does not depend on the user's locale.
                        Quantity quantity = new Quantity(value, WB2Units);
                        expressions[immutableId] = Convert.ToString(quantity, CultureInfo.InvariantCulture);
                        exprMgr.AddVariable(exprMgr.GlobalScope, immutableId, expressions[immutableId], WB2Quantity, Variable.enumVariableType.eVarTypeInput);
                    }

                    parameterItf = parameterSetHelper.Next();
                }
            }

            return usableParamImmutableIds;
        }

        /// <summary>
        /// Design-point transfer changes are gathered and handed to the adapted object in one
        /// batch; every other change goes to the single-change overload. Returns false if any
        /// change failed.
        /// </summary>
        public override bool Refresh(IFullContext context, IEnumerable<IDataChange> changes)
	    {
			bool valid = true;
			IListCpp byChanges = new VariantColl();
			foreach (IDataChange change in changes)
			{
                DesignPointsDataTransferDataObject dpdod = change as DesignPointsDataTransferDataObject;
                if (dpdod != null)
                {
                    IDXMetaModel metamodel = context.Project.TryBind<IDXMetaModel>(dpdod.Model);
                    if (metamodel != null)
			        {
				        byChanges.Add(metamodel);
			        }
                }
                else if (!Refresh(context, change))
				{
					valid = false;
				}
			}

			// Only a model without a parent recalculates, and it does so even when no design-point
			// changes were gathered. A failure is traced and reported as false.
			if (!this.HasParent)
			{
				// RecalculateImpl if modified designpoints only
				try
				{
					this.AdaptedObject.Refresh(byChanges);
					this.State.CheckWarningReasons(WarningReasons.GeneratedDataApproved, null);
				}
				catch (Exception e)
				{
                    TraceWriter.WriteLine("OptimizationModelDataObject.Refresh: {0}", new Object[] { e.ToString() });
					valid = false;
				}
			}

			return valid;
	    }

		/// <summary>
		/// Candidate points are deleted before the base clean.
		/// </summary>
		public override void Clean(IFullContext context)
		{
			DeleteCandidatePointsCommand.InvokeAndWait(context, this.GetDataReference(), null);
			base.Clean(context);
		}

        /// <summary>
        /// Handles input parameter property changes, added and deleted derived parameters, then
        /// updates relationships and lets the base process the change.
        /// </summary>
        public override bool Refresh(IFullContext context, IDataChange change)
        {
            var inParamIMID = string.Empty;
			InputParameterPropertiesDataChange ipPropsChangeById = change as InputParameterPropertiesDataChange;
            if (ipPropsChangeById != null)
            {
				InputParameterDataObject ipDO = ipPropsChangeById.InputParameter;
				inParamIMID = ipDO.IMID;
                var modifiedProps = new List<String>(ipPropsChangeById.ModifiedProperties);
                // Switching manufacturable values on or off, or editing them while in use, cleans
                // the whole model.
                if (modifiedProps.Contains("UseManufacturableValues") ||
                    (ipDO.UseManufacturableValues && modifiedProps.Contains("ManufacturableValues")))
                {
                    Clean(context);
                }
                else if (!this.HasParent)
                {
                    // A parameter that just became discrete with no levels gets its levels built
                    // and signalled. Then it returns early, skipping the relationship update and
                    // the base refresh.
                    if (ipPropsChangeById.ModifiedProperties.Contains("Nature") && ipDO.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete
                        && (ipDO.DiscreteLevels == null || ipDO.DiscreteLevels.Count == 0))
                    {
						ipDO.BuildDiscreteLevelEntitiesFromDiscreteContainer(context, true);
                        ipDO.UpdateValues();

						using (context.ContainerWriteLock(this.Container.ContainerReference))
						{
                        	ipDO.SignalPropertyChanges("DiscreteLevels", "NumberOfLevels", "Nature");
						}
						return true;
                    }
                    // Because && binds tighter than ||, NumberOfLevels counts only for a discrete
                    // parameter and ConstantValue only for a disabled one.
                    if (ipPropsChangeById.ModifiedProperties.Contains("Nature") || 
                        ipPropsChangeById.ModifiedProperties.Contains("Enabled") ||
                        ipPropsChangeById.ModifiedProperties.Contains("LowerBound") || 
                        ipPropsChangeById.ModifiedProperties.Contains("UpperBound") ||
                        ipPropsChangeById.ModifiedProperties.Contains("NumberOfLevels") && ipDO.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete ||
                        ipPropsChangeById.ModifiedProperties.Contains("DiscreteLevels") ||
                        ipPropsChangeById.ModifiedProperties.Contains("ConstantValue") && !ipDO.Enabled)
                    {
						CleanSystemCommand.InvokeAndWait(context, this.Container.ContainerReference, ipPropsChangeById.ModifiedProperties);
                    }
                    // Enabling or disabling a parameter makes the bound method refresh fully.
                    if( ipPropsChangeById.ModifiedProperties.Contains("Enabled")
                        && this.Method != null)
                    {
                        IOptimizationMethodFeature methodObj = context.Project.TryBind<IOptimizationMethodFeature>(this.Method);
                        if (methodObj != null)
                        {
                            methodObj.Refresh(true);
                        }
                    }
                }
                // Permutation counts are refreshed for every input parameter change, even for a
                // model with a parent.
                using (this.Container.LockForWrites(context))
                {
                    if(this.Method != null)
                    {
                        IOptimizationMethodFeature methodObj = context.Project.TryBind<IOptimizationMethodFeature>(this.Method);
                        if (methodObj != null)
                        {
                            methodObj.RefreshNumberOfPermutations(context);
                        }
                    }
                }
                
            }
            else if (change is AddedDerivedParameterDataChange)
            {
                this.RefreshForAddedDerivedParameter(context, change as AddedDerivedParameterDataChange);
            }
            else if( change is DeletedDerivedParameterDataChange )
            {
                this.RefreshForDeletedDerivedParameter( context, change as DeletedDerivedParameterDataChange );
            }

            // Runs for every change. The id is empty unless the change was to an input parameter.
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                UpdateParameterRelationshipsNoLock(context, inParamIMID);
            }

			return base.Refresh(context, change);
        }

		/// <see cref="ModelDataObject.ExecuteInitRun"/>
		public override void ExecuteInitRun(IFullContext context)
		{
            // Before a run, old candidate points and stale convergence charts are removed, the
            // method's convergence chart is created, and each parameter relationship gets a
            // monitoring chart.
            base.ExecuteInitRun(context);

            DeleteCandidatePointsCommand.InvokeAndWait(context, this.GetDataReference(), null);
			IOptimizationMethodFeature methodObj = context.Project.TryBind<IOptimizationMethodFeature>(this.Method);
            var modelId = this.GetDataReference();
            EvaluationContainer evalContainer = Commands.Addin.GetEvaluationContainerObject(context, modelId);
            this.DeleteObsoleteCharts(context, methodObj, evalContainer);
			methodObj.CreateConvergenceChart(context, evalContainer);
            var prelIds = GetParameterRelationshipsQuery.InvokeAndWait(context, this.GetDataReference(), true);
            foreach (var id in prelIds)
			{
				var prDO = context.Project.Bind<ParameterRelationshipDataObject>(id);

				prDO.CreateMonitoringChart(context, evalContainer);
            }            
		}

		/// <see cref="ModelDataObject.PostRunOperations"/>
		protected override void PostRunOperations(IFullContext context)
		{
			// Candidate points are created first. Custom candidate points then extract their
			// method, and verification uses both sets.
			base.PostRunOperations(context);
			
            var ids = CreateCandidatePointsCommand.InvokeAndWait(context, this.GetDataReference());
            DataReferenceSet customCandidatePoints = GetCustomCandidatePointsQuery.InvokeAndWait(context, this.GetDataReference());
            foreach (DataReference customCandidatePointId in customCandidatePoints)
            {
                PointDataObject candidatePointDO = context.Project.Bind<PointDataObject>(customCandidatePointId);
                candidatePointDO.ExtractMethod(context);
            }

			if (VerifyCandidatePoints)
			{
				// This has to be the last operation in PostRunOperations or we need to make the remaning
				// PostRunOperations independent of VerifyCandidatePoints.
				List<DataReference> verifiedDesignPoints = new List<DataReference>(ids);
				verifiedDesignPoints.AddRange(customCandidatePoints);
                VerifyPointsCommand.InvokeAndWait(context, this.GetDataReference(), verifiedDesignPoints, false);
			}
			// New optimization or direct optimization: delete reference points
			else if (this.HasParent == true)
			{
                // For a model with a parent that is not verifying, only the generated ids are
                // passed, with the final flag true.
                VerifyPointsCommand.InvokeAndWait(context, this.GetDataReference(), ids, true);
			}

            // delete obsolete method objectss
            this.DeleteObsoleteMethods(context);
		}

		/// <summary>
		/// Reacts to criterion and relationship edits in the model's container. The base handler is
		/// always called last.
		/// </summary>
		protected override void owningContainer_EntityModified(IDataContainer sender, TypeNamePair id, string[] propertyNames, string[] memberPaths, Dictionary<string, SpecUsage> propChangeUsages, Dictionary<string, SpecUsage> memberPathChangeUsages, bool isUnderlyingDataModified)
		{
            if (id.Type == "OptimizationCriterion")
            {
                bool pushChanges = false;
                foreach (var modifiedProp in propertyNames)
                {
                    // Any of these goal properties requires goal checks to be rerun. The loop
                    // stops at the first match.
                    if (modifiedProp == "Objective"
                     || modifiedProp == "ObjectiveType"
                     || modifiedProp == "ConstraintType"

                     || modifiedProp == "Target"
                     || modifiedProp == "ObjectiveTargetValue"
                     || modifiedProp == "ConstraintFirstValue"
                     || modifiedProp == "ConstraintSecondValue"
                     || modifiedProp == "LowerBound"
                     || modifiedProp == "UpperBound"
                     || modifiedProp == "AllowedValues"
                     || modifiedProp == "GridInterval"
                     || modifiedProp == "StartingValue"
                     || modifiedProp == "ConstraintHandling"
                    )
                    {
                        pushChanges = true;
                        break;
                    }
                 }

                IFullContext context = CurrentContext.AsWriteContext;

                // Update all parameter relationships if starting value modified                
                var startingValueChanged = propertyNames.Contains("StartingValue");
                // A changed starting value is keyed by the criterion name. No lock is taken here
                // before the NoLock update.
                if (startingValueChanged)
                {
                    UpdateParameterRelationshipsNoLock(context, id.Name);
                }

                // Reruns goal checks and the method's own reasons; relationship reasons are left
                // alone, as the comment inside says.
                if (pushChanges)
                {
                    var goals = (IDXSettings)this.AdaptedObject.get_Setting("ID_GoalSet");
                    var goalSetChecker = new GoalSetChecker(goals, this.Method);

                    if (this.Method != null)
                    {
                        IOptimizationMethodFeature methodObj = context.Project.TryBind<IOptimizationMethodFeature>(this.Method);

                        methodObj.RefreshAfterGoalEdited(goalSetChecker);
                    }

                    this.State.Set(ModelStateDetails.HasEditedGoals, goalSetChecker.EditedGoals);
                    this.State.CheckCannotRunReasons(CannotRunReasons.HasInvalidInputRange, goalSetChecker.HasInputWithInvalidRange);

                    this.State.CheckCannotRunReasons(CannotRunReasons.OPT_HasUndefinedGridInterval, goalSetChecker.HasUndefinedGridInterval);
                    this.State.CheckCannotRunReasons(CannotRunReasons.OPT_BoundOutsideGrid, goalSetChecker.HasBoundOutsideGrid);
                    this.State.CheckCannotRunReasons(CannotRunReasons.OPT_InconsistentConstraint, goalSetChecker.NumInconsistentGoals);
                    this.State.CheckCannotRunReasons(CannotRunReasons.OPT_InconsistentGoalVSConstraint, goalSetChecker.NumInconsistentGoalsVsConstraints);
                    this.State.CheckCannotRunReasons(CannotRunReasons.OPT_InconsistentInsideBoundsValues, goalSetChecker.NumInvalidInsideBoundsValues);

                    // ParameterRelationship not checked on critera edition, because they depend on Pr, not criteria

                    if (this.Method != null && this._dxContext != null)
                    {
                        var methodState = context.Project.TryBind<IMethodStateServices>(this.Method);

                        foreach (CannotRunReasons reason in methodState.CannotRunReasonsToCheck())
                        {
                            this.State.CheckCannotRunReasons(reason, this._dxContext.ParameterDataCache, goalSetChecker, this._dxContext.ParameterRelationshipDataCache);
                        }
                    }

                    UpdateApplicableOptimizationMethods();
                }

                // available info not modified
                if (pushChanges || propertyNames.Contains("Importance") ||
                    propertyNames.Contains("ObjectiveImportance") ||
                    propertyNames.Contains("ConstraintImportance"))
                {
                    // Importance-only edits also mark the model as edited, but do not rerun the
                    // goal checks.
                    this.Edited = true;
                    this.State.Set(ModelStateDetails.IsEdited);
                    this.SignalPropertyChanges("Edited");
                    this.SignalPropertyChangesForState_nolock();

                    this.UpdateStateWithRespectToDesignPointSettings();
                }
            }
            else if (id.Type == "ParameterRelationship")
            {
                // Only these relationship properties matter. Any match makes the method refresh
                // its relationship view and marks the model edited.
                bool pushChanges = propertyNames.Any(propName => (propName == "Enabled" || propName == "LeftExpression" || propName == "RightExpression"
                                                               || propName == "LeftExpressionQuantityName" || propName == "RightExpressionQuantityName"
                                                               || propName == "RelationshipType"
                                                               || propName == "ErrorMessage" || propName == "IsFeasible"
                                                                )
                                                    );
                if (pushChanges)
                {
                    // ParameterRelationship are not check, they are checked through the 2 caches OptimizationModelDataObject.State.CheckCannotRunReasons

                    if (this.Method != null && this._dxContext != null)
                    {
                        IQueryContext context = CurrentContext.AsQueryContext;

                        var methodObj = context.Project.TryBind<IOptimizationMethodFeature>(this.Method);
                        methodObj.RefreshAfterParameterRelationshipEdited(this._dxContext.ParameterRelationshipDataCache);
                    }
                    
                    this.Edited = true;
                    this.State.Set(ModelStateDetails.IsEdited);
                    this.SignalPropertyChanges("Edited");
                    this.UpdateStateWithRespectToDesignPointSettings();
                }
            }

			base.owningContainer_EntityModified(sender, id, propertyNames, memberPaths, propChangeUsages, memberPathChangeUsages, isUnderlyingDataModified);
		}

		/// <see cref="ModelDataObject.SetExposureLevelForDebug"/>
		protected override void SetExposureLevelForDebug()
		{
		}

		/// <see cref="ModelDataObject.RefreshState_ProcessUnmanagedDataChanges"/>
		public override void RefreshState_ProcessUnmanagedDataChanges(IFullContext context)
		{
			// Same goal and method checks as ProcessMemberChanges, but without the input-count
			// warning and the relationship-cache reasons.
			var goals = (IDXSettings)this.AdaptedObject.get_Setting("ID_GoalSet");
			var goalSetChecker = new GoalSetChecker(goals, this.Method);

            if (this.Method != null)
			{
                var methodObj = context.Project.TryBind<IOptimizationMethodFeature>(this.Method);

                methodObj.RefreshAfterGoalEdited(goalSetChecker);
                methodObj.RefreshAfterParameterEdited();
                methodObj.RefreshAfterParameterRelationshipEdited(this._dxContext.ParameterRelationshipDataCache);
			}

			// ImportantNumberOfInput doesn't depend on method

			this.State.CheckCannotRunReasons(CannotRunReasons.HasInvalidInputRange, goalSetChecker.HasInputWithInvalidRange);

			this.State.CheckCannotRunReasons(CannotRunReasons.OPT_HasUndefinedGridInterval, goalSetChecker.HasUndefinedGridInterval);
			this.State.CheckCannotRunReasons(CannotRunReasons.OPT_BoundOutsideGrid, goalSetChecker.HasBoundOutsideGrid);
			this.State.CheckCannotRunReasons(CannotRunReasons.OPT_InconsistentConstraint, goalSetChecker.NumInconsistentGoals);
			this.State.CheckCannotRunReasons(CannotRunReasons.OPT_InconsistentGoalVSConstraint, goalSetChecker.NumInconsistentGoalsVsConstraints);
			this.State.CheckCannotRunReasons(CannotRunReasons.OPT_InconsistentInsideBoundsValues, goalSetChecker.NumInvalidInsideBoundsValues);

			// ParameterRelationshipKind doesn't depend on method, only on ParmeterRelationship set 

			// not based on refreecache
            if (this.Method != null)
			{
                var methodObj = context.Project.TryBind<IMethodStateServices>(this.Method);

                foreach (var reason in methodObj.CannotRunReasonsToCheck())
                {
                    this.State.CheckCannotRunReasons(reason, this._dxContext.ParameterDataCache, goalSetChecker, this._dxContext.ParameterRelationshipDataCache);
                }
			}

			UpdateApplicableOptimizationMethods();

			base.RefreshState_ProcessUnmanagedDataChanges(context);
		}

		/// <see cref="ModelDataObject.RefreshState_OnParameterDataCacheChanged"/>
		protected override void RefreshState_OnParameterDataCacheChanged(object sender, PropertiesChangedEventArgs e)
		{
			// The base runs first. Property names come from lambda expressions so they follow
			// renames of the cache members.
			base.RefreshState_OnParameterDataCacheChanged(sender, e);

            ParameterDataCache cache = sender as ParameterDataCache;
            if(cache!=null)
            {
                var changedProps = e.ChangedProperties;
                string hasDesignVar = PropertiesChangedEventArgs.GetPropertyName<bool>(() => cache.HasDesignVariable);
                string hasContinuous = PropertiesChangedEventArgs.GetPropertyName<bool>(() => cache.HasContinuous);
                string hasDiscrete = PropertiesChangedEventArgs.GetPropertyName<bool>(() => cache.HasDiscrete);
                string hasManufactutable = PropertiesChangedEventArgs.GetPropertyName<bool>(() => cache.HasContinuousWithManufacturableValues);
                string enableInCache = PropertiesChangedEventArgs.GetPropertyName<int>(() => cache.EnabledParameterCount);

                // The missing-design-variable reason is checked even when no method is bound.
                if(changedProps.ContainsKey(hasDesignVar))
                {
                    this.State.CheckCannotRunReasons(CannotRunReasons.OPT_NoDesignVariable, cache.HasDesignVariable);
                }
                // The other reasons depend on which value kinds the bound method supports, so they
                // are checked only with a method.
                if(this.Method != null)
                {
                    if (changedProps.ContainsKey(hasContinuous))
                    {
				        this.State.CheckCannotRunReasons(CannotRunReasons.OPT_DoesNotSupportContinuousValues, cache);
                    }
                    if (changedProps.ContainsKey(hasDiscrete))
                    {
						this.State.CheckCannotRunReasons(CannotRunReasons.OPT_DoesNotSupportDiscreteOrManufacturableValues, cache);
						this.State.CheckCannotRunReasons(CannotRunReasons.OPT_DoesNotSupportDiscreteValues, cache);
                    }
                    if (changedProps.ContainsKey(hasManufactutable))
                    {
						this.State.CheckCannotRunReasons(CannotRunReasons.OPT_DoesNotSupportDiscreteOrManufacturableValues, cache);
						this.State.CheckCannotRunReasons(CannotRunReasons.OPT_DoesNotSupportManufacturableValues, cache);
                    }
                    // A change in the enabled parameter count is forwarded to the method's own
                    // handler.
                    if (changedProps.ContainsKey(enableInCache))
                    {
					    var methodObj = e.Context.Project.Bind<IOptimizationMethodFeature>(this.Method);

						methodObj.RefreshState_OnParameterDataCacheChanged(sender, e);
                    }
                }
                // Runs for any ParameterDataCache sender, whether or not a watched property
                // changed.
                UpdateApplicableOptimizationMethods();
            }
		}

		/// <see cref="ModelDataObject.RefreshState_OnParameterRelationshipDataCacheChanged"/>
		protected override void RefreshState_OnParameterRelationshipDataCacheChanged(object sender, PropertiesChangedEventArgs e)
		{
			base.RefreshState_OnParameterRelationshipDataCacheChanged(sender, e);

			// The sender must be a pair of cache and container. Events for other containers are
			// ignored.
			var data = sender as Pair<ParameterRelationshipDataCache, DataObjectContainer>;
			if (data != null && data.First != null && data.Second == this.Container)
			{
				var cache = data.First;

				this.State.CheckCannotRunReasons(CannotRunReasons.HasUndefinedParameterRelationship, cache.HasUndefinedParameterRelationship(this.Container));
				this.State.CheckCannotRunReasons(CannotRunReasons.HasParameterRelationshipWithError, cache.HasParameterRelationshipWithErrorMessage(this.Container));

				if (this.Method != null)
				{
					var ctx = CurrentContext.AsQueryContext;
					var methodState = ctx.Project.TryBind<IMethodStateServices>(this.Method);

					// These two reasons are checked only if the bound method lists them.
					if (methodState.CannotRunReasonsToCheck().Contains(CannotRunReasons.ParameterRelationshipNotSupported))
					{
						this.State.CheckCannotRunReasons(CannotRunReasons.ParameterRelationshipNotSupported, null, null, cache);
					}

					if (methodState.CannotRunReasonsToCheck().Contains(CannotRunReasons.OPT_InitialValueInfeasible))
					{
						this.State.CheckCannotRunReasons(CannotRunReasons.OPT_InitialValueInfeasible, null, null, cache);
					}

				    // The MOGA and AMO methods refresh fully on relationship changes.
				    if( this.MethodName == OptimizationModelDataObject.MELMEDEX_MOGA 
                     || this.MethodName == OptimizationModelDataObject.MELMEDEX_AMO 
                     )
                    {
                        var methodObj = ctx.Project.Bind<IOptimizationMethodFeature>(this.Method);

                        methodObj.Refresh(true);
                    }
				}

				UpdateApplicableOptimizationMethods();
			}
		}

        /// <summary>
        /// Returns early when there is no method or no context. Otherwise it runs the goal checks,
        /// the method's reasons and the applicable-method list, then the method's own insert
        /// refresh last.
        /// </summary>
        public override void RefreshState_OnInsert()
        {
            base.RefreshState_OnInsert();

            if (this.Method == null || this._dxContext == null)
            {
                return;
            }

			var goals = (IDXSettings)this.AdaptedObject.get_Setting("ID_GoalSet");
            var goalSetChecker = new GoalSetChecker(goals, this.Method);

        	var ctx = CurrentContext.AsQueryContext;
            var methodObj = ctx.Project.TryBind<IOptimizationMethodFeature>(this.Method);
			if (methodObj != null)
			{
                methodObj.RefreshAfterGoalEdited(goalSetChecker);
                methodObj.RefreshAfterParameterEdited();
                methodObj.RefreshAfterParameterRelationshipEdited(this._dxContext.ParameterRelationshipDataCache);
			}

			this.State.CheckCannotRunReasons(CannotRunReasons.HasInvalidInputRange, goalSetChecker.HasInputWithInvalidRange);

			this.State.CheckCannotRunReasons(CannotRunReasons.OPT_HasUndefinedGridInterval, goalSetChecker.HasUndefinedGridInterval);
			this.State.CheckCannotRunReasons(CannotRunReasons.OPT_BoundOutsideGrid, goalSetChecker.HasBoundOutsideGrid);
			this.State.CheckCannotRunReasons(CannotRunReasons.OPT_InconsistentConstraint, goalSetChecker.NumInconsistentGoals);
			this.State.CheckCannotRunReasons(CannotRunReasons.OPT_InconsistentGoalVSConstraint, goalSetChecker.NumInconsistentGoalsVsConstraints);
			this.State.CheckCannotRunReasons(CannotRunReasons.OPT_InconsistentInsideBoundsValues, goalSetChecker.NumInvalidInsideBoundsValues);

			// ParameterRelationshipKind doesn't depend on method, only on ParmeterRelationship set 

            var methodState = ctx.Project.TryBind<IMethodStateServices>(this.Method);

            foreach (var reason in methodState.CannotRunReasonsToCheck())
            {
				this.State.CheckCannotRunReasons(reason, this._dxContext.ParameterDataCache, goalSetChecker, this._dxContext.ParameterRelationshipDataCache);
            }

			UpdateApplicableOptimizationMethods();

			if (methodObj != null)
			{
				methodObj.RefreshState_OnInsert();
			}
        }

        /// <summary>
        /// Adds method and criterion statistics under an update key built from the accumulator's
        /// counter. The relationship count is added only when positive.
        /// </summary>
        internal override void AddUpdateData(IQueryContext context, DataAccumulator dataAccumulator)
        {
	        base.AddUpdateData(context, dataAccumulator);

			string updateKey = DataKeys.BuildDesignXplorerKey("Update", dataAccumulator.UpdateCounter.ToString());

            if (this.Method != null)
			{
                var methodObj = context.Project.Bind<IOptimizationMethodFeature>(this.Method);

                methodObj.AddUpdateData(context, dataAccumulator);

				// For an extension method, "EXTENSION" is stored under the MethodName key after
				// the method has added its own data.
				if (this.IsExternalOptimizer())
				{
				    // All methods are added in AddUpdateData, and are use to update machine data,
                    // but they are not used to select Option in popup of UpdateOption contextual menu
                    // so we can't set MethodName = TypeItf (OptimizationProviderType::OPTIMIZER::METHODID)
                    // because it'll be present in dropdown list.
                    //  Instead we use "EXTENSION", but it'll be present in dll logs !).
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "MethodName"), "EXTENSION", false);
                }
			}

			AddObjectiveAndConstraintData(context, dataAccumulator);

			int ids = GetParameterRelationshipsQuery.InvokeAndWait(context, this.GetDataReference(), true).Count;
			if(ids >0)
			    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "RelationshipCount"), ids);
		}

		/// <see cref="ModelDataObject.HasDefaultSettings"/>
		protected override bool HasDefaultSettings(IQueryContext context)
		{
			// Default only if both the base settings and the method's settings are default. When
			// the base check fails, the method check is skipped.
			bool defaultSettings = base.HasDefaultSettings(context);

			return defaultSettings && this.Method.HasDefaultSettings(context);
		}

		/// <summary>
		/// Counts criteria of enabled inputs and of all outputs under one read lock. The counts are
		/// added under ".Input" and ".Output" suffixes of the update key.
		/// </summary>
		private void AddObjectiveAndConstraintData(IQueryContext context, DataAccumulator dataAccumulator)
		{
		    CriterionStats inputStats = new CriterionStats();
		    CriterionStats outputStats = new CriterionStats();

            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                foreach (var reference in Commands.Addin.GetInputsFromContainerNoLock(context, this.Container.ContainerReference))
                {
                    if ((bool)context.Project.GetProperty(reference, "Enabled"))
                    {
                        this.UpdateCriterionStats(reference, ref inputStats);
                    }
                }
                foreach (var reference in Commands.Addin.GetOutputsFromContainerNoLock(context, this.Container.ContainerReference))
                {
                    this.UpdateCriterionStats(reference, ref outputStats);
                }
            }

            string keyBase = DataKeys.BuildDesignXplorerKey("Update", dataAccumulator.UpdateCounter.ToString());
            OptimizationModelDataObject.AddCriterionStats(dataAccumulator, inputStats, keyBase + ".Input");
            OptimizationModelDataObject.AddCriterionStats(dataAccumulator, outputStats, keyBase + ".Output");
		}

        /// <summary>
        /// Only non-zero counts are added. Per-type counts are written only when their total is
        /// positive, so a model without constraints adds no constraint keys.
        /// </summary>
        private static void AddCriterionStats(DataAccumulator dataAccumulator, CriterionStats stats, string updateKey)
        {
            if (stats.useSnapToGridCount > 0)
                dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "UseSnapToGridCount"), stats.useSnapToGridCount);

            if (stats.objectiveCount > 0)
            {
                dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "ObjectiveCount"), stats.objectiveCount);
                if (stats.maxObjCount > 0)
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "ObjectiveMaxCount"), stats.maxObjCount);
                if (stats.minObjCount > 0)
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "ObjectiveMinCount"), stats.minObjCount);
                if (stats.seekObjCount > 0)
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "ObjectiveSeekCount"), stats.seekObjCount);
                if (stats.lowObjImpCount > 0)
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "LowObjectiveImportanceCount"), stats.lowObjImpCount);
                if (stats.mediumObjImpCount > 0)
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "MediumObjectiveImportanceCount"), stats.mediumObjImpCount);
                if (stats.highObjImpCount > 0)
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "HighObjectiveImportanceCount"), stats.highObjImpCount);
            }
            if (stats.constraintCount > 0)
            {
                dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "ConstraintCount"), stats.constraintCount);
                if (stats.hardConstrCount > 0)
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "HardConstraintCount"), stats.hardConstrCount);
                if (stats.greaterThanConstraintCount > 0)
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "ConstraintGreaterThanCount"), stats.greaterThanConstraintCount);
                if (stats.lessThanConstraintCount > 0)
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "ConstraintLessThanCount"), stats.lessThanConstraintCount);
                if (stats.betweenConstraintCount > 0)
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "ConstraintInsideCount"), stats.betweenConstraintCount);
                if (stats.equalToConstraintCount > 0)
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "ConstraintEqualToCount"), stats.equalToConstraintCount);
                if (stats.lowConstrImpCount > 0)
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "LowConstraintImportanceCount"), stats.lowConstrImpCount);
                if (stats.mediumConstrImpCount > 0)
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "MediumConstraintImportanceCount"), stats.mediumConstrImpCount);
                if (stats.highConstrImpCount > 0)
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "HighConstraintImportanceCount"), stats.highConstrImpCount);
            }
        }

        /// <summary>
        /// Skips inputs without a defined criterion. For example a criterion with a Minimize
        /// objective, a Strict LessThan constraint and manufacturable values adds one to
        /// objectiveCount, minObjCount, constraintCount, lessThanConstraintCount, hardConstrCount
        /// and useSnapToGridCount, plus one to each matching importance count.
        /// </summary>
        private void UpdateCriterionStats(DataReference input, ref CriterionStats stats)
        {
            OptimizationCriterionDataObject critDO;
            if (!this.Container.TryGetDataObject<OptimizationCriterionDataObject>(new TypeNamePair("OptimizationCriterion", input.Name), out critDO) || !critDO.IsDefined)
            {
                return;
            }

            if (critDO.ObjectiveType != enumGoalType.Null)
            {
                stats.objectiveCount++;
                switch (critDO.ObjectiveType)
                {
                    case enumGoalType.Maximize: stats.maxObjCount++; break;
                    case enumGoalType.Minimize: stats.minObjCount++; break;
                    case enumGoalType.SeekTarget: stats.seekObjCount++; break;
                }
                switch (critDO.ObjectiveImportance)
                {
                    case OptimizationCriterionDataObject.enumImportanceLevel.eGI_LowImportant: stats.lowObjImpCount++; break;
                    case OptimizationCriterionDataObject.enumImportanceLevel.eGI_MediumImportant: stats.mediumObjImpCount++; break;
                    case OptimizationCriterionDataObject.enumImportanceLevel.eGI_HighImportant: stats.highObjImpCount++; break;
                }
            }

            if (critDO.ConstraintType != enumConstraintType.Null)
            {
                stats.constraintCount++;
                switch (critDO.ConstraintType)
                {
                    case enumConstraintType.GreaterThan: stats.greaterThanConstraintCount++; break;
                    case enumConstraintType.LessThan: stats.lessThanConstraintCount++; break;
                    case enumConstraintType.InsideBounds: stats.betweenConstraintCount++; break;
                    case enumConstraintType.EqualTo: stats.equalToConstraintCount++; break;
                }
                switch (critDO.ConstraintImportance)
                {
                    case OptimizationCriterionDataObject.enumImportanceLevel.eGI_LowImportant: stats.lowConstrImpCount++; break;
                    case OptimizationCriterionDataObject.enumImportanceLevel.eGI_MediumImportant: stats.mediumConstrImpCount++; break;
                    case OptimizationCriterionDataObject.enumImportanceLevel.eGI_HighImportant: stats.highConstrImpCount++; break;
                }
                if (critDO.ConstraintHandling == enumConstraintHandlingType.Strict)
                {
                    stats.hardConstrCount++;
                }
            }

            if (critDO.AllowedValues == enumAllowedContinuousValues.ManufacturableValues)
            {
                stats.useSnapToGridCount++;
            }
        }

        /// <summary>
        /// Holds the counters gathered by UpdateCriterionStats and written by AddCriterionStats.
        /// The constructor starts every counter at zero.
        /// </summary>
        private class CriterionStats 
        {
            public int useSnapToGridCount;
            public int objectiveCount;
            public int minObjCount;
            public int maxObjCount;
            public int seekObjCount;
            public int lowObjImpCount;
            public int mediumObjImpCount;
            public int highObjImpCount;
            public int constraintCount;
            public int hardConstrCount;
            public int greaterThanConstraintCount;
            public int lessThanConstraintCount;
            public int betweenConstraintCount;
            public int equalToConstraintCount;
            public int lowConstrImpCount;
            public int mediumConstrImpCount;
            public int highConstrImpCount;

            public CriterionStats()
            {
                this.useSnapToGridCount = 0;
                this.objectiveCount = 0;
                this.minObjCount = 0;
                this.maxObjCount = 0;
                this.seekObjCount = 0;
                this.lowObjImpCount = 0;
                this.mediumObjImpCount = 0;
                this.highObjImpCount = 0;
                this.constraintCount = 0;
                this.hardConstrCount = 0;
                this.greaterThanConstraintCount = 0;
                this.lessThanConstraintCount = 0;
                this.betweenConstraintCount = 0;
                this.equalToConstraintCount = 0;
                this.lowConstrImpCount = 0;
                this.mediumConstrImpCount = 0;
                this.highConstrImpCount = 0;
            }
        }

		/// <see cref="ModelDataObject.ProcessAugmentedPersistedData"/>
		public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<String, Object> dataPairs, IProtectedContext context)
		{
			base.ProcessAugmentedPersistedData(dataPairs, context);

			if (!this.IsLoaded)
			{
				return;
			}

			// Version 1 data get their criteria built from the goal set.
			if (base.PersistedVersion == 1)
			{
                this.SetOptimizationCriteriaList((IFullContext)context);
			}

			// Before version 3 the sample count lived in NumberOfInitialSamples, so it is copied
			// into NumberOfSamples.
			if(base.PersistedVersion < 3)
			{
				this.NumberOfSamples = NumberOfInitialSamples;
			}

			// Before version 4, state is rechecked as if the model had just been inserted.
			if (base.PersistedVersion < 4)
			{
				this.RefreshState_OnInsert();
			}

			// Status counters are set to -1 so that the first real values register as changes. The
			// candidate limits are read from the adapted object.
			if (base.PersistedVersion < 5)
			{
				this.NumIterations = -1;  // make sure it updates first time with -1
				this.NumberOfEvaluations = -1;
				this.NumberOfDuplicates = -1;
				this.NumberOfFailures = -1;
				this.CurrentParetoPercentage = -1;   // make sure it updates first time with -1
				this.MaxNumCandidates = (int)this.AdaptedObject.get_Setting("ID_MaxNumCandidates");
				this.NumCandidates = (int)this.AdaptedObject.get_Setting("ID_NumCandidates");
			}

            // Runs before the version-6 step because SetMethod picks the method object by
            // MethodName, which must be derived from the enum first.
            if (base.PersistedVersion < 7)
            {
				OptimizationMethodToMethodName();
			}

			if (base.PersistedVersion < 6)
			{
				// should be after v <=5, because when 5, create OptimizationMethodDataObject in wrong container
                SetMethod(context as IFullContext, this.GetDataReference());
			}

			// Loaded objects subscribe here because the name-only constructor does not.
			Addin.ExtensionMediator.ApplicationContext.ExtensionLoaded += OnExtensionLoaded;
			Addin.ExtensionMediator.ApplicationContext.ExtensionUnloaded += OnExtensionUnLoaded;

			ConnectToDesignPointSolveSettingsChanges();
		}

		/// <summary>
		/// Current data version; ProcessAugmentedPersistedData upgrades anything older.
		/// </summary>
		public override int Version
		{
			get
			{
				return 7;
			}
		}

        /// <summary>
        /// Makes one criterion object per goal in the goal set, keyed by the parameter's immutable
        /// id, and gives each a history chart. Then it refreshes custom definitions for an
        /// extension method.
        /// </summary>
        public void SetOptimizationCriteriaList(IFullContext context)
        {
            var parameterOptimObjSet = (IDXSettings)this.AdaptedObject.get_Setting("ID_GoalSet");

            var evalContainerId = Commands.Addin.GetEvaluationContainerReference(context, this.Container.Name);
			if (evalContainerId == null)
			{
				// Throws ArgumentException when no evaluation container exists for this model's
				// container.
				throw new ArgumentException("EvaluationContainer is null for Model " + this.GetDataReference());
			}
            EvaluationContainer evalContainer;
            using (context.ContainerReadLock(evalContainerId))
            {
                // The container object is fetched under a read lock and cast to
                // EvaluationContainer.
                evalContainer = context.Project.GetContainerObject(evalContainerId, "DesignXplorer_MagicKey") as EvaluationContainer;
            }

			// Loop on all parameter optimization objectives
			int paramOptimCount = parameterOptimObjSet.Count;
			// Each goal is handled under its own write lock, so the chart creation below runs
			// outside it.
			for (int i = 0; i < paramOptimCount; i++)
			{
				IDXGoal goal = parameterOptimObjSet[i] as IDXGoal;
				OptimizationCriterionDataObject critDO;
				using (((IWriteLockContainer)context).ContainerWriteLock(this.Container.ContainerReference))
				{
					String id;
					lock (Locker)
					{
						id = Commands.Addin.GetParamImmutableIdFromIParameterItf(goal.Parameter);
					}

					try
					{
						critDO = this.Container.GetDataObject<OptimizationCriterionDataObject>(id);

						// An existing criterion bound to a different goal object is replaced, and
						// a missing one is created.
						if (critDO.AdaptedObject != goal)
						{
							this.Container.DeleteAndDisposeDataObject(critDO);

							critDO = new OptimizationCriterionDataObject(goal, id, this.Container);
						}
					}
					catch (DataEntityNotFoundException)
					{
						critDO = new OptimizationCriterionDataObject(goal, id, this.Container);
					}
				}

                // The chart object is created under the evaluation container's write lock. Create
                // and registration follow after that lock is released.
                if (critDO.HistoryChart == null) // keep old history chart
				{
					HistoryChartDataObject historyChart;
					using (evalContainer.LockForWrites(context))
					{
						historyChart = new HistoryChartDataObject("History", evalContainer, critDO.GetDataReference());
						critDO.HistoryChart = historyChart.GetDataReference();
					}
					historyChart.Create(context, this.GetDataReference());
					evalContainer.ChartFeatures.Add(historyChart.GetDataReference());
				}
			}

			// Only when Method binds as an extension OptimizationMethodDataObject are custom
			// definitions refreshed.
			if (this.Method != null)
			{
				OptimizationMethodDataObject methodDO = context.Project.TryBind<OptimizationMethodDataObject>(this.Method);
				if (methodDO != null)
				{
                    using (((IWriteLockContainer)context).ContainerWriteLock(this.Container.ContainerReference))
                    {
                        this.UpdateCustomDefinitionsNoLock();
					}
				}
			}
		}

        /// <summary>
        /// Binds a method and copies its settings from a model. A null reference copies nothing;
        /// the model's own reference re-applies its current properties; another model's method is
        /// copied if it can be duplicated, else screening is used and a warning is published.
        /// </summary>
        public void SetMethod(IFullContext context, DataReference modelToDuplicate)
        {
            ReadOnlyDictionary<string, object> propertiesToDuplicate = null;
            string failingMethodName = string.Empty;

			// Same-model is false whenever no model reference is given.
			bool sameModel = modelToDuplicate != null ? modelToDuplicate == this.GetDataReference() : false;

            if (modelToDuplicate != null)
            {
                if (sameModel)
                {
                    using (this.Container.LockForReads(context))
                    {
                        propertiesToDuplicate = this.GetProperties();
                    }
                }
                else
                {
                    using (context.ContainerReadLock(modelToDuplicate.Container))
                    {
                        // The source model's Method and MethodName are read under the source
                        // container's read lock.
                        DataReference methodToDuplicate = (DataReference)context.Project.GetProperty(modelToDuplicate, "Method");

                        IOptimizationMethodFeature methodToDuplicateObj = context.Project.Bind<IOptimizationMethodFeature>(methodToDuplicate);
                        string methodToDuplicateName = (string)context.Project.GetProperty(modelToDuplicate, "MethodName");
                        if (methodToDuplicateObj.CanDuplicate(methodToDuplicateName))
                        {
                            propertiesToDuplicate = context.Project.GetProperties(methodToDuplicate);

                            // we don't trust model.OptimizationMethod value which is deprecated
                            this.OptimizationMethod = (enumOptimizationType) context.Project.GetProperty(modelToDuplicate, "OptimizationMethod");
                            this.MethodName = methodToDuplicateName;
                        }
                        else
                        {
                            failingMethodName = methodToDuplicateName;
                
                            // Falls back to screening when the source method cannot be duplicated.
                            // The name is kept for the warning.
                            this.OptimizationMethod = enumOptimizationType.eOT_Screening; 
                            this.MethodName = OptimizationModelDataObject.MELMEDEX_SCREENING;
                        }
                    }
                }
            }

            // The method object is rebound under this container's write lock.
            using (this.Container.LockForWrites(context))
            {
                this.ResetMethodNoLock();
            }

            if (this.Method != null && modelToDuplicate != null
             && propertiesToDuplicate != null
            )
            {
                // Same-model copies go through RetrievePropertiesValuesFromDictionary, other
                // models through SetWritableProperties.
                if (sameModel == true)
                {
                    BaseOptimizationMethodDataObject methodObj = context.Project.TryBind<BaseOptimizationMethodDataObject>(this.Method);
                    if (methodObj != null)
                    {
                        methodObj.RetrievePropertiesValuesFromDictionary(propertiesToDuplicate);
                    }
                }
                else
                {
                    IOptimizationMethodFeature methodObj = context.Project.TryBind<IOptimizationMethodFeature>(this.Method);
                    if (methodObj != null)
                    {
                        methodObj.SetWritableProperties(context, propertiesToDuplicate);
                    }
                }
            }

            // Insert-time checks run for a new or duplicated model, but not when re-applying its
            // own properties.
            if (!sameModel)
            {
                RefreshState_OnInsert();
            }            

            if (!string.IsNullOrEmpty(failingMethodName))
            {
                context.EventManager.PublishAndWait(
                        EventBuilder.BuildStandardMessageEvent(
                            MessageType.Warning,
                            "SetMethod",
                            ToString(),
                            Locale.Message.Format("{0} can not be set as Optimization Method of duplicate Optimization because its extension is missing.", failingMethodName),
                            this.Container.ContainerReference
                            )
                        );
            }
        }

        /// <summary>
        /// Charts for criteria without one are created under locks, then built and registered
        /// outside them. Every criterion's chart, old or new, is then updated.
        /// </summary>
        internal void CreateHistoryChartList(IFullContext context, EvaluationContainer evalContainer)
        {
            // History charts should be created in write lock state only. Take into account duplicate case.
            List<HistoryChartDataObject> chartListToCreate = new List<HistoryChartDataObject>();
            List<DataReference> chartListToUpdate = new List<DataReference>();
            using (this.Container.LockForWrites(context))
            {
                var criteriaList = context.Project.GetDataReferencesByType(this.Container.ContainerReference, "OptimizationCriterion");
                foreach (DataReference criterion in criteriaList)
                {
                    OptimizationCriterionDataObject critDO = context.Project.Bind<OptimizationCriterionDataObject>(criterion);
                    if (critDO.HistoryChart == null) // keep old history chart
                    {
                        using (evalContainer.LockForWrites(context))
                        {
                            HistoryChartDataObject historyChart = new HistoryChartDataObject("History", evalContainer, criterion);
                            critDO.HistoryChart = historyChart.GetDataReference();
                            chartListToCreate.Add(historyChart);
                        }
                    }
                    chartListToUpdate.Add(critDO.HistoryChart);
                }
            }

            // The following calls can't be protected in write lock mode
            DataReference modelId = this.GetDataReference();
            foreach (HistoryChartDataObject chartToCreate in chartListToCreate)
            {
                chartToCreate.Create(context, modelId);
                evalContainer.ChartFeatures.Add(chartToCreate.GetDataReference());
            }
            foreach (DataReference chartId in chartListToUpdate)
            {
                UpdateChartCommand.InvokeAndWait(context, chartId);
            }
        }

        /// <summary>
        /// Copies custom objective and constraint lists of criteria and custom lists of input
        /// parameters, one type at a time.
        /// </summary>
        public void DuplicateCustomDefinitions(IFullContext context, DataContainerReference fromContainer)
        {
            var objectType = "OptimizationCriterion";
            var definitionType = "CustomObjectiveDefinitionList";
            DuplicateCustomDefinitionByType(context, fromContainer, objectType, definitionType);
            definitionType = "CustomConstraintDefinitionList";
            DuplicateCustomDefinitionByType(context, fromContainer, objectType, definitionType);
            objectType = "InputParameter";
            definitionType = "CustomDefinitionList";
            DuplicateCustomDefinitionByType(context, fromContainer, objectType, definitionType);
        }

        /// <summary>
        /// Reads every source criterion by name under a read lock, then copies a chosen set of its
        /// settings into the same-named criteria here under a write lock. Source criteria without a
        /// match are ignored.
        /// </summary>
        public void DuplicateGoalList(IFullContext context, DataContainerReference fromContainer)
        {
            var copyProperties = new Dictionary<string, Pair<OptimizationCriterionDataObject, ReadOnlyDictionary<string, object>>>();
            using (context.ContainerReadLock(fromContainer))
            {
                var criteriaList = context.Project.GetDataReferencesByType(fromContainer, "OptimizationCriterion");
                foreach (DataReference criterion in criteriaList)
                {
                    copyProperties[criterion.Name] = Pair.Make(
                        context.Project.Bind<OptimizationCriterionDataObject>(criterion),
                        context.Project.GetProperties(criterion));
                }
            }

            // One dictionary is reused for all criteria and cleared after each copy.
            var readOptimizeProperties = new Dictionary<string, object>(11);
            using (((IWriteLockContainer)context).ContainerWriteLock(this.Container.ContainerReference))
            {
                var criteriaList = context.Project.GetDataReferencesByType(this.Container.ContainerReference, "OptimizationCriterion");
                foreach (DataReference criterion in criteriaList)
                {
                    Pair<OptimizationCriterionDataObject, ReadOnlyDictionary<string, object>> source;
                    if (copyProperties.TryGetValue(criterion.Name, out source))
                    {
                        ReadOnlyDictionary<string, object> properties = source.Second;

                        OptimizationCriterionDataObject critDO = context.Project.Bind<OptimizationCriterionDataObject>(criterion);
                        critDO.TriggerRefreshPropertyValues();

                        // Bounds are copied only for editable parameters, allowed values only for
                        // continuous ones, and the grid interval only for manufacturable values.
                        IParameter param = (IParameter)properties["Parameter"];
                        if (param != null && param.Access == ParameterAccess.ePA_Editable)
                        {
                            readOptimizeProperties["LowerBound"] = properties["LowerBound"];
                            readOptimizeProperties["UpperBound"] = properties["UpperBound"];
                            if (param.Nature == ParameterNature.ePN_Continuous)
                            {
                                readOptimizeProperties["AllowedValues"] = properties["AllowedValues"];
                                if ((enumAllowedContinuousValues)properties["AllowedValues"] == enumAllowedContinuousValues.ManufacturableValues)
                                {
                                    readOptimizeProperties["GridInterval"] = properties["GridInterval"];
                                }
                            }
                        }

                        readOptimizeProperties["StartingValue"] = properties["StartingValue"];

                        readOptimizeProperties["ObjectiveType"] = properties["ObjectiveType"];
                        // Target and second values are copied only when their objective or
                        // constraint type needs them.
                        if ((enumGoalType)properties["ObjectiveType"] != enumGoalType.Null)
                        {
                            readOptimizeProperties["ObjectiveTargetValue"] = properties["ObjectiveTargetValue"];
                        }

                        readOptimizeProperties["ConstraintType"] = properties["ConstraintType"];
                        if ((enumConstraintType)properties["ConstraintType"] != enumConstraintType.Null)
                        {
                            readOptimizeProperties["ConstraintFirstValue"] = properties["ConstraintFirstValue"];
                        }
                        if ((enumConstraintType)properties["ConstraintType"] == enumConstraintType.InsideBounds)
                        {
                            readOptimizeProperties["ConstraintSecondValue"] = properties["ConstraintSecondValue"];
                        }

                        readOptimizeProperties["ObjectiveImportance"] = properties["ObjectiveImportance"];
                        readOptimizeProperties["ConstraintImportance"] = properties["ConstraintImportance"];
                        readOptimizeProperties["ConstraintHandling"] = properties["ConstraintHandling"];

                        // Display text is copied from the source criterion after its settings.
                        critDO.SetProperties(readOptimizeProperties);
                        critDO.DuplicateDisplayText(source.First);

                        readOptimizeProperties.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Writes this model's constraint handling, as an int, into every criterion of the
        /// container under a write lock.
        /// </summary>
        public void UpdateConstraintHandlingGoals(IFullContext context)
        {
            using (((IWriteLockContainer)context).ContainerWriteLock(this.Container.ContainerReference))
            {
                var ctHandling = context.Project.GetProperty(this.GetDataReference(), "ConstrHandlingType");

                var criterionList = context.Project.GetDataReferencesByType(this.Container.ContainerReference, "OptimizationCriterion");
                foreach (DataReference criterion in criterionList)
                {
                    context.Project.SetProperty(criterion, "ConstraintHandling", (int)this.ConstrHandlingType);
                }
            }
        }

		/// <summary>
		/// True for any name outside the six built-in constants, including a null MethodName, since
		/// a null string matches no case.
		/// </summary>
		public bool IsExternalOptimizer()
		{
			switch (this.MethodName)
			{
				case OptimizationModelDataObject.MELMEDEX_AMO:
                case OptimizationModelDataObject.MELMEDEX_ASO:
				case OptimizationModelDataObject.MELMEDEX_MISQP:
				case OptimizationModelDataObject.MELMEDEX_NLPQL:
				case OptimizationModelDataObject.MELMEDEX_MOGA:
				case OptimizationModelDataObject.MELMEDEX_SCREENING:
					return false;
			}
			return true;
		}

        /// <summary>
        /// Built lazily on first use, and rebuilt whenever the cached list is empty.
        /// </summary>
        public List<Pair<string, string>> GetApplicableOptimizationMethods()
        {
            if (this._applicableMethods == null || this._applicableMethods.Count == 0)
            {
                this.UpdateApplicableOptimizationMethods();
            }
            return this._applicableMethods;
        }

        /// <summary>
        /// Does nothing until the object is loaded, leaving the cached list as it was. Otherwise it
        /// filters the optimizer definitions by model kind, goals and parameters, and always keeps
        /// the current method.
        /// </summary>
        public void UpdateApplicableOptimizationMethods()
        {
            if (!this.IsLoaded)
            {
                return;
            }

			IDXSettings goalSet = (IDXSettings)this.AdaptedObject.get_Setting("ID_GoalSet");
			GoalSetChecker goalSetChecker = new GoalSetChecker(goalSet, this.Method);


            List<BaseOptimizerDefinition> optDefinitions = Commands.Addin.OptimizerFactory.GetOptimizerDefinitionList();

            // Filtering by goals happens only when at least one objective or constraint exists.
            bool hasObjOrCstr = ((goalSetChecker.NumConstraints + goalSetChecker.NumConstraintsOnInputs + goalSetChecker.NumObjectives + goalSetChecker.NumObjectivesOnInputs) > 0);

            List<BaseOptimizerDefinition> matchingGoalSet;
            if (hasObjOrCstr)
            {
                // The current method always passes. Others must fit the model kind: with a parent,
                // direct-only methods are excluded; without one, response-surface-only methods
                // are. For example, two objectives need a minimum of at most 2 and a maximum of at
                // least 2.
                List<BaseOptimizerDefinition> okFilter1 = optDefinitions.FindAll(
                def => def.Id() == this.MethodName 
                    || (
                          (def.BasedOnDirectOptimizationOnly() == false || this.HasParent == false)
                       && (this.HasParent == true || def.BasedOnResponseSurfaceOnly() == false)
                       && (def.GridIntervalSupported() == true || goalSetChecker.GridIntervalOnInput == false)
                       && def.MaximumNumberOfConstraints() >= goalSetChecker.NumConstraints
                       && def.MaximumNumberOfObjectives()  >= goalSetChecker.NumObjectives
                       && def.MinimumNumberOfConstraints() <= goalSetChecker.NumConstraints
                       && def.MinimumNumberOfObjectives()  <= goalSetChecker.NumObjectives
                        && (def.ObjectiveOnInputSupported() == true || goalSetChecker.NumObjectivesOnInputs == 0)
                        && (def.ConstraintOnInputSupported() == true || goalSetChecker.NumConstraintsOnInputs == 0)
                        && (def.MinimizeObjectiveSupported() == true || goalSetChecker.HasMinimizeObjective == false)
                        && (def.MaximizeObjectiveSupported() == true || goalSetChecker.HasMaximizeObjective == false)
                        && (def.SeekObjectiveSupported() == true || goalSetChecker.HasSeekObjective == false)
                        && (def.LessThanConstraintSupported() == true || goalSetChecker.HasLessThanConstraint == false)
                        && (def.GreaterThanConstraintSupported() == true || goalSetChecker.HasGreaterThanConstraint == false)
                        && (def.EqualToConstraintSupported() == true || goalSetChecker.HasEqualToConstraint == false)
                        && (def.InsideBoundsConstraintSupported() == true || goalSetChecker.HasInsideBoundsConstraint == false)
                    )
                );
                
                // The second filter needs the parametric context; without it only the goal filter
                // applies.
                if (this._dxContext != null)
                {
                    matchingGoalSet = okFilter1.FindAll(
                        def => def.Id() == this.MethodName 
                            || (
                                def.MaximumNumberOfInputParameters()    >= this._dxContext.ParameterDataCache.EnabledInputCount 
                                && def.MaximumNumberOfDoubleParameters()    >= this._dxContext.ParameterDataCache.EnabledContinuousCount 
                                && def.MaximumNumberOfDoubleListParameters() >= this._dxContext.ParameterDataCache.EnabledUsabilityCount 
                                && def.MaximumNumberOfIntegerListParameters() >= this._dxContext.ParameterDataCache.EnabledDiscreteCount
                                && (def.ParameterRelationshipSupported() == true || this._dxContext.ParameterRelationshipDataCache.HasEnabledParameterRelationship(this.Container) == false)
                                && (def.LessThanConstraintSupported() == true || this._dxContext.ParameterRelationshipDataCache.HasLessThanParameterRelationship(this.Container) == false)
                                && (def.GreaterThanConstraintSupported() == true || this._dxContext.ParameterRelationshipDataCache.HasGreaterThanParameterRelationship(this.Container) == false)
                               )
                        );
                }
                else
                {
                    matchingGoalSet = okFilter1;
                }
           }
            else
            {
                // With no goals, only the model-kind rule applies.
                matchingGoalSet = optDefinitions.FindAll(
                def => def.Id() == this.MethodName 
                   || ((def.BasedOnDirectOptimizationOnly() == false || this.HasParent == false)
                       && (this.HasParent == true || def.BasedOnResponseSurfaceOnly() == false)
                      )
                );
            } 

            this._applicableMethods = new List<Pair<string, string>>();
            foreach (var item in matchingGoalSet)
            {
                this._applicableMethods.Add(new Pair<string, string>( item.Id(), item.Caption() ));
            }

            // trick for machine that don't have analysis solver, previous result can give a hidden optimization method

            if (! this._applicableMethods.Exists(def => def.First == this.MethodName) )
            {
                // The current name is appended with itself as caption when no definition matches
                // it.
                this._applicableMethods.Add(new Pair<string, string>( this.MethodName, this.MethodName ));
            }
        }

        /// <summary>
        /// Suspends the relationship cache while duplicating each source relationship into this
        /// model. The cache is refreshed and resumed in finally, even when an error is traced and
        /// rethrown.
        /// </summary>
        public void DuplicateParameterRelationships(IFullContext context, DataReference modelToDuplicate)
        {
		    try
		    {
                // eg. in ExecuteLoad
                if (this.ParametricContext != null)
                {
                    this.ParametricContext.ParameterRelationshipDataCache.IsSuspended = true;
                }

				DataReferenceSet paramRelIDs = GetParameterRelationshipsQuery.InvokeAndWait(context, modelToDuplicate, null);
				foreach (DataReference id in paramRelIDs)
				{
				    DuplicateParameterRelationshipCommand.InvokeAndWait(context, id, this.GetDataReference());
				}
		    }
		    catch (Exception exc)
		    {
			    TraceWriter.WriteLine("Problem when processing Parameter Relaionships Changes : {0}", new object[] { exc.ToString() } );
			    throw;
		    }
            finally
            {
                if (this.ParametricContext != null)
                {
                    this.ParametricContext.ParameterRelationshipDataCache.RefreshCache(context, this.Container, "parameter relationships set has changed");
                    this.ParametricContext.ParameterRelationshipDataCache.IsSuspended = false;
                }
            }
        }

        /// <see cref="DataObject.GetActiveProperties"/>
        protected override IEnumerable<String> GetActiveProperties(IDictionary<String, Object> data)
        {
          // The active properties are the applicable members.
          return GetApplicableMembers(data);
        }

    	/// <see cref="DataObject.GetApplicableMembers"/>
		internal override IEnumerable<string> GetApplicableMembers(IDictionary<string, object> data)
		{
			// MethodName is always applicable. data must hold a bool under "HasParent", which adds
			// VerifyCandidatePoints.
			yield return "MethodName";
            if ((bool)data["HasParent"])
            {
                yield return "VerifyCandidatePoints";
            }
		}

        /// <summary>
        /// Unbinds the current method, disabling custom definitions, and binds the one named by
        /// MethodName. An existing object of that type is reused, or one named "Method" is created.
        /// Callers must hold the write lock.
        /// </summary>
        private void ResetMethodNoLock()
        {
            if (this.Method != null)
            {
                // An extension method first drops its extension reference.
                if (this.Method.Type == "OptimizationMethod")
                {
                    var methodObj = CurrentContext.AsQueryContext.Project.Bind<OptimizationMethodDataObject>(this.Method);

                    methodObj.RemoveExtensionReference();
                }

                this.State.MethodStateServices = null;
                this.Method = null;

                var inputReferences = Commands.Addin.GetInputsFromContainerNoLock(CurrentContext.AsQueryContext, this.Container.ContainerReference);
                foreach (var reference in inputReferences)
                {
                    InputParameterDataObject inputDataObject = CurrentContext.AsQueryContext.Project.TryBind<InputParameterDataObject>(reference);

                    inputDataObject.DisableCustomDefinitionListNoLock();
                }
                var critReferences = CurrentContext.AsQueryContext.Project.GetDataReferencesByType(this.Container.ContainerReference, "OptimizationCriterion");
                foreach (var reference in critReferences)
                {
                    OptimizationCriterionDataObject inputDataObject = CurrentContext.AsQueryContext.Project.TryBind<OptimizationCriterionDataObject>(reference);

                    inputDataObject.DisableCustomDefinitionListNoLock();
                }
            }

			// Each built-in name reuses the first object of its type in the container, so
			// switching back keeps that method's earlier settings.
			if (this.MethodName == OptimizationModelDataObject.MELMEDEX_SCREENING)
			{
                var methodObjs = this.Container.GetDataObjectsByType<ScreeningOptimizationDataObject>();
                var methodObj = (methodObjs.Count > 0 ? methodObjs.First() : new ScreeningOptimizationDataObject(this, "Method", this.Container));

                this.Method = methodObj.GetDataReference();
			}
			else if (this.MethodName == OptimizationModelDataObject.MELMEDEX_NLPQL)
			{
                var methodObjs = this.Container.GetDataObjectsByType<NlpqlOptimizationDataObject>();
                var methodObj = (methodObjs.Count > 0 ? methodObjs.First() : new NlpqlOptimizationDataObject(this, "Method", this.Container));

                this.Method = methodObj.GetDataReference();
			}
			else if (this.MethodName == OptimizationModelDataObject.MELMEDEX_MISQP)
			{
                var methodObjs = this.Container.GetDataObjectsByType<MisqpOptimizationDataObject>();
                var methodObj = (methodObjs.Count > 0 ? methodObjs.First() : new MisqpOptimizationDataObject(this, "Method", this.Container));
                
                this.Method = methodObj.GetDataReference();
			}
			else if (this.MethodName == OptimizationModelDataObject.MELMEDEX_MOGA)
			{
                var methodObjs = this.Container.GetDataObjectsByType<MOGAOptimizationDataObject>();
                var methodObj = (methodObjs.Count > 0 ? methodObjs.First() : new MOGAOptimizationDataObject(this, "Method", this.Container));
 
                this.Method = methodObj.GetDataReference();
			}
			else if (this.MethodName == OptimizationModelDataObject.MELMEDEX_AMO)
			{
                var methodObjs = this.Container.GetDataObjectsByType<AmoOptimizationDataObject>();
                var methodObj = (methodObjs.Count > 0 ? methodObjs.First() : new AmoOptimizationDataObject(this, "Method", this.Container));

                this.Method = methodObj.GetDataReference();
			}
			else if (this.MethodName == OptimizationModelDataObject.MELMEDEX_ASO)
			{
                var methodObjs = this.Container.GetDataObjectsByType<AsoOptimizationDataObject>();
                var methodObj = (methodObjs.Count > 0 ? methodObjs.First() : new AsoOptimizationDataObject(this, "Method", this.Container));

                this.Method = methodObj.GetDataReference();
			}
			else
			{
				// Extension methods are matched by MethodType and created through
				// ExtensionMediator when none exists.
				var objectsExist = this.Container.GetDataObjectsByType<OptimizationMethodDataObject>();
				var methodObj = objectsExist.FirstOrDefault(optimizationMethodDataObject => optimizationMethodDataObject.MethodType == this.MethodName);
				if (methodObj == null)
				{
					// Create object
					var method = Addin.ExtensionMediator.CreateMethod(this.MethodName);

					methodObj = new OptimizationMethodDataObject(method.Second, "Method", this, this.Container, method.First, this.MethodName);
				}

                this.Method = methodObj.GetDataReference();
			}
            
            // The method's state services feed the model state's can-run checks.
            if (this.Method != null)
            {
			    var methodState = CurrentContext.AsQueryContext.Project.TryBind<IMethodStateServices>(this.Method);
                if (methodState != null)
                {
                    this.State.MethodStateServices = methodState;
                }


				// Extension methods are refreshed and their custom definition lists rebuilt.
				if (this.Method.Type == "OptimizationMethod")
				{
                    var methodObj = CurrentContext.AsQueryContext.Project.Bind<OptimizationMethodDataObject>(this.Method);

					methodObj.Refresh(false);

                    this.UpdateCustomDefinitionsNoLock();
				}
			}
        }

        /// <summary>
        /// Rebuilds custom definition lists on inputs and criteria, then refreshes every custom
        /// property object. Callers must hold the write lock.
        /// </summary>
        private void UpdateCustomDefinitionsNoLock()
        {
            var inputReferences = Commands.Addin.GetInputsFromContainerNoLock(CurrentContext.AsQueryContext, this.Container.ContainerReference);
            foreach (var reference in inputReferences)
            {
                InputParameterDataObject inputDataObject = CurrentContext.AsQueryContext.Project.TryBind<InputParameterDataObject>(reference);

                inputDataObject.ResetCustomDefinitionListNoLock();
            }
            var critReferences = CurrentContext.AsQueryContext.Project.GetDataReferencesByType(this.Container.ContainerReference, "OptimizationCriterion");
            foreach (var reference in critReferences)
            {
                OptimizationCriterionDataObject inputDataObject = CurrentContext.AsQueryContext.Project.TryBind<OptimizationCriterionDataObject>(reference);

                inputDataObject.ResetCustomDefinitionListNoLock();
            }

            // Don't do CustomPropertiesBaseDataObject::UpdateWritableProperties, PushNewProperties already do it.
            foreach (CustomPropertiesBaseDataObject custom in this.Container.GetDataObjectsByType<CustomPropertiesBaseDataObject>())
            {
                custom.Refresh(false);
            }
        }

        /// <summary>
        /// Snapshots the custom properties of each source object, keyed by object name and
        /// extension full name. They are then applied to same-named objects here whose custom
        /// entries share that name.
        /// </summary>
        private void DuplicateCustomDefinitionByType(IFullContext context, DataContainerReference fromContainer, string objectType, string definitionType)
        {
            var copyProperties = new Dictionary<string, Dictionary<string, ReadOnlyDictionary<string, object>>>();
            using (context.ContainerReadLock(fromContainer))
            {
                var criteriaList = context.Project.GetDataReferencesByType(fromContainer, objectType);
                foreach (DataReference criterion in criteriaList)
                {
                    var properties = context.Project.GetProperties(criterion);
                    List<DataReference> customList = (List<DataReference>)properties[definitionType];
                    if (customList != null)
                    {
                        var values = new Dictionary<string, ReadOnlyDictionary<string, object>>();
                        foreach (DataReference customID in customList)
                        {
                            CustomPropertiesBaseDataObject customPropertiesBaseDO = context.Project.TryBind<CustomPropertiesBaseDataObject>(customID);
                            // A null id gives null properties, which are stored as they are.
                            ReadOnlyDictionary<string, object> customProperties = customID != null ? (ReadOnlyDictionary<string, object>)context.Project.GetProperties(customID) : null;
                            values.Add(customPropertiesBaseDO.ExtensionObjectFullName, customProperties);
                        }
                        copyProperties.Add(criterion.Name, values);
                    }
                }
            }

            Dictionary<string, object> readOptimizeProperties = new Dictionary<string, object>();
            using (((IWriteLockContainer)context).ContainerWriteLock(this.Container.ContainerReference))
            {
                var criteriaList = context.Project.GetDataReferencesByType(this.Container.ContainerReference, objectType);
                foreach (DataReference criterion in criteriaList)
                {
                    Dictionary<string, ReadOnlyDictionary<string, object>> values;
                    if (copyProperties.TryGetValue(criterion.Name, out values))
                    {
                        var customListProperties = context.Project.GetProperties(criterion);
                        List<DataReference> customList = (List<DataReference>)customListProperties[definitionType];
                        if (customList != null)
                        {
                            foreach (DataReference customID in customList)
                            {
                                CustomPropertiesBaseDataObject customPropertiesBaseDO = context.Project.TryBind<CustomPropertiesBaseDataObject>(customID);
                                ReadOnlyDictionary<string, object> customValues;
                                if (values.TryGetValue(customPropertiesBaseDO.ExtensionObjectFullName, out customValues))
                                {
                                    context.Project.SetProperties(customID, customValues);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After a run, deletes every method and custom-property object type except those in use.
        /// </summary>
        private void DeleteObsoleteMethods(IFullContext context)
        {
	        List<string> methObjTypesToDelete = new List<string>(7);
	        methObjTypesToDelete.Add("ScreeningOptimization");
	        methObjTypesToDelete.Add("NlpqlOptimization");
	        methObjTypesToDelete.Add("MisqpOptimization");
	        methObjTypesToDelete.Add("MOGAOptimization");
	        methObjTypesToDelete.Add("AmoOptimization");
	        methObjTypesToDelete.Add("AsoOptimization");
	        methObjTypesToDelete.Add("OptimizationMethod");
	        methObjTypesToDelete.Add("CustomObjectiveProperties");
	        methObjTypesToDelete.Add("CustomConstraintProperties");
	        methObjTypesToDelete.Add("CustomParameterProperties");

	        using (((IWriteLockContainer)context).ContainerWriteLock(this.Container.ContainerReference))
	        {
		        // The selected built-in type is kept. For example, NLPQL keeps only
		        // NlpqlOptimization, and all other method types and the three custom types are
		        // deleted.
		        if (this.MethodName == MELMEDEX_SCREENING)
		        {
			        methObjTypesToDelete.Remove("ScreeningOptimization");
		        }
		        else if (this.MethodName == MELMEDEX_NLPQL)
		        {
			        methObjTypesToDelete.Remove("NlpqlOptimization");
		        }
		        else if (this.MethodName == MELMEDEX_MISQP)
		        {
			        methObjTypesToDelete.Remove("MisqpOptimization");
		        }
		        else if (this.MethodName == MELMEDEX_MOGA)
		        {
			        methObjTypesToDelete.Remove("MOGAOptimization");
		        }
		        else if (this.MethodName == MELMEDEX_AMO)
		        {
			        methObjTypesToDelete.Remove("AmoOptimization");
		        }
				else if (this.MethodName == MELMEDEX_ASO)
				{
					methObjTypesToDelete.Remove("AsoOptimization");
				}
		        else
		        {
			        // For an extension, other extension methods and disabled custom properties are
			        // deleted, but the custom types are kept.
			        methObjTypesToDelete.Remove("OptimizationMethod");

			        var methodObjs = this.Container.GetDataObjectsByType<OptimizationMethodDataObject>();
			        List<DataObject> objectsToBeDeleted = (from methObj in methodObjs where methObj.MethodType != this.MethodName select methObj).Cast<DataObject>().ToList();

			        this.Container.DeleteAndDisposeDataObjects(objectsToBeDeleted);

			        methObjTypesToDelete.Remove("CustomObjectiveProperties");
			        methObjTypesToDelete.Remove("CustomConstraintProperties");
			        methObjTypesToDelete.Remove("CustomParameterProperties");

			        // Delete all disabled custom properties (all of wanted will be re-enabled in PushNewPropertiesValues)
			        var protectedContainerDOs = this.Container.GetDataObjectsByType<CustomPropertiesBaseDataObject>();
			        var protectedDOs = (from customObj in protectedContainerDOs where customObj.IsEnabled == false select customObj).Cast<DataObject>().ToList();
			        this.Container.DeleteAndDisposeDataObjects(protectedDOs);
		        }

		        foreach (string type in methObjTypesToDelete)
		        {
			        this.Container.DeleteAndDisposeDataObjectsByType(type);
		        }
	        }
        }

        /// <summary>
        /// Deletes every convergence chart other than the method's current one. The command is
        /// invoked only when there is something to delete.
        /// </summary>
        private void DeleteObsoleteCharts(IFullContext context, IOptimizationMethodFeature methObj, EvaluationContainer evalContainer)
        {
            var existingcharts = evalContainer.GetDataObjectsByType<ConvergenceCriteriaChartDataObject>();
            IList<ConvergenceCriteriaChartDataObject> newCharts;
            {
                DataReference currentchart = methObj.GetConvergenceChart();
                if (currentchart != null)
                    newCharts = (from cvchart in existingcharts where cvchart.GetDataReference() != currentchart select cvchart).ToList();
                else
                    newCharts = new List<ConvergenceCriteriaChartDataObject>(existingcharts);
            }

            List<DataReference> chartstodelete = new List<DataReference>();
            foreach (ConvergenceCriteriaChartDataObject chart in newCharts)
            {
                chartstodelete.Add(chart.GetDataReference());
            }
            if(chartstodelete.Count>0)
                DeleteChartCommand.InvokeAndWait(context, this.GetDataReference(), chartstodelete);
        }

		/// <summary>
		/// eOT_External leaves MethodName unchanged, since an extension id cannot be derived from
		/// the enum.
		/// </summary>
		private void OptimizationMethodToMethodName()
		{
			switch (this.OptimizationMethod)
			{
				case enumOptimizationType.eOT_Screening: 
					this.MethodName = MELMEDEX_SCREENING;
					break;
				case enumOptimizationType.eOT_ParetoGA:
					this.MethodName = MELMEDEX_MOGA;
					break;
				case enumOptimizationType.eOT_AdaptiveMultipleObjective:
					this.MethodName = MELMEDEX_AMO;
					break;
				case enumOptimizationType.eOT_Nlpql:
					this.MethodName = MELMEDEX_NLPQL;
					break;
				case enumOptimizationType.eOT_Misqp:
					this.MethodName = MELMEDEX_MISQP;
					break;
				case enumOptimizationType.eOT_AdaptiveSingleObjective:
					this.MethodName = MELMEDEX_ASO;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Only an extension method is refreshed, under a callback context's write lock. The
		/// applicable-method list is always updated.
		/// </summary>
		private void OnExtensionLoaded(object sender, ApplicationContext.ExtensionEventArgs extensionEventArgs)
		{
			IFullContext context = CurrentContext.AsWriteContext;
			if (this.Method != null && this.Method.Type == "OptimizationMethod")
			{
				using (IFullContext callbackContext = context.CreateCallbackContext())
				{
					using (((IWriteLockContainer)callbackContext).ContainerWriteLock(this.Container.ContainerReference))
					{
						var methodObj = callbackContext.Project.Bind<OptimizationMethodDataObject>(this.Method);

						// Refresh() second call on load extension, need when external method doesn't have MachineData (eg. AIDA)
						methodObj.Refresh(false);

				        // Delete (when removed) or create (when added) property is up to customPropertyDO.Refresh(),
				        // add warning when removed because previous values are restored
				        foreach(var customPropertyDO in this.Container.GetDataObjectsByType<CustomPropertiesBaseDataObject>())
				        {
					        customPropertyDO.Refresh(false);
				        }
					}
				}
			}
            UpdateExtensionList(context);
		}

		/// <summary>
		/// Every extension method object in the container is refreshed, whether or not it is the
		/// bound one.
		/// </summary>
		private void OnExtensionUnLoaded(object sender, ApplicationContext.ExtensionEventArgs extensionEventArgs)
		{
			IFullContext context = CurrentContext.AsWriteContext;
			using (((IWriteLockContainer)context).ContainerWriteLock(this.Container.ContainerReference))
			{
				var objects = this.Container.GetDataObjectsByType<OptimizationMethodDataObject>();
				foreach (OptimizationMethodDataObject methObj in objects)
				{
					// Refresh() second call on unload extension, to set machine version to "UNKNOWN"
					methObj.Refresh(false);
				}

                // Delete or create (when removed) property is up to customPropertyDO.Refresh(),
                // add warning when removed because previous values are restored
                foreach(var customPropertyDO in this.Container.GetDataObjectsByType<CustomPropertiesBaseDataObject>())
                {
                    customPropertyDO.Refresh(false);
                }
			}
            UpdateExtensionList(context);
		}

		/// <summary>
		/// Rebuilds the applicable-method list and publishes "UpdateExtensions".
		/// </summary>
		private void UpdateExtensionList(IFullContext context)
		{
            UpdateApplicableOptimizationMethods();

            // when MethodName is hidden, model is not persisted, use DXModelPropertyChangedEvent since we can't trigger a transfer with CreateDataTransferObject
            context.EventManager.PublishAndWait(new DXModelUpdatedEvent(this.GetDataReference(), "UpdateExtensions", true));
		}
		#region Implementation of IPresentationTabularData

		/// <summary>
		/// Only a model without a parent exposes its raw data sheets; a model with a parent yields
		/// none.
		/// </summary>
		public IEnumerable<ISheetInfo> GetPresentationSheets(string tableName)
		{
			if (!this.HasParent)
			{
				var iter = this.GetSheetInfoIter();
				while (iter.MoveNext())
				{
					var sheet = iter.Current;
					if (sheet.Name == "RawDataTable")
					{
						yield return sheet;
					}
				}
			}
		}

		#endregion

        #region IMethodWrapper Members
        /// <summary>
        /// Empty when no method is bound; otherwise the method's caption.
        /// </summary>
        public string GetHeaderForDisplay(IQueryContext context)
		{
			string headerForDisplay = string.Empty;

			if (this.Method == null)
			{
				return headerForDisplay;
			}

        	var methodObj = context.Project.Bind<IMethodFeature>(this.Method);

			headerForDisplay = methodObj.Caption();

			return headerForDisplay;
		}
        #endregion

    	#region ISupportLogFile Members

		/// <summary>
		/// Log file path comes from the model's container.
		/// </summary>
		public String GetLogFileFullName(IQueryContext context)
		{
			return Commands.Addin.GetLogFileFullName(context, this.Container.ContainerReference);
		}

		#endregion

		#region IMethodWrapper Members


		/// <see cref="IMethodWrapper.GetMethod"/>
		public DataReference GetMethod()
		{
			// Returns the bound method reference, which may be null.
			return this.Method;
		}

		#endregion

        #region IMethodWrapper Members


        /// <summary>
        /// Same lazily built list as GetApplicableOptimizationMethods.
        /// </summary>
        public List<Pair<string, string>> GetMethodsList()
        {
            return GetApplicableOptimizationMethods();
        }

        #endregion
    }
}
