namespace Melmedex.MSExcel.Generic
{
    /// <summary>
    /// The shape of range a mouse selection is turned into.
    /// </summary>
    public enum enumExcelSelectionType
    {
        eSingleCell,
        eSingleRow,
        eSingleColumn,
        eSingleRowOrColumn,
        eAllCells,
        AllCells = eAllCells
    }
}
