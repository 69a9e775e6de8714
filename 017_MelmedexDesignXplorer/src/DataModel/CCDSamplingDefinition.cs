namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Central composite limits: every input kind is capped at 20, matching the run check in
    /// CCDMethodDataObject.
    /// </summary>
    public class CCDSamplingDefinition : BaseSamplingDefinition
    {
        public override string Id()
        {
            return "MELMEDEX_CCD";
        }

        public override string Caption()
        {
            return "Central Composite Design";
        }

        /// <summary>
        /// This number should be same as limit on the grid
        /// </summary>
        /// <returns></returns>
        public override int MaximumNumberOfInputParameters()
        {
            return 20;
        }

        /// <summary>
        /// Returns maximum number of double parameters supported
        /// </summary>
        /// <returns></returns>
        public override int MaximumNumberOfDoubleParameters()
        {
            return 20;
        }

        public override int MaximumNumberOfDoubleListParameters()
        {
            return 20;
        }

        /// <summary>
        /// Returns maximum number of integer list parameters supported
        /// </summary>
        /// <returns></returns>
        public override int MaximumNumberOfIntegerListParameters()
        {
            return 20;
        }
    }
}
