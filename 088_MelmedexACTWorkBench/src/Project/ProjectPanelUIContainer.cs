using System.Linq;

using Melmedex.ACT.Core.UI;

using Melmedex.UI.Views;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.ACT.WorkBench.Project
{
    /// <summary>
    /// This is a state-less interface to the UIContainer in Workbench project.
    /// </summary>
    ///
    public class ProjectPanelUIContainer : UIContainer
    {
        private ProjectCustomView _view;

        /// <summary>
        /// Construct a UIContainer and its UI-Renderer
        /// </summary>
        /// <param name="name">The name of the UI. If null, then an empty name is used.</param>
        /// <param name="renderer">The custom UIRenderer.</param>
        public ProjectPanelUIContainer(string name, UIRenderer renderer) :
            base(name, renderer)
        {
            // The flag is true when Qt is not in use, whatever the variable name suggests.
            bool isQtRunning = !Melmedex.UI.Application.IsUsingQt;

            // set up the custom view
            _view = new ProjectCustomView(name, renderer, isQtRunning);

            // set the browser
            _browser = _view.Browser;
        }

        public View View { get { return _view; } }

        /// <summary>
        /// Converts the given coordinate from local to global
        /// </summary>
        /// <param name="x">Local x-value</param>
        /// <param name="y">Local y-value</param>
        /// <param name="xOut">Global x-value</param>
        /// <param name="yOut">Global y-value</param>
        public override void LocalToGlobal(int x, int y, out int xOut, out int yOut)
        {
            Point pt = _view.Control.PointToGlobal(new Melmedex.UI.Toolkit.Drawing.Point(x, y));
            xOut = pt.X;
            yOut = pt.Y;
        }

        public object Scene { get { return _view.Scene; } }

        /// <summary>
        /// Takes a snapshot of the UI and saves it to a file
        /// </summary>
        /// <param name="filename">Absolute path of the saved image to create.</param>
        public void TakeSnapshot(string filename)
        {
            // Snapshot and resize do nothing unless the browser is a BrowserConnector.
            BrowserConnector wrapper = _browser as BrowserConnector;
            if (wrapper != null)
                wrapper.TakeSnapshot(filename);
        }

        /// <summary>
        /// Resizes the BrowserConnector.
        /// </summary>
        /// <param name="width">The width of the view.</param>
        /// <param name="height">The height of the view.</param>
        public void Resize(int width, int height)
        {
            BrowserConnector wrapper = _browser as BrowserConnector;
            if (wrapper != null)
                wrapper.Browser.Resize(width, height);
        }
    }
}
