// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.UI.Interfaces
{
    /// <summary>A node of a view's tree: the entity it shows and the context to read it in.</summary>
    public interface ITreeNode
    {
        IQueryContext QueryContext { get; }
        DataReference Entity { get; }
    }
}
