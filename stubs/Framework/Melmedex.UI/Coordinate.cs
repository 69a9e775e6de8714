// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    /// <summary>A cell's place in the schematic: its system's column and its row in the system.</summary>
    public partial struct Coordinate
    {
        public Coordinate(int column, int row)
        {
            Column = column;
            Row = row;
        }

        public int Column;
        public int Row;
    }
}
