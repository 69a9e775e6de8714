using System;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.BaseObjectProperties;
using Melmedex.Core.DataModel.DesignPoints;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.ResultDefinitions;
using Melmedex.Core.DataModel.SyncMode;
using Melmedex.Core.UI.Toolkit.Controls.ModalDialogs;
using Melmedex.Core.UI.Toolkit.Models;
using Melmedex.Simulation.Core.DataModel.Systems;
using Melmedex.Core.Utilities;
using Melmedex.ACT.WB1;
using Melmedex.Core.DataModel.Messaging;
using Melmedex.Prireza.FrameView.ProjectObjects;
using Melmedex.Core.DataModel.BaseObjectDataAccess;
using System.IO;
using Melmedex.Core.DataModel.DataDefinitions;
using Melmedex.Core.Simulation;
using Melmedex.Core.DataModel.ImportExport;
using Melmedex.Core.Utilities.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.Math;
using Melmedex.Services.Common.Localization;
using Melmedex.Prireza.SyntaxCheck;
using Melmedex.Simulation.Core.Queries;
using Melmedex.Prireza.Logging;
using Melmedex.Core.UI.Toolkit.Dialogs;
using System.Diagnostics;
using Melmedex.Simulation.Core.DeveloperExtensibilityUtilities;
using Melmedex.Core.Utilities.Copy;
using Melmedex.Core.Utilities.LibraryLoader;
using Melmedex.Services.Utility;
using Melmedex.Simulation.Core.Interop.ContributedProperties;
using Melmedex.Prireza.FrameView;
using Melmedex.Core.Extensions;
using Melmedex.Simulation.Core.Utilities;
using Melmedex.Services.Common.DesignPoint;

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
}

/// <summary>
/// Console is 0, so an unset setting selects Console.
/// </summary>
public enum TraceOutputListenerSwitchSetting
{
    Console,
    Debug,
    FileStream,
}
}
