/*
 * Binds two cdecl exports of MetaModelMgr.dll: one stops the license service, the other reports
 * whether a license failure occurred.
 */
namespace Melmedex.DesignXplorer.Interop {
    using System.Dynamic;
    using System.Runtime.InteropServices;
    
    
    public static class NativeMethods {
        
        [DllImport("MetaModelMgr.dll", EntryPoint="StopDesignXplorerLicenseService", CallingConvention=CallingConvention.Cdecl)]
        public static extern void StopDesignXplorerLicenseService();
        
        /// <summary>
        /// U1 reads the return as a one-byte value, not the default four-byte Win32 BOOL.
        /// </summary>
        [DllImport("MetaModelMgr.dll", EntryPoint="HasDesignXplorerLicenseFailure", CallingConvention=CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HasDesignXplorerLicenseFailure();
    }
}
