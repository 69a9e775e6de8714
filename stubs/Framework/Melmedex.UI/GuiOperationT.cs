// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    /// <summary>An operation that is run with arguments (UIManager.InvokeOperation(type, args)).</summary>
    public abstract partial class GuiOperation<TArgs> : GuiOperation
    {
        /// <summary>Runs the operation with its arguments; one that takes none runs as without them.</summary>
        public virtual void Invoke(GuiOperationContext context, TArgs args) { Invoke(context); }
    }
}
