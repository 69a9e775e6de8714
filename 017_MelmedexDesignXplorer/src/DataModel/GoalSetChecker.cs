/*
 * Scans every criterion of an optimization goal set once, inside the constructor, and records
 * counts and flags for its objectives, constraints, starting values and grid settings; the setters
 * are private, so callers can only read the results. The scan holds a shared add-in lock and skips
 * null entries, and a criterion on a disabled parameter can only set EditedGoals. Starting values
 * are checked only when the chosen method reports a starting point. A second class keeps one
 * process-wide set of object references that stays filled until Remove or Clean is called.
 */
using Melmedex.Utilities;

using Melmedex.Core.Units;

using Melviren.ParameterManager.Unmanaged;

using Melmedex.Core.DataModel;

using Melmedex.DesignXplorer.OptimizationEngine;

using Melmedex.DesignXplorer.API.Optimization;

using Melmedex.DesignXplorer.Utils;


using Melmedex.DesignXplorer.Commands;



namespace Melmedex.DesignXplorer.DataModel

{
    /// <summary>

    /// Helper class to analysis all criteria of a GoalSet and compute some

    /// numbers that will trigger warning/error message in Quick Help.

    /// </summary>

    internal class GoalSetChecker

    {


        /// <summary>

        /// Constructor

        /// </summary>

        /// <param name="goalSet">The GoalSet</param>

        /// <param name="method">The optimization method</param>

        public GoalSetChecker(IDXSettings goalSet, DataReference method)

