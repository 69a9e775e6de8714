/*
 * Base for controllers of one UI component: it exposes the controlled renderer as Component,
 * refreshes it on demand and reaches the main panel controller through ApplicationController.
 */
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.DesignXplorer.RomViewer.Core;

namespace Melmedex.DesignXplorer.RomViewer.UI
{
    public abstract class ComponentController<T> : ACTObjectGenericController<T> where T : IComponentRenderer
    {
        protected ComponentController(ICustomAppExtAPI api, T controlledObj) : base(api, controlledObj)
        {
        }

        public T Component
        {
            get { return ControlledObject; }
        }

        public void RefreshComponent()
        {
            Component.Refresh();
        }

        /// <summary>
        /// Returns whatever MainPanelController's constructor registered on ApplicationController.
        /// </summary>
        public MainPanelController MainPanelController { get { return ApplicationController.MainPanelController; } }
    }
}
