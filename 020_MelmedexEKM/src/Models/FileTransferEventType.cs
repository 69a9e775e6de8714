namespace Melmedex.EKM.Models
{
    /// <summary>
    /// Disabled is 0, so an unset field means Disabled, not Default.
    /// </summary>
    public enum FileTransferEventType
    {
        None,
        Default,
        DownloadFiles,
        UploadFiles,
        UploadProject,
        // A download the user started for a project file source (the GUI part's repository handler).
        UserCustomDownload,
    }
}
