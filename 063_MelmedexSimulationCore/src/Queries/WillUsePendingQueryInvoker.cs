using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

using System.CodeDom.Compiler;
using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core.Queries
{
// commands
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class WillUsePendingQueryInvoker
{
    public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<bool> WillBePending)
    {
        WillUsePendingQueryInvoker ret = new WillUsePendingQueryInvoker();
        ret.SetContainer(Container);
        ret.SetWillBePending(WillBePending);
        return context.InvokeAsync(Name, ret._args);
    }

    public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<bool> WillBePending)
    {
        WillUsePendingQueryInvoker ret = new WillUsePendingQueryInvoker();
        ret.SetContainer(Container);
        ret.SetWillBePending(WillBePending);
        context.InvokeAsync(Name, ret._args).Wait();
    }
	public static String Name = "WillUsePendingQuery";

    private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

    public static WillUsePendingQueryInvoker Create()
    {
        return new WillUsePendingQueryInvoker();
    }

    public WillUsePendingQueryInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        _args["Container"] = Container;
        return this;
    }

    public WillUsePendingQueryInvoker SetWillBePending(Melmedex.Core.Commands.Output<bool> WillBePending)
    {
        _args["WillBePending"] = WillBePending;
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
