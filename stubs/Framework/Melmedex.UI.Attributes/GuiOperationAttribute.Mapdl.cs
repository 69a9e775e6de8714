// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    public partial class GuiOperationAttribute
    {
        public bool AllowNestedOperations { get; set; }
        public bool IsNestableOperation { get; set; }
    }
}