        {

            // Count is read once before the loop, which indexes goalSet from 0 to Count-1 and
            // casts each entry to IDXGoal; an entry of another type throws InvalidCastException,
            // while a null entry passes the cast.
            NumOptimizationCriterion = goalSet.Count;

            HasInputWithInvalidRange = false;



            // Should the initial value be verified ?

            bool verifyInitialValue = false;

            // With no method, or when binding yields null, starting values are never checked, so
            // NumInitialValueOutOfRange, NumInitialValueOutOfConstraints and
            // HasStartingPointOutsideGrid keep their defaults.
            if (method != null)

            {

                IOptimizationMethodFeature methodFeature = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<IOptimizationMethodFeature>(method);

                if (methodFeature != null)

                {

                    verifyInitialValue = methodFeature.HasStartingPoint();

                }

            }



            // The whole scan holds Addin.Locker, so no other code locking that object runs while
            // the criteria are read, and this constructor waits until the lock is free.
            lock(DesignXplorer.Commands.Addin.Locker)
            {

            for (int i = 0; i < this.NumOptimizationCriterion; i++)

            {

                    IDXGoal criterion = (IDXGoal)goalSet[i];


                    // A null entry adds nothing, though it still counts in
                    // NumOptimizationCriterion.
                    if (criterion != null)

                    {

                        // This runs before the disabled test, so an unsolved criterion on a
                        // disabled parameter still sets EditedGoals.
                        if (!criterion.IsSolved)

                        {

                            EditedGoals = true;

                        }



                        // All the checks below apply only to enabled parameters.
                        if (!criterion.Parameter.IsDisabled())

                        {

                            if (criterion.Goal != enumGoalType.NONE)

                            {

                                // Any parameter that isn't an input, outputs included, is counted
                                // in NumObjectives.
                                if (criterion.Parameter.IsInput())

                                {

                                    ++NumObjectivesOnInputs;

                                }

                                else

                                {

                                    ++NumObjectives;

                                }



                                // Each goal type found sets its own flag, and any other value
                                // leaves the flags unchanged.
                                switch (criterion.Goal)

                                {

                                    case enumGoalType.MINIMIZE:

                                        HasMinimizeObjective = true;

                                        break;



                                    case enumGoalType.MAXIMIZE:

                                        HasMaximizeObjective = true;

                                        break;



                                    case enumGoalType.SEEK:

                                        HasSeekObjective = true;

                                        break;
                                    default:
                                        break;
                                }

                            }



                            // Constraints are split the same way as objectives: inputs on one
                            // side, everything else on the other.
                            if (criterion.Constraint != enumConstraintType.NONE)

                            {

                                if (criterion.Parameter.IsInput())

                                {

                                    ++NumConstraintsOnInputs;

                                }

                                else

                                {

                                    ++NumConstraints;

                                }



                                switch (criterion.Constraint)

                                {

                                    case enumConstraintType.LESS_THAN:

                                        HasLessThanConstraint = true;

                                        break;



                                    case enumConstraintType.GREATER_THAN:

                                        HasGreaterThanConstraint = true;

                                        break;



                                    case enumConstraintType.INSIDE_RANGE:

                                        HasInsideBoundsConstraint = true;

                                        break;



                                    case enumConstraintType.EQUAL_TO:

                                        HasEqualToConstraint = true;

                                        break;

                                    default:
                                        break;
                                }

                            }



                            // For inputs, when the method uses a starting point, the bounds are
                            // inclusive, so a value equal to LowerBound or UpperBound passes.
                            if (verifyInitialValue && criterion.Parameter.IsInput())

                            {

                                double val = criterion.InitialValue;

                                if (val < criterion.LowerBound || val > criterion.UpperBound)

                                {

                                    ++NumInitialValueOutOfRange;

                                }

                                // Only EXCLUDE-handled constraints are tested, and EQUAL_TO falls
                                // to default and is never counted. One criterion can add to both
                                // counters. Example: LESS_THAN 5 with starting value 6 counts,
                                // while 5 passes.
                                if (criterion.Constraint != enumConstraintType.NONE && criterion.ConstraintHandling == enumConstraintHandlingType.EXCLUDE)

                                {

                                    switch (criterion.Constraint)

                                    {

                                        case enumConstraintType.LESS_THAN:

                                            if (val > criterion.ConstraintFirstValue)

                                            {

                                                ++NumInitialValueOutOfConstraints;

                                            }

                                            break;



                                        case enumConstraintType.GREATER_THAN:

                                            if (val < criterion.ConstraintFirstValue)

                                            {

                                                ++NumInitialValueOutOfConstraints;

                                            }

                                            break;



                                        case enumConstraintType.INSIDE_RANGE:

                                            if (val < criterion.ConstraintFirstValue || val > criterion.ConstraintSecondValue)

                                            {

                                                ++NumInitialValueOutOfConstraints;

                                            }

                                            break;
                                        default:
                                            break;
                                    }

                                }

                            }



                            // The else branch runs for any parameter that isn't an output, not
                            // just for inputs.
                            if (criterion.Parameter.IsOutput())

                            {

                                if (criterion.Constraint == enumConstraintType.INSIDE_RANGE)

                                {

                                    // Example: first value 10 and second value 2 is counted, while
                                    // equal values are accepted.
                                    if (criterion.ConstraintFirstValue > criterion.ConstraintSecondValue)

                                    {

                                        ++NumInvalidInsideBoundsValues;

                                    }

                                }



                                // Inconsistent outputs are counted here, and other parameters go
                                // to NumInconsistentGoals below.
                                if (!criterion.IsConsistent)

                                {

                                    ++NumInconsistentGoalsVsConstraints;

                                }

                            }

                            else

                            {

                                if (!criterion.HasValidRange)

                                {

                                    this.HasInputWithInvalidRange = true;

                                }

                                if (!criterion.IsConsistent)

                                {

                                    ++NumInconsistentGoals;

                                }



                                // Grid checks apply only to non-output parameters whose allowed
                                // values use a grid.
                                if (criterion.AllowedValuesType == enumAllowedContinuousValues.GRID)

                                {

                                    this.GridIntervalOnInput = true;

                                    double gridInterval = criterion.GridInterval;



                                    // A zero or negative interval only sets this flag and skips
                                    // the bound, starting-point and size checks.
                                    if (gridInterval <= 0.0)

                                    {

                                        this.HasUndefinedGridInterval = true;

                                    }

                                    else

                                    {

                                        // Both attributes default to an empty string. The unit
                                        // starts as the parameter's own unit and is replaced by a
                                        // user unit only when Addin.UseProjectUnit is on.
                                        string quantity = criterion.Parameter.GetStringAttributeByName("WB2Quantity", string.Empty);

                                        string currentUnit = criterion.Parameter.GetStringAttributeByName("WB2Units", string.Empty);

                                        string unit = currentUnit;

                                        if (Addin.UseProjectUnit)

                                        {

                                            if (string.IsNullOrEmpty(quantity))

                                            {

                                                string baseUnit = criterion.Parameter.GetStringAttributeByName("WB2Units", string.Empty);

                                                // Without a quantity, an empty current unit stays
                                                // empty; otherwise it is mapped through ToUserUnit.
                                                unit = string.IsNullOrEmpty(currentUnit) ? currentUnit : UnitsManager.ToUserUnit(currentUnit);

                                            }

                                            else

                                            {

                                                unit = UnitsManager.GetUserUnitForQuantity(quantity);

                                            }

                                        }



                                        double offset = 0.0;

                                        // The offset stays 0 when either unit string is empty;
                                        // otherwise it is ConvertUnit's result for the value 0
                                        // between unit and currentUnit, and it goes to GridHelper
                                        // with the bounds and interval.
                                        if (!string.IsNullOrEmpty(currentUnit) && !string.IsNullOrEmpty(unit))

                                        {

                                            offset = UnitsManager.ConvertUnit(0.0, unit, currentUnit, quantity);

                                        }



                                        double lowerBound = criterion.LowerBound;

                                        double upperBound = criterion.UpperBound;

                                        double interval = criterion.GridInterval;

                                        DesignXplorer.Commands.GridHelper gridHelper = new DesignXplorer.Commands.GridHelper(lowerBound, upperBound, offset, interval);



                                        // Either bound off the grid sets the same flag. Because of
                                        // the else-if, the upper bound is tested only when the
                                        // lower bound is on the grid, and the result is the same
                                        // either way.
                                        if (gridHelper.IsNotOnGrid(lowerBound))

                                        {

                                            this.HasBoundOutsideGrid = true;

                                        }

                                        else if (gridHelper.IsNotOnGrid(upperBound))

                                        {

                                            this.HasBoundOutsideGrid = true;

                                        }



                                        double startingValue = criterion.InitialValue;

                                        // The starting value is tested against the grid only when
                                        // the method uses a starting point.
                                        if (verifyInitialValue && gridHelper.IsNotOnGrid(startingValue))

                                        {

                                            this.HasStartingPointOutsideGrid = true;

                                        }



                                        if (interval > 0)

                                        {

                                            // We will never query the value of a grid with more than int.MaxValue elements

                                            // if we do not generate a warning or an error when a grid has more than int.MaxValue

                                            // elements we will have problems when trying to create the intervals helper

                                            // As the value can be too big to fit into a double, we are better off checking

                                            // with a double interval anyway to avoid double overflow (which maybe wouldn't

                                            // be one if we simply used a long for the range, but anyway... eases the implementation

                                            // and standardizes the behavior).

                                            double doubleRange = (upperBound - lowerBound) / interval;

                                            double doubleIntervals = int.MaxValue; // 2^31-1

                                            // Example: bounds 0 and 1 with interval 1e-10 give
                                            // 1e10 steps, above 2,147,483,647, so the flag is set;
                                            // interval 0.001 gives 1,000 and passes.
                                            if (doubleRange > doubleIntervals)

                                            {

                                                this.GridIntervalTooSmall = true;

                                            }

                                        }

                                    }

                                }

                            }

                        }

                    }

            }
            }

        }



