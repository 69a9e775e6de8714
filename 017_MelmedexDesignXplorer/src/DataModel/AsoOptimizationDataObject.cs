/*
 * Holds the user settings and run-status counters of one single-objective optimization method, and
 * moves them between the data model and the metamodel object that runs it. Before a run, the
 * settings arrive by name through SetWritableProperties or the entity's properties.
 * PushNewProperties then writes each applicable setting into the metamodel with put_Setting, using
 * ID_ keys, and tags the run with the method ID. After a run, RetrievePropertiesValues or
 * RetrieveReadOnlyPropertiesValues read the values back with get_Setting, and FinalizeRun raises
 * change notifications for the status members. Refresh rescales several spec limits and defaults
 * from the number of enabled inputs.
 */
using Melmedex.Utilities;
using System.Collections.Generic;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Core.Commands;
using System;
using System.Diagnostics.CodeAnalysis;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities.Collections;
using Melmedex.Core.Locale;
using Melviren.ComponentSystem;
using System.Runtime.CompilerServices;
using Melviren.ComponentSystem.Interop;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Registers the class as a data entity, and its Spec fields as members. The "Optimization"
    /// group holds inputs, each with its spec range, though Refresh overrides several of them. The
    /// Out-access fields in "Optimization Status" and "Internal" are counters filled from the
    /// metamodel. Converged is computed on each read and is not persisted.
    /// </summary>
    [DataEntity(EntityType, ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:Optimization", IsParameterizable = false, MemberApplicabilityHandler = typeof(BaseOptimizationMethodDataObjectMemberApplicabilityHandler))]
    public class AsoOptimizationDataObject : BaseOptimizationMethodDataObject
    {
        /// <summary>
        /// The name of this entity type.
        /// </summary>
         public const string EntityType = "AsoOptimization";

        /// <summary>
        /// Number of initial samples
        /// </summary>
        [Spec(Group="Optimization" , Label = "Number of Initial Samples", Default = 10, Min = 3, Max = 10000)]
        public int NumberOfInitialSamples;
        
        /// <summary>
        /// RandomGeneratorSeed
        /// </summary>
        [Spec(Group = "Optimization", Label = "Random Generator Seed", DeprecatedAlias = "RandomSeedGenerator", Default = 0, Min = 0, Exposure = ExposureLevel.Advanced)]
        public int RandomGeneratorSeed;

        /// <summary>
        /// MaxNumCycles
        /// </summary>
        [Spec(Group = "Optimization", Label = "Maximum Number Of Cycles", Default = 10, Exposure = ExposureLevel.Advanced, Min = 1)]
        public int MaxNumCycles;

        /// <summary>
        /// Number of Screening Samples
        /// </summary>
        [Spec(Group="Optimization" , Label = "Number of Screening Samples", Exposure = ExposureLevel.Advanced, Default = 200, Min = 3, Max = 10000)]
        public int NumberOfScreeningSamples;
        
        /// <summary>
        /// Number of starting points
        /// </summary>
        [Spec(Group="Optimization" , Label = "Number of Starting Points", Exposure = ExposureLevel.Advanced, Default = 10, Min = 1, Max = 200)]
        public int NumberOfStartingPoints;

        /// <summary>
        /// Max number of evaluations
        /// </summary>
        [Spec(Group="Optimization" , Label = "Maximum Number of Evaluations", Default = 60, Min = 3)]
        public int MaxNumEvaluations;

        /// <summary>
        /// Max Number Of Domain Reductions
        /// </summary>
        [Spec(Group="Optimization" , Label = "Maximum Number of Domain Reductions", Default = 10, Min = 0, Exposure = ExposureLevel.Advanced)]
        public int MaxNumDomainReductions;

        /// <summary>
        /// Percentage Of Domain Reductions
        /// </summary>
        [Spec(Group="Optimization" , Label = "Percentage of Domain Reductions", Default = 0.1, Min = 0.000001, Max = 100, Exposure = ExposureLevel.Advanced, ExpressionAllowed = false)]
        public double PercentageOfDomainReductions;

        /// <summary>
        /// Tolerance
        /// </summary>
        [Spec(Group="Optimization" , Label = "Convergence Tolerance", Default = 0.000001, Min = 1e-15, Max = 1, ExpressionAllowed = false)]
        public double ConvergenceTolerance;

        /// <summary>
        /// Max Number Of Reduction Per Iteration
        /// </summary>
        [Spec(Group="Optimization" , Label = "Retained Domain per Iteration (%)", Default = 40, Min = 10, Max = 90, Exposure = ExposureLevel.Advanced)]
        public int MaxNumberReductionPerIteration;

        /// <summary>
        /// Max number of candidates
        /// </summary>
        [Spec(Group = "Optimization", Label = "Maximum Number of Candidates" ,Default = 3, Min = 1)]
        public int MaxNumCandidates;

        /// <summary>
        /// Number of Domain Reductions
        /// </summary>
        [Spec(Group="Optimization Status" , Access = SpecAccess.Out, Usage = SpecUsage.Id, Label = "Number of Domain Reductions", Exposure = ExposureLevel.Debug)]
        public int NumberOfDomainReductions;
        
        /// <summary>
        /// Number of evaluation
        /// </summary>
        [Spec(Group="Optimization Status" , Access = SpecAccess.Out, Usage = SpecUsage.Id, Label = "Number of Evaluations")]
        public int NumberOfEvaluations;              
                
        /// <summary>
        /// Size of sample set
        /// </summary>
        [Spec(Group="Optimization Status" , Access = SpecAccess.Out, Usage = SpecUsage.Id, Label = "Size of Generated Sample Set" )]
        public int SampleSetSize;        

        /// <summary>
        /// Number of failures
        /// </summary>
        [Spec(Group="Optimization Status" , Access = SpecAccess.Out, Usage = SpecUsage.Id, Label = "Number of Failures" )]
        public int NumberOfFailures; 

        /// <summary>
        /// Number of candidates
        /// </summary>
        [Spec(Group="Optimization Status" , Access = SpecAccess.Out, Usage = SpecUsage.Id, Label = "Number of Candidates" )]
        public int NumCandidates;                

        /// <summary>
        /// Number of duplicates
        /// </summary>
        [Spec(Group="Internal" , Access = SpecAccess.Out, Usage = SpecUsage.Id, Label = "Number of Duplicates" , Exposure = ExposureLevel.Internal)]
        public int NumberOfDuplicates;           

        /// <summary>
        /// Boolean indicating if convergence occured.
        /// </summary>
        [Spec(Group="Optimization Status" , Access = SpecAccess.Out, Usage = SpecUsage.Id, Label = "Converged", IsPersistent = false)]
        public bool? Converged => GetIsConverged();

        #region Properties

        /// <summary>
        /// This literal must match the ID_MethodID value that PushNewProperties writes into the
        /// metamodel, because both identify the same method.
        /// </summary>
        public override string MethodType
        {
            get
            {
                return "MELMEDEX_ASO";
            }
        }
        #endregion

        #region constructor

        /// <summary>
        /// Unlike the other constructor, this one does not call Refresh, so the limits that depend
        /// on the input count are not applied at construction.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502")]
        public AsoOptimizationDataObject(String name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }

        public AsoOptimizationDataObject(OptimizationModelDataObject modelObj, String name, DataObjectContainer owningContainer)
            : base(modelObj,name, owningContainer)
        {
            // Applies the input-count limits and resets the four sized settings to their new
            // defaults; with 3 enabled inputs that gives 10 initial samples, 300 screening
            // samples, 80 evaluations and 10 starting points.
            Refresh(true);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Copies known keys from a property dictionary into the fields and ignores unknown keys.
        /// Each value is unboxed with a cast, so a value boxed as a different numeric type (for
        /// example a long for an int field) throws InvalidCastException.
        /// </summary>
        public override void RetrievePropertiesValuesFromDictionary(ReadOnlyDictionary<string, object> allModelProperties)
        {
            foreach (KeyValuePair<string, object> pair in allModelProperties)
            {
                switch (pair.Key)
                {
                    case "SampleSetSize": SampleSetSize = (int)pair.Value; break;
                    case "NumberOfEvaluations": NumberOfEvaluations = (int)pair.Value; break;
                    case "NumberOfDuplicates": NumberOfDuplicates = (int)pair.Value; break;
                    case "NumberOfFailures": NumberOfFailures = (int)pair.Value; break;
                    case "MaxNumCandidates": MaxNumCandidates = (int)pair.Value; break;
                    case "NumCandidates": NumCandidates = (int)pair.Value; break;

                    // The dictionary uses the metamodel-side name for this value, not the field
                    // name NumberOfInitialSamples.
                    case "NumberOfLHSInitialSamples": NumberOfInitialSamples = (int)pair.Value; break;
                    case "NumberOfScreeningSamples": NumberOfScreeningSamples = (int)pair.Value; break;
                    case "NumberOfStartingPoints": NumberOfStartingPoints = (int)pair.Value; break;
                    case "MaxNumEvaluations": MaxNumEvaluations = (int)pair.Value; break;
                    case "MaxNumDomainReductions": MaxNumDomainReductions = (int)pair.Value; break;
                    case "MaxNumberReductionPerIteration": MaxNumberReductionPerIteration = (int)pair.Value; break;
                    case "PercentageOfDomainReductions": PercentageOfDomainReductions = (double)pair.Value; break;
                    case "ConvergenceTolerance": ConvergenceTolerance = (double)pair.Value; break;
                    case "RandomGeneratorSeed": RandomGeneratorSeed = (int)pair.Value; break;
                    case "MaxNumCycles": MaxNumCycles = (int)pair.Value; break;
                    case "NumberOfDomainReductions": NumberOfDomainReductions = (int)pair.Value; break;
                }
            }
            // The base class handles its own keys after this class has taken the method-specific
            // ones.
            base.RetrievePropertiesValuesFromDictionary(allModelProperties);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] // Work around https://github.com/IronLanguages/ironpython2/issues/723
        public override string Caption()
        {
            // The caption goes through Message.Format, like every user-facing string in this
            // class.
            return Message.Format("Adaptive Single-Objective");
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)] // Work around https://github.com/IronLanguages/ironpython2/issues/723
        public override string Description()
        {
            return Message.Format("The Adaptive Single-Objective method is a gradient-based algorithm to provide a refined, global, optimization result. It supports a single output parameter objective, multiple constraints and aims at finding the global optimum. It is limited to continuous and manufacturable input parameters.");
        }

        [MethodImpl(MethodImplOptions.NoInlining)] // Work around https://github.com/IronLanguages/ironpython2/issues/723
        public override string Configuration()
        {
            // With MaxNumCandidates 3, MaxNumEvaluations 80 and MaxNumDomainReductions 10, this
            // reads "Find 3 candidates in a maximum of 80 evaluations and 10 domain reductions."
            return Message.Format("Find {0} candidates in a maximum of {1} evaluations and {2} domain reductions.", MaxNumCandidates, MaxNumEvaluations, MaxNumDomainReductions);
        }
        
        /// <summary>
        /// Builds the status line from Converged and the counters. It returns an empty string while
        /// Converged is null.
        /// </summary>
        public override string Status()
        {
            if (Converged.HasValue)
            {
                if (Converged.Value)
                {
                    return Message.Format("Converged after {0} evaluations.", NumberOfEvaluations);
                }
                else
                {
                    // The checks run in a fixed order, so the evaluation limit is reported first
                    // when both limits are hit. For example, with 60 of 60 evaluations and 10 of
                    // 10 reductions, the evaluation message is the one returned.
                    if (NumberOfEvaluations >= MaxNumEvaluations)
                    {
                        return Message.Format("Not Converged because the Maximum Number of Evaluation is reached.", MaxNumEvaluations);
                    }
                    else if (NumberOfDomainReductions >= MaxNumDomainReductions)
                    {
                        return Message.Format("Not Converged because the Maximum Number of Domain Reductions is reached.", MaxNumDomainReductions);
                    }
                    else if (NumberOfEvaluations != 0)
                    {
                        return Message.Format("Not Converged because the Percentage of Domain Reductions is reached.");
                    }
                    else
                        return Message.Format("Not Converged.");
                }
            }
            // A null Converged, meaning no verdict is available, gives no status text.
            return String.Empty;
        }

        /// <summary>
        /// Reads every setting and counter back from the metamodel after the base class has read
        /// its share. Each get_Setting result is unboxed to the exact field type, so the metamodel
        /// must hold an int or a double as expected.
        /// </summary>
        public override void RetrievePropertiesValues(IDXMetaModel metamodel)
        {
			base.RetrievePropertiesValues(metamodel);
            SampleSetSize = (int)metamodel.get_Setting("ID_SampleSetSize");
            NumberOfEvaluations = (int)metamodel.get_Setting("ID_NumEvaluations");
            NumberOfDuplicates = (int)metamodel.get_Setting("ID_NumDuplicates");
            NumberOfFailures = (int)metamodel.get_Setting("ID_NumFailures");
            MaxNumCandidates = (int)metamodel.get_Setting("ID_MaxNumCandidates");
            NumCandidates = (int)metamodel.get_Setting("ID_NumCandidates");

            NumberOfInitialSamples = (int)metamodel.get_Setting("ID_NumberOfLHSInitialSamples");
            NumberOfScreeningSamples = (int)metamodel.get_Setting("ID_NumberOfScreeningSamples");
            NumberOfStartingPoints = (int)metamodel.get_Setting("ID_NumberOfStartingPoints");
            MaxNumEvaluations = (int)metamodel.get_Setting("ID_MaxNumEvaluations");
            MaxNumDomainReductions = (int)metamodel.get_Setting("ID_MaxNumDomainReductions");
            MaxNumberReductionPerIteration = (int)metamodel.get_Setting("ID_MaxNumberReductionPerIteration");
            PercentageOfDomainReductions = (double)metamodel.get_Setting("ID_PercentageOfDomainReductions");
            ConvergenceTolerance = (double)metamodel.get_Setting("ID_ConvergenceTolerance");
            RandomGeneratorSeed = (int)metamodel.get_Setting("ID_RandomGeneratorSeed");
            MaxNumCycles = (int)metamodel.get_Setting("ID_MaxNumCycles");
            NumberOfDomainReductions = (int)metamodel.get_Setting("ID_NumberOfDomainReductions");
        }

        /// <summary>
        /// Refreshes only the output counters, so the user's input settings stay as they are.
        /// MaxNumCandidates is not reread here, unlike in RetrievePropertiesValues.
        /// </summary>
        public override void RetrieveReadOnlyPropertiesValues(IDXMetaModel metamodel)
        {            
            base.RetrieveReadOnlyPropertiesValues(metamodel);
            SampleSetSize = (int)metamodel.get_Setting("ID_SampleSetSize");
            NumberOfEvaluations = (int)metamodel.get_Setting("ID_NumEvaluations");
            NumberOfDuplicates = (int)metamodel.get_Setting("ID_NumDuplicates");
            NumberOfFailures = (int)metamodel.get_Setting("ID_NumFailures");
            NumCandidates = (int)metamodel.get_Setting("ID_NumCandidates");

            NumberOfDomainReductions  = (int) metamodel.get_Setting("ID_NumberOfDomainReductions");
        }
                
        /// <summary>
        /// Assigns the eleven user settings from the dictionary by their field names; output
        /// counters are not touched. Every key must be present and must hold the exact boxed type
        /// for its cast.
        /// </summary>
        public override void SetWritableProperties(IFullContext context, ReadOnlyDictionary<string, object> properties)
        {
            NumberOfInitialSamples= (int)properties["NumberOfInitialSamples"];
            NumberOfScreeningSamples = (int)properties["NumberOfScreeningSamples"];
            NumberOfStartingPoints = (int)properties["NumberOfStartingPoints"];
            MaxNumEvaluations = (int)properties["MaxNumEvaluations"];
            MaxNumDomainReductions = (int)properties["MaxNumDomainReductions"];
            MaxNumberReductionPerIteration = (int)properties["MaxNumberReductionPerIteration"];
            PercentageOfDomainReductions = (double)properties["PercentageOfDomainReductions"];
            ConvergenceTolerance = (double)properties["ConvergenceTolerance"];
            RandomGeneratorSeed = (int)properties["RandomGeneratorSeed"];
            MaxNumCycles = (int)properties["MaxNumCycles"];
            MaxNumCandidates = (int)properties["MaxNumCandidates"];
        
        }
        
        public override void FinalizeRun(IFullContext context)
        {
            // The write lock on the container is held while change notifications are raised, so
            // listeners see the counters after the run as one consistent update.
            using (Container.LockForWrites(context))
            {
                SignalPropertyChanges("Converged", "NumberOfEvaluations", "NumberOfDomainReductions", "NumberOfDuplicates", "NumberOfFailures", "NumCandidates");
            }
        }

        /// <summary>
        /// Sealed, because the constructor calls it and derived classes must not change what runs
        /// during construction.
        /// </summary>
        public sealed override void Refresh(bool updateFromSpec)
        {
            // The base refresh runs first, before the specs are reshaped from the input count.
            base.Refresh(updateFromSpec);

            // m is the number of enabled inputs, and every limit below is derived from it.
            var m = ModelObj.ParametricContext.ParameterDataCache.EnabledInputCount;

            var numberOfInitialSamples = (IntegerSpec<int>)TypeSpec.GetMember("NumberOfInitialSamples");
            // (m + 1) * (m + 2) / 2 is the minimum sample count for the current inputs: m = 3
            // gives 4 * 5 / 2 = 10, and m = 0 gives 1.
            numberOfInitialSamples.Min = (m + 1) * (m + 2) / 2;
            numberOfInitialSamples.Default = (m + 1) * (m + 2) / 2;

            var numberOfScreeningSamples = (IntegerSpec<int>)TypeSpec.GetMember("NumberOfScreeningSamples");
            numberOfScreeningSamples.Min = (m + 1) * (m + 2) / 2;
            // The screening default grows linearly, 100 per input, so m = 3 gives 300.
            numberOfScreeningSamples.Default = 100 * m; //Post reset 

            var maxNumEvaluations = (IntegerSpec<int>)TypeSpec.GetMember("MaxNumEvaluations");
            // The evaluation default is 20 per input plus 20: m = 3 gives 80, and its minimum is
            // 10 from the same formula as above.
            maxNumEvaluations.Default = 20 * (m + 1); //Post Reset
            maxNumEvaluations.Min = (m + 1) * (m + 2) / 2;

            var numberOfStartigPoint = (IntegerSpec<int>)TypeSpec.GetMember("NumberOfStartingPoints");
            // The starting-point maximum is 100 per input, replacing the fixed 200 on the
            // attribute, and the default uses the same formula as the sample minimum.
            numberOfStartigPoint.Max = 100 * m;
            numberOfStartigPoint.Default = (m + 1) * (m + 2) / 2; //Post Reset 

            // Only when asked are the fields reset to the new defaults. Otherwise user values
            // stay, even if they now fall outside the changed spec limits.
            if (updateFromSpec)
            {
                NumberOfInitialSamples = (int)numberOfInitialSamples.Default;
                NumberOfScreeningSamples = (int)numberOfScreeningSamples.Default;
                MaxNumEvaluations = (int)maxNumEvaluations.Default;
                NumberOfStartingPoints = (int)numberOfStartigPoint.Default;
            }
        }

        /// <summary>
        /// Yields member names in a fixed order, and PushNewProperties follows this order when it
        /// writes settings. Inputs come first, then status members, some of which appear only under
        /// a condition.
        /// </summary>
        public override IEnumerable<string> GetApplicableMembers(IDictionary<string, object> data)
        {
            yield return "NumberOfInitialSamples";
            yield return "RandomGeneratorSeed";
            yield return "MaxNumCycles";            
            yield return "NumberOfScreeningSamples";
            yield return "NumberOfStartingPoints";
            yield return "MaxNumEvaluations";
            yield return "MaxNumDomainReductions";
            yield return "PercentageOfDomainReductions";
            yield return "ConvergenceTolerance";
            yield return "MaxNumberReductionPerIteration";
            yield return "MaxNumCandidates";
            // Only when the cache reports no continuous inputs is the permutation member added.
            // That name has no field here, so its value must come from the base's properties.
            if (!ModelObj.ParametricContext.ParameterDataCache.HasContinuous)
                yield return "MaximumNumberOfPermutations";

            yield return "Converged";

            // A negative count hides the member. The data must contain NumberOfEvaluations and
            // NumberOfFailures as boxed ints, or the casts throw.
            if ((int)data["NumberOfEvaluations"] >= 0)
                yield return "NumberOfEvaluations";

            yield return "NumberOfDomainReductions";

            if ((int)data["NumberOfFailures"] >= 0)
                yield return "NumberOfFailures";

            yield return "SampleSetSize";

            yield return "NumCandidates";            
        }

        public override IEnumerable<string> GetActiveProperties(IDictionary<string, object> data)
        {
            // Active and applicable members are the same set for this method.
            return GetApplicableMembers(data);
        }

        /// <summary>
        /// Gets the optimizer definition associated with this optimization method.
        /// </summary>
        public override BaseOptimizerDefinition GetOptimizerDefinition() => _optimDefinition;
        /// <summary>
        /// Each data object creates its own definition once and returns the same instance on every
        /// call.
        /// </summary>
        private readonly ASOOptimizerDefinition _optimDefinition = new ASOOptimizerDefinition();

        /// <summary>
        /// Snapshots the properties under a read lock, then works from the snapshot with no lock
        /// held. Each applicable member is appended to modelProperties as a name/string pair,
        /// whether it is an input or a status member.
        /// </summary>
        public override void PushNewProperties(IFullContext context, List<Pair<string, string>> modelProperties)
        {
            ReadOnlyDictionary<string, object> currentProperties;
            using (Container.LockForReads(context))
            {
                currentProperties = GetProperties();
            }
            foreach (var spec in GetApplicableMembers(currentProperties))
            {
                // Status members are listed in modelProperties with their current values but have
                // no case in the switch, so they are never written to the metamodel.
                var obj = currentProperties[spec];
                modelProperties.Add(new Pair<string, string>(
                        spec,
                        (obj) == null ? string.Empty : obj.ToString()));

                switch (spec)
                {
                    case "NumberOfInitialSamples":
                        // The field name maps to the LHS-named metamodel key, matching the key
                        // read back in RetrievePropertiesValues.
                        ModelObj.AdaptedObject.put_Setting("ID_NumberOfLHSInitialSamples", obj);
                        break;
                    case "RandomGeneratorSeed":
                        ModelObj.AdaptedObject.put_Setting("ID_RandomGeneratorSeed", obj);
                        break;
                    case "MaxNumCycles":
                        ModelObj.AdaptedObject.put_Setting("ID_MaxNumCycles", obj);
                        break;
                    case "NumberOfScreeningSamples":
                        ModelObj.AdaptedObject.put_Setting("ID_NumberOfScreeningSamples", obj);
                        break;
                    case "NumberOfStartingPoints":
                        ModelObj.AdaptedObject.put_Setting("ID_NumberOfStartingPoints", obj);
                        break;
                    case "MaxNumEvaluations":
                        ModelObj.AdaptedObject.put_Setting("ID_MaxNumEvaluations", obj);
                        break;
                    case "MaxNumDomainReductions":
                        ModelObj.AdaptedObject.put_Setting("ID_MaxNumDomainReductions", obj);
                        break;
                    case "PercentageOfDomainReductions":
                        ModelObj.AdaptedObject.put_Setting("ID_PercentageOfDomainReductions", obj);
                        break;
                    case "ConvergenceTolerance":
                        ModelObj.AdaptedObject.put_Setting("ID_ConvergenceTolerance", obj);
                        break;
                    case "MaxNumberReductionPerIteration":
                        ModelObj.AdaptedObject.put_Setting("ID_MaxNumberReductionPerIteration", obj);
                        break;
                    case "MaxNumCandidates":
                        ModelObj.AdaptedObject.put_Setting("ID_MaxNumCandidates", obj);
                        break;
                }
            }

            // The log file is prepared and the method ID written only after all settings have been
            // pushed.
            ModelObj.InitLogFile(context, false);
            ModelObj.AdaptedObject.put_Setting("ID_MethodID", "MELMEDEX_ASO");
        }

        public override string GetLabel(int idxCurve)
        {
            // Every curve index gets the same label, since there is only one curve.
            return Message.Format("Best Candidate");
        }

        public override string GetAxisLabel(ChartAxes chartAxes)
        {
            switch (chartAxes)
            {
                case ChartAxes.XAxis:
                    return Message.Format("Number of iterations");
                case ChartAxes.YAxis:
                    return Message.Format("Output Value");
                default:
                    // Axes other than X and Y have no label.
                    return null;
            }
        }

        public override int GetNbCurves()
        {
            // One curve in one group, which agrees with GetNbCurvesInCurrentGroup returning 1 for
            // group 0.
            return 1;
        }

        public override int GetNbGroup()
        {
            return 1;
        }

        public override string GetGroupLabel(int idxGroup)
        {
            return Message.Format("Best Candidate");
        }

        public override IListCpp GetIdxFeasibility()
        {
            // The feasibility index list holds a single entry, 0, for the one curve.
            IListCpp res = new VariantColl();
            res.Add(0);
            return res;
        }

        public override int GetNbCurvesInCurrentGroup(int idxGroup)
        {
            switch (idxGroup)
            {
                case 0:
                    return 1;
            }
            // Any group index other than 0 has no curves.
            return 0;
        }

        public override string GetUnit(IQueryContext context, int idxCurve)
        {
            // The unit always comes from the first objective, whatever idxCurve is, because only
            // one curve is drawn.
            return GetUnitOfFirstObjective(context);
        }

        public override string GetQuantity(IQueryContext context, int idxCurve)
        {
            // Like the unit, the quantity ignores idxCurve and uses the first objective.
            return GetQuantityOfFirstObjective(context);
        }

        public override IEnumerable<CannotRunReasons> CannotRunReasonsToCheck()
        {
            // These four reasons are checked for this method; CheckCannotRunReasons decides each
            // one.
            yield return CannotRunReasons.OPT_NoGoal;
            yield return CannotRunReasons.OPT_DoesNotSupportDiscreteValues;
            yield return CannotRunReasons.OPT_TooManyGoalsDefined;
            yield return CannotRunReasons.ParameterRelationshipNotSupported;
        }

        /// <summary>
        /// Returns true when the reason was evaluated here, with cannotRun set to the result.
        /// data[0] must be the ParameterDataCache and data[1] the GoalSetChecker.
        /// </summary>
        public override bool CheckCannotRunReasons(CannotRunReasons reason, object[] data, out bool cannotRun)
        {
            switch (reason)
            {
                case CannotRunReasons.OPT_DoesNotSupportDiscreteValues:
                    {
                        ParameterDataCache cache = (ParameterDataCache)data[0];
                        cannotRun = cache.HasDiscrete;
                        return true;
                    }
                case CannotRunReasons.OPT_NoGoal:
                    {
                        GoalSetChecker checker = (GoalSetChecker)data[1];
                        // Exactly one objective is accepted: 0 fails here and 2 or more fail in
                        // the next case.
                        cannotRun = checker.NumObjectives == 0;
                        return true;
                    }
                case CannotRunReasons.OPT_TooManyGoalsDefined:
                    {
                        GoalSetChecker checker = (GoalSetChecker)data[1];
                        cannotRun = checker.NumObjectives > 1;
                        return true;
                    }
                default:
                    // ParameterRelationshipNotSupported, and any other reason, is decided by the
                    // base class.
                    return base.CheckCannotRunReasons(reason, data, out cannotRun);
            }
        }

        /// <summary>
        /// Returns the help ID of the first reason in the sequence that it recognizes, so the order
        /// of reasons decides which help is shown. Unrecognized reasons are skipped, and an empty
        /// string means none matched.
        /// </summary>
        public override string UpdateQuickHelpId(IEnumerable<CannotRunReasons> reasons)
        {
            foreach (var reason in reasons)
            {
                switch (reason)
                {
                    case CannotRunReasons.OPT_DoesNotSupportDiscreteValues:
                        return "wb2qh_DXOPTnlpqlrt";

                    case CannotRunReasons.OPT_NoGoal:
                        return "wb2qh_DXOPTASOnogoal";

                    case CannotRunReasons.OPT_TooManyGoalsDefined:
                        return "wb2qh_DXOPTASOsev";

                    case CannotRunReasons.ParameterRelationshipNotSupported:
                        return "wb2qh_DXOPT_ParamRelNotSup";
                }
            }
            return String.Empty;
        }
        #endregion
    }
}
