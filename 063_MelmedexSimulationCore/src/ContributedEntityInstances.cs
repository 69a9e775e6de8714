using System;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.IO;
using Melmedex.UI.Toolkit;
using Melmedex.Math;
using Melmedex.Simulation.Core.Queries;
using System.Diagnostics;

namespace Melmedex.Simulation.Core{
/// <summary>
/// BackupAll is 0, so default(BackupType) means backing up everything.
/// </summary>
internal enum BackupType
{
    BackupAll,
    BackupResults,
}

public enum ExceptionTracingSwitchLevel
{
    Off,
    All,
    // The name other callers give the same level.
    On = All,
}

/// <summary>
/// Default is 0, the value of an unset field, and is a separate member from Always.
/// </summary>
internal enum MechanicalTerminableBatchModeOptions
{
    Default,
    Always,
    DesignPointsOnly,
}

/// <summary>
/// Members run from Off=0 to Verbose=4 in declaration order. Inserting or reordering one shifts
/// every later number, which affects any numeric comparison or stored value.
/// </summary>
public enum MessageTracingSwitchLevel
{
    Off,
    Error,
    Warning,
    Info,
    Verbose,
}

/// <summary>
/// Both is a plain member numbered 3, not a Flags combination. It equals Entering|Exiting only
/// because of declaration order.
/// </summary>
public enum MethodTracingSwitchLevel
{
    Off,
    Entering,
    Exiting,
    Both,
    // The names other callers give the same levels.
    OnlyEnter = Entering,
    OnlyExit = Exiting,
}

/// <summary>
/// Console is 0, so an unset setting selects Console.
/// </summary>
public enum TraceOutputListenerSwitchSetting
{
    Console,
    Debug,
    FileStream,
    // The product's own trace stream, which Addin.StaticHelperAndTracing.cs switches to.
    PrirezaStream,
}
}
