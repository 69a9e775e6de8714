namespace Melmedex.MSExcel.Generic
{
    /// <summary>
    /// The file formats a workbook can be saved as.
    /// </summary>
    public enum enumExcelFileFormat
    {
        xlXLS,
        xlCSV,
        xlXMLOpenOurputFormat
    }
}
