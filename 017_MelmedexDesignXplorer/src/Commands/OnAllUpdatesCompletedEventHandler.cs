namespace Melmedex.DesignXplorer.Commands
{
    ///<summary>
    /// OnAllUpdatesCompletedEventHandler delegate.
    ///</summary>
    public delegate void OnAllUpdatesCompletedEventHandler();
}
