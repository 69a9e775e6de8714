using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.Core.Locale;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Melmedex.ACT.Interfaces.UserInterface;
using System.IO;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// Qt renderer.
    /// </summary>
    public class QtRenderer : UIRenderer
    {
        /// <summary>
        /// Qt invoker.
        /// </summary>
        protected QtInvoker _invoker;

        /// <summary>
        /// Initialize the Qt renderer dll
        /// </summary>
        [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
        public static extern void initializeDll();

        /// <summary>
        /// Call on separate thread to launch of Qt UI loop
        /// </summary>
        [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
        public static extern void startEventLoop();

        /// <summary>
        /// Stop the Qt loop and cleanup
        /// </summary>
        [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
        public static extern void closeDll();

        /// <summary>
        /// Add a specify path to be used internaly during the Qt loop 
        /// </summary>
        /// <param name="path"></param>
        [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
        public static extern void addLibraryPath([MarshalAs(UnmanagedType.BStr)]string path);

        /// <summary>
        /// Create the browser panel
        /// </summary>
        /// <param name="name"></param>
        /// <param name="hWnd"></param>
        [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
        public static extern void createWebBrowserPanel([MarshalAs(UnmanagedType.BStr)]string name, long hWnd);

        /// <summary>
        /// Navigate to specific file in the internal browser
        /// </summary>
        /// <param name="browserName"></param>
        /// <param name="page"></param>
        /// <param name="socket"></param>
        /// <param name="port"></param>
        [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
        public static extern void navigateTo([MarshalAs(UnmanagedType.BStr)]string browserName, [MarshalAs(UnmanagedType.BStr)]string page, [MarshalAs(UnmanagedType.BStr)]string socket, int port);

        /// <summary>
        /// Invoke a function in Qt main loop
        /// </summary>
        /// <param name="ptr"></param>
        [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
        public static extern void invokeUIThread(IntPtr ptr);

        /// <summary>
        /// Request for resizing a panel
        /// </summary>
        /// <param name="name"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
        public static extern void resizePanel([MarshalAs(UnmanagedType.BStr)]string name, int width, int height);

        /// <summary>
        /// Update the panel by waking up the main message loop
        /// </summary>
        /// <param name="name"></param>
        [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
        public static extern void updatePanel([MarshalAs(UnmanagedType.BStr)]string name);

        /// <summary>
        /// Create the dialog for browser container
        /// </summary>
        /// <param name="name"></param>
        /// <param name="ptr"></param>
        [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
        public static extern void createWebBrowserDialog([MarshalAs(UnmanagedType.BStr)]string name, IntPtr ptr);

        /// <summary>
        /// Prompt the user to open a file dialog box, and wait for its answer.
        /// </summary>
        /// <param name="caption">Caption of the dialog</param>
        /// <param name="dir">Starting folder</param>
        /// <param name="filter">File filter</param>
        /// <returns>selected filename</returns>
        [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public static extern string selectFile([MarshalAs(UnmanagedType.BStr)]string caption, [MarshalAs(UnmanagedType.BStr)]string dir, [MarshalAs(UnmanagedType.BStr)]string filter);

        /// <summary>
        /// Prompt the user to open a save dialog box, and wait for its answer.
        /// </summary>
        /// <param name="caption">Caption of the dialog</param>
        /// <param name="dir">Starting folder</param>
        /// <param name="filter">File filter</param>
        /// <returns>selected filename</returns>
        [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public static extern string selectFileToSave([MarshalAs(UnmanagedType.BStr)]string caption, [MarshalAs(UnmanagedType.BStr)]string dir, [MarshalAs(UnmanagedType.BStr)]string filter);

        /// <summary>
        /// Prompt the user to open a folder dialog box, and wait for its answer.
        /// </summary>
        /// <param name="caption">Caption of the dialog</param>
        /// <param name="dir">Starting folder</param>
        /// <returns>selected filename</returns>
        [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public static extern string selectFolder([MarshalAs(UnmanagedType.BStr)]string caption, [MarshalAs(UnmanagedType.BStr)]string dir);

        /// <summary>
        /// Constructor of the Qt renderer
        /// </summary>
        /// <param name="context"></param>
        public QtRenderer(ApplicationContext context) : base(context)
        {
            // The invoker is created first because UICallDelegate depends on it once the event
            // loop is running.
            _invoker = new QtInvoker(this);

            FileInfo fileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
            // The library path must be registered before the event loop starts on the rendering
            // thread.
            addLibraryPath(fileInfo.Directory.FullName);

            // Initialization and the event loop run on one dedicated thread, since startEventLoop
            // blocks until the loop ends.
            Thread renderingThread = new Thread(() =>
            {
                initializeDll();
                startEventLoop();
            });

            // The constructor returns without waiting for the loop to start.
            renderingThread.Start();
        }

        /// <summary>
        /// See <see cref="IRenderer"/>
        /// </summary>
        public override IContainer CreateDialogContainer(string name, int x, int y, int width, int height)
        {
            // Position and size are ignored here; the container gets only the name.
            return new QtDialogContainer(name, this);
        }

        /// <summary>
        /// See <see cref="IRenderer"/>
        /// </summary>
        public override IContainer CreatePanelContainer(string name, string panelPosition, int width, int height)
        {
            return new QtPanelContainer(name, this);
        }

        /// <summary>
        /// See <see cref="IRenderer"/>.UIShowFileOpenDialog
        /// </summary>
        protected override string UIShowFileOpenDialog(string filter = "", string folder = "")
        {
            string qtFilter = "";
            // The filter alternates description and pattern separated by '|'; each pair becomes
            // "description (pattern)" and the pairs are joined with ";;". For example,
            // "Text|*.txt|All|*.*" becomes "Text (*.txt);;All (*.*)".
            List<string> filters = filter.Split('|').ToList();
            // An empty filter yields one empty entry, so qtFilter stays empty.
            for (int i = 0; i < filters.Count(); i += 2)
            {
                if (!string.IsNullOrEmpty(qtFilter))
                {
                    qtFilter += ";;";
                }
                qtFilter += filters[i];
                if (i + 1 < filters.Count())
                {
                    qtFilter += " (" + filters[i + 1].Replace(';', ' ') + ")";
                }
            }

            string filename = "";

            // The native dialog runs on the Qt thread; InvokeAndWait blocks until it returns, so
            // filename is set before it is returned.
            UICallDelegate(() => filename = selectFile(Message.Format("Open File..."), folder, qtFilter));
            return filename;
        }

        /// <summary>
        /// See <see cref="IRenderer"/>.UIShowFolderOpenDialog
        /// </summary>
        protected override string UIShowFolderOpenDialog(string folder)
        {
            string foldername = "";

            UICallDelegate(() => foldername = selectFolder(Message.Format("Select Folder..."), folder));
            return foldername;
        }

        /// <summary>
        /// See <see cref="UIRenderer.DoDispose"/>
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            // Native cleanup runs after the base renderer-specific cleanup.
            closeDll();
        }

        /// <summary>
        /// See <see cref="IRenderer"/>.UIShowSaveDialog
        /// </summary>
        protected override string UIShowSaveDialog(string filter = "", string folder = "")
        {
            // Same filter conversion as the file-open dialog; the two must stay in step.
            string qtFilter = "";
            List<string> filters = filter.Split('|').ToList();
            for (int i = 0; i < filters.Count(); i += 2)
            {
                if (!string.IsNullOrEmpty(qtFilter))
                {
                    qtFilter += ";;";
                }
                qtFilter += filters[i];
                if (i + 1 < filters.Count())
                {
                    qtFilter += " (" + filters[i + 1].Replace(';', ' ') + ")";
                }
            }

            string filename = "";

            // The caption is shared with the open-file dialog.
            UICallDelegate(() => filename = selectFileToSave(Message.Format("Open File..."), folder, qtFilter));
            return filename;
        }

        /// <summary>
        /// See <see cref="IRenderer"/>.UICallDelegate
        /// </summary>
        public override void UICallDelegate(System.Action action)
        {
            // Marshals the action to the Qt thread and blocks the caller until it completes.
            _invoker.InvokeAndWait(action);
        }
    }
}
