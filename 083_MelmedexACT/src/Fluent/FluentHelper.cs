/*
 * Declares native entry points that managed code uses to reach the host executable and a companion
 * UI library, with one class per platform whose method names match so the same call can target
 * either. Host-side calls take strings or register a function pointer under a name. Library calls
 * marshal work to the UI thread, open browser panels and dialogs, drive file and folder pickers,
 * copy to the clipboard and install callbacks. The classes differ in how they marshal strings, and
 * only the Windows class adds save and restore.
 */
using Melmedex.Utilities;
using System;
using System.Runtime.InteropServices;

namespace Melmedex.ACT.Fluent
{
    /// <summary>
    /// Members take the default values 0 for Scheme and 1 for TUI, so reordering them changes any
    /// value that is stored or cast to an integer.
    /// </summary>
    public enum FluentScriptType
    {
        Scheme,
        TUI
    }

    public static class FluentHelperLinux
    {
        /// <summary>
        /// __Internal makes Mono resolve the symbol in the running process image itself, so these
        /// three calls work only when the managed code runs inside that process. With no CharSet
        /// given, the string is passed as a narrow null-terminated copy.
        /// </summary>
        [DllImport("__Internal", SetLastError = true)]
        internal static extern void CX_Message(string msg);

        /// <summary>
        /// Returns a raw pointer that nothing here reads or frees.
        /// </summary>
        [DllImport("__Internal", SetLastError = true)]
        internal static extern IntPtr CX_Interpret_String(string msg);

        /// <summary>
        /// If ptrFunc comes from Marshal.GetFunctionPointerForDelegate, that delegate must stay
        /// referenced for as long as native code may call it, or the collector can free it.
        /// </summary>
        [DllImport("__Internal", SetLastError = true)]
        internal static extern void init_subr(string fct, Int32 type, IntPtr ptrFunc);

        /// <summary>
        /// The name has no extension, so the runtime's probing can add the platform prefix and
        /// suffix.
        /// </summary>
        [DllImport("Melmedex.ACT.FluentLib", SetLastError = true)]
        internal static extern void invokeUIThread(IntPtr ptr);

        /// <summary>
        /// LPWStr passes a null-terminated UTF-16 copy, while the Windows class uses BStr, so each
        /// platform's native side expects a different string layout.
        /// </summary>
        [DllImport("Melmedex.ACT.FluentLib", SetLastError = true)]
        public static extern void addLibraryPath([MarshalAs(UnmanagedType.LPWStr)] string path);

        [DllImport("Melmedex.ACT.FluentLib", SetLastError = true)]
        internal static extern void createWebBrowserPanel(
            [MarshalAs(UnmanagedType.LPWStr)] string name);

        [DllImport("Melmedex.ACT.FluentLib", SetLastError = true)]
        internal static extern void createWebBrowserDialog(
            [MarshalAs(UnmanagedType.LPWStr)] string name, IntPtr ptr);

        [DllImport("Melmedex.ACT.FluentLib", SetLastError = true)]
        internal static extern void navigateTo(
            [MarshalAs(UnmanagedType.LPWStr)] string browserName,
            [MarshalAs(UnmanagedType.LPWStr)] string page,
            [MarshalAs(UnmanagedType.LPWStr)] string socket,
            Int32 port);

        /// <summary>
        /// The marshaller copies the returned BSTR into a managed string and then frees it, so the
        /// native side must allocate it as a BSTR.
        /// </summary>
        [DllImport("Melmedex.ACT.FluentLib", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.BStr)]
        internal static extern string selectFile(
            [MarshalAs(UnmanagedType.LPWStr)] string caption,
            [MarshalAs(UnmanagedType.LPWStr)] string dir,
            [MarshalAs(UnmanagedType.LPWStr)] string filter);

        [DllImport("Melmedex.ACT.FluentLib", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.BStr)]
        internal static extern string selectFileToSave(
            [MarshalAs(UnmanagedType.LPWStr)] string caption,
            [MarshalAs(UnmanagedType.LPWStr)] string dir,
            [MarshalAs(UnmanagedType.LPWStr)] string filter);

