using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Melmedex.ACT.Core
{
    /// <summary>
    /// The parent of a process on Windows, from the process's basic information.
    /// </summary>
    public static class WindowsProcessHelper
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct ProcessBasicInformation
        {
            public IntPtr ExitStatus;
            public IntPtr PebBaseAddress;
            public IntPtr AffinityMask;
            public IntPtr BasePriority;
            public IntPtr UniqueProcessId;
            public IntPtr InheritedFromUniqueProcessId;
        }

        [DllImport("ntdll.dll")]
        private static extern int NtQueryInformationProcess(IntPtr processHandle, int processInformationClass, ref ProcessBasicInformation processInformation, int processInformationLength, out int returnLength);

        /// <summary>
        /// The parent process, or null when it has ended or cannot be read.
        /// </summary>
        public static Process GetParentProcess(Process process)
        {
            var information = new ProcessBasicInformation();
            int returnLength;
            if (NtQueryInformationProcess(process.Handle, 0, ref information, Marshal.SizeOf(information), out returnLength) != 0)
                return null;
            try
            {
                return Process.GetProcessById(information.InheritedFromUniqueProcessId.ToInt32());
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}
