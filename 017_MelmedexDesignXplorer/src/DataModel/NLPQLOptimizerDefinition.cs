namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>Definition for the NLPQL optimizer.</summary>
    public class NLPQLOptimizerDefinition : BaseOptimizerDefinition
    {
        /// <summary>Gets the value of the ID.</summary>
		///
        /// <returns>Always MELMEDEX_NLPQL</returns>
        public override string Id()
        {
            return "MELMEDEX_NLPQL";
        }

        /// <summary>Gets the caption.</summary>
		///
        /// <returns>Always NLPQL</returns>
        public override string Caption()
        {
            return "NLPQL";
        }

        /// <summary>NLPQL doesn't accept any range limit.</summary>
        ///
        /// <returns>0.</returns>
        public override int MaximumNumberOfDoubleListParameters()
        {
            // Zero list parameters of either kind matches the rejection of discrete and
            // manufacturable values in the run checks.
            return 0;
        }

        /// <summary>NLPQL doesn't accept any range limit.</summary>
        ///
        /// <returns>0.</returns>
        public override int MaximumNumberOfIntegerListParameters()
        {
            return 0;
        }

        /// <summary>NLPQL requires at least one objective.</summary>
        ///
        /// <returns>1.</returns>
        public override int MinimumNumberOfObjectives()
        {
            // Minimum and maximum both being 1 means exactly one objective, which the NoGoal and
            // TooManyGoals checks enforce.
            return 1;
        }

        /// <summary>NLPQL doesn't accept more than one objective.</summary>
        ///
        /// <returns>1.</returns>
        public override int MaximumNumberOfObjectives()
        {
            return 1;
        }
    }
}
