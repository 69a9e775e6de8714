using System;
using System.IO;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// A panel of the Qt web view: the view shows the container's page, which talks to the
    /// components over the web socket server of the context.
    /// </summary>
    public class QtPanelContainer : UIContainer
    {
        private readonly QtRenderer _renderer;

        public QtPanelContainer(string name, QtRenderer renderer)
            : base(name, renderer)
        {
            _renderer = renderer;
        }

        /// <summary>
        /// Shows the panel: the view goes to the container's page on its service.
        /// </summary>
        public override void ShowPanel(IPanel panel)
        {
            base.ShowPanel(panel);
            string page = Path.Combine(ACTAppConfiguration.HTMLInstallFolder, "index.html");
            string service = "/ACT/" + Service.Name;
            int port = WSServer.GetServer(Renderer.ApplicationContext.Name).Port;
            _renderer.UICallDelegate(() => QtRenderer.navigateTo(Name, page, service, port));
        }

        public override int Width
        {
            get { return base.Width; }
            set
            {
                base.Width = value;
                Resize();
            }
        }

        public override int Height
        {
            get { return base.Height; }
            set
            {
                base.Height = value;
                Resize();
            }
        }

        private void Resize()
        {
            int width = Width, height = Height;
            _renderer.UICallDelegate(() => QtRenderer.resizePanel(Name, width, height));
        }
    }

    /// <summary>
    /// A dialog of the Qt web view, created when the container is.
    /// </summary>
    public class QtDialogContainer : QtPanelContainer
    {
        public QtDialogContainer(string name, QtRenderer renderer)
            : base(name, renderer)
        {
            renderer.UICallDelegate(() => QtRenderer.createWebBrowserDialog(name, IntPtr.Zero));
        }
    }
}
