// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Utilities.FormatWriter
{
    public partial class LineFields
    {
        /// <summary>Adds one field at the end of the line.</summary>
        public void AddObject(object field) { Add(field); }

        /// <summary>Adds the fields at the end of the line, whatever their type (numbers as well).</summary>
        public void AddRange<T>(System.Collections.Generic.IEnumerable<T> fields)
        {
            foreach (T field in fields) Add(field);
        }
    }
}
