namespace Melmedex.ExternalLoad.Core
{
    /// <summary>
    /// One row of a data file's preview (IPreviewFileData.PreviewRows).
    /// </summary>
    public class PreviewRowData
    {
    }
}
