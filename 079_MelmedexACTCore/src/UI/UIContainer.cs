using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// Windows (virtual) key codes the containers report.
    /// </summary>
    public enum VirtualKeys
    {
        VK_SHIFT = 0x10,
        VK_CONTROL = 0x11,
        Q = 0x51
    }

    /// <summary>
    /// A window of the host (a panel or a dialog) that shows one panel of components at a time.
    /// Its page talks to the components through the container's web service; each host derives
    /// it for its own windows.
    /// </summary>
    public partial class UIContainer : IContainer, IDisposable
    {
        private readonly Dictionary<string, string[]> _templates = new Dictionary<string, string[]>();
        private readonly HashSet<int> _keysDown = new HashSet<int>();
        private readonly Dictionary<string, HTMLRenderer.Style.Styles> _styles = new Dictionary<string, HTMLRenderer.Style.Styles>();
        private WebService _service;

        /// <summary>
        /// The browser that shows the container's page, set by the host's container.
        /// </summary>
        protected IBrowser _browser;

        protected readonly string _name;

        public UIContainer(string name, UIRenderer renderer)
        {
            Name = _name = name;
            Renderer = renderer;
        }

        public string Name { get; private set; }

        public UIRenderer Renderer { get; private set; }

        IRenderer IContainer.Renderer
        {
            get { return Renderer; }
        }

        public virtual string Caption { get; set; }

        public virtual int Width { get; set; }

        public virtual int Height { get; set; }

        public virtual string BackgroundColor { get; set; }

        public int LastMouseX { get; set; }

        public int LastMouseY { get; set; }

        public IPanelComponent CurrentPanel { get; protected set; }

        /// <summary>
        /// The style the components created from now on take; null for none.
        /// </summary>
        public string CurrentStyle { get; private set; }

        /// <summary>
        /// The web service of the container's page, on the web socket server of its context.
        /// </summary>
        public WebService Service
        {
            get
            {
                if (_service == null)
                    _service = WSServer.GetServer(Renderer.ApplicationContext.Name).CreateAndRegisterService(Name);
                return _service;
            }
        }

        /// <summary>
        /// The templates (folder, script, page and style files) of the component types shown.
        /// </summary>
        public IDictionary<string, string[]> Templates
        {
            get { return _templates; }
        }

        public event EventHandler Hiding;

        public event EventHandler<KeyUpDownEventArgs> OnKeyDown;

        public virtual void Initialize()
        {
        }

        public virtual void ShowPanel(IPanel panel)
        {
            CurrentPanel = panel as IPanelComponent;
        }

        public virtual void Hide()
        {
            EventHandler handler = Hiding;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public virtual void LocalToGlobal(int x, int y, out int xOut, out int yOut)
        {
            xOut = x;
            yOut = y;
        }

        public void RegisterTemplate(string directory, string componentType, string jsFile, string htmlFile, string cssFile)
        {
            _templates[componentType] = new[] { directory, jsFile, htmlFile, cssFile };
        }

        /// <summary>
        /// Creates the panel of a layout; shown in the container when asked.
        /// </summary>
        public PanelComponentRenderer CreatePanelComponentRenderer(string layoutName)
        {
            return CreatePanelComponentRenderer<PanelComponentRenderer>(layoutName);
        }

        public T CreatePanelComponentRenderer<T>(string layoutName, bool show = false) where T : PanelComponentRenderer
        {
            T panel = CreatePanel<T>(layoutName, layoutName);
            if (panel == null)
                return null;
            if (show)
                ShowPanel(panel);
            return panel;
        }

        /// <summary>
        /// A panel without a layout; initialize false leaves its Initialize to the caller.
        /// </summary>
        public T CreateNoLayoutPanel<T>(bool initialize = true) where T : PanelComponentRenderer
        {
            return CreatePanel<T>(typeof(T).Name, null, initialize);
        }

        private T CreatePanel<T>(string name, string layoutName = null, bool initialize = true) where T : PanelComponentRenderer
        {
            ComponentDefinition definition = UIFactories.GetComponentDefinitionOf(typeof(T));
            if (definition == null)
            {
                Log.WriteError(Melmedex.Core.Locale.Message.Format("Can't find component type [{0}].", typeof(T).Name));
                return null;
            }
            var component = new XmlDataModel.UI.PanelComponent { Name = name, ComponentType = definition.Definition.Name };
            var panel = (T)Activator.CreateInstance(typeof(T), this, null, null, definition.Definition, component);
            // The layout's components exist before Initialize, which looks them up.
            if (layoutName != null)
                panel.SetLayout(layoutName);
            if (initialize)
                panel.Initialize();
            return panel;
        }

        public void StartNewStyle(string styleName)
        {
            CurrentStyle = styleName;
            // The style factory records the rules that follow in the styles of that name.
            HTMLRenderer.Style.Styles styles;
            if (!_styles.TryGetValue(styleName, out styles))
                _styles[styleName] = styles = new HTMLRenderer.Style.Styles(styleName);
            HTMLRenderer.Style.StyleFactory.Instance.SetCurrentStyles(styles);
        }

        /// <summary>
        /// The styles started in the container, by name.
        /// </summary>
        public IDictionary<string, HTMLRenderer.Style.Styles> Styles
        {
            get { return _styles; }
        }

        public void EndStyle()
        {
            CurrentStyle = null;
        }

        /// <summary>
        /// Tells the container a key went down or up (the host's window reports it).
        /// </summary>
        protected void ReportKey(int keyCode, bool down)
        {
            if (down)
            {
                _keysDown.Add(keyCode);
                EventHandler<KeyUpDownEventArgs> handler = OnKeyDown;
                if (handler != null)
                    handler(this, new KeyUpDownEventArgs(keyCode));
            }
            else
            {
                _keysDown.Remove(keyCode);
            }
        }

        public bool IsKeyDown(VirtualKeys key)
        {
            return _keysDown.Contains((int)key);
        }

        /// <summary>
        /// Tells the user of an error a callback of the page raised.
        /// </summary>
        public virtual void SendErrorMessage(string message, string stackTrace)
        {
            Log.WriteError(message + Environment.NewLine + stackTrace);
        }

        public virtual void Dispose()
        {
            _isDisposed = true;
            if (_service != null)
                WSServer.GetServer(Renderer.ApplicationContext.Name).UnregisterService(Name);
            // The window is gone: its renderer no longer holds it, so one of its name can be opened again.
            Renderer.RemoveContainer(this);
        }
    }
}
