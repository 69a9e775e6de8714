// Stand-in of the host framework (see README): written from part 017's calls.
using System.Linq;

namespace Melmedex.Core.Preference
{
    public partial class Context
    {
        /// <summary>The preference of that name has one of the values given.</summary>
        public static Context ByOptions(string name, string[] values)
        {
            return values.Select(value => ByValue(name, value)).Aggregate(Or);
        }
    }
}
