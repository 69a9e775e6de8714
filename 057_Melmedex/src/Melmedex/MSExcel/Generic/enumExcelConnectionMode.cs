namespace Melmedex.MSExcel.Generic
{
    /// <summary>
    /// How the helper reached the spreadsheet application: an instance it created, or a running
    /// user instance, visible or not.
    /// </summary>
    public enum enumExcelConnectionMode
    {
        eCreatedApplication,
        eVisibleUserApplication,
        eInvisibleUserApplication
    }
}
