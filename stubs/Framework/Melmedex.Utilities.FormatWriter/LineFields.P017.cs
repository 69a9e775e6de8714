// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Utilities.FormatWriter
{
    public partial class LineFields
    {
        /// <summary>Adds one field at the end of the line.</summary>
        public void AddObject(object field) { Add(field); }
    }
}
