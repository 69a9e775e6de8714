namespace Melmedex.MELMEDEX.GUI
{
    /// <summary>
    /// Internal static class that contains IDs and normalized order for Context MENU
    /// overrides.  All Context MENU override IDs / order should be specified here for ease of
    /// maintenance.
    /// HIGHLY RECOMMEND NOT CHANGING THIS ORDER------WILL POTENTIALLY BREAK CLIENT CODE
    /// OVER TIME
    /// </summary>
    internal static class ContextMenuItems
    {
        // Menu orders listed in increasing order.

        #region Tree Context DataModel

        public const float Edit = 1f;
        /// <summary>
        /// The values go up by 0.001 in menu order, so an item placed between two others needs a
        /// value strictly between theirs.
        /// </summary>
        public const float EditSetup = 1.001f;
        public const float OpenSetup = 1.002f;
        public const float LoadInputFile = 1.003f;
        public const float LoadReferenceFile = 1.004f;
        public const float DeleteFile = 1.005f;
        public const float TrackSolution = 1.006f;
        public const float ParseParameters = 1.007f;
        public const float PromoteInputParameter = 1.008f;
        public const float PromoteOutputParameter = 1.009f;

        #endregion

        /// <summary>
        /// This is the step between neighbouring menu orders above.
        /// </summary>
        private const float Increment = 0.001f;
    }
}
