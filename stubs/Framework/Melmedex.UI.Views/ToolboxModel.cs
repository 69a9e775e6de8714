// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Views
{
    /// <summary>A model of the toolbox: its entries, by group.</summary>
    public abstract partial class ToolboxModel : ViewModel
    {
    }
}
