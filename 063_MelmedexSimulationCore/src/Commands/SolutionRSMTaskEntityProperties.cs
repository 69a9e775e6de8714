using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.Messaging;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.UI.Controls.Docking;
using Melmedex.Core.UI.Toolkit.Models;
using Melmedex.Core.UI.Toolkit.Controls.Trees;
using Melmedex.Core.UI.Toolkit.Controls.TreeViews;

using Melmedex.Simulation.Core.UI.ControlPanels;
using Melmedex.ACT.WB1;
using Melmedex.RemoteSolve.Interfaces;
using Melmedex.Core.Licensing;
using Melmedex.Services.Common.Diagnostics;
using Melmedex.Core.UI;
using Melmedex.Core.UI.Dialogs;
using Melmedex.Services.Common.Localization;
using Melmedex.RemoteSolve.PluginHostLib;
using Melmedex.Simulation.Core.Extensions;
using Melmedex.Core.UI.Controls.Wizards;
using Melmedex.RemoteSolve.Plugins;
using Melmedex.Core.Utilities;
using Melmedex.Prireza.FrameView;
using Melmedex.Core.Utilities.Interfaces;
using Melmedex.Simulation.Core.UI.Commands;
using Melmedex.Simulation.Core.UI.Dialogs;
using Melmedex.Simulation.Core.UI.Dialogs.Panels;
using Melmedex.Services.Common.ExceptionHandling;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.RemoteSolve.Core;
using Melmedex.Services.Common.DesignPoint;
using Melmedex.Core.Extensions;
using Melmedex.Core.DataModel.BaseObjectDataAccess;
using Melmedex.Core.WorkerThread;
using Melmedex.RemoteSolve.ServiceEnvironment;
using Melmedex.Core.Utilities.Base;
using Melmedex.Core.Utilities.Services;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Utility;
using Melmedex.Core.Utilities.AsyncTask;
using Melmedex.Simulation.Core.Utilities;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Base;
using Melmedex.Simulation.Core.DataModel.Mesh;
using Melmedex.Server;
using Melmedex.Services.Utility;
using System.CodeDom.Compiler;

namespace Melmedex.Simulation.Core.Commands{
/// <summary>
/// EntityProperties for the RSM solution task.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static class SolutionRSMTaskEntityProperties
{
	public const string JobId = "JobId";
	public const string StandaloneStatusQuery = "StandaloneStatusQuery";
}
}
