// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    /// <summary>The labels the schematic shows for cells: the system's letters (A..Z, AA..) and the row number, e.g. B3.</summary>
    public static partial class IDManager
    {
        public static string GetAlphabeticLabelFromCoordinate(Coordinate coordinate)
        {
            string letters = "";
            for (int n = coordinate.Column + 1; n > 0; n = (n - 1) / 26)
                letters = (char)('A' + (n - 1) % 26) + letters;
            return letters + coordinate.Row;
        }
    }
}
