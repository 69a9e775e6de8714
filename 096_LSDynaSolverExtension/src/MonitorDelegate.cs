using System;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Delegate to monitor LS-Dyna solving process.
    /// </summary>
    /// <param name="thread">The thread object.</param>
    /// <param name="milliseconds">Delay for refresh in milliseconds.</param>
    public delegate void MonitorDelegate(out IntPtr thread, int milliseconds);
}
