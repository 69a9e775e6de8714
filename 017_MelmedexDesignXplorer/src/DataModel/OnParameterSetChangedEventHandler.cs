namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.DesignXplorer.DataModel;
    using Melmedex.DesignXplorer.Utils;

    /// <summary>
    /// Handler for the events when notifying about the parameter set modified.
    /// </summary>
    /// <param name="immutableId">The immutable id.</param>
    /// <param name="changeType">Type of the change.</param>
    public delegate void OnParameterSetChangedEventHandler(string immutableId, enumParameterSetChangeTypes changeType);

}
