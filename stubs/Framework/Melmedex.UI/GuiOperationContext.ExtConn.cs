// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.ProjectSchematic.View;

namespace Melmedex.UI
{
    public partial class GuiOperationContext
    {
        private static readonly Workspace workspace = new Workspace();

        /// <summary>The GUI's workspace, where the operation finds the views.</summary>
        public Workspace Workspace { get { return workspace; } }
    }
}
