/*
 * Hosts a panel in a top-level toolkit Window that holds a BrowserQt, and makes that window the
 * renderer's MainWindow. The renderer must therefore be a BaseRenderer, or the constructor throws
 * a null reference exception. Closing goes through WinOnBeforeClose: Closing handlers may cancel
 * it, and otherwise the current application exits and the toolkit application quits. Close, Hide
 * and the BackgroundColor setter pass their window work through the renderer's UICallDelegate,
 * while size, location and state are read and written on the window directly.
 */
using Melmedex.ACT.Core.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using System;

namespace Melmedex.ACT.AppLauncher
{
    public class BasePanelContainer : Melmedex.ACT.Core.UI.UIContainer, Melmedex.ACT.Core.UI.IWindow, Melmedex.ACT.Core.UI.ICloseAttachable
    {
        protected Window _win;

        public BasePanelContainer(string name, Core.UI.UIRenderer renderer) : base(name, renderer)
        {
            _win = new Window();
            _win.StatusBar.Visible = false;
            _win.BeforeClose += WinOnBeforeClose;
            _win.Location = new Point(50, 50);
            _browser = new BrowserQt();
            _win.Add((_browser as BrowserQt));

            // correct approach: renderer should contain the UI component and not the container
            (renderer as BaseRenderer).MainWindow = _win;
        }

        /// <summary>
        /// Raised before the window closes. A handler that sets InteruptClose to true keeps the
        /// window open and the application running.
        /// </summary>
        public event EventHandler<Core.UI.CloseEventArgs> Closing;

        public void Close()
        {
            (Renderer as Core.UI.UIRenderer).UICallDelegate(_win.Close);
        }

        private void WinOnBeforeClose(object sender, WindowCloseEventArgs args)
        {
            if (this.Closing != null)
            {
                // The toolkit's interrupt flag is copied in so handlers see an earlier cancel, and
                // copied back afterwards so their choice reaches the toolkit.
                CloseEventArgs _args = new CloseEventArgs() { InteruptClose = args.InterruptClose };
                Closing(sender, _args);
                args.InterruptClose = _args.InteruptClose;
                if (args.InterruptClose)
                {
                    return;
                }
            }
            // Force all modules to quit if we exit
            Melmedex.ACT.Core.CustomApplication.Application app = this._renderer.ApplicationContext.ApplicationsManager.CurrentApplication;
            if (app != null)
            {
                app.Exit();
            }

            Melmedex.UI.Toolkit.Application.Quit();
        }

        ~BasePanelContainer()
        {
            Dispose();
        }

        public Window Window
        {
            get { return _win; }
        }

        public override string Caption
        {
            get { return base.Caption; }
            set
            {
                base.Caption = value;
                _win.Text = value;
            }
        }

        public override int Height
        {
            get { return _win.Height; }
            set { _win.Height = value; }
        }

        public override int Width
        {
            get { return _win.Width; }
            set { _win.Width = value; }
        }

        public override string BackgroundColor
        {
            get
            {
                return Core.UI.Style.ColorHelper.ColorToString(this.Window.BackColor);
            }

            set
            {
                (Renderer as Core.UI.UIRenderer).UICallDelegate(() => {
                    this.Window.BackColor = Core.UI.Style.ColorHelper.StringToColor(value);
                });
            }
        }

        public override void Hide()
        {
            base.Hide();
            _renderer.UICallDelegate(_win.Close);
        }

        public override void LocalToGlobal(int x, int y, out int xOut, out int yOut)
        {
            var screenPoint = _win.PointToGlobal(new Point(x,y));
            xOut = screenPoint.X;
            yOut = screenPoint.Y;
        }

        /// <summary>
        /// Releases the browser before the window that holds it, then the base. Once _isDisposed is
        /// set, a repeat call from the finalizer returns at once.
        /// </summary>
        public override void Dispose()
        {
            if (_isDisposed)
                return;
            if (_browser != null)
                (_browser as BrowserQt).Dispose();
            
            if (_win != null)
                _win.Dispose();
            base.Dispose();
        }

        #region WindowInterface

        public Core.UI.WindowState WindowState
        {
            get
            {
                switch (_win.WindowState)
                {
                    case Melmedex.UI.Toolkit.WindowState.Maximized: return Core.UI.WindowState.Maximized;
                    case Melmedex.UI.Toolkit.WindowState.Minimized: return Core.UI.WindowState.Minimized;
                    case Melmedex.UI.Toolkit.WindowState.Normal: return Core.UI.WindowState.Normal;
                }
                // A toolkit state outside the three mapped ones reads as Normal.
                return Core.UI.WindowState.Normal;
            }

            set
            {
                Core.UI.WindowState newState = value;
                // A Core state outside the three mapped ones leaves the window unchanged.
                switch (newState)
                {
                    case Core.UI.WindowState.Maximized: _win.WindowState = Melmedex.UI.Toolkit.WindowState.Maximized; break;
                    case Core.UI.WindowState.Minimized: _win.WindowState = Melmedex.UI.Toolkit.WindowState.Minimized; break;
                    case Core.UI.WindowState.Normal: _win.WindowState = Melmedex.UI.Toolkit.WindowState.Normal; break;
                }
            }
        }
        /// <summary>
        /// GetSize and SetSize act on the same window size that Width and Height expose.
        /// </summary>
        public void GetSize(out int w, out int h)
        {
             w = _win.Size.Width;
             h = _win.Size.Height;
        }

        public void SetSize(int w, int h)
        {
            _win.Size = new Size(w, h);
        }

        public void GetLocation(out int x, out int y)
        {
            x = _win.Location.X;
            y = _win.Location.Y;
        }

        public void SetLocation(int x, int y)
        {
            _win.Location = new Point(x, y);
        }

        #endregion
    }
}
