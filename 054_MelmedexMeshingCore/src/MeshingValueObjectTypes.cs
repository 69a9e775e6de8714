using System;
using Melmedex.Core;
using Melmedex.Core.DataModel;

namespace Melmedex.Meshing.Core
{
    /// <summary>
    /// Legacy file backup type enumeration.
    /// </summary>
    internal enum BackupType
    {
        /// <summary>
        /// Backup everything.
        /// </summary>
        BackupAll,

        /// <summary>
        /// Backup only results.
        /// </summary>
        BackupResults
    }

    /// <summary>
    /// The type of message tracing switch.
    /// </summary>
    public enum MessageTracingSwitchLevel
    {
        /// <summary>
        /// Disabled.
        /// </summary>
        Off,

        /// <summary>
        /// Error messages printed.
        /// </summary>
        Error,

        /// <summary>
        /// Warning message printed and above.
        /// </summary>
        Warning,

        /// <summary>
        /// Information messages and above.
        /// </summary>
        Info,

        /// <summary>
        /// All message printed.
        /// </summary>
        Verbose
    }

    /// <summary>
    /// The type of method tracing switch.
    /// </summary>
    public enum MethodTracingSwitchLevel
    {
        /// <summary>
        /// Disabled.
        /// </summary>
        Off,

        /// <summary>
        /// Enter method logged.
        /// </summary>
        Entering,

        /// <summary>
        /// Exiting methods logged.
        /// </summary>
        Exiting,

        /// <summary>
        /// Both enter and exit methods logged.
        /// </summary>
        Both
    }

    /// <summary>
    /// The type of exception tracing switch.
    /// </summary>
    public enum ExceptionTracingSwitchLevel
    {
        /// <summary>
        /// Disabled.
        /// </summary>
        Off,

        /// <summary>
        /// Exceptions logged.
        /// </summary>
        All
    }

    /// <summary>
    /// The setting for trace output listener switch.
    /// </summary>
    /// <remarks>Unlike the levels, this setting can be combined.</remarks>
    public enum TraceOutputListenerSwitchSetting
    {
        /// <summary>
        /// Listen to the console output.
        /// </summary>
        Console = 0,

        /// <summary>
        /// Listen to the debugger output.
        /// </summary>
        Debug = 1,

        /// <summary>
        /// Listen to the file stream output.
        /// </summary>
        FileStream = 2
    }
}
