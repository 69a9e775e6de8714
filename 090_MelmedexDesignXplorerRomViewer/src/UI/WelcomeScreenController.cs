/*
 * When constructed, binds a panel renderer to the shared welcome screen layout and exposes that
 * layout's "Buttons" component list. The list is looked up by name on every access.
 */
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.DesignXplorer.RomViewer.UI.Layout;

namespace Melmedex.DesignXplorer.RomViewer.UI
{
    public class WelcomeScreenController : ComponentController<PanelComponentRenderer>
    {
        private readonly WelcomeScreenLayout _layout = WelcomeScreenLayout.Instance;

        public ComponentListComponentRenderer ListComponent
        {
            // Returns whatever GetComponent yields for "Buttons"; this name must match the
            // component declared in WelcomeScreenLayout.
            get { return Component.GetComponent<ComponentListComponentRenderer>("Buttons"); }
        }

        public WelcomeScreenController(ICustomAppExtAPI api, PanelComponentRenderer controlledObj) : base(api,
            controlledObj)
        {
            Component.SetLayout(_layout);
        }

        internal void InitUI()
        {
        }
    }
}
