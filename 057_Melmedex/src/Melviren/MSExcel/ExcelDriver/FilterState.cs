namespace Melviren.MSExcel.ExcelDriver
{
    /// <summary>
    /// What the named-range filter found for a name. The NamedRange... names are the ones the
    /// add-in uses; it also marks names it hides, cannot activate or cannot type.
    /// </summary>
    public enum FilterState
    {
        Passed,
        InvalidKey,
        EmptyCell,
        TooManyCells,
        InvalidAddress,
        Hidden,
        NamedRangeCannotBeActivated,
        NamedRangeTypeNotSupported,
        NamedRangeDetected = Passed,
        NamedRangeNotPrefixed = InvalidKey,
        NamedRangeCellCount0 = EmptyCell,
        NamedRangeCellCountGreaterThan2 = TooManyCells,
        NamedRangeAddressError = InvalidAddress
    }
}
