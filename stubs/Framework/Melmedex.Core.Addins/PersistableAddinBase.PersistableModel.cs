// Stand-in of the host framework (see README): written from part 017's calls.
using Melmedex.Core.Persistence;

namespace Melmedex.Core.Addins
{
    /// <summary>An add-in that saves and resumes is the model whose persisted version its observers read.</summary>
    public abstract partial class PersistableAddinBase : IPersistableModel
    {
    }
}
