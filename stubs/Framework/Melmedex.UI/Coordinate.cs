// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    /// <summary>A cell of the schematic: column and row.</summary>
    public partial struct Coordinate
    {
        public Coordinate(int column, int row)
        {
            Column = column;
            Row = row;
        }

        public int Column { get; set; }
        public int Row { get; set; }
    }

    public static partial class IDManager
    {
        /// <summary>The label of the cell: its system column's (A, B, ... Z, AA, ...) and its row's number from 1 (the system's
        /// title row): A1, A2, ...</summary>
        public static string GetAlphabeticLabelFromCoordinate(Coordinate coordinate)
        {
            string letters = string.Empty;
            for (int column = coordinate.Column + 1; column > 0; column = (column - 1) / 26)
                letters = (char)('A' + (column - 1) % 26) + letters;
            return letters + (coordinate.Row + 1);
        }
    }
}
