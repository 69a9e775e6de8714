// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    /// <summary>A command that can undo and redo what it did.</summary>
    public interface IUndoRedo
    {
        void Undo(IFullContext context);
        void Redo(IFullContext context);
    }
}
