namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>Definitions for the MOGA optimizer.</summary>
    public class MOGAOptimizerDefinition : BaseOptimizerDefinition
    {
        /// <summary>Gets the value of the ID.</summary>
		///
        /// <returns>Always MELMEDEX_MOGA</returns>
        public override string Id()
        {
            // The identifier is the key that ties this definition to the MOGA method; changing it
            // breaks lookups that compare against this exact string.
            return "MELMEDEX_MOGA";
        }

        /// <summary>Gets the caption.</summary>
		///
        /// <returns>Always MOGA</returns>
        public override string Caption()
        {
            return "MOGA";
        }

        /// <summary>True if the optimizer supports inputs with a grid interval.</summary>
        ///
        /// <returns>true if supported, false if not.</returns>
        public override bool GridIntervalSupported()
        {
            // Unlike NLPQL, MOGA accepts inputs with a grid interval, so the grid-value run check
            // does not block it.
            return true;
        }

        /// <summary>Returns the minimum number of objectives supported by this optimizer.</summary>
        ///
        /// <returns>1</returns>
        public override int MinimumNumberOfObjectives()
        {
            return 1;
        }
    }
}
