// Stand-in of the native engine's optimization (see Engine.cs): an optimization model's goals, a goal per parameter of its
// set, and its run, whatever the method: it screens its inputs' domain (the input goals' bounds) with a Latin hypercube of
// its number of screening samples (seed the model's), on its parent response surface's fit where it has one (a
// goal-driven optimization) or else as its own design points calculated by the host (a direct optimization), and ranks
// the samples on the goals: the feasible ones (no constraint broken) first, by the sum of their objectives (each
// output's distance from its minimum, maximum or target over the samples' spread, weighted by its importance), then the
// others by how far they break their constraints. Its best samples, up to its number of candidates, are its candidates.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.DesignXplorer.API.Optimization;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.OptimizationEngine;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using Melviren.ComponentSystem;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    public partial class MetaModel
    {
        /// <summary>The optimization's goal set kept in step with its parameter set: a goal per parameter (by the
        /// parameter's ID), made with no objective nor constraint, an input's bounds and starting value its range's.</summary>
        private DXSettings Goals()
        {
            DXSettings goals = (DXSettings)_settings["ID_GoalSet"];
            List<IParameterItf> parameters = Enumerable.Range(0, ParameterSet.Count).Select(i => ParameterSet[i]).ToList();
            for (int i = goals.Count - 1; i >= 0; i--)
                if (parameters.All(p => p.ID != goals.get_Key(i))) goals.RemoveSetting(goals.get_Key(i));
            foreach (IParameterItf parameter in parameters.Where(p => !goals.get_Exists(p.ID)))
                goals.put_Setting(parameter.ID, new OptimizationGoal(parameter) { MetaModelID = ID });
            return goals;
        }

        /// <summary>The goal of the persistent ID among the model's goals, or null.</summary>
        internal OptimizationGoal GoalByPersistentID(string id) => _settings.TryGetValue("ID_GoalSet", out object goals) && goals is DXSettings set
            ? Enumerable.Range(0, set.Count).Select(i => set[i]).OfType<OptimizationGoal>().FirstOrDefault(g => g.PersistentID == id) : null;

        /// <summary>The screening's samples, each its inputs' and outputs' values by parameter ID.</summary>
        private List<Dictionary<string, double>> _samples = new List<Dictionary<string, double>>();

        /// <summary>The samples placed in the inputs' domain, in coded coordinates mapped on the input goals' bounds;
        /// a direct optimization's are its hard design points (the ones it had are kept where they are the same).</summary>
        private void PreviewOptimization()
        {
            List<IParameterItf> inputs = Inputs();
            DXSettings goals = Goals();
            List<double[]> values = Sampling.Points("LHS", inputs.Count, Convert.ToInt32(get_Setting("ID_NumberOfSamplesScreening")),
                Convert.ToInt32(get_Setting("ID_RandomGeneratorSeed"))).Select(point => point.Select((x, i) =>
                {
                    IDXGoal goal = (IDXGoal)goals.get_Setting(inputs[i].ID);
                    return goal.LowerBound + (x + 1) / 2 * (goal.UpperBound - goal.LowerBound);
                }).ToArray()).ToList();
            values = KeepRelationships(values, inputs);
            _samples = values.Select(v => inputs.Select((p, i) => new { p.ID, Value = v[i] }).ToDictionary(e => e.ID, e => e.Value)).ToList();
            if (Parent == null)
            {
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
            }
            SolveStatus = enumMMSolveStatus.eMMSOLVE_PREVIEWED;
        }

        /// <summary>A goal-driven optimization places its samples (see PreviewOptimization) and evaluates them on its parent's fit; a direct one has
        /// the host calculate its unsolved design points (through 017's helper, else handed back, once) and takes their values once none is left. The samples are
        /// then ranked and the best become the candidates.</summary>
        private IListCpp RunOptimization()
        {
            List<IParameterItf> outputs = Enumerable.Range(0, ParameterSet.Count).Select(i => ParameterSet[i]).Where(p => p.Access == ParameterAccess.eOutput).ToList();
            List<IParameterItf> inputs = Inputs();
            VariantColl unsolved = new VariantColl();
            DesignSetMgr manager = (DesignSetMgr)_context.DesignSetManager;
            // A run not previewed (017's cell update runs it at once) places its samples first.
            if (Parent != null || !manager.Of(this, (uint)enumDesignGroupType.eDGTHard).Any()) PreviewOptimization();
            if (Parent is MetaModel fitted)
            {
                if (fitted._fits.Count == 0) throw new InvalidOperationException("The response surface of the optimization is not fitted.");
                foreach (Dictionary<string, double> sample in _samples)
                {
                    double[] x = inputs.Select(p => sample[p.ID]).ToArray();
                    foreach (IParameterItf output in outputs) sample[output.ID] = fitted._fits[output.ID].Evaluate(x);
                }
            }
            else
            {
                List<DesignSet> all = manager.Of(this, (uint)enumDesignGroupType.eDGTHard).ToList();
                foreach (DesignSet set in all.Where(s => !s.IsSolved && _submitted.Add(s.ID))) unsolved.Add(set);
                // The host calculates them through the helper 017 gave the run (its cell's update), as it does a candidate.
                if (unsolved.Count > 0 && _calculateDesignSetHelper != null)
                {
                    CalculateDesignSets(unsolved);
                    unsolved.Clear();
                }
                if (unsolved.Count > 0)
                {
                    SolveStatus = enumMMSolveStatus.mmssPrecalculationRequested;
                    return unsolved;
                }
                if (all.Any(s => !s.IsSolved))
                {
                    SolveStatus = enumMMSolveStatus.eMMSOLVE_ERROR;
                    return unsolved;
                }
                _samples = all.Where(s => !s.Failed).Select(s => s.Values.Where(v => v.Value != null).ToDictionary(v => v.Key, v => Convert.ToDouble(v.Value))).ToList();
            }

            // Each goal's history: its parameter's value at each sample.
            DXSettings goals = Goals();
            for (int g = 0; g < goals.Count; g++)
            {
                OptimizationGoal goal = (OptimizationGoal)goals[g];
                VariantColl steps = new VariantColl(), values = new VariantColl();
                for (int n = 0; n < _samples.Count; n++)
                    if (_samples[n].TryGetValue(goal.ID, out double v))
                    {
                        steps.Add(n + 1);
                        values.Add(v);
                    }
                goal.ConvergenceSteps = steps;
                goal.ConvergenceValues = values;
            }

            // The candidates of the last run are replaced.
            foreach (DesignSet old in _candidates.OfType<DesignSet>().Where(c => c.DesignGroupType == enumDesignGroupType.eDGTSoft)) manager.RemoveDesignSet(null, old);
            _candidates.Clear();
            List<Dictionary<string, double>> ranked = Rank(_samples, goals);
            int count = Math.Min(ranked.Count, Convert.ToInt32(get_Setting("ID_MaxNumCandidates") ?? 3));
            for (int n = 0; n < count; n++)
            {
                IDesignSet candidate = Parent == null ? manager.Of(this, (uint)enumDesignGroupType.eDGTHard).First(s => inputs.All(p => Convert.ToDouble(s.GetParameterValue(p.ID)) == ranked[n][p.ID]))
                    : manager.InsertDesignSet(ParameterSet, enumDesignGroupType.eDGTSoft, this);
                if (Parent != null)
                {
                    foreach (var value in ranked[n]) candidate.SetParameterValue(value.Key, value.Value);
                    ((DesignSet)candidate).DirectOutputsSolved = true;
                    ((DesignSet)candidate).DerivedOutputsSolved = true;
                }
                candidate.Caption = "Candidate Point " + (n + 1);
                _candidates.Add(candidate);
            }
            _settings["ID_SampleSetSize"] = _samples.Count;
            _settings["ID_NumEvaluations"] = _samples.Count;
            _settings["ID_NumCandidates"] = count;
            SolveStatus = enumMMSolveStatus.eMMSOLVE_OK;
            return unsolved;
        }

        private readonly List<IDesignSet> _candidates = new List<IDesignSet>();

        /// <summary>The samples that keep the model's enabled parameter relationships (the set 017 pushed as
        /// ID_ParameterRelationshipSet), as the session's relationship evaluator (017's) finds them: a point it leaves
        /// of an invalid input breaks one. All of them without relationships or evaluator.</summary>
        private List<double[]> KeepRelationships(List<double[]> values, List<IParameterItf> inputs)
        {
            IParameterRelationshipSet relationships = get_Setting("ID_ParameterRelationshipSet") as IParameterRelationshipSet;
            IParameterRelationshipEvaluatorHelper evaluator = ((DXContext)_context).Session?.ParameterRelationshipEvaluatorHelper;
            List<IParameterRelationship> enabled = relationships == null ? new List<IParameterRelationship>()
                : Enumerable.Range(0, relationships.Count).Select(i => relationships.get_Item(i)).Where(r => r.ModelID == ID && r.Enabled).ToList();
            if (evaluator == null || enabled.Count == 0)
                return values;
            List<string> ids = inputs.Select(p => Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.GetStringAttributeByName(p, "immutableID", "immutableID")).ToList();
            VariantColl points = new VariantColl();
            foreach (double[] value in values) points.Add(new RelationshipPoint(ids.Select((id, i) => new { id, v = value[i] }).ToDictionary(e => e.id, e => (object)e.v)));
            evaluator.Initialize(ID, ParameterSet, relationships);
            try
            {
                evaluator.Evaluate(points);
            }
            finally
            {
                evaluator.Clear();
            }
            List<int> kept = Enumerable.Range(0, values.Count).Where(n => ((RelationshipPoint)points[n]).State != Melmedex.DesignXplorer.API.Common.enumPointState.INVALIDINPUT).ToList();
            _relationshipCurves.Clear();
            foreach (IParameterRelationship relationship in enabled)
            {
                foreach (var side in new[] { new { Curve = relationship.LeftExpressionCurveID, Value = relationship.LeftExpressionID },
                    new { Curve = relationship.RightExpressionCurveID, Value = relationship.RightExpressionID } })
                    if (side.Curve != null) _relationshipCurves[side.Curve] = kept.Select(n => Convert.ToDouble(((RelationshipPoint)points[n]).get_Value(side.Value))).ToList();
            }
            return kept.Select(n => values[n]).ToList();
        }

        /// <summary>Each side of the enabled relationships at the samples kept, by its curve ID.</summary>
        private readonly Dictionary<string, List<double>> _relationshipCurves = new Dictionary<string, List<double>>();

        /// <summary>The candidates of the last run, best first.</summary>
        private void EvaluateCandidates(IEvaluationObject evaluation)
        {
            VariantColl list = new VariantColl();
            foreach (IDesignSet candidate in _candidates) list.Add(candidate);
            evaluation.DesignSetList = list;
        }

        /// <summary>The samples ordered on the goals: feasible first by their weighted objectives, then the others by how far
        /// they break their constraints.</summary>
        internal static List<Dictionary<string, double>> Rank(List<Dictionary<string, double>> samples, DXSettings goals)
        {
            var costs = new Dictionary<Dictionary<string, double>, Tuple<double, double>>();
            List<IDXGoal> set = Enumerable.Range(0, goals.Count).Select(i => (IDXGoal)goals[i])
                .Where(g => g.Goal != enumGoalType.Undefined || g.Constraint != enumConstraintType.Undefined).ToList();
            foreach (Dictionary<string, double> sample in samples)
            {
                double objective = 0, violation = 0;
                foreach (IDXGoal goal in set)
                {
                    if (!sample.TryGetValue(goal.Parameter.ID, out double v)) continue;
                    List<double> all = samples.Where(s => s.ContainsKey(goal.Parameter.ID)).Select(s => s[goal.Parameter.ID]).ToList();
                    double min = all.Min(), max = all.Max(), spread = max > min ? max - min : 1;
                    switch (goal.Goal)
                    {
                        case enumGoalType.Minimize: objective += Weight(goal.GoalImportance) * (v - min) / spread; break;
                        case enumGoalType.Maximize: objective += Weight(goal.GoalImportance) * (max - v) / spread; break;
                        case enumGoalType.SeekTarget: objective += Weight(goal.GoalImportance) * Math.Abs(v - goal.GoalValue) / spread; break;
                    }
                    switch (goal.Constraint)
                    {
                        case enumConstraintType.LessThan: violation += Math.Max(0, v - goal.ConstraintFirstValue) / spread; break;
                        case enumConstraintType.GreaterThan: violation += Math.Max(0, goal.ConstraintFirstValue - v) / spread; break;
                        case enumConstraintType.EqualTo: violation += Math.Abs(v - goal.ConstraintFirstValue) / spread; break;
                        case enumConstraintType.InsideBounds:
                            violation += (Math.Max(0, goal.ConstraintFirstValue - v) + Math.Max(0, v - goal.ConstraintSecondValue)) / spread;
                            break;
                    }
                }
                costs[sample] = Tuple.Create(violation, objective);
            }
            return samples.OrderBy(s => costs[s].Item1 > 0 ? 1 : 0).ThenBy(s => costs[s].Item1 > 0 ? costs[s].Item1 : costs[s].Item2).ToList();
        }

        private static double Weight(enumImportanceId importance) =>
            importance == enumImportanceId.eGI_HighImportant ? 2 : importance == enumImportanceId.eGI_LowImportant ? 0.5 : 1;
    }

    /// <summary>A goal of an optimization on one of its parameters: its objective and constraint with their values and
    /// importance, and an input's bounds and starting value (its range's, at first).</summary>
    [Serializable]
    public class OptimizationGoal : IDXGoal, Melmedex.DesignXplorer.ObjectManager.IPersistentObject
    {
        /// <summary>The goal's ID in the session (017 saves it and finds the goal again by it): its model's ID and its own.</summary>
        public string PersistentID => MetaModelID + "." + ID;
        internal string MetaModelID;

        internal OptimizationGoal(IParameterItf parameter)
        {
            Parameter = parameter;
            if (parameter.ValueContainer is IContinuousItf range)
            {
                LowerBound = range.LowerBound;
                UpperBound = range.UpperBound;
                InitialValue = range.LowerBound + (range.UpperBound - range.LowerBound) / 2;
            }
        }

        public string ID => Parameter.ID;
        public string Caption { get; set; }
        public IParameterItf Parameter { get; }
        public enumGoalType Goal { get; set; }
        /// <summary>The combined objective of a goal (none in the stand-in: its objective and constraint are set apart).</summary>
        public enumGoalType Objective { get; set; }
        public enumConstraintType Constraint { get; set; }
        public enumConstraintHandlingType ConstraintHandling { get; set; }
        public enumAllowedContinuousValues AllowedValuesType { get; set; }
        public double GoalValue { get; set; }
        public double DesiredValue { get; set; }
        public double ConstraintFirstValue { get; set; }
        public double ConstraintSecondValue { get; set; }
        public double InitialValue { get; set; }
        public double LowerBound { get; set; }
        public double UpperBound { get; set; }
        public double GridInterval { get; set; }
        public enumImportanceId Importance { get; set; } = enumImportanceId.eGI_MediumImportant;
        public enumImportanceId GoalImportance { get; set; } = enumImportanceId.eGI_MediumImportant;
        public enumImportanceId ConstraintImportance { get; set; } = enumImportanceId.eGI_MediumImportant;
        public bool Target { get; set; }
        public bool TradeOff { get; set; }
        public bool IsSolved => true;
        /// <summary>An inside-bounds constraint's bounds in order.</summary>
        public bool IsConsistent => Constraint != enumConstraintType.InsideBounds || ConstraintFirstValue <= ConstraintSecondValue;
        /// <summary>An input's bounds in order.</summary>
        public bool HasValidRange => Parameter.Access == ParameterAccess.eOutput || LowerBound < UpperBound;
        public IDXSettings CustomObjectiveProperties { get; set; } = new DXSettings();
        public IDXSettings CustomConstraintProperties { get; set; } = new DXSettings();
        /// <summary>The history of the last run: the samples' numbers and the parameter's value at each; the goal's own
        /// values, bounds, candidates and response surface are not tracked over the run (empty).</summary>
        public IListCpp ConvergenceSteps { get; internal set; } = new VariantColl();
        public IListCpp ConvergenceValues { get; internal set; } = new VariantColl();
        public IListCpp ConvergenceGoalValues => new VariantColl();
        public IListCpp ConvergenceConstraintFirstValues => new VariantColl();
        public IListCpp ConvergenceConstraintSecondValues => new VariantColl();
        public IListCpp ConvergenceLowerBoundValues => new VariantColl();
        public IListCpp ConvergenceUpperBoundValues => new VariantColl();
        public IListCpp ConvergenceCandidatesSteps => new VariantColl();
        public IListCpp ConvergenceCandidatesValues => new VariantColl();
        public IListCpp ConvergenceResponseSurfaceSteps => new VariantColl();
        public IListCpp ConvergenceResponseSurfaceValues => new VariantColl();
    }
}
