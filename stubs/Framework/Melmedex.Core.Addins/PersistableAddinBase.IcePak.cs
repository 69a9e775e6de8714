// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Persistence;

namespace Melmedex.Core.Addins
{
    public abstract partial class PersistableAddinBase
    {
    }
}
