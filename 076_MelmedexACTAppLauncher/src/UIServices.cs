using Melmedex.UI.Toolkit;
using System.Runtime.InteropServices;

namespace Melmedex.ACT.AppLauncher
{
    /// <summary>
    /// Represensts all the UI services carried by Qt backend and .Net wrapper
    /// </summary>
    public class UIServices
    {
        /// <summary>
        /// 将窗口应用场景由桌面切换到web
        /// </summary>
        [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
        public static extern void initializeWeb();

        /// <summary>
        /// 初始化应用
        /// </summary>
        public static void InitApplication()
        {
            // The toolkit is initialized before the native call switches it to web mode;
            // initializeWeb is only called after Initialize in this method.
            Melmedex.UI.Toolkit.Application.Initialize();
            initializeWeb();
        }

        /// <summary>
        /// 运行应用
        /// </summary>
        public static void Run()
        {
            // Blocks in the toolkit's run loop until the application quits, so code after Run in
            // the caller waits for Exit.
            Melmedex.UI.Toolkit.Application.Run();
        }

        /// <summary>
        /// 关闭应用
        /// </summary>
        public static void Exit()
        {
            // Asks the toolkit to leave its run loop, which lets a pending Run call return.
            Melmedex.UI.Toolkit.Application.Quit();
        }

    }
}
