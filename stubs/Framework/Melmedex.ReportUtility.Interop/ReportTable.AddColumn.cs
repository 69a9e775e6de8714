// Stand-in of the report utility interop (see README): written from part 017's calls.
using System.Linq;

namespace Melmedex.ReportUtility.Interop
{
    public partial class ReportTable
    {
        /// <summary>Inserts a column with its header only; its values come with the rows added after it.</summary>
        public void AddColumn(int index, string header)
        {
            AddColumn(index, header, Enumerable.Empty<ReportTableValue>());
        }
    }
}
