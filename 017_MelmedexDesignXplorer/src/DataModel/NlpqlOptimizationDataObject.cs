using Melmedex.DesignXplorer.API.Optimization;
using System;
using System.Collections.Generic;
using System.Linq;
using Melviren.ComponentSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.OptimizationEngine;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>This class represents the NLPQL optimizer.</summary>
    [DataEntity(
        "NlpqlOptimization",
        ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:Optimization",
        MemberApplicabilityHandler = typeof(BaseOptimizationMethodDataObjectMemberApplicabilityHandler),
        IsParameterizable = false,
        Exposure = ExposureLevel.UIAndAPI)]
    public class NlpqlOptimizationDataObject : BaseOptimizationMethodDataObject
    {
        /// <summary>The dataspec for this data entity</summary>
        public const string EntityType = "NlpqlOptimization";

        /// <summary>Allowed convergence percentage.</summary>
        [Spec(
            Label = "Allowable Convergence (%)",
            Default = 0.0001,
            Min = 0.0000000001,
            Max = 100,
            Group = "Optimization",
            Exposure = ExposureLevel.UIAndAPI,
            ExpressionAllowed = false)]
        public double MaxConvPercentage;

        /// <summary>Finite difference delta.</summary>
        [Spec(
            Label = "Initial Finite Difference Delta (%)",
            Default = 0.001,
            Min = 0.0001,
            Max = 10,
            Group = "Optimization",
            Exposure = ExposureLevel.UIOnly,
            ExpressionAllowed = false)]
        public double InitialFiniteDifferenceDelta;

        /// <summary>Maximum number of iterations.</summary>
        [Spec(
            Label = "Maximum Number of Iterations",
            Default = 20,
            Min = 2,
            Group = "Optimization",
            Exposure = ExposureLevel.UIAndAPI)]
        public int MaxNumIterations;

        /// <summary>Finite difference approximation type.</summary>
        [Spec(
            Label = "Finite Difference Approximation",
            Default = enumDerivativeApproximationType.ID_DERIVATIVE_APPROXIMATIONTYPE_CENTRAL,
            OptionLabels = new[] { "Central", "Forward" },
            Group = "Optimization",
            Exposure = ExposureLevel.UIAndAPI)]
        public enumDerivativeApproximationType DerivativeApproximationType;

        /// <summary>Maximum number of candidates.</summary>
        [Spec(
            Label = "Maximum Number of Candidates",
            Default = 3,
            Min = 1,
            Group = "Optimization",
            Exposure = ExposureLevel.UIAndAPI)]
        public int MaxNumCandidates;

        /// <summary>Number of Iterations</summary>
        [Spec(
            Label = "Number of Iterations",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Output,
            Group = "Optimization Status",
            Exposure = ExposureLevel.UIAndAPI)]
        public int NumIterations;

        /// <summary>Number of evaluations that occurred during the optimization.</summary>
        [Spec(
            Label = "Number of Evaluations",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Output,
            Group = "Optimization Status",
            Exposure = ExposureLevel.UIAndAPI)]
        public int NumberOfEvaluations;

        /// <summary>Size of the initial sample set.</summary>
        [Spec(
            Label = "Size of Generated Sample Set",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Output,
            Group = "Optimization Status",
            Exposure = ExposureLevel.UIAndAPI)]
        public int SampleSetSize;

        /// <summary>Number of failures that occurred during the optimization.</summary>
        [Spec(
            Label = "Number of Failures",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Output,
            Group = "Optimization Status",
            Exposure = ExposureLevel.UIAndAPI)]
        public int NumberOfFailures;

        /// <summary>Number of candidates.</summary>
        [Spec(
            Label = "Number of Candidates",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Output,
            Group = "Optimization Status",
            Exposure = ExposureLevel.UIAndAPI)]
        public int NumCandidates;

        /// <summary>Number of duplicates.</summary>
        [Spec(
            Label = "Number of Duplicates",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Output,
            Group = "Internal",
            Exposure = ExposureLevel.InternalOnly)]
        public int NumberOfDuplicates;

        /// <summary>Converged.</summary>
        [Spec(
            Label = "Converged",
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Output,
            Group = "Optimization Status",
            Exposure = ExposureLevel.UIAndAPI,
            IsPersistent = false)]
        public bool? Converged
        {
            get
            {
                return GetIsConverged();
            }
        }

        private readonly NLPQLOptimizerDefinition _optimDefinition = new NLPQLOptimizerDefinition();

        /// <summary>Constructor. Data objects instantiated this way are only for internal uses, not stored in
        /// DXProject and not exposed to the user.</summary>
        ///
        /// <param name="name">The name.</param>
        /// <param name="owningContainer">The owning container.</param>
        public NlpqlOptimizationDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        { }

        /// <summary>Constructor.</summary>
        ///
        /// <param name="modelObj">The model object.</param>
        /// <param name="name">The name.</param>
        /// <param name="owningContainer">The owning container.</param>
        public NlpqlOptimizationDataObject(OptimizationModelDataObject modelObj,
                                           string name,
                                           DataObjectContainer owningContainer)
            : base(modelObj, name, owningContainer)
        { }

        /// <summary>Gets the type of the method.</summary>
        ///
        /// <returns>Always MELMEDEX_NLPQL</returns>
        public override string MethodType
        {
            get { return "MELMEDEX_NLPQL"; }
        }

        /// <summary>Retrieve properties values from a dictionary.</summary>
        ///
        /// <param name="allModelProperties">The properties retrieved from the engine.</param>
        public override void RetrievePropertiesValuesFromDictionary(ReadOnlyDictionary<string, object> allModelProperties)
        {
            // Keys not named here are ignored; a value of the wrong boxed type makes its cast
            // throw.
            foreach (KeyValuePair<string, object> pair in allModelProperties)
            {
                switch (pair.Key)
                {
                    case "MaxConvPercentage":                MaxConvPercentage = (double)pair.Value; break;
                    case "InitialFiniteDifferenceDelta":     InitialFiniteDifferenceDelta = (double)pair.Value; break;
                    case "MaxNumIterations":                 MaxNumIterations = (int)pair.Value; break;
                    case "DerivativeApproximationType":       DerivativeApproximationType = (enumDerivativeApproximationType)pair.Value; break;
                    case "NumIterations":                     NumIterations = (int)pair.Value; break;
                    case "SampleSetSize":                    SampleSetSize = (int)pair.Value; break;
                    case "NumberOfEvaluations":              NumberOfEvaluations = (int)pair.Value; break;
                    case "NumberOfDuplicates":               NumberOfDuplicates = (int)pair.Value; break;
                    case "NumberOfFailures":                 NumberOfFailures = (int)pair.Value; break;
                    case "MaxNumCandidates":                  MaxNumCandidates = (int)pair.Value; break;
                    case "NumCandidates":                     NumCandidates = (int)pair.Value; break;
                }
            }
        }

        /// <summary>Called to allow data objects to modify incoming data fields, prior to setting them.</summary>
        ///
        /// <param name="dataPairs">The incoming data pairs.</param>
        /// <param name="context">The context.</param>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs,
                                                           IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);
            // Migration runs only once the model is loaded, because the adjusted values would
            // otherwise be overwritten by the load.
            if (!ModelObj.IsLoaded)
                return;

            // Data saved before version 2 used a different scale for convergence: multiplying by
            // 100 turns a stored 0.001 into 0.1 percent. The finite difference delta is reset
            // instead of converted, so older values are discarded.
            if (PersistedVersion < 2)
            {
                // Finite Difference Delta is recomputed
                InitialFiniteDifferenceDelta = 0.001;
                // This must run only once per load; running it twice would scale the value by
                // 10000.
                MaxConvPercentage *= 100;
            }
        }

        /// <summary>Refresh number of permutations.</summary>
        ///
        /// <param name="context">The context.</param>
        public override void RefreshNumberOfPermutations(IQueryContext context)
        {
        }

        /// <summary>Gets a caption describing the entity.</summary>
        ///
        /// <returns>The display caption of this entity.</returns>
        public override string Caption()
        {
            return Message.Format("NLPQL");
        }

        /// <summary>Gets a description for a keyword.</summary>
        ///
        /// <returns>The descriptive text.</returns>
        public override string Description()
        {
            return Message.Format("The NLPQL method (Nonlinear Programming by Quadratic Lagrangian) is a gradient-based algorithm to provide a refined, local, optimization result. It supports a single output parameter objective, multiple constraints and is limited to continuous parameters. The starting point must be specified to determine the region of the design space to explore.");
        }

        /// <summary>Gets the configuration.</summary>
        ///
        /// <returns>The configuration.</returns>
        public override string Configuration()
        {
            DataEntitySpec specs = GetDataReference().GetTypeSpec(CurrentContext.AsQueryContext);
            string finiteDifference = specs.GetLabelOfOptionSpecValue("DerivativeApproximationType", DerivativeApproximationType.ToString());

            return Message.Format("Approximate derivatives by {0} difference and find {1} candidates in a maximum of {2} iterations.",
                                  finiteDifference, MaxNumCandidates, MaxNumIterations);
        }

        /// <summary>Gets the status.</summary>
        ///
        /// <returns>The status.</returns>
        public override string Status()
        {         
            // Null means no run result yet, which yields an empty status rather than a converged
            // or not-converged message.
            if (Converged.HasValue)
            {
                return Converged.Value ?
                    Message.Format("Converged after {0} evaluations.", NumberOfEvaluations) :
                    Message.Format("Not Converged.");
            }

            return string.Empty;
        }

        /// <summary>Retrieve properties values from the metamodel.</summary>
        ///
        /// <param name="metamodel">The metamodel.</param>
        public override void RetrievePropertiesValues(IDXMetaModel metamodel)
        {
            base.RetrievePropertiesValues(metamodel);
            // The engine reports the iteration count under ID_CurrentIteration; every value is
            // unboxed straight to int, so a non-int setting throws.
            SampleSetSize = (int)metamodel.get_Setting("ID_SampleSetSize");
            NumberOfEvaluations = (int)metamodel.get_Setting("ID_NumEvaluations");
            NumberOfDuplicates = (int)metamodel.get_Setting("ID_NumDuplicates");
            NumberOfFailures = (int)metamodel.get_Setting("ID_NumFailures");
            // Unlike the read-only refresh below, this also reads back MaxNumCandidates, the only
            // user setting the engine returns here.
            MaxNumCandidates = (int)metamodel.get_Setting("ID_MaxNumCandidates");
            NumCandidates = (int)metamodel.get_Setting("ID_NumCandidates");
            NumIterations = (int)metamodel.get_Setting("ID_CurrentIteration");
        }

        /// <summary>Retrieve the properties that are readonly.</summary>
        ///
        /// <param name="metamodel">The metamodel.</param>
        public override void RetrieveReadOnlyPropertiesValues(IDXMetaModel metamodel)
        {
            base.RetrieveReadOnlyPropertiesValues(metamodel);
            SampleSetSize = (int)metamodel.get_Setting("ID_SampleSetSize");
            NumberOfEvaluations = (int)metamodel.get_Setting("ID_NumEvaluations");
            NumberOfDuplicates = (int)metamodel.get_Setting("ID_NumDuplicates");
            NumberOfFailures = (int)metamodel.get_Setting("ID_NumFailures");
            NumCandidates = (int)metamodel.get_Setting("ID_NumCandidates");
            NumIterations = (int)metamodel.get_Setting("ID_CurrentIteration");
        }

        /// <summary>Sets the writable properties.</summary>
        ///
        /// <param name="context">The context.</param>
        /// <param name="properties">The properties.</param>
        public override void SetWritableProperties(IFullContext context, ReadOnlyDictionary<string, object> properties)
        {
            // Every key must be present and of the exact boxed type, or the indexer or cast
            // throws.
            MaxConvPercentage = (double)properties["MaxConvPercentage"];
            InitialFiniteDifferenceDelta = (double)properties["InitialFiniteDifferenceDelta"];
            MaxNumIterations = (int)properties["MaxNumIterations"];
            DerivativeApproximationType = (enumDerivativeApproximationType)properties["DerivativeApproximationType"];
            MaxNumCandidates = (int)properties["MaxNumCandidates"];
        }

        /// <summary>Finalize the run according to engine notifications.</summary>
        ///
        /// <param name="context">The context.</param>
        public override void FinalizeRun(IFullContext context)
        {
            // The write lock is held so listeners see all status properties change as one update.
            using (Container.LockForWrites(context))
            {
                SignalPropertyChanges("Converged",
                                      "NumIterations",
                                      "NumberOfEvaluations",
                                      "NumberOfDuplicates",
                                      "NumberOfFailures",
                                      "SampleSetSize",
                                      "NumCandidates");
            }
        }

        /// <summary>Substitute default value for InitialFiniteDifferenceDelta, MaxConvPercentage, and DerivativeApproximationType.</summary>
        public sealed override void RefreshDefaultValues()
        {
            base.RefreshDefaultValues();
            // A model with no parent gets coarser defaults: a 1 percent delta, 0.1 percent
            // convergence and forward differences, replacing the attribute defaults of 0.001,
            // 0.0001 and central.
            if (!ModelObj.HasParent)
            {
                InitialFiniteDifferenceDelta = 1.0;
                MaxConvPercentage = 0.1;
                DerivativeApproximationType = enumDerivativeApproximationType.ID_DERIVATIVE_APPROXIMATIONTYPE_FORWARD;
            }
        }

        /// <summary>Substitutes Default values for user interface purpose.</summary>
        public sealed override void RefreshTypeSpecDefaultValues()
        {
            base.RefreshTypeSpecDefaultValues();
            // These values must match RefreshDefaultValues so the UI default shown agrees with the
            // value actually applied.
            if (!ModelObj.HasParent)
            {
                TypeSpec.GetMember("InitialFiniteDifferenceDelta").Default = 1;
                TypeSpec.GetMember("MaxConvPercentage").Default = 0.1;
                TypeSpec.GetMember("DerivativeApproximationType").Default = enumDerivativeApproximationType.ID_DERIVATIVE_APPROXIMATIONTYPE_FORWARD;
            }
        }

        /// <summary>Gets the members to display in the UI.</summary>
        ///
        /// <param name="data">The properties dictionary.</param>
        ///
        /// <returns>Member to display in UI.</returns>
        public override IEnumerable<string> GetApplicableMembers(IDictionary<string, object> data)
        {
            // Negative counts mean no result is available yet; those status rows are then hidden.
            // SampleSetSize and NumCandidates are always listed.
            int numEval = (int)data["NumberOfEvaluations"];

            // PushNewProperties sends every member returned here to the engine, so adding a
            // writable setting means listing it here as well as in that switch.
            yield return "DerivativeApproximationType";
            yield return "InitialFiniteDifferenceDelta";
            yield return "MaxConvPercentage";
            yield return "MaxNumIterations";
            yield return "MaxNumCandidates";

            yield return "Converged";

            if ((int)data["NumIterations"] >= 0)
                yield return "NumIterations";

            if (numEval >= 0)
                yield return "NumberOfEvaluations";
            if ((int)data["NumberOfFailures"] >= 0)
                yield return "NumberOfFailures";
            yield return "SampleSetSize";
            yield return "NumCandidates";
        }

        /// <summary>Gets the active properties in the data to display in the UI.</summary>
        ///
        /// <param name="data">The properties dictionary.</param>
        ///
        /// <returns>Active properties to display in UI.</returns>
        public override IEnumerable<string> GetActiveProperties(IDictionary<string, object> data)
        {
            return GetApplicableMembers(data);
        }

        /// <summary>Determines if starting point is supported or not.</summary>
        ///
        /// <returns>true if the optimizer supports a user-defined starting point.</returns>
        public override bool HasStartingPoint()
        {
            // A starting point is offered only when every parameter is continuous without
            // manufacturable values, the same rule the discrete run check enforces.
            return ModelObj != null &&
                ModelObj.ParametricContext != null &&
                !ModelObj.ParametricContext.ParameterDataCache.HasDiscrete &&
                !ModelObj.ParametricContext.ParameterDataCache.HasContinuousWithManufacturableValues;
        }

        /// <summary>Gets a description of X-Axis for the Domain Chart.</summary>
        ///
        /// <returns>The description.</returns>
        public override HistoryChartDataObject.XAxisDescription HistoryChartDescriptionOnXAxis()
        {
            return HistoryChartDataObject.XAxisDescription.ByIteration;
        }

        /// <summary>Gets the top optimizer definition for this data object.</summary>
        ///
        /// <returns>The optimizer definition.</returns>
        public override BaseOptimizerDefinition GetOptimizerDefinition()
        {
            return _optimDefinition;
        }

        /// <summary>Pushes new properties from DX to the deeper Engine level.</summary>
        ///
        /// <param name="context">The context.</param>
        /// <param name="modelProperties">[out] modelProperties.</param>
        public override void PushNewProperties(IFullContext context,
                                               List<Pair<string, string>> modelProperties)
        {
            ReadOnlyDictionary<string, object> properties;

            // Properties are copied under the read lock, then sent to the engine after it is
            // released.
            using (Container.LockForReads(context))
                properties = GetProperties();

            foreach (string member in GetApplicableMembers(properties))
            {
                var value = properties[member];
                // Every applicable member is recorded as text, with null as an empty string,
                // including read-only status values; only the cases below are pushed to the
                // engine.
                modelProperties.Add(new Pair<string, string>(member, value == null ? string.Empty : value.ToString()));

                switch (member)
                {
                    case "MaxConvPercentage":
                        ModelObj.AdaptedObject.put_Setting("ID_MaxConvPercentage", value);
                        break;
                    case "InitialFiniteDifferenceDelta":
                        ModelObj.AdaptedObject.put_Setting("ID_InitialFiniteDifferenceDelta", value);
                        break;
                    case "MaxNumIterations":
                        ModelObj.AdaptedObject.put_Setting("ID_MaxNumIterations", value);
                        break;
                    case "DerivativeApproximationType":
                        // The engine key drops the trailing "Type" used by the property name.
                        ModelObj.AdaptedObject.put_Setting("ID_DerivativeApproximation", value);
                        break;
                    case "MaxNumCandidates":
                        ModelObj.AdaptedObject.put_Setting("ID_MaxNumCandidates", value);
                        break;
                }
            }
            // The log file is set up and the method ID is written after all settings are pushed.
            ModelObj.InitLogFile(context, false);
            ModelObj.AdaptedObject.put_Setting("ID_MethodID", "MELMEDEX_NLPQL");
        }

        /// <summary>Returns the label of the curve given its index.</summary>
        ///
        /// <param name="idxCurve">Index of the curve.</param>
        ///
        /// <returns>The label of the curve.</returns>
        public override string GetLabel(int idxCurve)
        {
            return Message.Format("Best Candidate");
        }

        /// <summary>Returns the label of the group, given its index.</summary>
        ///
        /// <param name="idxGroup">Index of the group.</param>
        ///
        /// <returns>The label of the group.</returns>
        public override string GetGroupLabel(int idxGroup)
        {
            return Message.Format("Best Candidate");
        }

        /// <summary>Returns the label of the given axis.</summary>
        ///
        /// <param name="chartAxes">The chart axes.</param>
        ///
        /// <returns>The axis label.</returns>
        public override string GetAxisLabel(ChartAxes chartAxes)
        {
            switch (chartAxes)
            {
                case ChartAxes.XAxis:
                    return Message.Format("Number of iterations");
                case ChartAxes.YAxis:
                    return Message.Format("Output Value");
            }

            // Axes other than X and Y have no label.
            return null;
        }

        /// <summary>NLPQL can only display one curve.</summary>
        /// <returns>1.</returns>
        public override int GetNbCurves()
        {
            return 1;
        }

        /// <summary>NLPQL has only one group.</summary>
        /// <returns>1.</returns>
        public override int GetNbGroup()
        {
            return 1;
        }

        /// <summary>Gets the number of curves in a given group.</summary>
        ///
        /// <param name="idxGroup">Group number.</param>
        ///
        /// <returns>The number of curves in the group.</returns>
        public override int GetNbCurvesInCurrentGroup(int idxGroup)
        {
            // Only group 0 exists and it holds one curve; any other index has none.
            switch (idxGroup)
            {
                case 0:
                    return 1;
                default:
                    return 0;
            }
        }

        // For NLPQL method, only the feasible candidates are shown
        /// <summary>Gets the list of feasibility.</summary>
        ///
        /// <returns>The idx feasibility.</returns>
        public override IListCpp GetIdxFeasibility()
        {
            // Index 0 stands for the single curve; only feasible candidates are plotted.
            var result = new VariantColl();
            result.Add((int)0);
            return result;
        }

        /// <summary>Calculates the unit of one curve.</summary>
        ///
        /// <param name="context">The context.</param>
        /// <param name="idxCurve">Zero-based index of the curve.</param>
        ///
        /// <returns>A string containing the unit of the given curve.</returns>
        public override string GetUnit(IQueryContext context, int idxCurve)
        {
            return GetUnitOfFirstObjective(context);
        }

        /// <summary>Calculates the quantity of one curve.</summary>
        ///
        /// <param name="context">The context.</param>
        /// <param name="idxCurve">Zero-based index of the curve.</param>
        ///
        /// <returns>A string containing the quantity of the given curve.</returns>
        public override string GetQuantity(IQueryContext context, int idxCurve)
        {
            return GetQuantityOfFirstObjective(context);
        }

        /// <summary>List any reasons preventing this method to solve.</summary>
        ///
        /// <returns>An enumerator that allows foreach to be used to process reasons in this collection.</returns>
        public override IEnumerable<CannotRunReasons> CannotRunReasonsToCheck()
        {
            yield return CannotRunReasons.OPT_NoGoal;
            yield return CannotRunReasons.OPT_DoesNotSupportGridValues;
            yield return CannotRunReasons.OPT_DoesNotSupportDiscreteOrManufacturableValues;
            yield return CannotRunReasons.OPT_TooManyGoalsDefined;
            yield return CannotRunReasons.OPT_InitialValueOutOfRange;
            yield return CannotRunReasons.OPT_InitialValueInfeasible;
        }

        /// <summary>Check the reasons why this method cannot run.</summary>
        ///
        /// <param name="reason">The reason.</param>
        /// <param name="data">   Data for the reason when necessary.</param>
        /// <param name="cannotRun">[out] true if method cannot run.</param>
        ///
        /// <returns>true if given reason is handled by this method, false if not.</returns>
        public override bool CheckCannotRunReasons(CannotRunReasons reason, object[] data, out bool cannotRun)
        {
            // The data array is positional: index 0 is the parameter cache, 1 the goal checker and
            // 2 the relationship cache; a wrong type makes the cast throw.
            cannotRun = false;
            switch (reason)
            {
                case CannotRunReasons.OPT_NoGoal:
                    GoalSetChecker goalChecker = (GoalSetChecker)data[1];
                    // NLPQL needs exactly one objective: zero fails here and more than one fails
                    // the TooManyGoals check.
                    cannotRun = goalChecker.NumObjectives == 0;
                    return true;
                case CannotRunReasons.OPT_DoesNotSupportGridValues:
                    GoalSetChecker checkerSupportGridValue = (GoalSetChecker)data[1];
                    cannotRun = checkerSupportGridValue.GridIntervalOnInput;
                    return true;
                case CannotRunReasons.OPT_DoesNotSupportDiscreteOrManufacturableValues:
                    var cache = ((ParameterDataCache)data[0]);
                    cannotRun = cache.HasDiscrete || cache.HasContinuousWithManufacturableValues;
                    return true;
                case CannotRunReasons.OPT_TooManyGoalsDefined:
                    GoalSetChecker setChecker = (GoalSetChecker)data[1];
                    cannotRun = setChecker.NumObjectives > 1;
                    return true;
                case CannotRunReasons.OPT_InitialValueOutOfRange:
                    GoalSetChecker goalSetChecker = (GoalSetChecker)data[1];
                    cannotRun = goalSetChecker.NumInitialValueOutOfRange > 0;
                    return true;
                case CannotRunReasons.OPT_InitialValueInfeasible:
                    ParameterRelationshipDataCache r = (ParameterRelationshipDataCache)data[2];
                    cannotRun = r.HasInfeasibleStartingPoint(Container);
                    return true;
            }

            // Reasons not listed are passed to the base class, which may overwrite cannotRun.
            return base.CheckCannotRunReasons(reason, data, out cannotRun);
        }

        /// <summary>Updates the quick help id.</summary>
        ///
        /// <param name="reasons">The reasons.</param>
        ///
        /// <returns>The quick help identifier.</returns>
        public override string UpdateQuickHelpId(IEnumerable<CannotRunReasons> reasons)
        {
            // Reasons are checked in the order given, and the first one with a help topic wins; an
            // empty string means none matched.
            foreach (var reason in reasons)
            {
                switch (reason)
                {
                    case CannotRunReasons.OPT_DoesNotSupportDiscreteOrManufacturableValues:
                        return "wb2qh_DXOPTnlpqlrt";
                    case CannotRunReasons.OPT_NoGoal:
                        return "wb2qh_DXOPTnlpqlnogoal";
                    case CannotRunReasons.OPT_TooManyGoalsDefined:
                        return "wb2qh_DXOPTnlpqlsev";
                    case CannotRunReasons.OPT_InitialValueOutOfRange:
                        return "wb2qh_DXGDONLPQLinitval";
                    case CannotRunReasons.OPT_InitialValueInfeasible:
                        return "wb2qh_DXOPT_startingptinfeasible";
                    case CannotRunReasons.OPT_DoesNotSupportGridValues:
                        return "wb2qh_DXOPT_NoSupportOfGridValue";
                }
            }

            return string.Empty;
        }

        /// <summary>Gets the version.</summary>
        ///
        /// <value>The version.</value>
        public override int Version
        {
            // Raising this number means saved projects older than it go through the migration step
            // in ProcessAugmentedPersistedData; keep the two in step.
            get { return 2; }
        }
    }
}
