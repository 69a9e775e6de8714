// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    /// <summary>Puts a GUI operation in the menu of a toolbar drop-down button (MenuLocationString: the button's operation).</summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public partial class ToolbarButtonMenuEntryAttribute : ToolbarItemBaseAttribute
    {
        public ToolbarButtonMenuEntryAttribute(string name) : base(name) { }

        public string MenuLocationString { get; set; }
    }
}
