// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Interfaces
{
    /// <summary>An operation the user starts from a menu.</summary>
    public partial interface IGuiOperation
    {
        void Invoke(GuiOperationContext context);
    }
}
