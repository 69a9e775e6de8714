using System;
using System.Windows.Markup;
using Melmedex.Simulation.Core.DataModel.ProjectSystem;
using Melmedex.Core.UI.Controls;

using Melmedex.Core.Commands;
using Melmedex.Core.Utilities;
using System.Windows;
using Melmedex.Utility;
using Melmedex.Core.UI;
using Melmedex.Core.DataModel;
using Melmedex.Simulation.Core.DataModel;
using System.ComponentModel;
using System.Windows.Threading;
using Melmedex.Core.UI.Dialogs;
using Melmedex.Core.Utilities.Interfaces;
using Melmedex.Simulation.Core.UI.ControlPanels;
using Melmedex.Core.UI.Toolkit;
using Melmedex.Simulation.Core.UI.Properties;
using Melmedex.Simulation.Core.DataModel.Systems;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.UI.Controls.Automation;
using Melmedex.Simulation.Core.UI.Dialogs;
using Melmedex.Core.UI.Toolkit.Controls;
using Melmedex.Core.UI.Toolkit.Controls.TreeViews;
using Melmedex.RemoteSolve.Interfaces;
using Melmedex.UI.Toolkit;
using System.Windows.Controls;
using Melmedex.Core.UI.Toolkit.Models;
using Melmedex.ACT.WB1;
using Melmedex.Simulation.Core.Utilities;
using Melmedex.Core.Utilities.RemoteSession;
using Melmedex.RemoteSolve.ServerLib;
using Melmedex.Services.Common.DesignPoint;
using Melmedex.Simulation.Core.Extensions;
using Melmedex.Services.Common.Diagnostics;
using Melmedex.Simulation.Core.UI.Help;
using Melmedex.WBDBMigrate;
using Melmedex.Simulation.Core.UI.Interop.Rsm;
using System.Runtime.CompilerServices;
using Melmedex.Prireza.FrameView.Extensibility;
using Melmedex.Prireza.FrameView.AbaqusInterop;
using Melmedex.Core.Utilities.Licensing;
using Melmedex.Simulation.Core.UI.Dialogs.ModalDialogs;
using System.Windows.Controls.Primitives;
using Melmedex.Prireza.FrameView.Utility;
using Melmedex.Simulation.Core.DataModel.Mesh;
using Melmedex.Simulation.Core.Interop.Plugins;
using Melmedex.Core.DataModel.DesignPoints;
using Melmedex.Core.UI.Controls.Wizards;
using Melmedex.Core.Extensions;
using Melmedex.Prireza.FrameView.AngsysInterop;
using Melmedex.ACT.Common.GenericUI;
using System.Windows.Controls.Ribbon;
using System.CodeDom.Compiler;

namespace Melmedex.Simulation.Core.Queries
{
// commands
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class IsMechanicalEditorRunningInvoker
{
    public static Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        IsMechanicalEditorRunningInvoker ret = new IsMechanicalEditorRunningInvoker();
        ret.SetContainer(Container);
        Melmedex.Core.Commands.Output<bool> MechanicalEditorRunning = new Melmedex.Core.Commands.Output<bool>();
        ret.SetMechanicalEditorRunning(MechanicalEditorRunning);
        context.InvokeAsync(Name, ret._args);
        return MechanicalEditorRunning;
    }

    public static bool InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        IsMechanicalEditorRunningInvoker ret = new IsMechanicalEditorRunningInvoker();
        ret.SetContainer(Container);
        Melmedex.Core.Commands.Output<bool> MechanicalEditorRunning = new Melmedex.Core.Commands.Output<bool>();
        ret.SetMechanicalEditorRunning(MechanicalEditorRunning);
        context.InvokeAsync(Name, ret._args).Wait();
        return MechanicalEditorRunning.Get();
    }
	public static String Name = "IsMechanicalEditorRunning";

    private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

    public static IsMechanicalEditorRunningInvoker Create()
    {
        return new IsMechanicalEditorRunningInvoker();
    }

    public IsMechanicalEditorRunningInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        _args["Container"] = Container;
        return this;
    }

    public IsMechanicalEditorRunningInvoker SetMechanicalEditorRunning(Melmedex.Core.Commands.Output<bool> MechanicalEditorRunning)
    {
        _args["MechanicalEditorRunning"] = MechanicalEditorRunning;
        return this;
    }

    public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
    {
         context.InvokeAsync(Name, _args).Wait();
    }

    public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
    {
        return context.InvokeAsync(Name, _args);
    }
}
}
namespace Melmedex.Simulation.Core.Queries
{
// commands
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class IsMechanicalEditorRunningInBatchModeInvoker
{
    public static Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        IsMechanicalEditorRunningInBatchModeInvoker ret = new IsMechanicalEditorRunningInBatchModeInvoker();
        ret.SetContainer(Container);
        Melmedex.Core.Commands.Output<bool> MechanicalEditorRunningInBatchMode = new Melmedex.Core.Commands.Output<bool>();
        ret.SetMechanicalEditorRunningInBatchMode(MechanicalEditorRunningInBatchMode);
        context.InvokeAsync(Name, ret._args);
        return MechanicalEditorRunningInBatchMode;
    }

