// Stand-in of the host framework (see README): written from part 017's calls.
using Melmedex.Utilities.Apip;

namespace Melmedex.Core.Commands
{
    public partial interface IQueryContext
    {
        /// <summary>The usage-data service of the session.</summary>
        IApipService ApipService { get; }
    }
}
