using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.GUI.Synchronizers
{
    // This event is used for chart (and maybe later table) synchronization,
    // to allow data in the view to be streamed/pushed at the right time,
    // and in a deterministic order

    // This is fired when a model is in the process of being monitored, i.e.
    // when a MonitoringObserver has been connected to it.
    public delegate void OnStartMonitoringHandler(DataReference model);

    // This is fired when a model is no longer being monitored, i.e. when a
    // MonitoringObserver has been disconnected from it.
    public delegate void OnStopMonitoringHandler();

    // This is fired when the data related to a table or chart has been pushed,
    // i.e. streamed from wherever it was to the view that managed it.
    public delegate void OnDataPushedHandler();
}
