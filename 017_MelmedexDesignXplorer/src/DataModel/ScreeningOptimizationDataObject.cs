/*
 * Represents the Screening optimization method as a data object. User-editable settings (sample
 * count, candidate limit) and read-only run outputs are declared as specs. These values are copied
 * to and from a metamodel's setting table and pushed into the adapted object before a run.
 * Whenever the sample count, the enabled parameter count or the object's insertion could change
 * the outcome, the "not enough samples" cannot-run reason is re-evaluated.
 * ScreeningOptimizerDefinition reports the method's identifier and capability flags, and each data
 * object holds a single instance of it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.DataModel
{
    [DataEntity(EntityType, ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:Optimization", IsParameterizable = false,
                MemberApplicabilityHandler = typeof(BaseOptimizationMethodDataObjectMemberApplicabilityHandler), Exposure = ExposureLevel.Primary)]
    public class ScreeningOptimizationDataObject : BaseOptimizationMethodDataObject
    {
        /// <summary>
        /// Created once per data object and handed out unchanged by GetOptimizerDefinition.
        /// </summary>
        private readonly ScreeningOptimizerDefinition _optimDefinition = new ScreeningOptimizerDefinition();

        #region Data Entity Type Name

        /// <summary>
        /// The unique identifier of the ScreeningOptimizationDataObject entity.
        /// DO NOT CHANGE THIS VALUE AS IT IS PERSISTED.
        /// </summary>
        public const string EntityType = "ScreeningOptimization";

        #endregion

        #region Construction

        public ScreeningOptimizationDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer) { }

        /// <summary>
        /// Variant that binds the new object to an existing optimization model object through the
        /// base constructor.
        /// </summary>
        public ScreeningOptimizationDataObject(OptimizationModelDataObject modelObj, string name, DataObjectContainer owningContainer)
            : base(modelObj, name, owningContainer) { }

        #endregion

        #region ParameterDataCacheChanged

        /// <summary>
        /// The not-enough-samples rule compares NumberOfSamples with the enabled parameter count,
        /// so a change to that count must re-run the check.
        /// </summary>
        public override void RefreshState_OnParameterDataCacheChanged(object sender, PropertiesChangedEventArgs e)
        {
            base.RefreshState_OnParameterDataCacheChanged(sender, e);

            var dataCache = sender as ParameterDataCache;
            if (dataCache != null)
            {
                var props = e.ChangedProperties;
                // The property name is taken from an expression over EnabledParameterCount, so the
                // lookup key follows that member rather than a typed string.
                string propertyName = PropertiesChangedEventArgs.GetPropertyName((Expression<Func<int>>)(() => dataCache.EnabledParameterCount));
                if (props.ContainsKey(propertyName))
                {
                    if (ModelObj != null)
                    {
                        // The check is made against the model's own parameter cache rather than
                        // the sender.
                        ModelObj.State.CheckCannotRunReasons(CannotRunReasons.OPT_NotEnoughSamples, ModelObj.ParametricContext.ParameterDataCache);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Handles the other input of the same rule: an edit to NumberOfSamples triggers the
        /// re-check before the base handler sees the changes.
        /// </summary>
        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            if (propertyChanges.Count > 0)
            {
                bool samplesChanged = propertyChanges.ContainsKey("NumberOfSamples");
                if (samplesChanged && ModelObj != null && ModelObj.ParametricContext != null)
                {
                    ModelObj.State.CheckCannotRunReasons(CannotRunReasons.OPT_NotEnoughSamples, ModelObj.ParametricContext.ParameterDataCache);
                }
            }
            base.HandlePropertyChanges(propertyChanges);
        }

        #region Specs

        /// <summary>
        /// Allowed range is 2 to 10000 with a spec default of 1000, but RefreshDefaultValues and
        /// RefreshTypeSpecDefaultValues lower the default to 100 for models without a parent.
        /// </summary>
        [Spec(Label = "Number of Samples", Group = "Optimization", Default = 1000, Min = 2, Max = 10000, Exposure = ExposureLevel.Primary)]
        public int NumberOfSamples;

        /// <summary>
        /// Has a lower bound of 1 and no upper bound.
        /// </summary>
        [Spec(Label = "Maximum Number of Candidates", Group = "Optimization", Default = 3, Min = 1, Exposure = ExposureLevel.Primary)]
        public int MaxNumCandidates;

        /// <summary>
        /// This and the following read-only outputs are filled from the metamodel settings by
        /// RetrievePropertiesValues and RetrieveReadOnlyPropertiesValues.
        /// </summary>
        [Spec(Label = "Size of Generated Sample Set", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Output, 
              Group = "Optimization Status", Exposure = ExposureLevel.Primary)]
        public int SampleSetSize;

        [Spec(Label = "Number of Evaluations", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Output, 
              Group = "Optimization Status", Exposure = ExposureLevel.Primary)]
        public int NumberOfEvaluations;

        [Spec(Label = "Number of Failures", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Output, 
              Group = "Optimization Status", Exposure = ExposureLevel.Primary)]
        public int NumberOfFailures;

        [Spec(Label = "Number of Candidates", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Output, 
              Group = "Optimization Status", Exposure = ExposureLevel.Primary)]
        public int NumCandidates;

        /// <summary>
        /// Sits in the Internal group and is never returned by GetApplicableMembers, so it is read
        /// back but not listed.
        /// </summary>
        [Spec(Label = "Number of Duplicates", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Output, 
              Group = "Internal", Exposure = ExposureLevel.Advanced)]
        public int NumberOfDuplicates;

        /// <summary>
        /// Computed on each read and not persisted. A null value makes Status return an empty
        /// string.
        /// </summary>
        [Spec(Label = "Converged", Group = "Optimization Status", Exposure = ExposureLevel.Primary, Access = SpecAccess.ReadOnly,
              Usage = SpecUsage.Output, IsPersistent = false)]
        public bool? Converged
        {
            get { return GetIsConverged(); }
        }

        #endregion

        #region Additional Methods

        /// <summary>
        /// Runs the base defaults first so that the value 100 wins for models without a parent.
        /// </summary>
        public sealed override void RefreshDefaultValues()
        {
            base.RefreshDefaultValues();
            if (!ModelObj.HasParent)
            {
                NumberOfSamples = 100;
            }
        }

        /// <summary>
        /// Mirrors RefreshDefaultValues on the type spec, so the stored value and the advertised
        /// default stay equal.
        /// </summary>
        public sealed override void RefreshTypeSpecDefaultValues()
        {
            base.RefreshTypeSpecDefaultValues();
            if (!ModelObj.HasParent)
            {
                TypeSpec.GetMember("NumberOfSamples").Default = 100;
            }
        }

        /// <summary>
        /// Same identifier as ScreeningOptimizerDefinition.Id and the ID_MethodID setting written
        /// in PushNewProperties.
        /// </summary>
        public override string MethodType
        {
            get
            {
                return "MELMEDEX_SCREENING";
            }
        }

        /// <summary>
        /// Keys not listed are ignored and Converged is never read here. Each matched value is
        /// unboxed as int, so any other value type throws. The base class reads its own keys
        /// afterwards.
        /// </summary>
        public override void RetrievePropertiesValuesFromDictionary(ReadOnlyDictionary<string, object> allModelProperties)
        {
            foreach (var modelProp in allModelProperties)
            {
                switch (modelProp.Key)
                {
                    case "NumberOfSamples":
                        NumberOfSamples = (int)modelProp.Value;
                        break;
                    case "SampleSetSize":
                        SampleSetSize = (int)modelProp.Value;
                        break;
                    case "NumberOfEvaluations":
                        NumberOfEvaluations = (int)modelProp.Value;
                        break;
                    case "NumberOfDuplicates":
                        NumberOfDuplicates = (int)modelProp.Value;
                        break;
                    case "NumberOfFailures":
                        NumberOfFailures = (int)modelProp.Value;
                        break;
                    case "MaxNumCandidates":
                        MaxNumCandidates = (int)modelProp.Value;
                        break;
                    case "NumCandidates":
                        NumCandidates = (int)modelProp.Value;
                        break;
                }
            }
            base.RetrievePropertiesValuesFromDictionary(allModelProperties);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string Caption()
        {
            return Message.Format("Screening");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string Description()
        {
            return Message.Format("The Screening optimization method uses a simple approach based on " +
                "sampling and sorting. It supports multiple objectives and constraints as well as all types of " +
                "input parameters. Usually it is used for preliminary design, which may lead you to " +
                "apply other methods for more refined optimization results.");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string Configuration()
        {
            // With the spec defaults, NumberOfSamples 1000 and MaxNumCandidates 3, this reads
            // "Generate 1000 samples and find 3 candidates."
            return Message.Format("Generate {0} samples and find {1} candidates.", NumberOfSamples, MaxNumCandidates);
        }

        /// <summary>
        /// Traced cases: a null Converged gives an empty string; true gives the evaluation count.
        /// False with SampleSetSize 0 and a canceled solve gives "No feasible point.", and every
        /// other false case gives "Not Converged."
        /// </summary>
        public override string Status()
        {
            if (Converged != null)
            {
                if ((bool)Converged)
                {
                    return Message.Format("Converged after {0} evaluations.", NumberOfEvaluations);
                }
                if (SampleSetSize == 0)
                {
                    // The screening algorithm cannot run if no feasible point
                    if (ModelObj.SolveStatus == MetaModelManager.enumMMSolveStatus.stCanceled)
                    {
                        return Message.Format("No feasible point.");
                    }
                }
                return Message.Format("Not Converged.");
            }
            return string.Empty;
        }

        /// <summary>
        /// Evaluates the sample rule once when the object is inserted, provided a model and
        /// parametric context exist.
        /// </summary>
        public override void RefreshState_OnInsert()
        {
            if (ModelObj != null && ModelObj.ParametricContext != null)
            {
                ModelObj.State.CheckCannotRunReasons(CannotRunReasons.OPT_NotEnoughSamples, ModelObj.ParametricContext.ParameterDataCache);
            }
        }

        /// <summary>
        /// Reads both the settings and the outputs. The sample count comes from the
        /// screening-specific key that PushNewProperties writes.
        /// </summary>
        public override void RetrievePropertiesValues(IDXMetaModel metamodel)
        {
            base.RetrievePropertiesValues(metamodel);
            NumberOfSamples = (int)metamodel.Setting["ID_NumberOfSamplesScreening"];
            SampleSetSize = (int)metamodel.Setting["ID_SampleSetSize"];
            NumberOfEvaluations = (int)metamodel.Setting["ID_NumEvaluations"];
            NumberOfDuplicates = (int)metamodel.Setting["ID_NumDuplicates"];
            NumberOfFailures = (int)metamodel.Setting["ID_NumFailures"];
            MaxNumCandidates = (int)metamodel.Setting["ID_MaxNumCandidates"];
            NumCandidates = (int)metamodel.Setting["ID_NumCandidates"];
        }

        /// <summary>
        /// Refreshes only the outputs, leaving user-set NumberOfSamples and MaxNumCandidates
        /// untouched.
        /// </summary>
        public override void RetrieveReadOnlyPropertiesValues(IDXMetaModel metamodel)
        {
            base.RetrieveReadOnlyPropertiesValues(metamodel);
            SampleSetSize = (int)metamodel.Setting["ID_SampleSetSize"];
            NumberOfEvaluations = (int)metamodel.Setting["ID_NumEvaluations"];
            NumberOfDuplicates = (int)metamodel.Setting["ID_NumDuplicates"];
            NumberOfFailures = (int)metamodel.Setting["ID_NumFailures"];
            NumCandidates = (int)metamodel.Setting["ID_NumCandidates"];
        }

        /// <summary>
        /// Expects both writable keys to be present, with int values.
        /// </summary>
        public override void SetWritableProperties(IFullContext context, ReadOnlyDictionary<string, object> properties)
        {
            NumberOfSamples = (int)properties["NumberOfSamples"];
            MaxNumCandidates = (int)properties["MaxNumCandidates"];
        }

        /// <summary>
        /// Under a write lock, announces every output member, including the computed Converged, so
        /// listeners pick up post-run values. The two settings are not signaled.
        /// </summary>
        public override void FinalizeRun(IFullContext context)
        {
            using (Container.LockForWrites(context))
            {
                SignalPropertyChanges("Converged", "SampleSetSize", "NumberOfEvaluations",
                    "NumberOfDuplicates", "NumberOfFailures", "NumCandidates");
            }
        }

        /// <summary>
        /// Members are yielded in display order. MaximumNumberOfPermutations appears only when no
        /// parameter is continuous.
        /// </summary>
        public override IEnumerable<string> GetApplicableMembers(IDictionary<string, object> data)
        {
            bool hasContinous = ModelObj.ParametricContext.ParameterDataCache.HasContinuous;

            yield return "NumberOfSamples";

            yield return "MaxNumCandidates";

            if (!hasContinous)
            {
                yield return "MaximumNumberOfPermutations";
            }

            yield return "Converged";

            // A negative count in data hides the evaluation and failure rows, so data must contain
            // these keys as ints.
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
        /// Active and applicable members are the same set for this method.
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
        /// Takes a snapshot of the properties under a read lock and iterates it after the lock is
        /// released. The snapshot must hold a value for every applicable member.
        /// </summary>
        public override void PushNewProperties(IFullContext context, List<Pair<string, string>> modelProperties)
        {
            ReadOnlyDictionary<string, object> props;
            using (Container.LockForReads(context))
            {
                props = GetProperties();
            }
            foreach (string key in GetApplicableMembers(props))
            {
                var val = props[key];
                // Every applicable member is reported as a text pair, with null turned into an
                // empty string.
                modelProperties.Add(new Pair<string, string>(key, val == null ? string.Empty : val.ToString()));

                // Of the reported members, only the two settings are written into the adapted
                // object's setting table.
                switch (key)
                {
                    case "NumberOfSamples":
                        ModelObj.AdaptedObject.Setting["ID_NumberOfSamplesScreening"] = val;
                        break;
                    case "MaxNumCandidates":
                        ModelObj.AdaptedObject.Setting["ID_MaxNumCandidates"] = val;
                        break;
                }
            }
            // The log file is initialized before the method ID is set.
            ModelObj.InitLogFile(context, false);
            ModelObj.AdaptedObject.Setting["ID_MethodID"] = "MELMEDEX_SCREENING";
        }

        public override void CreateConvergenceChart(IFullContext context, EvaluationContainer evalContainer)
        {
            // Cleared so no chart from an earlier state remains attached.
            ConvergenceChart = null;
            // Screening optimization doesn't have convergence chart
        }
        #endregion

        /// <summary>
        /// Two reasons are checked, in this order; others are left to the base class through
        /// CheckCannotRunReasons.
        /// </summary>
        public override IEnumerable<CannotRunReasons> CannotRunReasonsToCheck()
        {
            yield return CannotRunReasons.OPT_NoGoalOrConstraint;
            yield return CannotRunReasons.OPT_NotEnoughSamples;
        }

        /// <summary>
        /// Expects data[0] to be the ParameterDataCache and data[1] the GoalSetChecker. Returns
        /// true to mark the reason as handled here, with the verdict in cannotRun.
        /// </summary>
        public override bool CheckCannotRunReasons(CannotRunReasons reason, object[] data, out bool cannotRun)
        {
            switch (reason)
            {
                case CannotRunReasons.OPT_NoGoalOrConstraint:
                    var goalSetChecker = (GoalSetChecker)data[1];
                    // The method cannot run only when all four objective and constraint counts are
                    // zero; a single constraint is enough to allow it.
                    cannotRun = goalSetChecker.NumObjectives == 0 && goalSetChecker.NumObjectivesOnInputs == 0 &&
                                goalSetChecker.NumConstraints == 0 && goalSetChecker.NumConstraintsOnInputs == 0;
                    return true;
                case CannotRunReasons.OPT_NotEnoughSamples:
                    var paramDataCache = (ParameterDataCache)data[0];
                    // Example: NumberOfSamples 2 with 5 enabled parameters gives 2 < 5, so
                    // cannotRun is true; with 5 samples it is false.
                    cannotRun = NumberOfSamples < paramDataCache.EnabledParameterCount;
                    return true;
                default:
                    return base.CheckCannotRunReasons(reason, data, out cannotRun);
            }
        }

        /// <summary>
        /// The first recognized reason in sequence order decides the help ID. If no reason matches,
        /// or the sequence is empty, an empty string is returned.
        /// </summary>
        public override string UpdateQuickHelpId(IEnumerable<CannotRunReasons> reasons)
        {
            foreach (var reason in reasons)
            {
                if (reason == CannotRunReasons.OPT_NoGoalOrConstraint)
                {
                    return "wb2qh_DXOPTscreenneither";
                }
                if (reason == CannotRunReasons.OPT_NotEnoughSamples)
                {
                    return "wb2qh_DXOPTscreen";
                }
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Describes the screening optimizer to shared optimization code: its ID, caption and supported
    /// features.
    /// </summary>
    public class ScreeningOptimizerDefinition : BaseOptimizerDefinition
    {
        #region Construction

        public override String Id()
        {
            return "MELMEDEX_SCREENING";
        }

        public override String Caption()
        {
            return "Screening";
        }

        /// <summary>
        /// Reports that grid intervals on inputs are accepted by this method.
        /// </summary>
        public override bool GridIntervalSupported()
        {
            return true;
        }

        /// <summary>
        /// Reports that equality constraints are accepted by this method.
        /// </summary>
        public override bool EqualToConstraintSupported()
        {
            return true;
        }

        #endregion
    }
}
