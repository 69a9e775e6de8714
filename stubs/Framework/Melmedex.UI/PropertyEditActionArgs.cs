// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    /// <summary>The arguments of a property's edit action: the value the property had.</summary>
    public partial class PropertyEditActionArgs : GuiOperationArgs
    {
        public object OriginalValue { get; set; }
    }
}