        /// <summary>
        /// Taken from goalSet.Count, so null and disabled entries are included.
        /// </summary>
        public int NumOptimizationCriterion { get; private set; }



        /// <summary>
        /// Goals other than NONE on enabled parameters that aren't inputs.
        /// </summary>
        public int NumObjectives { get; private set; }



        /// <summary>
        /// Goals other than NONE on enabled inputs.
        /// </summary>
        public int NumObjectivesOnInputs { get; private set; }



        /// <summary>
        /// Constraints other than NONE on enabled parameters that aren't inputs.
        /// </summary>
        public int NumConstraints { get; private set; }



        public int NumConstraintsOnInputs { get; private set; }



        /// <summary>
        /// Set for any enabled non-output grid parameter, even one whose interval is undefined.
        /// </summary>
        public bool GridIntervalOnInput { get; private set; }



        public bool HasUndefinedGridInterval { get; private set; }



        public bool HasBoundOutsideGrid { get; private set; }



        public bool HasStartingPointOutsideGrid { get; private set; }



        /// <summary>
        /// Set when (upper - lower) / interval exceeds int.MaxValue for some grid parameter.
        /// </summary>
        public bool GridIntervalTooSmall { get; private set; }


        /// <summary>
        /// Covers only enabled non-output parameters; outputs are counted in
        /// NumInconsistentGoalsVsConstraints.
        /// </summary>
        public int NumInconsistentGoals { get; private set; }


        public bool HasInputWithInvalidRange { get; private set; }


        public int NumInconsistentGoalsVsConstraints { get; private set; }


        /// <summary>
        /// Stays 0 unless the method reports a starting point.
        /// </summary>
        public int NumInitialValueOutOfRange { get; private set; }


        /// <summary>
        /// True if any non-null criterion is unsolved, whether its parameter is enabled or
        /// disabled.
        /// </summary>
        public bool EditedGoals { get; private set; }


        public int NumInvalidInsideBoundsValues { get; private set; }


        /// <summary>
        /// Counts EXCLUDE-handled LESS_THAN, GREATER_THAN and INSIDE_RANGE constraints that the
        /// starting value breaks.
        /// </summary>
        public int NumInitialValueOutOfConstraints { get; private set; }


        /// <summary>
        /// The goal and constraint type flags reflect enabled parameters only, inputs and outputs
        /// alike.
        /// </summary>
        public bool HasMinimizeObjective { get; private set; }


        public bool HasMaximizeObjective { get; private set; }


        public bool HasSeekObjective { get; private set; }


        public bool HasLessThanConstraint { get; private set; }


        public bool HasGreaterThanConstraint { get; private set; }


        public bool HasEqualToConstraint { get; private set; }


        public bool HasInsideBoundsConstraint { get; private set; }

    }



    /// <summary>

    /// This singletonclass can be used to plan future cleaning...

    /// </summary>

    public sealed class KeepObjectAlive : Singleton<KeepObjectAlive>

    {

        /// <summary>
        /// References held here stay reachable, so the garbage collector can't reclaim them until
        /// Remove or Clean. The set uses default equality, so an object already present isn't
        /// stored twice.
        /// </summary>
        private readonly System.Collections.Generic.HashSet<object> _objects;



        private KeepObjectAlive()

        {

            _objects = new System.Collections.Generic.HashSet<object>();

        }

        

        /// <summary>
        /// Returns false when the object is already held.
        /// </summary>
        public bool Add(object obj)

        {

            return _objects.Add(obj);

        }



        /// <summary>
        /// Returns false when the object wasn't held.
        /// </summary>
        public bool Remove(object obj)

        {

            return _objects.Remove(obj);

        }

        

        public void Clean()

        {

            // Drops every held reference at once.
            _objects.Clear();

        }

    }

}
