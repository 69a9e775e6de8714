/*
 * A UIContainer that shows its panel inside a dialog centered on screen. Under Qt, a Browser's
 * control fills the dialog. Otherwise a UserControl hosts a BrowserConnector bound to its window
 * handle, and resizes are forwarded to the connector. Caption, size and position conversion go to
 * the dialog. Closing the dialog hides and disposes the container, and the finalizer also calls
 * Dispose.
 */
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.WorkBench.UI;
using Melmedex.ACT.Core.Utilities;
using Melmedex.Core.Commands;
using Melmedex.UI.Toolkit;

namespace Melmedex.ACT.WorkBench.Project
{
    public class ProjectDialogUIContainer : UIContainer
    {
        protected Dialog _dialog;

        public ProjectDialogUIContainer(string name, UIRenderer renderer)
            : base(name, renderer)
        {

            // The dialog exists before either branch runs, so both can set its control.
            _dialog = new Dialog
            {
                StartLocation = Dialog.DialogStartLocation.Center
            };

            bool withQT = Melmedex.UI.Application.IsUsingQt;

            if(withQT)
            {
                Browser browser = new Browser();
                _browser = browser;
                _dialog.SetControl(browser.Control);

            }
            else
            { 
                UserControl uc = new UserControl();
                _dialog.SetControl(uc); 
                // The connector is bound to the control's native handle, and resizes are forwarded
                // through Control_SizeChanged.
                _browser = new BrowserConnector(renderer.ApplicationContext.ApplicationAPI, name, uc.Handle.ToInt64());
                uc.SizeChanged += new SizeChangedEventDelegate(Control_SizeChanged);

            }

            _dialog.Closed += DialogOnClosed;
        }

        ~ProjectDialogUIContainer()
        {
            Dispose();
        }

        void Control_SizeChanged(object sender, SizeChangedEventArgs args)
        {
           (_browser as BrowserConnector).ResizeContainer();
        }

        void DialogOnClosed(object sender, EventArgs args)
        {
            base.Hide();
            // The container is torn down once the user closes the dialog, so it is not meant to be
            // shown again afterwards.
            Dispose();
        }

        public override string Caption
        {
            get { return base.Caption; }

            set
            {
                base.Caption = value;
                // Keeps the base caption and the dialog title in step.
                _dialog.Text = value;
            }
        }

        public override int Height
        {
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
            // Hides the panel through the base first, then closes the dialog window.
            _dialog.Close();
        }

        public override void LocalToGlobal(int x, int y, out int xOut, out int yOut)
        {
            // Converts from dialog-relative to screen coordinates using the dialog's own position.
            var gPoint = _dialog.PointToGlobal(new Melmedex.UI.Toolkit.Drawing.Point(x, y));

            xOut = gPoint.X;
            yOut = gPoint.Y;
        }

        public override void Dispose()
        {
            // Returns early when _isDisposed is set, so repeated calls from the finalizer and
            // DialogOnClosed do no more work after that.
            if (_isDisposed)
                return;

            if (_browser != null)
            {
                // Only the Qt Browser is disposed here. A BrowserConnector is left to the base
                // dispose.
                if (_browser is Melmedex.ACT.WorkBench.UI.Browser)
                    (_browser as Melmedex.ACT.WorkBench.UI.Browser).Dispose();
            }
            if (_dialog != null)
                _dialog.Dispose();

            base.Dispose();
        }
    }
}
