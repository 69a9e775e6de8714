namespace Melmedex.MSExcel.Generic
{
    /// <summary>
    /// The state of the connection between the helper and the spreadsheet application. The names
    /// without the "e" prefix are the ones the add-in uses for the same states.
    /// </summary>
    public enum enumExcelConnectionState
    {
        eNotConnected,
        eConnected,
        eConnectionLost,
        NotInitialized = eNotConnected,
        Restarted = eConnectionLost
    }
}
