// Stand-in of the host framework (see README): written from part 017's calls.
using Melmedex.Utilities.Apip;

namespace Melmedex.Core.Commands
{
    public partial class CommandContext
    {
        private readonly IApipService _apipService = new ApipService();

        public IApipService ApipService { get { return _apipService; } }
    }
}
