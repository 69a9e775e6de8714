using System;
using System.ComponentModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Simulation.Core.DataModel;
using System.Security.AccessControl;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Security.Cryptography;
using System.CodeDom.Compiler;

namespace Melmedex.Simulation.Core.Queries
{
// commands
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class RemoteSolvePermissionsQueryInvoker
{
    public static Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Boolean IncludesOnlyBaseDesignPoint, Boolean IsPortalUpdate, Melmedex.Core.Commands.Output<String> InfoMessage)
    {
        RemoteSolvePermissionsQueryInvoker ret = new RemoteSolvePermissionsQueryInvoker();
        ret.SetContainer(Container);
        ret.SetIncludesOnlyBaseDesignPoint(IncludesOnlyBaseDesignPoint);
        ret.SetIsPortalUpdate(IsPortalUpdate);
        Melmedex.Core.Commands.Output<bool> AllowUpdate = new Melmedex.Core.Commands.Output<bool>();
        ret.SetAllowUpdate(AllowUpdate);
        ret.SetInfoMessage(InfoMessage);
        context.InvokeAsync(Name, ret._args);
        return AllowUpdate;
    }

    public static bool InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Boolean IncludesOnlyBaseDesignPoint, Boolean IsPortalUpdate, Melmedex.Core.Commands.Output<String> InfoMessage)
    {
        RemoteSolvePermissionsQueryInvoker ret = new RemoteSolvePermissionsQueryInvoker();
        ret.SetContainer(Container);
        ret.SetIncludesOnlyBaseDesignPoint(IncludesOnlyBaseDesignPoint);
        ret.SetIsPortalUpdate(IsPortalUpdate);
        Melmedex.Core.Commands.Output<bool> AllowUpdate = new Melmedex.Core.Commands.Output<bool>();
        ret.SetAllowUpdate(AllowUpdate);
        ret.SetInfoMessage(InfoMessage);
        context.InvokeAsync(Name, ret._args).Wait();
        return AllowUpdate.Get();
    }
	public static String Name = "RemoteSolvePermissionsQuery";

    private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

    public static RemoteSolvePermissionsQueryInvoker Create()
    {
        return new RemoteSolvePermissionsQueryInvoker();
    }

    public RemoteSolvePermissionsQueryInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        _args["Container"] = Container;
        return this;
    }

    public RemoteSolvePermissionsQueryInvoker SetIncludesOnlyBaseDesignPoint(Boolean IncludesOnlyBaseDesignPoint)
    {
        _args["IncludesOnlyBaseDesignPoint"] = IncludesOnlyBaseDesignPoint;
        return this;
    }

    public RemoteSolvePermissionsQueryInvoker SetIsPortalUpdate(Boolean IsPortalUpdate)
    {
        _args["IsPortalUpdate"] = IsPortalUpdate;
        return this;
    }

    public RemoteSolvePermissionsQueryInvoker SetAllowUpdate(Melmedex.Core.Commands.Output<bool> AllowUpdate)
    {
        _args["AllowUpdate"] = AllowUpdate;
        return this;
    }

    public RemoteSolvePermissionsQueryInvoker SetInfoMessage(Melmedex.Core.Commands.Output<String> InfoMessage)
    {
        _args["InfoMessage"] = InfoMessage;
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
