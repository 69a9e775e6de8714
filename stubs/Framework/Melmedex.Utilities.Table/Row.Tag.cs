// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities.Table
{
    public partial class Row
    {
        public Row(int index) : this(string.Empty, index) { }

        /// <summary>What the row stands for, kept by the model that made it.</summary>
        public object Tag { get; set; }
    }
}
