// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class GridViewColumn
    {
        public bool Resizable { get { return line.Resizable; } set { line.Resizable = value; } }

        /// <summary>The column's place in the grid's columns.</summary>
        public int Index { get { return line.Index; } }
    }
}
