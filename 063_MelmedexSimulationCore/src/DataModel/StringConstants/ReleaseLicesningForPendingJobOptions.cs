/*
 * Three option labels for releasing licensing for pending jobs, stored as display text.
 */
namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    public class ReleaseLicesningForPendingJobOptions
    {
        public const string OnDemand = "On Demand";
        public const string Always = "Always";
        public const string DesignPointRunOnly = "Design Point Run Only";
    }
}
