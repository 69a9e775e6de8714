// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public partial class ToolboxModelAttribute
    {
        /// <summary>Whether every workspace shows the same instance of the toolbox model.</summary>
        public bool SharedInstanceBetweenWorkspaces { get; set; } = true;
    }
}
