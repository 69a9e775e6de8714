using System;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// A window of the host (a panel or a dialog) that shows one panel of components at a time.
    /// Each host derives it for its own windows.
    /// </summary>
    public abstract class UIContainer : IContainer, IDisposable
    {
        protected UIContainer(string name, UIRenderer renderer)
        {
            Name = name;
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

        public int LastMouseX { get; protected set; }

        public int LastMouseY { get; protected set; }

        public IPanelComponent CurrentPanel { get; protected set; }

        public virtual void Initialize()
        {
        }

        public virtual void ShowPanel(IPanel panel)
        {
            CurrentPanel = panel as IPanelComponent;
        }

        public virtual void Hide()
        {
        }

        public virtual void LocalToGlobal(int x, int y, out int xOut, out int yOut)
        {
            xOut = x;
            yOut = y;
        }

        public virtual void Dispose()
        {
        }
    }
}
