/*
 * Turns an optimization criterion into sparkline data. The constructor reads the criterion's
 * constraint and objective once, converts them with ConvertUserUnitAsDataUnit, and stores them as
 * fixed limit and target values. It also keeps a reference to the goal's convergence values. The
 * single curve is rebuilt from that stored list each time Curves is enumerated. If the input is
 * not a loaded criterion, nothing is set and CurveCount is 0. If the criterion has no goal, limits
 * and targets are set but no curve is created.
 */
using System.Collections.Generic;

using Melviren.ComponentSystem;
using Melmedex.DesignXplorer.OptimizationEngine;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel;
using Melmedex.UI.Views;
using Melmedex.Utilities.Table;
using Melmedex.Core.Commands;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.API.Optimization;

namespace Melmedex.DesignXplorer.GUI
{
    public class OptimizationCriterionSparklineAdapter : ISparklineDataProvider
    {
        private readonly IListCpp _convergenceValues;
        private SparklineCurve _curve;

        public OptimizationCriterionSparklineAdapter(ISupportSparkline supportSparkline)
        { 
            OptimizationCriterionDataObject optimizationCriterion  = supportSparkline as OptimizationCriterionDataObject;

            if (optimizationCriterion != null && optimizationCriterion.IsLoaded)
            {

                this.Identifier = optimizationCriterion.Identifier;
                // Inputs
                Limits = new Dictionary<SparklineLimitTypes, float>();
                Targets = new List<float>();

                if (optimizationCriterion.ConstraintType == enumConstraintType.LessThan)
                {
                    Limits.Add(SparklineLimitTypes.LessThan, (float)optimizationCriterion.ConvertUserUnitAsDataUnit(optimizationCriterion.ConstraintFirstValue));
                }
                else if (optimizationCriterion.ConstraintType == enumConstraintType.GreaterThan)
                {
                    Limits.Add(SparklineLimitTypes.GreaterThan, (float)optimizationCriterion.ConvertUserUnitAsDataUnit(optimizationCriterion.ConstraintFirstValue));
                }
                else if (optimizationCriterion.ConstraintType == enumConstraintType.InsideBounds)
                {
                    float constraintLines = (float)optimizationCriterion.ConvertUserUnitAsDataUnit(optimizationCriterion.ConstraintFirstValue);
                    float constraintWidth = (float)optimizationCriterion.ConvertUserUnitAsDataUnit(optimizationCriterion.ConstraintSecondValue);

                    // For InsideBounds the two values may come in either order. The larger becomes
                    // the LessThan limit and the smaller the GreaterThan limit: first 10 and
                    // second 4 give LessThan 10 and GreaterThan 4, which Sparkline.Draw later
                    // reads as the upper and lower edges of a band.
                    Limits.Add(SparklineLimitTypes.LessThan, constraintLines < constraintWidth ? constraintWidth : constraintLines);
                    Limits.Add(SparklineLimitTypes.GreaterThan, constraintLines < constraintWidth ? constraintLines : constraintWidth);
                }
                else if (optimizationCriterion.ConstraintType == enumConstraintType.EqualTo)
                {
                    // EqualTo maps to NearThan, which Sparkline.Draw draws as a line but leaves
                    // out when colouring segments.
                    Limits.Add(SparklineLimitTypes.NearThan, (float)optimizationCriterion.ConvertUserUnitAsDataUnit(optimizationCriterion.ConstraintFirstValue));
                }

                if (optimizationCriterion.ObjectiveType == enumGoalType.SeekTarget)
                {
                    Targets.Add((float)optimizationCriterion.ConvertUserUnitAsDataUnit(optimizationCriterion.ObjectiveTargetValue));
                }

                // Outputs
                IDXGoal goal = optimizationCriterion.AdaptedObject;

                // Without a goal there is no history: _curve stays null, so CurveCount reports 0
                // while Limits and Targets are still set.
                if (goal == null)
                    return;

                _convergenceValues = goal.ConvergenceValues;

                _curve = new SparklineCurve();
            }
        }

        public string Identifier { get; private set; }

        public Dictionary<SparklineLimitTypes, float> Limits { get; private set; }

        public IList<float> Targets { get; private set; }

        public int CurveCount
        {
            get
            {
                if (_curve != null)
                    return 1;
                else
                    return 0;
            }
        }

        public IEnumerable<SparklineCurve> Curves
        {
            get
            {
                // This getter is an iterator, so its body runs only when enumeration begins; every
                // enumeration rebuilds the points before yielding the one curve.
                RefreshCurve();

                yield return _curve;
            }
        }

        private void RefreshCurve()
        {
            // x is the sample index and y the stored value, so values 5.0 and 3.2 give points (0,
            // 5) and (1, 3.2).
            int count = _convergenceValues.Count;
            
            // An empty history gets an empty list rather than null, so callers can iterate Points
            // directly.
            if (count == 0)
            {
                _curve.Points = new List<Pair<float, float>>();
                return;
            }

            List<Pair<float, float>> points = new List<Pair<float, float>>(count);

            for (int i = 0; i < count; i++)
            {
                double value = (double)_convergenceValues[i];
                points.Add(new Pair<float, float>(i, (float)value));
            }

            _curve.Points = points;
        }
    }

}
