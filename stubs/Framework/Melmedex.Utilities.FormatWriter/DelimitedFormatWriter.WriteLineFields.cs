// Stand-in of the host framework (see README): written from part 017's calls.
using System.Collections.Generic;

namespace Melmedex.Utilities.FormatWriter
{
    public partial class DelimitedFormatWriter
    {
        /// <summary>Writes the lines one after the other.</summary>
        public void WriteLineFields(IEnumerable<LineFields> lines)
        {
            foreach (LineFields line in lines) WriteLineFields(line);
        }
    }
}
