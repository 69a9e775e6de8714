using System;
using System.Windows.Markup;

using Melmedex.Core.Commands;
using System.Windows;
using Melmedex.Core.DataModel;
using Melmedex.Simulation.Core.DataModel;
using System.ComponentModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Toolkit;
using Melmedex.WBDBMigrate;
using System.Runtime.CompilerServices;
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
