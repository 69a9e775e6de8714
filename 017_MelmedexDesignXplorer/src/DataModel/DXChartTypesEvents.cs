using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.DataModel
{
    #region Convergence Chart

    /// <summary>
    /// Event class fired when a convergence chart is created in DX.
    /// </summary>
    public class DXConvergenceChartChangedEvent : DXChartCreatedEvent
    {
        /// <summary>
        /// Name of the event.
        /// </summary>
        public const string EventName = "DXConvergenceChartCreation";

        /// <summary>
        /// Initializes a new instance of the <see cref="DXConvergenceChartChangedEvent" /> class.
        /// </summary>
        /// <param name="chart"> chart associated with this event. </param>
        /// <param name="source"> source of the event. </param>
        /// <param name="model"> model associated with this event. </param>
        public DXConvergenceChartChangedEvent(DataReference chart, string source, DataReference model)
            : base(EventName, chart, source, model)
        {
        }
    }

    #endregion

    #region Parameter Relationship Chart

    /// <summary>
    /// Event class fired when a parameter relationship chart is created in DX.
    /// </summary>
    public class DXParameterRelationshipChartChangedEvent : DXChartCreatedEvent
    {
        /// <summary>
        /// Name of the event.
        /// </summary>
        public const string EventName = "DXParameterRelationshipChartCreation";

        /// <summary>
        /// Initializes a new instance of the <see cref="DXParameterRelationshipChartChangedEvent" /> class.
        /// </summary>
        /// <param name="chart"> chart associated with this event. </param>
        /// <param name="source"> source of the event. </param>
        /// <param name="model"> model associated with this event. </param>
        public DXParameterRelationshipChartChangedEvent(DataReference chart, string source, DataReference model)
            : base(EventName, chart, source, model)
        {
        }
    }

    #endregion
}
