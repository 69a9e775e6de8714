/*
 * Shows a panel inside a toolkit Dialog centred on its owner, with a browser control as the
 * dialog's content. Caption, Width and Height go straight to the dialog, and LocalToGlobal
 * converts dialog coordinates to screen coordinates. When the dialog reports Closed, the container
 * hides its panel and disposes itself, releasing the browser, then the dialog, then the base
 * container.
 */
using Melmedex.ACT.Interfaces.UserInterface;
using System;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.ACT.AppLauncher
{
    public class BaseDialogContainer : Melmedex.ACT.Core.UI.UIContainer
    {
        protected Dialog _dialog;

        public BaseDialogContainer(string name, Melmedex.ACT.Core.UI.UIRenderer renderer) : base(name, renderer)
        {
            _dialog = new Dialog();
            _dialog.StartLocation = Dialog.DialogStartLocation.CenterOwner;
            Melmedex.ACT.SGRenderer.BrowserQt browser = new Melmedex.ACT.SGRenderer.BrowserQt();
            _browser = browser;
            _dialog.SetControl(browser);
            _dialog.Closed += DialogOnClosed;
        }

        ~BaseDialogContainer()
        {
            Dispose();
        }

        /// <summary>
        /// Calls base.Hide rather than the override, because the override would call Close again on
        /// the dialog that has just closed.
        /// </summary>
        private void DialogOnClosed(object sender, System.EventArgs args)
        {
            base.Hide();
            Dispose();
        }

        public override string Caption
        {
            get { return base.Caption; }
            set
            {
                base.Caption = value;
                _dialog.Text = value;
            }
        }

        public override int Height
        {
            // Size is read from the dialog itself, so the container keeps no separate copy of
            // width or height.
            get { return _dialog.Height; }
            set { _dialog.Height = value; }
        }

        public override int Width
        {
            get { return _dialog.Width; }
            set { _dialog.Width = value; }
        }

        public override void ShowPanel(IPanel panel)
        {
            base.ShowPanel(panel);
            _dialog.Show();
        }

        public override void Hide()
        {
            base.Hide();
            _dialog.Close();
        }

        public override void LocalToGlobal(int x, int y, out int xOut, out int yOut)
        {
            var screenPoint = _dialog.PointToGlobal(new Point(x, y));
            xOut = screenPoint.X;
            yOut = screenPoint.Y;
        }

        /// <summary>
        /// Once _isDisposed is set, later calls from the Closed handler or the finalizer return at
        /// once.
        /// </summary>
        public override void Dispose()
        {
            if (_isDisposed)
                return;

            if (_browser != null)
                (_browser as Melmedex.ACT.SGRenderer.BrowserQt).Dispose();

            if (_dialog != null)
                _dialog.Dispose();
            base.Dispose();
        }
    }
}
