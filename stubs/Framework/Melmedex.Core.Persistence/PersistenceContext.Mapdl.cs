// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.Framework;

namespace Melmedex.Core.Persistence
{
    public partial class PersistenceContext
    {
    }
}