    public static bool InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        IsMechanicalEditorRunningInBatchModeInvoker ret = new IsMechanicalEditorRunningInBatchModeInvoker();
        ret.SetContainer(Container);
        Melmedex.Core.Commands.Output<bool> MechanicalEditorRunningInBatchMode = new Melmedex.Core.Commands.Output<bool>();
        ret.SetMechanicalEditorRunningInBatchMode(MechanicalEditorRunningInBatchMode);
        context.InvokeAsync(Name, ret._args).Wait();
        return MechanicalEditorRunningInBatchMode.Get();
    }
	public static String Name = "IsMechanicalEditorRunningInBatchMode";

    private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

    public static IsMechanicalEditorRunningInBatchModeInvoker Create()
    {
        return new IsMechanicalEditorRunningInBatchModeInvoker();
    }

    public IsMechanicalEditorRunningInBatchModeInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        _args["Container"] = Container;
        return this;
    }

    public IsMechanicalEditorRunningInBatchModeInvoker SetMechanicalEditorRunningInBatchMode(Melmedex.Core.Commands.Output<bool> MechanicalEditorRunningInBatchMode)
    {
        _args["MechanicalEditorRunningInBatchMode"] = MechanicalEditorRunningInBatchMode;
        return this;
    }

    public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
    {
         context.InvokeAsync(Name, _args).Wait();
    }

    public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
    {
        return context.InvokeAsync(Name, _args);
    }
}
}
namespace Melmedex.Simulation.Core.Queries
{
// commands
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class IsMechanicalEditorRunningInUIModeInvoker
{
    public static Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        IsMechanicalEditorRunningInUIModeInvoker ret = new IsMechanicalEditorRunningInUIModeInvoker();
        ret.SetContainer(Container);
        Melmedex.Core.Commands.Output<bool> MechanicalEditorRunningInUIMode = new Melmedex.Core.Commands.Output<bool>();
        ret.SetMechanicalEditorRunningInUIMode(MechanicalEditorRunningInUIMode);
        context.InvokeAsync(Name, ret._args);
        return MechanicalEditorRunningInUIMode;
    }

    public static bool InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        IsMechanicalEditorRunningInUIModeInvoker ret = new IsMechanicalEditorRunningInUIModeInvoker();
        ret.SetContainer(Container);
        Melmedex.Core.Commands.Output<bool> MechanicalEditorRunningInUIMode = new Melmedex.Core.Commands.Output<bool>();
        ret.SetMechanicalEditorRunningInUIMode(MechanicalEditorRunningInUIMode);
        context.InvokeAsync(Name, ret._args).Wait();
        return MechanicalEditorRunningInUIMode.Get();
    }
	public static String Name = "IsMechanicalEditorRunningInUIMode";

    private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

    public static IsMechanicalEditorRunningInUIModeInvoker Create()
    {
        return new IsMechanicalEditorRunningInUIModeInvoker();
    }

    public IsMechanicalEditorRunningInUIModeInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        _args["Container"] = Container;
        return this;
    }

    public IsMechanicalEditorRunningInUIModeInvoker SetMechanicalEditorRunningInUIMode(Melmedex.Core.Commands.Output<bool> MechanicalEditorRunningInUIMode)
    {
        _args["MechanicalEditorRunningInUIMode"] = MechanicalEditorRunningInUIMode;
        return this;
    }

    public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
    {
         context.InvokeAsync(Name, _args).Wait();
    }

    public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
    {
        return context.InvokeAsync(Name, _args);
    }
}
}
