using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.WBDBMigrate;
using System.ComponentModel;
using Melmedex.UI.Toolkit;
using Melmedex.ACT.Interfaces.Common;
using System.Windows.Forms;
using Melmedex.Math;
using System.CodeDom.Compiler;

namespace Melmedex.Simulation.Core.Queries
{
// commands
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class GetSystemTypeInvoker
{
    public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        GetSystemTypeInvoker ret = new GetSystemTypeInvoker();
        ret.SetContainer(Container);
        Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
        ret.SetPropertiesEntities(PropertiesEntities);
        context.InvokeAsync(Name, ret._args);
        return PropertiesEntities;
    }

    public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        GetSystemTypeInvoker ret = new GetSystemTypeInvoker();
        ret.SetContainer(Container);
        Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
        ret.SetPropertiesEntities(PropertiesEntities);
        context.InvokeAsync(Name, ret._args).Wait();
        return PropertiesEntities.Get();
    }
	public static String Name = "GetSystemType";

    private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

    public static GetSystemTypeInvoker Create()
    {
        return new GetSystemTypeInvoker();
    }

    public GetSystemTypeInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
        _args["Container"] = Container;
        return this;
    }

    public GetSystemTypeInvoker SetPropertiesEntities(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
    {
        _args["PropertiesEntities"] = PropertiesEntities;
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
