namespace Melmedex.Fluent.Data
{
    /// <summary>What all Fluent cells share while the solver runs: whether an update is under way.</summary>
    public static class GlobalCommunicatorCache
    {
        /// <summary>Set while a solution cell's update runs the solver; views wait for it before polling.</summary>
        public static volatile bool isUpdateInProgress;
    }
}
