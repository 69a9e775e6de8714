namespace Melmedex.MSExcel.Generic
{
    /// <summary>
    /// The error a range reports. The names without the "e" prefix are the ones the add-in uses.
    /// </summary>
    public enum enumExcelRangeErrorCode
    {
        eNoError,
        eEmptyCellReferences,
        eEvaluateToError,
        NoError = eNoError,
        ReferenceToEmpty = eEmptyCellReferences,
        ErrorEvaluatingFormula = eEvaluateToError
    }
}
