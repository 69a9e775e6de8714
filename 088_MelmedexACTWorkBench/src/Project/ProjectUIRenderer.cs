using Melmedex.ACT.Core;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.WorkBench.Project
{
    /// <summary>
    /// The renderer of the project's HTML user interface: its panels are project panes
    /// (ProjectPanelUIContainer) and its dialogs project dialogs (ProjectDialogUIContainer).
    /// </summary>
    internal class ProjectUIRenderer : UIRenderer
    {
        internal ProjectUIRenderer(ApplicationContext applicationContext)
            : base(applicationContext)
        {
        }

        public override IContainer CreatePanelContainer(string name, string panelPosition, int width, int height)
        {
            var container = new ProjectPanelUIContainer(name, this);
            AddContainer(container);
            return container;
        }

        public override IContainer CreateDialogContainer(string name, int x, int y, int width, int height)
        {
            var container = new ProjectDialogUIContainer(name, this);
            AddContainer(container);
            return container;
        }
    }
}
