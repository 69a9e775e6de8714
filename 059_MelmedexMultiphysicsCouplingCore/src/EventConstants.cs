/*
 * Event names paired with the topics they belong to, plus source identifiers. They are kept as
 * constants so that every user refers to the same strings.
 */
#pragma warning disable 1591
namespace Melmedex.MultiphysicsCoupling.Core
{
    
    public static class EventConstants
    {
        public const string EventNameClearGeneratedDataForSolution = "ClearGeneratedDataForSolution";
        public const string EventTopicClearGeneratedData = "ClearGeneratedData";

        public const string EventNameMakeChartModelDirty = "EventNameMakeChartModelDirty";
        /// <summary>
        /// The value differs from the member name here: it reads EventTopicResetPlotsAndLogs.
        /// </summary>
        public const string EventTopicTesetPlotsAndLogs = "EventTopicResetPlotsAndLogs";

        public const string EventNameAttachDefaultChart = "EventNameAttachDefaultChart";
        public const string EventTopicUpdateDefaultChart = "EventTopicUpdateDefaultChart";

        public const string EventNameAutoUpdateAxisRanges = "EventNameAutoUpdateAxisRanges";
        public const string EventTopicUpdateAxisRanges = "EventTopicUpdateAxisRanges";

        public const string EventSourceMultiphysicsCoupling = "EventSourceMultiphysicsCoupling";
        /// <summary>
        /// Unlike the entries above, these values do not repeat their member names.
        /// </summary>
        public const string EventSourceScAddinCore          = "SCAddinCore";
        public const string EventTopicScSolutionReset       = "SCSolutionReset";
    }
}
#pragma warning restore 1591
