// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's tables).
namespace Melmedex.Utilities.Table
{
    public partial class Column
    {
        /// <summary>What the column stands for (a parameter, for 018's tables).</summary>
        public object Tag { get; set; }

        /// <summary>Whether the view may group rows by this column.</summary>
        public bool IsGroupable { get; set; } = true;
    }
}
