/*
 * Holds the MISQP optimization settings and its run results, and moves them between the
 * user-facing data model and the metamodel. User inputs arrive through SetWritableProperties or
 * RetrievePropertiesValuesFromDictionary. PushNewProperties then writes them to the metamodel as
 * "ID_" settings and sets the method id. After a run, the Retrieve methods read the counters back,
 * and FinalizeRun announces their change under a write lock. GetApplicableMembers builds a single
 * list that drives both what the applicability handler shows and what PushNewProperties sends. The
 * object also supplies history-chart labels, the checks that can block a run, and their quick-help
 * ids.
 */
using Melmedex.DesignXplorer.API.Optimization;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.DesignXplorer.OptimizationEngine;
using Melmedex.Core.Locale;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Utilities.Collections;
using Melviren.ComponentSystem;
using Melmedex.Utilities;
using Melmedex.DesignXplorer.Commands;
using System;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// The entity is linked to BaseOptimizationMethodDataObjectMemberApplicabilityHandler. Which
    /// members are shown is therefore GetApplicableMembers below, minus the Advanced ones when
    /// advanced options are hidden.
    /// </summary>
    [DataEntity(EntityType,
    ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:Optimization",
    MemberApplicabilityHandler = typeof(BaseOptimizationMethodDataObjectMemberApplicabilityHandler),
    IsParameterizable = false,
    Exposure = ExposureLevel.Core
    )]
    public class MisqpOptimizationDataObject : BaseOptimizationMethodDataObject
    {
        public const string EntityType = "MisqpOptimization";

        /// <summary>
        /// The object creates this definition once and returns that same instance from
        /// GetOptimizerDefinition.
        /// </summary>
        private readonly MISQPOptimizerDefinition _optimDefinition = new MISQPOptimizerDefinition();

        /// <summary>
        /// Constructor used when loading from the RDX file. This object is always owned by the OptimizationModelDataObject.
        /// </summary>
        public MisqpOptimizationDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }

        /// <summary>
        /// Constructor used when a new object is created. This object is always owned by the OptimizationModelDataObject.
        /// </summary>
        public MisqpOptimizationDataObject(OptimizationModelDataObject modelObj, string name, DataObjectContainer owningContainer)
            : base(modelObj, name, owningContainer)
        {
        }

        /// <summary>
        /// Must match MISQPOptimizerDefinition.Id and the ID_MethodID value written in
        /// PushNewProperties.
        /// </summary>
        public override string MethodType
        {
            get { return "MELMEDEX_MISQP"; }
        }

        /// <summary>
        /// Input data that can be edited by the user:
        /// </summary>
        [Spec(Label = "Allowable Convergence (%)",
        Default = 0.0001,
        Min = 1e-10,
        Max = 100.0,
        Group = "Optimization",
        Exposure = ExposureLevel.Core,
        ExpressionAllowed = false)]
        public double MaxConvPercentage;

        [Spec(Label = "Initial Finite Difference Delta (%)",
        Default = 0.001,
        Min = 0.0001,
        Max = 10.0,
        Group = "Optimization",
        Exposure = ExposureLevel.Advanced,
        ExpressionAllowed = false)]
        public double InitialFiniteDifferenceDelta;

        [Spec(Label = "Maximum Number of Iterations",
        Default = 20,
        Min = 2,
        Group = "Optimization",
        Exposure = ExposureLevel.Core)]
        public int MaxNumIterations;

        [Spec(Label = "Finite Difference Approximation",
        Default = enumDerivativeApproximationType.dtCentral,
        OptionLabels = new string[] { "Central", "Forward" },
        Group = "Optimization",
        Exposure = ExposureLevel.Core)]
        public enumDerivativeApproximationType DerivativeApproximationType;

        [Spec(Label = "Maximum Number of Candidates",
        Default = 3,
        Min = 1,
        Group = "Optimization",
        Exposure = ExposureLevel.Core)]
        public int MaxNumCandidates;

        /// <summary>
        /// Output data that cannot be edited by the user.
        /// </summary>
        [Spec(
        Label = "Converged",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        Group = "Optimization Status",
        Exposure = ExposureLevel.Core,
        IsPersistent = false)]
        public bool? Converged
        {
            get { return GetIsConverged(); }
        }

        [Spec(
        Label = "Number of Iterations",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        Group = "Optimization Status",
        Exposure = ExposureLevel.Core)]
        public int NumIterations;

        [Spec(
        Label = "Number of Evaluations",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        Group = "Optimization Status",
        Exposure = ExposureLevel.Core)]
        public int NumberOfEvaluations;

        [Spec(
        Label = "Size of Generated Sample Set",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        Group = "Optimization Status",
        Exposure = ExposureLevel.Core)]
        public int SampleSetSize;

        [Spec(
        Label = "Number of Failures",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        Group = "Optimization Status",
        Exposure = ExposureLevel.Core)]
        public int NumberOfFailures;

        [Spec(
        Label = "Number of Candidates",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        Group = "Optimization Status",
        Exposure = ExposureLevel.Core)]
        public int NumCandidates;

        [Spec(
        Label = "Number of Duplicates",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        Group = "Internal",
        Exposure = ExposureLevel.Internal)]
        public int NumberOfDuplicates;

        /// <summary>
        /// Retrieves the properties' values from the metamodel
        /// and store them in the data object
        /// </summary>
        public override void RetrievePropertiesValuesFromDictionary(ReadOnlyDictionary<string, object> allModelProperties)
        {
            // Keys this switch does not name are ignored here and left for the base call. Each
            // value is unboxed to the exact field type, so an int stored under "MaxConvPercentage"
            // would throw rather than convert.
            foreach (KeyValuePair<string, object> kvp in allModelProperties)
            {
                switch (kvp.Key)
                {
                    case "MaxConvPercentage":
                        MaxConvPercentage = (double)kvp.Value;
                        break;
                    case "InitialFiniteDifferenceDelta":
                        InitialFiniteDifferenceDelta = (double)kvp.Value;
                        break;
                    case "MaxNumIterations":
                        MaxNumIterations = (int)kvp.Value;
                        break;
                    case "DerivativeApproximationType":
                        DerivativeApproximationType = (enumDerivativeApproximationType)kvp.Value;
                        break;
                   
                    // Outputs
                    case "NumIterations":
                        NumIterations = (int)kvp.Value;
                        break;
                    case "SampleSetSize":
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
                }
            }

			// Must do this after initializing all the members because it will modify region-handling members
			// and I don't want the region-handling values to be reset to default values.
            base.RetrievePropertiesValuesFromDictionary(allModelProperties);
        }

        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The base class processes the persisted pairs first, so the version conversion below
            // sees values that are already loaded.
            base.ProcessAugmentedPersistedData(dataPairs, context);

            // When the model is not loaded, the method returns before the version check, leaving
            // the values as they are.
            if (!ModelObj.IsLoaded)
            {
                return;
            }

            // Older versions stored the convergence as a fraction; convert it to a percentage
            if (PersistedVersion < 2)
            {
                InitialFiniteDifferenceDelta = 0.001;
                MaxConvPercentage *= 100;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override string Caption()
        {
            return Message.Format("MISQP");
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override string Description()
        {
            return Message.Format(
                "The MISQP method (Mixed-Integer Sequential Quadratic Programming) solves mixed-integer nonlinear " +
                "programming problems by a modified sequential quadratic programming (SQP) method. Under the assumption " +
                "that integer variables have a smooth influence on the model functions, i.e., that function values do " +
                "not change drastically when in- or decrementing an integer variable, successive quadratic approximations " +
                "are applied. It supports a single output parameter objective and multiple constraints. The starting point " +
                "must be specified to determine the region of the design space to explore.");
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override string Configuration()
        {
            // The option label comes from the type spec rather than the enum name. With the
            // defaults, the spec's OptionLabels give "Central" for dtCentral, so the text reads
            // "Approximate derivatives by Central difference and find 3 candidates in a maximum of
            // 20 iterations."
            var objSpec = this.GetDataReference().GetTypeSpec(CurrentContext.AsQueryContext);
            string labelApp = objSpec.GetLabelOfOptionSpecValue("DerivativeApproximationType", 
                                                                            DerivativeApproximationType.ToString());
            return Message.Format(
                "Approximate derivatives by {0} difference and find {1} candidates in a maximum of {2} iterations.",
                labelApp,
                MaxNumCandidates,
                MaxNumIterations);
        }

        public override string Status()
        {
            // There are three outcomes. Null gives an empty string, true reports the evaluation
            // count, and false gives "Not Converged.".
            if (Converged.HasValue)
            {
                if (Converged.Value)
                {
                    return Message.Format(
                        "Converged after {0} evaluations.",
                        NumberOfEvaluations);
                }
                else
                {
                    return Message.Format("Not Converged.");
                }
            }
            else
            {
                return string.Empty;
            }
        }

        public override void RetrievePropertiesValues(IDXMetaModel metamodel)
        {
            // This reads the same counters as RetrieveReadOnlyPropertiesValues and also reads
            // MaxNumCandidates, a user input, back from the metamodel. NumIterations comes from
            // the "ID_CurrentIteration" setting. Each setting must come back as an int or the cast
            // throws.
            base.RetrievePropertiesValues(metamodel);

            SampleSetSize                                   = (int)metamodel.get_Setting("ID_SampleSetSize");
            NumberOfEvaluations                             = (int)metamodel.get_Setting("ID_NumEvaluations");
            NumberOfDuplicates                              = (int)metamodel.get_Setting("ID_NumDuplicates");
            NumberOfFailures                                = (int)metamodel.get_Setting("ID_NumFailures");
            MaxNumCandidates                                = (int)metamodel.get_Setting("ID_MaxNumCandidates");
            NumCandidates                                   = (int)metamodel.get_Setting("ID_NumCandidates");
            NumIterations                                   = (int)metamodel.get_Setting("ID_CurrentIteration");
        }

        /// <summary>
        /// Reads only the output counters, so the user-editable MaxNumCandidates is left untouched.
        /// </summary>
        public override void RetrieveReadOnlyPropertiesValues(IDXMetaModel metamodel)
        {
            base.RetrieveReadOnlyPropertiesValues(metamodel);

            SampleSetSize                                   = (int)metamodel.get_Setting("ID_SampleSetSize");
            NumberOfEvaluations                             = (int)metamodel.get_Setting("ID_NumEvaluations");
            NumberOfDuplicates                              = (int)metamodel.get_Setting("ID_NumDuplicates");
            NumberOfFailures                                = (int)metamodel.get_Setting("ID_NumFailures");
            NumCandidates                                   = (int)metamodel.get_Setting("ID_NumCandidates");
            NumIterations                                   = (int)metamodel.get_Setting("ID_CurrentIteration");
        }

        /// <summary>
        /// All five keys must be present in the dictionary with exact types, otherwise the indexer
        /// or the unboxing cast throws. Output fields are not changed here.
        /// </summary>
        public override void SetWritableProperties(IFullContext context, ReadOnlyDictionary<string, object> properties)
        {
            MaxConvPercentage               = (double)properties["MaxConvPercentage"];
            InitialFiniteDifferenceDelta    = (double)properties["InitialFiniteDifferenceDelta"];
            MaxNumIterations                = (int)properties["MaxNumIterations"];
            DerivativeApproximationType     = (enumDerivativeApproximationType)properties["DerivativeApproximationType"];
            MaxNumCandidates                = (int)properties["MaxNumCandidates"];
        }

        public override void FinalizeRun(IFullContext context)
        {
            // The notification is raised while the container is locked for writes. Converged is
            // included even though it is computed, so listeners re-read it after a run.
            using (Container.LockForWrites(context)) 
            {
            SignalPropertyChanges("Converged","NumIterations", "NumberOfEvaluations", "NumberOfDuplicates", "NumberOfFailures", "SampleSetSize", "NumCandidates");
            }
        }

        /// <summary>
        /// Sealed, so subclasses cannot bypass these defaults.
        /// </summary>
        public sealed override void RefreshDefaultValues()
        {
            base.RefreshDefaultValues();

			// When the model has no parent, the base defaults are replaced with a delta of 1, a
			// convergence of 0.1 % and forward differences. RefreshTypeSpecDefaultValues applies
			// the same three values to the type spec, and the two methods must be changed
			// together.
			if (!ModelObj.HasParent)
			{
				InitialFiniteDifferenceDelta = 1;
				MaxConvPercentage = 0.1;
				DerivativeApproximationType = enumDerivativeApproximationType.dtForward;
			}
        }

        public sealed override void RefreshTypeSpecDefaultValues()
        {
            base.RefreshTypeSpecDefaultValues();

			if (!ModelObj.HasParent)
			{
				// Keeps the spec defaults equal to the values set in RefreshDefaultValues, so that
				// a reset to default yields the same numbers.
				this.TypeSpec.GetMember("InitialFiniteDifferenceDelta").Default = 1;
				this.TypeSpec.GetMember("MaxConvPercentage").Default = 0.1;
				this.TypeSpec.GetMember("DerivativeApproximationType").Default = enumDerivativeApproximationType.dtForward;
			}
        }

        /// <summary>
        /// This is an iterator, so the dictionary is first read when enumeration starts. The
        /// dictionary must hold int values under "NumberOfEvaluations", "NumIterations" and
        /// "NumberOfFailures".
        /// </summary>
        public override IEnumerable<string> GetApplicableMembers(IDictionary<string, object> data)
        {
            int iteration = (int)data["NumberOfEvaluations"];

            bool hasVaryingRelations = ModelObj.ParametricContext.ParameterDataCache.HasContinuous;
            {
                yield return "DerivativeApproximationType";
                yield return "InitialFiniteDifferenceDelta";
                yield return "MaxConvPercentage";
                yield return "MaxNumIterations";
                yield return "MaxNumCandidates";

                // "MaximumNumberOfPermutations" is listed only when the parameter cache has no
                // continuous parameters.
                if (!hasVaryingRelations)
                {
                    yield return "MaximumNumberOfPermutations";
                }

                // Converged, SampleSetSize and NumCandidates are always listed. The three counters
                // below are listed only when their value is 0 or more, so a negative value hides
                // that counter.
                yield return "Converged";
                if ((int)data["NumIterations"] >= 0)
                    yield return "NumIterations";
                if (iteration >= 0)
                    yield return "NumberOfEvaluations";
                if((int)data["NumberOfFailures"] >= 0)
                    yield return "NumberOfFailures"; 
                yield return "SampleSetSize"; 
                yield return "NumCandidates";
            }
        }

        /// <summary>
        /// Active properties are exactly the applicable members, computed from the same data.
        /// </summary>
        public override IEnumerable<string> GetActiveProperties(IDictionary<string, object> data)
        {
            return GetApplicableMembers(data);
        }

        public override bool HasStartingPoint()
        {
            return true;
        }

        public override HistoryChartDataObject.XAxisDescription HistoryChartDescriptionOnXAxis()
        {
            return HistoryChartDataObject.XAxisDescription.ByIteration;
        }

        public override BaseOptimizerDefinition GetOptimizerDefinition()
        {
            return _optimDefinition;
        }

        public override void PushNewProperties(IFullContext context, List<Pair<string, string>> modelProperties)
        {
            // A snapshot of the properties is taken under a read lock, and the loop then runs on
            // that snapshot without holding the lock.
            ReadOnlyDictionary<string, object> currentProps;
            using (Container.LockForReads(context))
            {
                currentProps = GetProperties();
            }

            // Each applicable member, outputs included, is added to modelProperties as a string,
            // with null becoming an empty string. Only the five inputs are written to the
            // metamodel. Every listed member must exist in the snapshot, or the indexer throws.
            foreach (string member in GetApplicableMembers(currentProps))
            {
                object val = currentProps[member];
                modelProperties.Add(new Pair<string, string>(member, val == null ? string.Empty : val.ToString()));
                switch (member)
                {
                    case "MaxConvPercentage":
                        ModelObj.AdaptedObject.put_Setting("ID_MaxConvPercentage", val);
                        break;
                    case "InitialFiniteDifferenceDelta":
                        ModelObj.AdaptedObject.put_Setting("ID_InitialFiniteDifferenceDelta", val);
                        break;
                    case "MaxNumIterations":
                        ModelObj.AdaptedObject.put_Setting("ID_MaxNumIterations", val);
                        break;
                    // The metamodel key here is "ID_DerivativeApproximation", not a name built
                    // from the property.
                    case "DerivativeApproximationType":
                        ModelObj.AdaptedObject.put_Setting("ID_DerivativeApproximation", val);
                        break;
                    case "MaxNumCandidates":
                        ModelObj.AdaptedObject.put_Setting("ID_MaxNumCandidates", val);
                        break;
                    default:
                        break;
                }
            }

            // Set up MISQP-specific parameters
            ModelObj.InitLogFile(context, false);
            // Runs after the loop, so the method id is set after all the input settings have been
            // written.
            ModelObj.AdaptedObject.put_Setting("ID_MethodID", "MELMEDEX_MISQP");
        }

        /// <summary>
        /// Retrieves the legend label for the designated curve
        /// </summary>
        /// <param name="idxCurve">the index of the curve requested</param>
        /// <returns>the label for the specified curve</returns>
        public override string GetLabel(int idxCurve)
        {
            return Message.Format("Best Candidate");
        }

        /// <summary>
        /// Retrieves the label for the designated axis
        /// </summary>
        /// <param name="chartAxes">the axis requested</param>
        /// <returns>the label for the specified axis</returns>
        public override string GetAxisLabel(ChartAxes chartAxes)
        {
            // Only the X and Y axes have labels. Any other value returns null.
            switch (chartAxes)
            {
                case ChartAxes.XAxis:
                    return Message.Format("Number of iterations");
                case ChartAxes.YAxis:
                    return Message.Format("Output Value");
                default:
                    return null;
            }
        }

        /// <summary>
        /// Retrieves the legend label for the designated group
        /// </summary>
        /// <param name="idxGroup">the index of the group requested</param>
        /// <returns>the label for the specified group</returns>
        public override string GetGroupLabel(int idxGroup)
        {
            return Message.Format("Best Candidate");
        }

        /// <summary>
        /// Retrieves the number of objective curves to be displayed
        /// </summary>
        /// <returns>the number of objective curves</returns>
        public override int GetNbCurves()
        {
            return 1;
        }

        /// <summary>
        /// Retrieves the number of curve groups to be displayed
        /// </summary>
        /// <returns>the number of curve groups to be displayed</returns>
        public override int GetNbGroup()
        {
            return 1;
        }

        /// <summary>
        /// Matches GetNbGroup and GetNbCurves: group 0 holds the single curve, and any other index
        /// has none.
        /// </summary>
        public override int GetNbCurvesInCurrentGroup(int idxGroup)
        {
            switch (idxGroup)
            {
                case 0:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Always returns List containing 0
        /// as there is only 1 objective.
        /// </summary>
        public override IListCpp GetIdxFeasibility()
        {
            IListCpp rtn = new VariantColl();
            rtn.Add(0);
            return rtn;
        }

        /// <summary>
        /// Every curve index uses the first objective's unit and quantity, since only one objective
        /// is allowed.
        /// </summary>
        public override string GetUnit(IQueryContext context, int idxCurve)
        {
            return GetUnitOfFirstObjective(context);
        }

        public override string GetQuantity(IQueryContext context, int idxCurve)
        {
            return GetQuantityOfFirstObjective(context);
        }

        /// <summary>
        /// These are the seven reasons CheckCannotRunReasons handles itself. UpdateQuickHelpId maps
        /// each of them to a help id.
        /// </summary>
        public override IEnumerable<CannotRunReasons> CannotRunReasonsToCheck()
        {
            yield return CannotRunReasons.OPT_NoGoal;
            yield return CannotRunReasons.OPT_TooManyGoalsDefined;
            yield return CannotRunReasons.OPT_InitialValueOutOfRange;
            yield return CannotRunReasons.OPT_InitialValueInfeasible;
            yield return CannotRunReasons.OPT_InitialValueOutOfConstraints;
            yield return CannotRunReasons.OPT_StartingPointOutsideGrid;
            yield return CannotRunReasons.OPT_GridIntervalTooSmall;
        }

        /// <summary>
        /// A return of true means the reason was handled here. Callers must supply a GoalSetChecker
        /// at data[1], and for the infeasibility check a ParameterRelationshipDataCache at data[2].
        /// Reasons not listed here fall through to the base class.
        /// </summary>
        public override bool CheckCannotRunReasons(CannotRunReasons reason, object[] data, out bool cannotRun)
        {
            switch (reason)
            {
                case CannotRunReasons.OPT_NoGoal:
                    var goalSetChecker = (GoalSetChecker)data[1];
                    cannotRun = (goalSetChecker.NumObjectives == 0);
                    return true;

                // This enforces the single-objective limit of the optimizer definition. For
                // example, two objectives set cannotRun to true.
                case CannotRunReasons.OPT_TooManyGoalsDefined:
                    var goalSetChecker2 = (GoalSetChecker)data[1];
                    cannotRun = (goalSetChecker2.NumObjectives > 1);
                    return true;

                case CannotRunReasons.OPT_InitialValueOutOfRange:
                    var goalSetChecker3 = (GoalSetChecker)data[1];
                    cannotRun = goalSetChecker3.NumInitialValueOutOfRange > 0;
                    return true;

                case CannotRunReasons.OPT_InitialValueInfeasible:
                    var paramRelCacheChecker = (ParameterRelationshipDataCache)data[2];
                    cannotRun = paramRelCacheChecker.HasInfeasibleStartingPoint(this.Container);
                    return true;

                case CannotRunReasons.OPT_InitialValueOutOfConstraints:
                    var goalSetChecker7 = (GoalSetChecker)data[1];
                    cannotRun = goalSetChecker7.NumInitialValueOutOfConstraints > 0;
                    return true;

                case CannotRunReasons.OPT_StartingPointOutsideGrid:
                    var goalSetChecker8 = (GoalSetChecker)data[1];
                    cannotRun = goalSetChecker8.HasStartingPointOutsideGrid;
                    return true;

                case CannotRunReasons.OPT_GridIntervalTooSmall:
                    var goalSetChecker9 = (GoalSetChecker)data[1];
                    cannotRun = goalSetChecker9.GridIntervalTooSmall;
                    return true;
            }

            return base.CheckCannotRunReasons(reason, data, out cannotRun);
        }

        public override string UpdateQuickHelpId(IEnumerable<CannotRunReasons> reasons)
        {
            // Returns the help id of the first reason in the sequence that is handled here,
            // skipping the others. An empty sequence, or one with no matching reason, gives an
            // empty string.
            foreach (var reason in reasons)
            {
                switch (reason)
                {
                    case CannotRunReasons.OPT_NoGoal:
                        return "wb2qh_DXOPTMISQPnogoal";

                    case CannotRunReasons.OPT_TooManyGoalsDefined:
                        return "wb2qh_DXOPTMISQPsev";

                    case CannotRunReasons.OPT_InitialValueOutOfRange:
                        return "wb2qh_DXGDOMISQPinitval";

                    case CannotRunReasons.OPT_InitialValueInfeasible:
                        return "wb2qh_DXOPT_startingptinfeasible";

                    case CannotRunReasons.OPT_InitialValueOutOfConstraints:
                        return "wb2qh_DXOPTMISQPstart";

                    case CannotRunReasons.OPT_StartingPointOutsideGrid:
                        return "wb2qh_DXOPT_StartingValueOutsideGrid";

                    case CannotRunReasons.OPT_GridIntervalTooSmall:
                        return "wb2qh_DXOPT_GridIntervalTooSmall";

                    default:
                        break;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// This is the current data version. ProcessAugmentedPersistedData compares
        /// PersistedVersion against it and converts data below 2.
        /// </summary>
        public override int Version
        {
            get
            {
                return 2;
            }
        }
    }
}
