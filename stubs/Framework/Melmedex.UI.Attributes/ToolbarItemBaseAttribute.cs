// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    /// <summary>What every toolbar item of a GUI operation has: its name, where it sits and how it shows.</summary>
    public abstract partial class ToolbarItemBaseAttribute : System.Attribute
    {
        public enum ToolBarLocation
        {
            Left,
            Right
        }

        protected ToolbarItemBaseAttribute(string name) { Name = name; }

        public string Name { get; private set; }
        public ToolBarLocation Location { get; set; }
        public bool ShowText { get; set; }
        public string ToolTipText { get; set; }
    }
}
