namespace Melmedex.MSExcel.Generic
{
    /// <summary>
    /// The side that waits for a selection: it blocks while Blocking is true, and the selection
    /// watcher clears it when a selection arrives.
    /// </summary>
    public interface ISelectionCaller
    {
        bool Blocking { get; set; }
    }
}
