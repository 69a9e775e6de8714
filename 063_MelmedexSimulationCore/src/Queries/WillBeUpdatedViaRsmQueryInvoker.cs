using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Simulation.Core.DataModel;
using System.CodeDom.Compiler;

namespace Melmedex.Simulation.Core.Queries
{
// commands
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class WillBeUpdatedViaRsmQueryInvoker
{
    public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Boolean CheckingForSystemCoupling, Melmedex.Core.Commands.Output<String> RsmQueue, Melmedex.Core.Commands.Output<bool> WillBeUpdatedViaRsm)
    {
        WillBeUpdatedViaRsmQueryInvoker ret = new WillBeUpdatedViaRsmQueryInvoker();
        ret.SetContainer(Container);
        ret.SetCheckingForSystemCoupling(CheckingForSystemCoupling);
        ret.SetRsmQueue(RsmQueue);
        ret.SetWillBeUpdatedViaRsm(WillBeUpdatedViaRsm);
        return context.InvokeAsync(Name, ret._args);
    }

    public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Boolean CheckingForSystemCoupling, Melmedex.Core.Commands.Output<String> RsmQueue, Melmedex.Core.Commands.Output<bool> WillBeUpdatedViaRsm)
    {
        WillBeUpdatedViaRsmQueryInvoker ret = new WillBeUpdatedViaRsmQueryInvoker();
        ret.SetContainer(Container);
        ret.SetCheckingForSystemCoupling(CheckingForSystemCoupling);
        ret.SetRsmQueue(RsmQueue);
        ret.SetWillBeUpdatedViaRsm(WillBeUpdatedViaRsm);
        context.InvokeAsync(Name, ret._args).Wait();
    }
	public static String Name = "WillBeUpdatedViaRsmQuery";

    private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

    public static WillBeUpdatedViaRsmQueryInvoker Create()
    {
        return new WillBeUpdatedViaRsmQueryInvoker();
    }

    public WillBeUpdatedViaRsmQueryInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        _args["Container"] = Container;
        return this;
    }

    public WillBeUpdatedViaRsmQueryInvoker SetCheckingForSystemCoupling(Boolean CheckingForSystemCoupling)
    {
        _args["CheckingForSystemCoupling"] = CheckingForSystemCoupling;
        return this;
    }

    public WillBeUpdatedViaRsmQueryInvoker SetRsmQueue(Melmedex.Core.Commands.Output<String> RsmQueue)
    {
        _args["RsmQueue"] = RsmQueue;
        return this;
    }

    public WillBeUpdatedViaRsmQueryInvoker SetWillBeUpdatedViaRsm(Melmedex.Core.Commands.Output<bool> WillBeUpdatedViaRsm)
    {
        _args["WillBeUpdatedViaRsm"] = WillBeUpdatedViaRsm;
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
