using System;
using Melmedex.ACT.Core.UI;
using Melmedex.UI.Toolkit;

namespace Melmedex.ACT.WorkBench.UI
{
    /// <summary>
    /// The browser of a project dialog when the host's windows are Qt's: the Qt web view
    /// (BrowserQt) as the dialog's control.
    /// </summary>
    internal class Browser : IBrowser, IDisposable
    {
        private BrowserQt _view = new BrowserQt();

        public Control Control
        {
            get { return _view; }
        }

        public void NavigateToPage(string page, string args)
        {
            _view.NavigateToPage(page, args);
        }

        public void Dispose()
        {
            _view = null;
        }
    }
}