        [DllImport("Melmedex.ACT.FluentLib", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.BStr)]
        internal static extern string selectFolder(
            [MarshalAs(UnmanagedType.LPWStr)] string caption,
            [MarshalAs(UnmanagedType.LPWStr)] string dir);

        [DllImport("Melmedex.ACT.FluentLib", SetLastError = true)]
        internal static extern void copyToClipboard(
            [MarshalAs(UnmanagedType.LPWStr)] string text);

        /// <summary>
        /// Native code keeps these pointers for later calls, so their targets must outlive every
        /// use.
        /// </summary>
        [DllImport("Melmedex.ACT.FluentLib", SetLastError = true)]
        internal static extern void initCallbacks(
            IntPtr readFct, IntPtr writeFct, IntPtr udfName);

    }

    public static class FluentHelperWindows
    {
        /// <summary>
        /// Resolved from the named executable, so loading fails if the normal DLL search cannot
        /// find that module.
        /// </summary>
        [DllImport("cx1820.exe", SetLastError = true)]
        internal static extern void CX_Message(string msg);

        [DllImport("cx1820.exe", SetLastError = true)]
        internal static extern IntPtr CX_Interpret_String(string msg);

        [DllImport("cx1820.exe", SetLastError = true)]
        internal static extern void init_subr(string fct, Int32 type, IntPtr ptrFunc);

        [DllImport("Melmedex.ACT.FluentLib.dll", SetLastError = true)]
        internal static extern void invokeUIThread(IntPtr ptr);

        /// <summary>
        /// Code shared with Linux needs a platform check before calling save or restore.
        /// </summary>
        [DllImport("Melmedex.ACT.FluentLib.dll", SetLastError = true)]
        public static extern void save();

        [DllImport("Melmedex.ACT.FluentLib.dll", SetLastError = true)]
        public static extern void restore();

        /// <summary>
        /// BStr passes a length-prefixed COM string that is built for the call and freed after it
        /// returns.
        /// </summary>
        [DllImport("Melmedex.ACT.FluentLib.dll", SetLastError = true)]
        public static extern void addLibraryPath([MarshalAs(UnmanagedType.BStr)] string path);

        [DllImport("Melmedex.ACT.FluentLib.dll", SetLastError = true)]
        internal static extern void createWebBrowserPanel( 
            [MarshalAs(UnmanagedType.BStr)] string name );

        [DllImport("Melmedex.ACT.FluentLib.dll", SetLastError = true)]
        internal static extern void createWebBrowserDialog(
            [MarshalAs(UnmanagedType.BStr)] string name, IntPtr fct);

        [DllImport("Melmedex.ACT.FluentLib.dll", SetLastError = true)]
        internal static extern void navigateTo(
            [MarshalAs(UnmanagedType.BStr)] string browserName, 
            [MarshalAs(UnmanagedType.BStr)] string page,
            [MarshalAs(UnmanagedType.BStr)] string socket, 
            Int32 port);

        [DllImport("Melmedex.ACT.FluentLib.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.BStr)]
        internal static extern string selectFile(
            [MarshalAs(UnmanagedType.BStr)] string caption, 
            [MarshalAs(UnmanagedType.BStr)] string dir, 
            [MarshalAs(UnmanagedType.BStr)] string filter);

        [DllImport("Melmedex.ACT.FluentLib.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.BStr)]
        internal static extern string selectFileToSave(
            [MarshalAs(UnmanagedType.BStr)] string caption,
            [MarshalAs(UnmanagedType.BStr)] string dir,
            [MarshalAs(UnmanagedType.BStr)] string filter);

        [DllImport("Melmedex.ACT.FluentLib.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.BStr)]
        internal static extern string selectFolder(
            [MarshalAs(UnmanagedType.BStr)] string caption,
            [MarshalAs(UnmanagedType.BStr)] string dir);


        [DllImport("Melmedex.ACT.FluentLib.dll", SetLastError = true)]
        internal static extern void copyToClipboard(
            [MarshalAs(UnmanagedType.BStr)] string text);

        [DllImport("Melmedex.ACT.FluentLib.dll", SetLastError = true)]
        internal static extern void initCallbacks(
            IntPtr readFct, IntPtr writeFct, IntPtr udfName);
    }
}
