// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.View
{
    public static partial class IDManager
    {
        /// <summary>A cell's label: its system's letter (A, B, ..., Z, AA, ...) and its row from 1 ("B3").</summary>
        public static string GetAlphabeticLabelFromCoordinate(Coordinate coordinate)
        {
            string letters = "";
            for (int column = coordinate.Column + 1; column > 0; column = (column - 1) / 26)
                letters = (char)('A' + (column - 1) % 26) + letters;
            return letters + (coordinate.Row + 1);
        }
    }
}
