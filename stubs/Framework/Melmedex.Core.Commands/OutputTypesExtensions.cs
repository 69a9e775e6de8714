// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Utilities.Collections;

namespace Melmedex.Core.Commands
{
    /// <summary>The output types a component template's "OutputTypes" property lists (its rows, one type each).</summary>
    public static partial class OutputTypesExtensions
    {
        public static List<string> All(this ReadOnlyDictionary<string, object> outputTypes)
        {
            object rows;
            if (outputTypes == null || !outputTypes.TryGetValue("OutputTypes", out rows)) return new List<string>();
            return ((IEnumerable<IList<string>>)rows).SelectMany(r => r).Distinct().ToList();
        }
    }
}
