/*
 * Creates toolkit-backed containers and shows file and folder pickers for the Core UI layer.
 * Dialog requests yield a BaseDialogContainer and panel requests a BasePanelContainer, sized from
 * the arguments. The panel container sets MainWindow on this renderer, which SetMainTitle needs.
 * Each picker runs inside UICallDelegate, stores the toolkit result in locals and returns the
 * chosen path on OK, otherwise null.
 */
using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using System;

namespace Melmedex.ACT.AppLauncher
{
    public class BaseRenderer : Melmedex.ACT.Core.UI.UIRenderer
    {
        public BaseRenderer(ApplicationContext applicationContext) : base(applicationContext)
        {
        }

        /// <summary>
        /// Set only from within this assembly, by each new BasePanelContainer, so the latest one
        /// wins. Until one exists, SetMainTitle does nothing.
        /// </summary>
        public Window MainWindow { get; internal set; }

        /// <summary>
        /// x and y are not used; the dialog places itself centred on its owner.
        /// </summary>
        public override IContainer CreateDialogContainer(String name, int x, int y, int width, int height)
        {
            var container = new BaseDialogContainer(name, this);
            container.Width = width;
            container.Height = height;
            return container;
        }

        /// <summary>
        /// panelPosition is not used; the window starts where BasePanelContainer puts it.
        /// </summary>
        public override IContainer CreatePanelContainer(String name, String panelPosition, int width, int height)
        {
            var container = new BasePanelContainer(name, this);
            container.Width = width;
            container.Height = height;
            return container;
        }

        protected override string UIShowFileOpenDialog(string filter = "", string folder = "")
        {
            string filename = "";
            int index;
            // res starts as Cancel, so the method returns null unless the picker itself reports
            // OK.
            DialogResult res = DialogResult.Cancel;
            UICallDelegate(() =>
            {
                res = FileDialog.ShowOpenDialog(folder, filter, 0, out filename, out index);
            });
            if (res == DialogResult.OK)
                return filename;
            else
                return null;
        }

        protected override string UIShowFolderOpenDialog(string folder = "")
        {
            string folderPath = "";
            DialogResult res = DialogResult.Cancel;
            UICallDelegate(() =>
            {
                res = FolderBrowserDialog.ShowFolderBrowserDialog(null, folder, out folderPath);
            });
            if (res == DialogResult.OK)
                return folderPath;
            else
                return null;
        }

        protected override string UIShowSaveDialog(string filter = "", string folder = "")
        {
            string filename = "";
            DialogResult res = DialogResult.Cancel;

            UICallDelegate(() =>
            {
                res = FileDialog.ShowSaveDialog(folder, filter, 0, out filename);
            });
            if (res == DialogResult.OK)
                return filename;
            else
                return null;
        }

        public override void SetMainTitle(string title)
        {
            if (MainWindow != null)
                MainWindow.Text = title;
        }
    }
}
