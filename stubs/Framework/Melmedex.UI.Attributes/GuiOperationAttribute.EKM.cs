// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    public partial class GuiOperationAttribute
    {
        /// <summary>An operation named by the Name property.</summary>
        public GuiOperationAttribute() { }
    }
}
