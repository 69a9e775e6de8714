/*
 * Describes an optimizer's limits and supported features as a set of capability queries, each
 * answered by a virtual method with a permissive default: unbounded counts, every objective and
 * constraint kind allowed, and no restriction to one evaluation mode. A subclass overrides only
 * the answers that differ, and the other queries fall through to these defaults.
 */
using System;

namespace Melmedex.DesignXplorer.DataModel
{
    public abstract class BaseOptimizerDefinition
    {
        /// <summary>
        /// Identity texts default to empty strings, so a subclass that skips an override reports an
        /// empty value rather than null.
        /// </summary>
        public virtual string Id() { return string.Empty; }

        public virtual string Caption() { return String.Empty; }

        public virtual string Name() { return string.Empty; }

        /// <summary>
        /// Int32.MaxValue serves as "no limit" for every maximum count here.
        /// </summary>
        public virtual int MaximumNumberOfInputParameters() { return Int32.MaxValue; }

        public virtual int MaximumNumberOfDoubleParameters() { return Int32.MaxValue; }

        public virtual int MaximumNumberOfDoubleListParameters() { return Int32.MaxValue; }

        public virtual bool GridIntervalSupported() { return false; }

        public virtual int MaximumNumberOfIntegerListParameters() { return Int32.MaxValue; }

        /// <summary>
        /// Minimums default to 0, so an optimizer needs no objectives or constraints unless it
        /// overrides these.
        /// </summary>
        public virtual int MinimumNumberOfObjectives() { return 0; }

        public virtual int MaximumNumberOfObjectives() { return Int32.MaxValue; }

        public virtual int MinimumNumberOfConstraints() { return 0; }

        public virtual int MaximumNumberOfConstraints() { return Int32.MaxValue; }

        public virtual bool MinimizeObjectiveSupported() { return true; }

        public virtual bool MaximizeObjectiveSupported() { return true; }

        public virtual bool SeekObjectiveSupported() { return true; }

        public virtual bool LessThanConstraintSupported() { return true; }

        public virtual bool GreaterThanConstraintSupported() { return true; }

        public virtual bool EqualToConstraintSupported() { return true; }

        public virtual bool InsideBoundsConstraintSupported() { return true; }

        public virtual bool ObjectiveOnInputSupported() { return true; }

        public virtual bool ConstraintOnInputSupported() { return true; }

        public virtual bool ParameterRelationshipSupported() { return true; }

        public virtual bool BasedOnDirectOptimizationOnly() { return false; }

        public virtual bool BasedOnResponseSurfaceOnly() { return false; }
    }

    /// <summary>
    /// Name is not overridden, so this optimizer reports an empty Name even though Id and Caption
    /// are set.
    /// </summary>
    public class AMOOptimizerDefinition : BaseOptimizerDefinition
    {
        public override string Id()
        {
            return "MELMEDEX_AMO";
        }

        public override string Caption()
        {
            return "Adaptive Multiple-Objective";
        }

        /// <summary>
        /// Returning 0 means no integer list parameters are accepted at all, while double list
        /// parameters stay unlimited.
        /// </summary>
        public override int MaximumNumberOfIntegerListParameters()
        {
            return 0;
        }

        public override bool GridIntervalSupported()
        {
            return true;
        }

        /// <summary>
        /// Raises the base minimum of 0 so that at least one objective is required.
        /// </summary>
        public override int MinimumNumberOfObjectives()
        {
            return 1;
        }

        /// <summary>
        /// BasedOnResponseSurfaceOnly still returns the base value false, so only direct
        /// optimization is marked as exclusive.
        /// </summary>
        public override bool BasedOnDirectOptimizationOnly()
        {
            return true;
        }
    }
}
