// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    /// <summary>Puts a GUI operation on a toolbar as a drop-down button whose menu holds other operations.</summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public partial class ToolbarDropDownButtonAttribute : ToolbarItemBaseAttribute
    {
        public ToolbarDropDownButtonAttribute(string name) : base(name) { }
    }
}
