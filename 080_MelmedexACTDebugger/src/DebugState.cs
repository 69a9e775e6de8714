namespace Melmedex.ACT.Debugger
{
    /// <summary>
    /// Execution state of the debugger session.
    /// </summary>
    public enum DebugState
    {
        /// <summary>
        /// Setting after a continue/step instruction is invoked.
        /// </summary>
        Running = 0,
        /// <summary>
        /// Setting after the debugger hits a breakpoint or step instruction has been completed.
        /// </summary>
        Paused = 1,
        /// <summary>
        /// Setting after the debugger has finished a given instruction.
        /// </summary>
        Stopped = 2
    }
}
