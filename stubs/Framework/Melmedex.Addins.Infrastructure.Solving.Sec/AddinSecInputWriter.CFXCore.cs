// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Addins.Infrastructure.Solving.Sec
{
    public partial class AddinSecInputWriter
    {
        /// <summary>A list of pairs, kept as "key=value" lines.</summary>
        public void WriteInputData(string name, IEnumerable<KeyValuePair<string, string>> pairs)
        {
            InputData[name] = string.Join("\n", pairs.Select(p => p.Key + "=" + p.Value));
        }

        /// <summary>The solver runs in the shared working directory rather than a local scratch folder.</summary>
        public void WriteNotUsingLocalScratch() { Modifiers["NotUsingLocalScratch"] = "True"; }
    }
}
