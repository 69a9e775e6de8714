// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Views
{
    /// <summary>Marks a class as a toolbox model the host creates for the toolbox view.</summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public partial class ToolboxModelAttribute : System.Attribute
    {
    }
}
